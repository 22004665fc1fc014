// Stand-in for the NGUI widgets the game uses: labels, buttons, sprites, a scroll view and the UI camera; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public const int CharacterWidth = 24;
	public string text = "";
	// In pixels, from the text.
	public int width { get { return (text ?? "").Length * CharacterWidth; } }
}

public class UI2DSprite : UIWidget {
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white;
	public void UpdateColor(bool shouldBeEnabled, bool immediate) { }
}

public class UIScrollView : MonoBehaviour {
	public void ResetPosition() { }
}

public class UICamera : MonoBehaviour {
	// No widget stands under a world touch.
	public static bool Raycast(Vector3 inPos, out RaycastHit hit) {
		hit = new RaycastHit();
		return false;
	}
}

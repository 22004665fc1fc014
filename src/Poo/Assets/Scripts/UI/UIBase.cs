/*
 * Base for screens shown and hidden by toggling their own GameObject; a back press closes an
 * active screen and returns true only if it did so.
 */
using UnityEngine;

public interface IUI 
{
	void Open();
	void Close();
	bool IsActive();
	bool OnBackPressed();
}

public class UIBase : MonoBehaviour, IUI {

	public virtual void Open()
	{		
		gameObject.SetActive (true);
	}
	
	public virtual void Close()
	{		
		gameObject.SetActive (false);
	}
	
	public virtual bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public virtual bool OnBackPressed()
	{
		if (IsActive ()) {
			Close ();
			return true;
		}
		return false;
	}
}

/*
 * Drives one poo store item, whose numeric object name indexes the owned-items string from
 * GameManager. SetImagePoo shows the unlocked look when the character at that index equals the
 * index. It also sets m_isSelectPossible, which UIStore checks before selecting or buying. The
 * button color switches among default, selectable and selected.
 */
using UnityEngine;

public class UIStorePoo : MonoBehaviour 
{
	UI2DSprite m_poo;	
	UI2DSprite m_pooCoin;
	UILabel m_lbPooName;	
	UILabel m_lbPooPrice;
	UILabel m_lbSelect;
	UIButton m_btn;
	bool m_isSelectPossible;

	public void Initialize()
	{
		m_poo = transform.FindChild ("Poo").GetComponent<UI2DSprite> ();		
		m_pooCoin = transform.FindChild ("PooCoin").GetComponent<UI2DSprite> ();		
		m_lbPooName = transform.FindChild ("LbPooName").GetComponent<UILabel>();
		m_lbPooPrice = transform.FindChild ("LbPooPrice").GetComponent<UILabel>();
		m_lbSelect = transform.FindChild ("LbSelect").GetComponent<UILabel>();
		m_btn = GetComponent<UIButton>();
		// The poo image starts black and turns white only once SetImagePoo finds the item owned.
		m_poo.color = new Color (0 / 255f, 0 / 255f, 0 / 255f, 255 / 255f);
		m_isSelectPossible = false;
	}
	
	public void SetImagePoo()
	{		
		int id = int.Parse (gameObject.name);
		string havePoo = GameManager.Instance.HavePoo ();
		// Owned means the character at index id parses to id, such as "3" at index 3; a non-digit
		// there makes int.Parse throw.
		int haveId = int.Parse(havePoo [id].ToString ());		

		if (id == haveId) {			
			m_poo.gameObject.SetActive (true);
			m_pooCoin.gameObject.SetActive(false);
			m_lbPooName.gameObject.SetActive (true);			
			m_lbSelect.gameObject.SetActive (true);
			m_lbPooPrice.gameObject.SetActive(false);

			m_poo.color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);			
			m_isSelectPossible = true;

			// Keeps the selected color if UIStore has already labeled this item SELECTED.
			if(m_lbSelect.text == "SELECT")
				SetBtnSelectColor();
			else {
				SetBtnSelectedColor();
			}
		}
		else {			
			m_poo.gameObject.SetActive(true);
			m_pooCoin.gameObject.SetActive(true);
			m_lbPooName.gameObject.SetActive(true);			
			m_lbSelect.gameObject.SetActive (false);
			m_lbPooPrice.gameObject.SetActive(true);
			m_isSelectPossible = false;
			SetBtnDefaultColor();	
		}
	}
	
	public void SetText(string str)
	{
		m_lbSelect.text = str;
	}
	
	void SetBtnDefaultColor()
	{
		m_btn.defaultColor = new Color(59 / 255f, 176 / 255f, 195 / 255f, 255 / 255f);
		m_btn.UpdateColor (true, true);
	}
	
	public void SetBtnSelectedColor()
	{
		m_btn.defaultColor = new Color(33 / 255f, 130 / 255f, 146 / 255f, 255 / 255f);
		m_btn.UpdateColor (true, true);
	}
	
	public void SetBtnSelectColor()
	{
		m_btn.defaultColor = new Color(142 / 255f, 225 / 255f, 238 / 255f, 255 / 255f);
		m_btn.UpdateColor (true, true);
	}
	
	public bool IsSelectPossible()
	{
		return m_isSelectPossible;
	}
}

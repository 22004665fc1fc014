/*
 * Shows the coin count, or "Infinity" once either unlimited-coin product is owned, and places the
 * add-coin button just after the label. Initialize must run first to cache the label, the button
 * and the button's starting local position.
 */
using UnityEngine;
using PelbeLor;

public class UICoin : UIBase {
	
	UILabel m_LbCoin;
	UIButton m_btAddCoin;
	Vector3 m_btPos;

	bool m_isFirst;
    
	public void Initialize()
	{
		m_LbCoin = transform.FindChild ("LbCoin").GetComponent<UILabel>();
		m_btAddCoin = transform.FindChild ("BtAddCoin").GetComponent<UIButton>();
		m_btPos = m_btAddCoin.transform.localPosition;
		m_isFirst = true;
	}

	public void SetCoins(int coins)
	{
		if (PurchaseManager.Instance.IsProductPurchased("coininfinity") || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
			m_LbCoin.text = "Infinity";
		else
			m_LbCoin.text = coins.ToString();
		UpdateBtAddCoin ();
	}

	public void OnClickAddCoin()
	{
		UIManager.Instance.Store(false);
	}

	public void UpdateBtAddCoin()
	{
		if (PurchaseManager.Instance.IsProductPurchased("coininfinity") || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
			m_btAddCoin.gameObject.SetActive (false);
		else
		{			
			if (UIManager.Instance.m_uiState == GameManager.UISTATE.UI_END)
			{
				m_btAddCoin.gameObject.SetActive (false);
			}
			else
			{
				m_btAddCoin.gameObject.SetActive (true);
				Vector3 newPos = m_btPos;
				// Only the first placement starts from x 0; later ones start from the cached x.
				// For example, a cached x of 100 and a label width of 40 give 40 the first time
				// and 140 after that.
				if (m_isFirst)
				{
					newPos.x = 0f;
					m_isFirst = false;
				}
				newPos.x += m_LbCoin.width;			
				m_btAddCoin.transform.localPosition = newPos;
			}
		}
	}

	public override void Open()
	{
		base.Open ();
		UpdateBtAddCoin ();
	}
}

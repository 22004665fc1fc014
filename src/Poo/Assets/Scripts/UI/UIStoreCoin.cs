/*
 * Drives one coin-tab store item, whose numeric object name picks its rule. Items 0 to 2 turn grey
 * once their own purchase, or one that overlaps it, is owned; item 3 follows the rewarded video
 * cooldown and whether the ad is ready. Disabling an item destroys its BoxCollider so it stops
 * taking clicks, and enabling adds a new one. m_iscreate records which state holds, so a collider
 * is never added twice. Every refresh ends by repositioning the coin display's add button.
 */
using UnityEngine;
using PelbeLor;

public class UIStoreCoin : MonoBehaviour
{
	UIButton m_btn;
	BoxCollider m_boxCollider;	
	UI2DSprite m_image;	
	UILabel m_LbSalesExplain;
	UILabel m_LbPrice;
	UILabel m_LbNotice;
	Color m_defaultColor;
	Color m_selectColor;
	/// <summary>
	/// True while a collider exists; ButtonActive returns early when it is set.
	/// </summary>
	bool m_iscreate;

	public void Initialize()
	{		
		m_btn = GetComponent<UIButton> ();				
		m_boxCollider = GetComponent<BoxCollider> ();		
		m_LbSalesExplain = transform.FindChild ("LbSalesExplain").GetComponent<UILabel> ();
		m_LbPrice = transform.FindChild ("LbPrice").GetComponent<UILabel> ();
		m_LbNotice = transform.FindChild ("LbNotice").GetComponent<UILabel> ();		
		m_image = transform.FindChild ("Image").GetComponent<UI2DSprite> ();				
		m_defaultColor = new Color (59 / 255f, 176 / 255f, 195 / 255f, 255 / 255f);		
		m_iscreate = true;	
	}


	public void SetImageCoin()
	{				
		int id = int.Parse (transform.name);
		switch (id)
		{
		case 0:
			if(PurchaseManager.Instance.IsNoAdsPurchased () || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
			{
				ButtonInActive();				
				SetImage(true, false, false, true);
			}
			else
			{
				SetImage(false, true, true, false);
			}
			break;
		case 1:
			if(PurchaseManager.Instance.IsProductPurchased("coininfinity") || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
			{
				ButtonInActive();				
				SetImage(true, false, false, true);
			}
			else
			{
				SetImage(false, true, true, false);
			}
			break;
		case 2:
			if(PurchaseManager.Instance.IsNoAdsPurchased () || PurchaseManager.Instance.IsProductPurchased("coininfinity") || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
			{
				ButtonInActive();				
				SetImage(true, false, false, true);
			}
			else
			{
				SetImage(false, true, true, false);
			}
			break;
		// The ad-readiness check runs after the cooldown check and overrides it, so an unready ad
		// shows its notice even after the cooldown has passed.
		case 3:
			if(GameManager.Instance.IsVideoAdTimeReady())
			{
				Debug.Log("Ready");
				ButtonActive();
				SetImage(true, true, true, false);
			}
			else
			{
				Debug.Log("Not Ready");
				ButtonInActive();
				SetImage(false, false, false, true);
				NoticeTime();
			}
			if(!DRABEROAdManager.Instance.IsUnityAdsReady("rewardedVideoZone"))
			{
				Debug.Log("Not Ready");
				ButtonInActive();
				SetImage(false, false, false, true);
				m_LbNotice.text = "VIDEO IS NOT READY";
			}
			break;
		}		
		
		UIManager.Instance.uiCoin.UpdateBtAddCoin ();		
	}

	void ButtonInActive()
	{		
		Destroy (m_boxCollider);
		GetComponent<UI2DSprite> ().color = Color.gray;
		m_iscreate = false;
	}

	void ButtonActive()
	{
		if (m_iscreate) {			
			return;		
		}
		
		gameObject.AddComponent<BoxCollider> ();
		m_boxCollider = GetComponent<BoxCollider> ();
		// The new collider is sized explicitly to cover the item's clickable area.
		m_boxCollider.size = new Vector3(576, 160);
		GetComponent<UI2DSprite> ().color = m_defaultColor;		
		SetBtnDefaultColor ();
		m_iscreate = true;
	}

	void SetBtnDefaultColor()
	{
		if (m_btn == null)
			return;

		m_btn.defaultColor = m_defaultColor;
		m_btn.UpdateColor (true, true);
	}

	/// <summary>
	/// The flags toggle, in this order, the image, the sales text, the price and the notice label.
	/// </summary>
	void SetImage(bool image, bool explain, bool price, bool notice)
	{		
		m_image.gameObject.SetActive (image);
		m_LbSalesExplain.gameObject.SetActive (explain);
		m_LbPrice.gameObject.SetActive (price);
		m_LbNotice.gameObject.SetActive (notice);
	}

	/// <summary>
	/// Parses the stored video time as year, month, day, hour, minute and second separated by '-'.
	/// It then shows the stored time minus now as TimeSpan text, keeping only what comes before the
	/// first '.'. A malformed string makes int.Parse or the DateTime constructor throw.
	/// </summary>
	void NoticeTime()
	{
		string playTime = GameManager.Instance.GetVideoAdTime();
		string[] times = playTime.Split('-');
		int year = int.Parse(times[0]);
		int month = int.Parse(times[1]);
		int day = int.Parse(times[2]);
		int hour = int.Parse(times[3]);
		int min = int.Parse(times[4]);
		int sec = int.Parse(times[5]);

		System.DateTime startTime = new System.DateTime(year, month, day, hour, min, sec);
		System.DateTime endTime = System.DateTime.Now;

		var time = startTime.Subtract(endTime).ToString();		
		var spliTime = time.Split('.');
		string sampleTime = spliTime[0];		
		if (sampleTime == null)
			sampleTime = time;
		m_LbNotice.text = sampleTime;
	}
}

/*
 * Runs the store screen with two tabs: poo items, bought with coins and selected as the player
 * character, and coin-tab items that start in-app purchases or a rewarded video. m_isPoo picks the
 * tab, and every refresh helper (tab colors, visible tab, item images, selection labels, scroll
 * reset) reads it, so it must be set before they run. Initialize must run once first: it binds the
 * six poo and four coin child items by name and registers the purchase callbacks. While the coin
 * tab is shown, Update refreshes the video item every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor;
using UnityEngine.Advertisements;

public class UIStore : UIBase 
{
	/// <summary>
	/// True while the poo tab is shown. Initialize starts on it, and SetIsPoo lets a caller pick
	/// the tab before StorePoo refreshes.
	/// </summary>
	private bool m_isPoo;	
	
	/// <summary>
	/// Indexed by slot. The click handlers assume slot i holds the child named i, and SetSelect and
	/// GetPlayPooId parse that same name.
	/// </summary>
	List<UIStorePoo> m_itemList;
	List<UIStoreCoin> m_itemCoinList;
	Transform m_tabCoin;
	Transform m_tabPoo;
	UIButton m_btPoo;
	UIButton m_btCoin;
	UILabel m_lbPoo;
	UILabel m_lbCoin;
	UIScrollView m_scrollPoo;
	UIScrollView m_scrollCoin;

	public Transform tabCoin
	{
		get {return m_tabCoin;}		
	}

	/// <summary>
	/// Every lookup uses a fixed child path, so renaming an object in the hierarchy makes
	/// GetComponent run on null and throw.
	/// </summary>
	public void Initialize()
	{
		Transform tab = transform.FindChild("Tab").transform;

		m_tabPoo = tab.FindChild("TabPoo");
		m_tabCoin = tab.FindChild("TabCoin");
		m_scrollPoo = m_tabPoo.FindChild("Scroll View").GetComponent<UIScrollView>();
		m_scrollCoin = m_tabCoin.FindChild("Scroll View").GetComponent<UIScrollView>();

		Transform storePooTransform = tab.FindChild("TabPoo/Scroll View/Grid").transform;
		UIStorePoo storePoo0 = storePooTransform.FindChild("0").GetComponent<UIStorePoo>();
		UIStorePoo storePoo1 = storePooTransform.FindChild("1").GetComponent<UIStorePoo>();
		UIStorePoo storePoo2 = storePooTransform.FindChild("2").GetComponent<UIStorePoo>();
		UIStorePoo storePoo3 = storePooTransform.FindChild("3").GetComponent<UIStorePoo>();
		UIStorePoo storePoo4 = storePooTransform.FindChild("4").GetComponent<UIStorePoo>();
		UIStorePoo storePoo5 = storePooTransform.FindChild("5").GetComponent<UIStorePoo>();

		Transform storeCoinTransform = tab.FindChild("TabCoin/Scroll View/Grid").transform;
		UIStoreCoin storeCoin0 = storeCoinTransform.FindChild("0").GetComponent<UIStoreCoin>();
		UIStoreCoin storeCoin1 = storeCoinTransform.FindChild("1").GetComponent<UIStoreCoin>();
		UIStoreCoin storeCoin2 = storeCoinTransform.FindChild("2").GetComponent<UIStoreCoin>();
		UIStoreCoin storeCoin3 = storeCoinTransform.FindChild("3").GetComponent<UIStoreCoin>();

		m_itemList = new List<UIStorePoo>();
		m_itemList.Add(storePoo0);
		m_itemList.Add(storePoo1);
		m_itemList.Add(storePoo2);
		m_itemList.Add(storePoo3);
		m_itemList.Add(storePoo4);
		m_itemList.Add(storePoo5);

		m_itemCoinList = new List<UIStoreCoin>();
		m_itemCoinList.Add(storeCoin0);
		m_itemCoinList.Add(storeCoin1);
		m_itemCoinList.Add(storeCoin2);
		m_itemCoinList.Add(storeCoin3);

		foreach (var item in m_itemList)
		{
			item.Initialize();
		}

		foreach(var item in m_itemCoinList)
		{
			item.Initialize();
		}


		m_isPoo = true;
		m_btPoo = tab.FindChild ("BtPoo").GetComponent<UIButton> ();
		m_btCoin = tab.FindChild ("BtCoin").GetComponent<UIButton> ();
		m_lbPoo = tab.FindChild ("BtPoo/LbPoo").GetComponent<UILabel>();
		m_lbCoin = tab.FindChild ("BtCoin/LbCoin").GetComponent<UILabel>();

		SetTabColor ();



		// Each handler gets the product id and a success flag, and on failure it only logs.
		PurchaseManager.Instance.SetPurchaseCallback("coininfinity", new PurchaseCallback(OnPurchaseCoinInfinity));
		PurchaseManager.Instance.SetPurchaseCallback("noadscoininfinity", new PurchaseCallback(OnPurchaseNoAdsCoinInfinity));
	}

	public void OnClickPoo()
	{
		m_isPoo = true;		
		SetTabColor ();
		// GetPlayPooId runs before SetButtonImage because SetImagePoo reads the label text written
		// here to choose the selected or selectable color.
		ButtonOpen ();		
		GetPlayPooId ();
		SetButtonImage ();
		ResetItemListPosition ();
	}

	public void OnClickCoin()
	{
		m_isPoo = false;		
		SetTabColor ();
		ButtonOpen ();
		// The coin tab skips GetPlayPooId, since only poo items carry selection labels.
		SetButtonImage ();
		ResetItemListPosition ();
	}

	/// <summary>
	/// Disables game touches while the store is open. Close restores them, so the store must be
	/// closed through Close and not by deactivating the object directly.
	/// </summary>
	public override void Open()
	{		
		gameObject.SetActive (true);
		TouchManager.Instance.isTouchEnabled = false;
	}

	public override void Close()
	{
		TouchManager.Instance.isTouchEnabled = true;
		gameObject.SetActive (false);				
	}

	public void OnClickBack()
	{
		Close ();
	}
	
	
	/// <summary>
	/// Slot 0 has no buy branch: it can be selected only if already owned, and otherwise a click
	/// does nothing.
	/// </summary>
	public void OnClickItemPoo0()
	{
		if (m_itemList [0].IsSelectPossible ()) {
			SetSelect (0);
		}
	}
	/// <summary>
	/// An owned item is selected at once. Otherwise its fixed coin price is charged; on success the
	/// images refresh first so the item shows as owned and selectable, and then it is selected.
	/// Without enough coins the store switches to the coin tab.
	/// </summary>
	public void OnClickItemPoo1()
	{		
		if (m_itemList [1].IsSelectPossible ()) {
			SetSelect(1);
		} else {
			if(BuyPoo('1', 200)) 
			{
				SetButtonImage();
				SetSelect(1);
			} else 
			{
				OnClickCoin();
			}
		}
	}
	public void OnClickItemPoo2()
	{
		if (m_itemList [2].IsSelectPossible ()) {
			SetSelect(2);
		} else {
			if(BuyPoo('2', 500))
			{
				SetButtonImage();
				SetSelect(2);
			} else 
			{
				OnClickCoin();
			}
		}
	}
	public void OnClickItemPoo3()
	{
		if (m_itemList [3].IsSelectPossible ()) {
			SetSelect(3);
		} else {
			if(BuyPoo('3', 1000))
			{
				SetButtonImage();
				SetSelect(3);
			} else 
			{
				OnClickCoin();
			}
		}
	}
	public void OnClickItemPoo4()
	{
		if (m_itemList [4].IsSelectPossible ()) {
			SetSelect(4);			
		} else {
			if(BuyPoo('4', 5000))
			{
				SetButtonImage();
				SetSelect(4);
			} else 
			{
				OnClickCoin();
			}
		}
	}
	public void OnClickItemPoo5()
	{
		if (m_itemList [5].IsSelectPossible ()) {
			SetSelect(5);
		} else {
			if(BuyPoo('5', 10000))
			{
				SetButtonImage();
				SetSelect(5);
			} else 
			{
				OnClickCoin();
			}
		}
	}

	public void OnClickItemCoin0()
	{
		Debug.Log ("NoAds >> price $ 0.99");
		PurchaseManager.Instance.PurchaseNoAds();
		SetButtonImage ();
	}
	public void OnClickItemCoin1()
	{
		Debug.Log ("CoinInfinity >> price $ 1.99");
		PurchaseManager.Instance.Purchase ("coininfinity");		
		SetButtonImage ();
	}
	public void OnClickItemCoin2()
	{	
		Debug.Log ("NoAds + CoinInfinity >> price $ 2.49");
		PurchaseManager.Instance.Purchase ("noadscoininfinity");		
		SetButtonImage ();
	}
	/// <summary>
	/// Shows the rewarded video only when the ad zone reports ready. Whatever result the callback
	/// receives, it grants 500 coins, saves the coin total, and calls SetGetCoin and
	/// SetVideoAdTime.
	/// </summary>
	public void OnClickItemCoin3()
	{	
		Debug.Log ("Clicked. Watch Video(Ads) : " + DRABEROAdManager.Instance.IsUnityAdsReady("rewardedVideoZone"));
		if (DRABEROAdManager.Instance.IsUnityAdsReady ("rewardedVideoZone")) {			
			Debug.Log("success video");
			var options = new ShowOptions { pause = true, resultCallback = result => {					
				// The Coin component is added only to call IncreaseCoin and is destroyed right
				// afterwards.
				base.gameObject.AddComponent<Coin>().IncreaseCoin(500);
				Destroy(base.gameObject.GetComponent<Coin>());
				GameManager.Instance.SaveCurrentCoin();
				GameManager.Instance.SetGetCoin();
				GameManager.Instance.SetVideoAdTime();
			}};
			DRABEROAdManager.Instance.ShowUnityAds("rewardedVideoZone", options);		
		}
	  
		SetButtonImage ();		
	}

	/// <summary>
	/// Refreshes the whole store for the current m_isPoo value. Unlike OnClickPoo, it sets the item
	/// images before the selection labels.
	/// </summary>
	public void StorePoo()
	{
		ButtonOpen ();
		SetTabColor ();		
		SetButtonImage ();
		GetPlayPooId ();
		ResetItemListPosition ();
	}

	/// <summary>
	/// Labels the item whose name matches the stored player id SELECTED and gives it the selected
	/// color, and sets every other item's text to SELECT. It does nothing on the coin tab.
	/// </summary>
	void GetPlayPooId()
	{
		if (m_isPoo) {
			int playerId = GameManager.Instance.GetPlayerId ();

			for (int i = 0, count = m_itemList.Count; i < count; ++i) {

				// Item names must be integers, or int.Parse throws.
				if (int.Parse(m_itemList[i].gameObject.name) == playerId) {					
					m_itemList[i].SetText("SELECTED");
					m_itemList[i].SetBtnSelectedColor();
				}
				else
					m_itemList[i].SetText("SELECT");
			}
		}
	}

	void ButtonOpen()
	{
		m_tabPoo.gameObject.SetActive (m_isPoo);
		m_tabCoin.gameObject.SetActive (!m_isPoo);
	}

	/// <summary>
	/// Refreshes only the items of the visible tab; each item works out its own look from the
	/// ownership state.
	/// </summary>
	void SetButtonImage()
	{		
		if (!m_isPoo) {
			
			int count = m_itemCoinList.Count;
			for (int i = 0; i < count; i++) {					
				m_itemCoinList [i].SetImageCoin ();
			}
			
		} 
		else {
			
			int count = m_itemList.Count;
			for (int i = 0; i < count; i++) {			
				m_itemList[i].SetImagePoo();			
			}
		}															
	}

	void ResetItemListPosition()
	{
		if (m_isPoo)
			m_scrollPoo.ResetPosition ();
		else
			m_scrollCoin.ResetPosition ();
	}

	/// <summary>
	/// Marks pooId SELECTED, resets other owned items to SELECT, and leaves unowned items
	/// untouched. It then stores the id, updates the title sprite and tells the game manager the
	/// selection.
	/// </summary>
	void SetSelect(int pooId)
	{
		// Here i holds the item count and j is the index.
		for (int i = m_itemList.Count, j = 0; j < i; j++)
		{			
			if (int.Parse(m_itemList[j].gameObject.name) == pooId)
			{
				m_itemList[j].SetText("SELECTED");
				m_itemList[j].SetBtnSelectedColor();
			}
			else if (m_itemList[j].IsSelectPossible())
			{
				m_itemList[j].SetText("SELECT");
				m_itemList[j].SetBtnSelectColor();
			}
		}
		
		GameManager.Instance.SetPlayerId (pooId);
		UIManager.Instance.SetTitleDraw (pooId);
		GameManager.Instance.SelectPoo(pooId);
	}

	/// <summary>
	/// With either unlimited-coin product owned, the item is granted for free. Otherwise it needs
	/// playerCoin &gt;= price: 500 coins buys a 500-coin item and leaves 0, while 499 fails and
	/// returns false without charging anything.
	/// </summary>
	bool BuyPoo(char pooId, int price)
	{
		int playerCoin = GameManager.Instance.GetAmountCoins ();
		if (PurchaseManager.Instance.IsProductPurchased ("coininfinity") || PurchaseManager.Instance.IsProductPurchased ("noadscoininfinity")) {
			string mergePoos = merge(pooId);
			GameManager.Instance.BuyPoo (mergePoos);
			return true;
		}
		if (playerCoin >= price) {				
			GameManager.Instance.DecreaseCoin(price);
			GameManager.Instance.SetGetCoin();
			string mergePoos = merge(pooId);
			GameManager.Instance.BuyPoo (mergePoos);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Writes the digit into the owned-items string at its own index. For example, if the string
	/// were "000000", merge('3') would give "000300"; SetImagePoo treats slot i as owned when that
	/// character parses to i. The string must be longer than the digit, or the write throws.
	/// </summary>
	string merge(char pooId)
	{
		string havePoo = GameManager.Instance.HavePoo ();
		char[] array = havePoo.ToCharArray ();
		int pos = int.Parse (pooId.ToString ());
		array [pos] = pooId;

		// Starting from null works, because appending a char to a null string yields that char as
		// text.
		string mergePoo = null;
		for (int i = 0; i < array.Length; i++) {
			mergePoo += array[i];
		}
		return mergePoo;
	}

	public void SetIsPoo(bool isPoo)
	{
		m_isPoo = isPoo;
	}
		
	/// <summary>
	/// Swaps the highlight between the two tab buttons and labels, then makes both buttons apply
	/// their new default color at once.
	/// </summary>
	void SetTabColor()
	{
		if (m_isPoo)
		{
			m_btPoo.defaultColor = new Color(255 / 255f, 255/255f, 255/255f, 255/255f);
			m_btCoin.defaultColor = new Color(142 / 255f, 215 / 255f, 238 / 255f, 255 / 255f);
			m_lbPoo.color = new Color(37 / 255f, 191 / 255f, 215 / 255f, 255 / 255f);
			m_lbCoin.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);

		}
		else
		{
			m_btPoo.defaultColor = new Color(142 / 255f, 215 / 255f, 238 / 255f, 255 / 255f);
			m_btCoin.defaultColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
			m_lbPoo.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
			m_lbCoin.color = new Color(37 / 255f, 191 / 255f, 215 / 255f, 255 / 255f);
		}
		m_btPoo.UpdateColor (true, true);
		m_btCoin.UpdateColor(true, true);
	}

	public void OnPurchaseCoinInfinity(string purchaseId, bool isSuccess)
	{
		if (!isSuccess) {
			Debug.Log ("Purchase Fail!! >> CoinInfinity");
			return;
		}

		SetButtonImage ();
		// SetCoins shows Infinity instead of this argument once an unlimited product reports as
		// purchased.
		UIManager.Instance.uiCoin.SetCoins (0);
		Debug.Log ("Purchase Success!! >> CoinInfinity");
	}

	/// <summary>
	/// Same as the unlimited-coin handler, plus turning on no-ads in the ad manager.
	/// </summary>
	public void OnPurchaseNoAdsCoinInfinity(string purchaseId, bool isSuccess)
	{
		if (!isSuccess) {
			Debug.Log ("Purchase Fail!! >> CoinInfinity + Noads");
			return;
		}
		
		SetButtonImage ();
		UIManager.Instance.uiCoin.SetCoins (0);
		DRABEROAdManager.Instance.ActivateNoAds ();
		Debug.Log ("Purchase Success!! >> CoinInfinity + Noads");
	}

	/// <summary>
	/// Goes through OnClickBack so that the Close override re-enables touch.
	/// </summary>
	public override bool OnBackPressed()
	{
		if (IsActive ()) {			
			OnClickBack();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each frame on the coin tab, refreshes only the video item so its countdown and readiness
	/// stay current. Unity calls Update only while the store is active.
	/// </summary>
	void Update()
	{
		if (!m_isPoo) {			
			m_itemCoinList[3].SetImageCoin ();									
		}
	}

}

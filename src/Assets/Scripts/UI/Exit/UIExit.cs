/*
 * Quit confirmation dialog: opening shows a middle banner ad and turns touch input off, and
 * closing turns both back. Yes saves all game data first, because Application.Quit ends the app
 * right after.
 */
using UnityEngine;

public class UIExit : UIBase
{
	private UIButton m_btNo;
	private UIButton m_btYes;


	public void Initialize()
	{
		m_btYes = transform.FindChild( "BtYes" ).GetComponent<UIButton>();
		m_btNo = transform.FindChild( "BtNo" ).GetComponent<UIButton>();
	}

	public override void Open()
	{
		// 상속받은 오픈받는 함수
		base.gameObject.SetActive( true );

		m_btYes.UpdateColor( true ,true );
		m_btNo.UpdateColor( true , true );

		PelbeLor.DRABEROAdManager.Instance.ShowAdMobMiddleBanner();
		PelbeLor.TouchManager.Instance.isTouchEnabled = false;
	}

	public override void Close()
	{
        PelbeLor.TouchManager.Instance.isTouchEnabled = true;
		PelbeLor.DRABEROAdManager.Instance.HideAdMobMiddleBanner();
		// 상속받은 닫는 함수
		base.gameObject.SetActive( false );
	}

	public void OnClickBtYes()
	{
		GameManager.Instance.SaveAll();
		Application.Quit();
	}

	public void OnClickBtNo()
	{
		Close();
		PelbeLor.DRABEROAdManager.Instance.HideAdMobMiddleBanner();
	}

	/// <summary>
	/// Back acts like No and returns true; while the dialog is inactive it returns false, leaving
	/// the press to other handlers.
	/// </summary>
	public override bool OnBackPressed()
	{
		if ( IsActive() )
		{
			OnClickBtNo();
			return true;
		}
		return false;
	}
}

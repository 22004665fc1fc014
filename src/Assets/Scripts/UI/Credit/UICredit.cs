/*
 * Credits panel that shows and hides the shared uiBack object with itself; back is consumed only
 * while it is open.
 */
using UnityEngine;

public class UICredit : UIBase
{
	public void Initialize()
	{
	}

	public void OnClickBack()
	{
		UIManager.Instance.uiBack.SetActive( false );
		Close();
	}

	public override void Open()
	{
		gameObject.SetActive( true );
		UIManager.Instance.uiBack.SetActive( true );
	}

	public override bool OnBackPressed()
	{
		if ( IsActive() )
		{
			OnClickBack();
			return true;
		}
		return false;
	}
}

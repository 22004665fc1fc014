using UnityEngine;
using PelbeLor.Library.Unity;

public class UIBtPause : UIBase {

	public void Initialize()
	{
	
	}
	
	public void OnClickPause()
	{
		GameManager.Instance.PauseGame();
	}
}

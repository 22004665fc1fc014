/*
 * Pause button screen whose click handler asks the game manager to pause the game.
 */
using UnityEngine;

public class UIBtPause : UIBase {

	public void Initialize()
	{
	
	}
	
	public void OnClickPause()
	{
		GameManager.Instance.PauseGame();
	}
}

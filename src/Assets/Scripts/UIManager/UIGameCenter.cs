/*
 * Game-service panel that blocks game touch input while it is shown and passes its buttons on to
 * the leaderboard and achievement screens. Open and Close switch the touch flag and the panel's
 * visibility together.
 */
using UnityEngine;
using PelbeLor;

public class UIGameCenter : UIBase
{

	// Build game center
	public void Initialize()
    {

    }

    // Open
    public override void Open()
    {
        TouchManager.Instance.isTouchEnabled = false;
        gameObject.SetActive(true);
    }

    // Close
    public override void Close()
    {
        TouchManager.Instance.isTouchEnabled = true;
        gameObject.SetActive(false);
    }

    //===============================================Button Event Start===============================================
    // Back
    public void OnClickBack()
	{
		Close ();
	}
	
	// Leaderboards
	public void OnClickLeaderboards()
	{
        GameServiceManager.Instance.ShowLeaderBoardsUI();
	}
	
	// Achievements
	public void OnClickAchievements()
	{
        GameServiceManager.Instance.ShowAchivmentsUI();
    }

    /// <summary>
    /// Returns true only when the panel was open and has now been closed, so the caller knows the
    /// back press was used here. False lets the press go on to another handler.
    /// </summary>
    public override bool OnBackPressed()
    {
        if (IsActive())
        {
            Close();
            return true;
        }
        return false;
    }
    //===============================================Button Event End=================================================

}

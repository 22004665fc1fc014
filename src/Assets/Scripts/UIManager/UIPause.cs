/*
 * Pause panel: opening it pauses the game, shows a middle banner ad and blocks touches, and
 * closing reverses each step and writes UIManager state fields. Resume closes the panel, while
 * Stop hands the game to GameManager and only hides the banner.
 */
using UnityEngine;
using PelbeLor;

public class UIPause : UIBase
{
    private UIButton m_btResume;
    private UIButton m_btStop;

	// Build UIPause
	public void Initialize()
    {
        m_btResume = transform.FindChild("BtResume").GetComponent<UIButton>();
        m_btStop = transform.FindChild("BtStop").GetComponent<UIButton>();
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        // Refreshes both buttons' colors each time the panel appears.
        m_btStop.UpdateColor(true, true);
        m_btResume.UpdateColor(true, true);
        SystemManager.Instance.Pause();
        DRABEROAdManager.Instance.ShowAdMobMiddleBanner();
        TouchManager.Instance.isTouchEnabled = false;
        UIManager.Instance.m_isStart = true;
    }

    public override void Close()
    {
        DRABEROAdManager.Instance.HideAdMobMiddleBanner();
        SystemManager.Instance.Resume();
        TouchManager.Instance.isTouchEnabled = true;
        UIManager.Instance.m_uiState = 1;
        gameObject.SetActive(false);
    }

    //===============================================Button Event Start===============================================
    // Resume
    public void OnClickResume()
	{
		Close();
	}

    // Stop
    public void OnClickBtStop()
    {
        GameManager.Instance.Stop();
        DRABEROAdManager.Instance.HideAdMobMiddleBanner();
    }

    public override bool OnBackPressed()
    {
        if (IsActive())
        {
            // Back acts as Resume while the panel is open and reports the press as handled.
            OnClickResume();
            return true;
        }
        return false;
    }
    //===============================================Button Event End=================================================
}

/*
 * Options panel that shows and toggles the sound and sensitivity settings stored in OptionManager,
 * opens the credits and restores purchases. Like the other panels, it blocks game touches while
 * open.
 */
using UnityEngine;
using PelbeLor;

public class UIOption : UIBase
{
    private UILabel m_lbSound;
    private UILabel m_lbSensitivity;

    bool m_initialize;

	// Build Option UI
	public void Initialize()
    {
        // The flag stays false during the UpdateSound call below, so that call only shows the
        // stored setting instead of flipping it.
        m_initialize = false;
        m_lbSound       = transform.FindChild("LbSound").GetComponent<UILabel>();
        m_lbSensitivity = transform.FindChild("LbSensitivity").GetComponent<UILabel>();

        UpdateSound();
        SetSensitivityText("SENSITIVITY x" + OptionManager.Instance.Sensitivity);
        m_initialize = true;
	}

	//===============================================Button Event Start===============================================
	// Sound Switch
	public void OnClickSound()
	{
        UpdateSound();
	}

	public void OnClickReStorePurchases()
	{
		PurchaseManager.Instance.Restore ();
	}

	// Sensitivity Switch ( x1, x2, x3 )
	public void OnClickSensitivity()
	{
	    // Cycles 1 → 2 → 3 → 1. A stored negative value such as -1 gives 0 here and is forced to 1
	    // below.
	    int sensitivity = OptionManager.Instance.Sensitivity % 3 + 1;
		
		if (sensitivity == 0)
			sensitivity = 1;
		
		OptionManager.Instance.Sensitivity = sensitivity;
		SetSensitivityText("SENSITIVITY x" + sensitivity);
	}

	// Back
	public void OnClickBack()
	{
		Close ();
	}

    // Credit
    public void OnClickCredit()
    {
        UIManager.Instance.uiCredit.Open();
    }
    //===============================================Button Event End=================================================

	//Set sensitivity label of option
	private void SetSensitivityText(string str)
	{
		m_lbSensitivity.text = str;
	}

	private void UpdateSound()
	{
        // Every click after Initialize flips the stored sound setting before the label is redrawn
        // from it.
        if (m_initialize)
            OptionManager.Instance.SoundEnable = !OptionManager.Instance.SoundEnable;

		if(OptionManager.Instance.SoundEnable == true)
		{
			m_lbSound.text = "SOUND ON";
		}
		else
		{
			m_lbSound.text = "SOUND OFF";
		}
	}

    public override void Open()
    {
        gameObject.SetActive(true);
        TouchManager.Instance.isTouchEnabled = false;
    }

    public override void Close()
    {
        TouchManager.Instance.isTouchEnabled = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true when the open panel was closed by the back press.
    /// </summary>
    public override bool OnBackPressed()
    {
        if (IsActive())
        {
            OnClickBack();
            return true;
        }
        return false;
    }
}

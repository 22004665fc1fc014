/*
 * Result screen that shows the round's score, the coins earned and the best time. NewRecord
 * chooses between two layouts, and for a record it hides the best-time row and raises the
 * new-record notice.
 */
using UnityEngine;
using PelbeLor;

public class UIResult : UIBase
{
    private UILabel m_lbScore;
    private UILabel m_lbGetCoins;
    private UILabel m_lbBest;
    private UILabel m_lbGetCoinsText;
    private UILabel m_lbBestText;

	// Build Result UI
	public void Initialize()
    {
        m_lbScore = transform.FindChild("LbScore").GetComponent<UILabel>();
        m_lbGetCoins = transform.FindChild("LbGetCoins").GetComponent<UILabel>();
        m_lbBest = transform.FindChild("LbBest").GetComponent<UILabel>();
        m_lbGetCoinsText = transform.FindChild("LbGetCoinsText").GetComponent<UILabel>();
        m_lbBestText = transform.FindChild("LbBestText").GetComponent<UILabel>();
	}

    // New Record 판단
    public void NewRecord(bool isNewRecord)
    {
        if (isNewRecord)
        {
            // Hides the best row before InitLbPosition moves the remaining labels up into the gap
            // it leaves.
            m_lbBest.gameObject.SetActive(false);
            m_lbBestText.gameObject.SetActive(false);
            UIManager.Instance.NoticeNewRecord();
        }
        else
        {
            m_lbBest.gameObject.SetActive(true);
            m_lbBestText.gameObject.SetActive(true);
        }

        InitLbPosition(isNewRecord);
    }

    public void InitLbPosition(bool isNewRecord)
    {
        // Record layout puts the score at y 175 and the coin row at 95, leaving the hidden best
        // labels where they are. The normal layout uses 250, 160 and 100. Captions sit at x -95
        // and values at x 137.
        if (isNewRecord)
        {
            m_lbScore.transform.localPosition = new Vector3(0f, 175f, 0f);
            m_lbGetCoins.transform.localPosition = new Vector3(137f, 95f, 0f);
            m_lbGetCoinsText.transform.localPosition = new Vector3(-95f, 95f, 0f);
        }
        else
        {
            m_lbScore.transform.localPosition = new Vector3(0f, 250f, 0f);
            m_lbGetCoins.transform.localPosition = new Vector3(137f, 160f, 0f);
            m_lbGetCoinsText.transform.localPosition = new Vector3(-95f, 160f, 0f);
            m_lbBest.transform.localPosition = new Vector3(137f, 100f, 0f);
            m_lbBestText.transform.localPosition = new Vector3(-95f, 100f, 0f);
        }
    }

	// Update my Record
	public void SetScore(float score)
    {
        // For example, 12.3456 shows as "12.346s".
        m_lbScore.text = score.ToString("F3") + "s";
    }

	// Update best record
	public void SetBest(float best)
    {
		m_lbBest.text = best.ToString("F3") + "s";
    }

    // Update get coins
    public void SetResultGetCoins(int coins)
    {
        m_lbGetCoins.text = coins.ToString();
    }
}

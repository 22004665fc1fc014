/*
 * Finds the best-score label once in Initialize, then shows a score with three decimals and an "s"
 * suffix.
 */
using UnityEngine;

public class UIBest : UIBase 
{
	UILabel m_lbBest;

	public void Initialize()
	{
		m_lbBest = transform.FindChild ("LbBest").GetComponent<UILabel>();
	}

	public void SetBest(float score)
	{
		m_lbBest.text = score.ToString("F3") + "s";
	}
}

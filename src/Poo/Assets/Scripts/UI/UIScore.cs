/*
 * Finds the score label once in Initialize and shows a score with three decimals and an "s"
 * suffix.
 */
using UnityEngine;

public class UIScore : UIBase {

	UILabel m_lbScore;

	public void Initialize()
	{
		m_lbScore = transform.FindChild ("LbScore").GetComponent<UILabel>();		
	}

	public void SetScore(float score)
	{
		m_lbScore.text = score.ToString ("F3") + "s";
	}
}

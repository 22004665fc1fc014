/*
 * Shows m_pooSet[id] as the title's poo sprite; an id outside the array throws.
 */
using UnityEngine;

public class UITitle : UIBase 
{
	UI2DSprite m_Poo;
	Vector3 m_startPos;
	
	public Sprite[] m_pooSet;

	public void Initialize()
	{
		m_Poo = transform.FindChild("Poo").GetComponent<UI2DSprite>();		
	}

	public void SetTitleDraw(int id)
	{
		m_Poo.sprite2D = m_pooSet [id];
	}		
}

/*
 * Moves a sprite to the positions handed to MoveFingerPrint, clamped so it stays on screen
 * horizontally and between the screen bottom and the control bar vertically. Initialize computes
 * these limits and remembers the start position that InitPosition restores.
 */
using UnityEngine;

public class FingerPrint : MoveBase
{
	Vector3 m_initPos;
	float m_destroyPositionYA;
	float m_destroyPositionYB;

	public override void Initialize()
	{
		CameraRange( );
		float posY = GetControlBarHeightPosition( );
		float sizeY = gameObject.GetComponent<SpriteRenderer>( ).bounds.size.y / 2.0f;
		float sizeX = gameObject.GetComponent<SpriteRenderer>( ).bounds.size.x / 2.0f;
		DestroyPosition = CameraWidth - sizeX;
		m_destroyPositionYA = -CameraHeight + sizeY * 2.0f;
		m_destroyPositionYB = posY - sizeY;

		m_initPos = transform.position;
	}

	public override void InitPosition()
	{
		transform.position = m_initPos;
	}

	public void MoveFingerPrint( Vector3 pos )
	{
		if ( Mathf.Abs( pos.x ) > DestroyPosition )
		{
			// Clamps to the limit on the same side: with a limit of 4.5, x = -6 becomes -4.5.
			pos.x = DestroyPosition * IsPositive( pos.x );
		}

		if ( pos.y < m_destroyPositionYA )
		{
			pos.y = m_destroyPositionYA;
		}

		if ( pos.y > m_destroyPositionYB )
		{
			pos.y = m_destroyPositionYB;
		}

		transform.position = pos;
	}

	public float FingerPrintPosX()
	{
		return transform.position.x;
	}

	int IsPositive( float x )
	{
		return ( 0 < x ) ? 1 : -1;
	}
}

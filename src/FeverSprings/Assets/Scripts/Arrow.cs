/*
 * Steps this object sideways by 15 units every 0.3 seconds, left when the rotation's y component
 * is zero and right otherwise, and snaps it back to its start x after two steps: from x 0 moving
 * right it goes 0, 15, 30, then back to 0.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	private Vector3 m_initPos;
	private int m_speed;
	private float m_timer;

	void Start()
	{
		m_initPos = transform.localPosition;
		if ( 0 == transform.rotation.y )
		{
			m_speed = -15;
		}
		else
		{
			m_speed = 15;
		}

		m_timer = 0.3f;
	}

	void Update()
	{
		m_timer -= Time.deltaTime;
		if ( 0 >= m_timer )
		{
			m_timer = 0.3f;
			Move( );
		}
	}

	void Move()
	{
		Vector3 position = transform.localPosition;
		if ( Mathf.Abs( position.x ) >= Mathf.Abs( m_initPos.x + m_speed * 2 ) )
		{
			position.x = m_initPos.x;
		}
		else
		{
			position.x += m_speed;
		}
		transform.localPosition = position;
	}
}

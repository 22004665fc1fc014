/*
 * Drives a spawned dog. It waits 2.5 seconds, barks once, then runs right from off-screen until it
 * reaches a point just inside the left edge. It pauses there for half a second, walks back left at
 * half speed, and deactivates itself far off-screen so isReusable reports it free. Awake derives
 * every size and limit from the camera width, and InitGameEnvironment resets the per-spawn state.
 */
using UnityEngine;

public class Dog : MoveBase,PelbeLor.Library.IObjectPool
{
	private float m_speed;
	private float m_startWaitTime;
	private float m_stopTime;
	private float m_stopPosX;
	private bool m_isMove;
	private bool m_sound;
	private float m_speed1;
	private float m_speed2;
	private float m_objHeight;

	void Awake()
	{
		CameraRange( );
		var localScale = new Vector3( CameraWidth / 2.8f, CameraWidth / 2.8f, 1.0f );
		transform.localScale = localScale;

		Vector3 entent = transform.FindChild( "Dog" ).GetComponent<SpriteRenderer>( ).bounds.extents;
		// The stop point sits just inside the left edge: with CameraWidth 5 and a half-width of 1,
		// the dog stops at x = -(5 - 0.85) = -4.15.
		m_stopPosX = -1.0f * ( CameraWidth - entent.x * 0.85f );
		DestroyPosition = -1.0f * CameraWidth * 2.4f;
		m_speed1 = CameraWidth * 0.04f;
		m_speed2 = -1.0f * m_speed1 * 0.5f;
		m_objHeight = entent.y;
	}

	void Update()
	{
		if ( 0.0f <= m_startWaitTime )
		{
			m_startWaitTime -= Time.deltaTime;
			return;
		}

		if ( m_sound )
		{
			m_sound = false;
			SoundManager.Instance.PlayDog( );
		}

		if ( m_isMove )
		{
			Move( );
		}

		// Reaching the stop point halts movement. When the pause runs out, the dog is snapped to
		// the stop point and reversed, so on later frames its x is below m_stopPosX and this
		// branch is skipped.
		if ( transform.position.x >= m_stopPosX )
		{
			m_isMove = false;
			m_stopTime -= Time.deltaTime;
			if ( 0.0f >= m_stopTime )
			{
				m_isMove = true;
				m_speed = m_speed2;

				Vector3 position = transform.position;
				position.x = m_stopPosX;
				transform.position = position;
			}
		}
		else if ( transform.position.x < DestroyPosition )
		{
			gameObject.SetActive( false );
		}
	}

	void Move()
	{
		if ( 0.0f == Time.timeScale )
		{
			return;
		}

		Vector3 position = transform.position;
		position.x += m_speed;
		transform.position = position;
	}

	/// <summary>
	/// Raises the dog by half its sprite height, so it only lands on the ground if the spawner has
	/// already set its position.
	/// </summary>
	public override void InitPosition()
	{
		Vector3 position = transform.position;
		position.y += m_objHeight;
		transform.position = position;
	}

	public override void InitGameEnvironment()
	{
		m_stopTime = 0.5f;
		m_isMove = true;
		m_startWaitTime = 2.5f;
		m_sound = true;
		m_speed = m_speed1;
	}

	public bool isReusable()
	{
		return !gameObject.activeSelf;
	}
}

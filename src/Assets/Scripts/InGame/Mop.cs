using UnityEngine;

/// <summary>
/// Pooled mop. After a start delay it slides in, is held at m_stopPosX, then wobbles side to side.
/// </summary>
public class Mop : MoveBase, PelbeLor.Library.IObjectPool 
{
	private float m_speed = 0;

	private float m_startWaitTime = 0;		// 대기시간

	private float m_stopPosX = 0;			// 멈추는 위치

	private bool m_flag = false;

	private float m_swapTime = 0;			// 좌우로 이동하는 시간

	private float m_speed1 = 0;
	private float m_speed2 = 0;
	private float m_speed3 = 0;

	private float m_objHeight = 0;			// 오브젝트 높이.높이의 2/3값 만큼 y축 위치에서 떨어짐



	private float m_initX = 0;				// 초기 이동 수식값

	// Use this for initialization
	private void Awake()
	{
		// 카메라 영역
		CameraRange();

		// 길이 스케일
		Vector3 scale = new Vector3(CameraWidth / 2.8f, CameraWidth / 2.8f, 1f);
		transform.localScale = scale;

		Vector3 extents = (transform.FindChild("Mop").GetComponent<SpriteRenderer>().bounds.extents);

		// 멈추는 위치
		m_stopPosX = CameraWidth - extents.x * 0.5f;

		// 파괴되는 위치
		DestroyPosition = CameraWidth * 2.4f;

		m_speed1 = CameraWidth * 0.04f;
		// Per-frame steps, not scaled by deltaTime. With CameraWidth 5: speed1 0.2, speed2 -0.1,
		// speed3 -0.05.
		m_speed2 = -1f * m_speed1 * 0.5f;
		m_speed3 = m_speed2 * 0.5f;

		m_objHeight = extents.y*2f / 3f;

		m_initX = CameraWidth * 0.3f;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if ( Time.timeScale == 0 )
		{
			return;
		}

		// Counts down from the 2.5 s set in InitGameEnvironment and stays frozen until the wait
		// drops below zero.
		if ( m_startWaitTime >= 0 )
		{
			m_startWaitTime -= Time.deltaTime;
			return;
		}

		// 움직임
		Move();

		// 파괴되야 할 경우
		if ( Mathf.Abs( transform.position.x ) > DestroyPosition )
		{
			// Deactivating makes isReusable true, so the pool can hand this instance out again.
			gameObject.SetActive( false );
		}
	}

	private void Move()
	{
		Vector3 pos = transform.position;

		// 멈추는 위치일경우
		if ( transform.position.x < m_stopPosX )
		{
			// Past the stop point x is clamped and the wobble phase starts; m_speed is never
			// applied again until reset.
			pos.x = m_stopPosX;
			transform.position = pos;
			m_flag = true;
		}

		else if ( m_flag )
		{ 
			// Each 1.1 s cycle moves +0.5*speed1 per frame while m_swapTime > 0, then -0.25*speed1
			// for 0.4 s, then reloads 0.7 s.
			m_swapTime -= Time.deltaTime;

			// 1
			if ( m_swapTime > 0 )
			{
				pos.x -= m_speed2;
				transform.position = pos;

			}

			// 2
			else if ( m_swapTime > -0.4f )
			{
				pos.x += m_speed3;
				transform.position = pos;

			}

			// 초기화
			else
			{
				m_swapTime = 0.7f;
			}

		}

		else
		{
			pos.x -= m_speed;
			transform.position = pos;
		}
	}

	/// <summary>
	/// 오브젝트 초기 위치 함수
	/// </summary>
	public override void InitPosition()
	{
		Vector3 pos = transform.position;
		pos.x += m_initX;
		pos.y += m_objHeight;
		transform.position = pos;
	}

	/// <summary>
	/// 게임 환경 초기화 함수
	/// </summary>
	public override void InitGameEnvironment()
	{
		m_startWaitTime = 2.5f;
		m_swapTime = 0.7f;
		m_flag = false;
		m_speed = m_speed1;
	}

	
	public bool isReusable()
	{
		return !gameObject.activeSelf;
	}
}

using UnityEngine;
using PelbeLor.Library;

public class Warning : MoveBase, PelbeLor.Library.IObjectPool
{
	private float m_speed = 0;

	private float m_stopTime = 0;		// 오른쪽 면에 멈춘 시간

	private float m_stopPosX = 0;		// 오른쪽 끝 위치?

	private bool m_isMove = false;

	private bool m_first = false;

	private float m_speed1 = 0;
	private float m_speed2 = 0;

	private float m_objHeight = 0;

	// Use this for initialization
	private void Awake()
	{
		// 카메라 영역
		CameraRange();

		// 길이 스케일
		Vector3 scale = new Vector3( CameraWidth/2.8f, CameraWidth / 2.8f, 1f );
		transform.localScale = scale;

		Vector3 extents = ( transform.FindChild( "Warning" ).GetComponent<SpriteRenderer>().bounds.extents );

		// 멈추는 위치
		m_stopPosX = CameraWidth - extents.x;

		m_first = false;

		m_speed1 = CameraWidth * 0.02f;
		m_speed2 = CameraWidth * -0.02f;

		m_objHeight = extents.y*5;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if ( Time.timeScale == 0 )
		{
			return;
		}

		// 움직임
		if ( m_isMove )
		{
			Move();
		}

		// 멈추는 위치에 도달한 경우
		if ( Mathf.Abs( transform.position.x ) <= m_stopPosX )
		{
			m_isMove = false; // 멈춤

			m_stopTime -= Time.deltaTime;

			if ( m_stopTime <= 0 )
			{
				gameObject.SetActive( false );
			}

			return; // 리턴
		}
	}

	/// <summary>
	/// 움직임 함수
	/// </summary>
	private void Move()
	{
		Vector3 pos = transform.position;
		pos.x -= m_speed;
		transform.position = pos;
	}

	public override void InitPosition()
	{
		Vector3 pos = transform.position;
		pos.y += m_objHeight;
		transform.position = pos;
	}

	/// <summary>
	/// 게임 환경 초기화
	/// </summary>
	public override void InitGameEnvironment()
	{
		// Direction is chosen only on this instance's first init. Reuse keeps it even if the
		// player has changed sides.
		if ( !m_first )
		{
			float xPos = GameManager.Instance.GetPlayerPosition();

			if ( xPos > 0 )
			{
				// A player on the right gives a positive speed, and Move subtracts it, so the
				// warning travels left.
				m_speed = m_speed1;
			}
			else
			{
				m_speed = m_speed2;
			}

			m_first = true;
		}

		
		

		m_isMove = true;
		m_stopTime = 2.0f;

	}

	public bool isReusable()
	{
		return !gameObject.activeSelf;
	}
}

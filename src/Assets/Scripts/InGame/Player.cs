using UnityEngine;


/// <summary>
/// 유저 대상의 클래스
/// </summary>
public class Player : MoveBase
{
	public Sprite deadPoo = null;

	private float m_powerTime = 0;

	private float m_itemTimeRate = 0;

	// 죽었는지 아닌지 판단
	private bool m_isDead = false;

	/// <summary>
	/// 초기화 순서를 배열 순서로 하지 못해서 일단 Awake()로 초기화
	/// </summary>
	private void Awake()
	{
		gameObject.SetActive( true );

		// 카메라 범위
		CameraRange();

		// 목적지
		float xPos = GetCameraRange().x;

		// 플레이어 크기
		Vector3 playerSize = GetPlayerSize();

		// 파괴되는 위치
		DestroyPosition = xPos - playerSize.x;

		// 크기 설정
		TitleSize();

		// 위치 설정
		TitlePosition();
		ItemTime();
	}

	// Update is called once per frame
	private void Update()
	{
		// Before the game starts, the player is snapped onto the ground every frame.
		if ( !UIManager.Instance.IsStart() )
		{
			// 땅 아래로 간다.
			ChangePositionY();

			return;
		}

		if ( m_isDead )
		{
			// While dying, time speed follows height: 0 at y = 0, reaching 1 at a quarter of the
			// camera's y range. With range 5, y = 0.625 gives 0.5.
			float deadEffect = Mathf.Abs( transform.position.y / GetCameraRange().y * 4f );
			Time.timeScale = deadEffect;

			// 파괴 될 영역
			if ( Mathf.Abs( transform.position.y ) > Mathf.Abs( GetCameraRange().y / 4f ) )
			{
				// Normal time is restored before the game finishes, since timeScale is global.
				Time.timeScale = 1f;				// 자기 자신의 Time 값 초기화

				GameManager.Instance.FinshGame();
			}
			return;
		}

		// 끝

		// 파워 변신이면??
		if ( m_powerTime > 0 )
		{
			// 파워 변신 똥
			PowerPoo();

			// 시간
			m_powerTime -= Time.deltaTime;

			// 아이템 시간 골드바 구현
			GameManager.Instance.SetItemTimer( m_powerTime );

			// 변신 끝
			if ( m_powerTime <= 0 )
			{
				LostPower();
			}
		}
	}

	/// <summary>
	/// 플레이어 초기 위치
	/// </summary>
	public override void InitPosition()
	{
		float xPos = GameManager.Instance.FingerPrintPosX();
		transform.position = new Vector3( xPos,0,-2 );
	}

	/// <summary>
	/// 게임 환경 초기화 함수
	/// </summary>
	public override void InitGameEnvironment()
	{
		GameSize();

		m_powerTime = 0;

		// 문서에 의해 버프 아이템 시간이 max 10초 이므로 기본 3초로 설정해놓음
		ItemTime();

		m_isDead = false;
	}


	// 인 게임 시작시 크기 설정
	public void GameSize()
	{
		// 길이 스케일
		Vector3 scale = new Vector3( CameraWidth / 8.4f, CameraWidth / 8.4f , 1f );
		transform.localScale = scale;

		// This depends on the instantiated prefab's exact name. A renamed prefab skips the size
		// reduction.
		if(gameObject.name == "Player4(Clone)")
		{
			DecreaseSize();
		}

		ChangePositionY();
	}

	// 타이틀 사이즈 설정
	public void TitleSize()
	{
		transform.localScale = new Vector3( 1f, 1f );
	}

	// 타이틀 캐릭터 위치 설정
	public void TitlePosition()
	{
		transform.position = new Vector3( 0, 1.2f );
	}

	private Vector3 GetPlayerSize()
	{
		return gameObject.GetComponent<SpriteRenderer>().bounds.extents;
	}

	private int GetRate( Collider2D collider )
	{
		int rate = GameManager.Instance.GetGetCoinRate();
		// A collider named "Pipe" pays its parent Pipe's Coin; anything else pays 200. Rate 2 with
		// Coin 3 gives 6.
		if ( collider.name == "Pipe" )
			rate *= collider.transform.parent.GetComponent<Pipe>().Coin;
		else
			rate *= 200;

		return rate;
	}

	private void OnTriggerEnter2D( Collider2D collider )
	{
		if ( !collider.CompareTag( "ControlBar" ) )
		{
			ColliderEffect col = collider.gameObject.GetComponent<ColliderEffect>();

			// 득점 대상
			if ( collider.CompareTag( "Dead" ) )
			{
				if ( m_powerTime > 0 )
				{
					int rate = GetRate( collider );
					// A Coin component is added only to call IncreaseCoin, then removed in the
					// same frame.
					gameObject.AddComponent<Coin>().IncreaseCoin( 1 * rate );

					Destroy( gameObject.GetComponent<Coin>() );

					UIManager.Instance.NoticeGetCoins( ( 1 * rate ) , collider.name );
					SoundManager.Instance.PlayCoin();
					collider.transform.parent.gameObject.SetActive( false );
					GameManager.Instance.DestroyCoin( collider );
				}
				else
				{
					// Any child object counts as a shield here.
					GameManager.Instance.DestroyEnemy( collider );
					SoundManager.Instance.PlayCollision();

					// 쉴드가 있는 경우
					if ( transform.childCount > 0 )
					{
						// 쉴드 소멸
						GameManager.Instance.DestroyShield();

						// 적 없애기
						collider.transform.parent.gameObject.SetActive( false );

						GameManager.Instance.ItemShieldDecrease();
						SoundManager.Instance.PlayDestroyShield();
					}
					else
					{
						col.DoEffect();
					}
				}

			}
			else
			{
				col.DoEffect();
			}
		}
	}

	// 파워 변신 중일 때
	private void ChangeColor()
	{
		// This flickers every 0.1 s of remaining power between 0.5 grey and full colour.
		int rate = ( (int)( m_powerTime * 10 % 2 ) == 0 ? 1 : 2 );
		gameObject.GetComponent<SpriteRenderer>().color = new Color( 0.5f * rate ,
			0.5f * rate ,
			0.5f * rate ,
			1f );
	}

	// 캐릭터 스케일 줄었다 커지는 함수
	private void ChangeScale( float x )
	{
		Vector3 scale = transform.localScale;

		scale.x += x;
		scale.y += x;

		transform.localScale = scale;
	}

	// 캐릭터 y 위치 그라운드에 맞게 위치
	private void ChangePositionY()
	{
		Vector3 position = transform.position;
		position.y = GetControlBarHeightPosition() + GetPlayerSize().y;
		transform.position = position;
	}

	// 파워 변신 중일 때 연출
	private void PowerPoo()
	{
		// 파워 변신 끝나기 직전인 경우
		if ( m_powerTime <= 0.5f )
		{
			// 점점 작아짐
			ChangeScale( -1.4f * Time.deltaTime );

			// 컬러도 원래 상태로
			ChangeColor();

			// 포지션도 조정
			ChangePositionY();
		}

		// 파워 변신 끝나기 전
		else if ( transform.localScale.x <= 1 )
		{
			// Grows 1.4 scale units per second until x passes 1. The last 0.5 s shrinks it at the
			// same rate.
			ChangeScale( 1.4f * Time.deltaTime );

			// 포지션도 조정
			ChangePositionY();
		}


	}

	// 파워 변신 끝
	private void LostPower()
	{
		m_powerTime = 0;

		// 컬러 원래대로
		gameObject.GetComponent<SpriteRenderer>().color = new Color( 1,1,1,1 );

		// 크기 원상복귀
		GameSize();

		// 포지션 원상복귀
		ChangePositionY();
	}

	// 파워 타임 설정
	public void SetPowerTime()
	{
		// Both branches add the same amount, so a pickup always extends the remaining time by 3 s,
		// or 6 s at doubled rate.
		if ( m_powerTime > 0 )
		{
			// 겹치면 그대로 이어줌
			m_powerTime = m_powerTime + ( 3f * m_itemTimeRate );
		}

		// 처음 버프
		else
		{
			m_powerTime = m_powerTime + ( 3f * m_itemTimeRate );
		}
	}

	public void ItemTimeIncrease()
	{
		m_itemTimeRate = 2f;
	}

	public void ItemTime()
	{
		m_itemTimeRate = 1f;
	}

	public void DecreaseSize()
	{
		Vector3 scale = transform.localScale;
		scale *= 0.8f;
		transform.localScale = scale;
	}

	public void DoDeadMotion()
	{
		m_isDead = true;
		// Physics takes over and the collider is removed so no further triggers fire. The 0.1 time
		// scale is replaced next Update by the height formula.
		rigidbody2D.isKinematic = false;
		Destroy( GetComponent<PolygonCollider2D>() );
		rigidbody2D.velocity = new Vector3( 0 , 2 );
		Time.timeScale = 0.1f;
		StopAnim();
	}

	public bool IsDead()
	{
		return m_isDead;
	}

	public float PlayerDestroyPosition()
	{
		return DestroyPosition;
	}

	private void StopAnim()
	{
		Destroy( GetComponent<Animator>() );
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = deadPoo;
	}
}

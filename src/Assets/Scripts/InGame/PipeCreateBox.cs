using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library;

/// <summary>
/// 비닐 봉지 생성 상자
/// </summary>
public class PipeCreateBox : MoveBase
{
	// 생성되는 혁신이
	public GameObject[] m_enemy = null;

	// 혁신이 리스트
	private List<GameObject> m_enemyList = null;

	// 소환 시간 리스트
	private Dictionary<int,UpdateTimer> m_createTimer = null;

	// 파이프 소환 범위
	private float m_pipeCreateRange = 0;

	// 슬로우 타임
	private float m_slowTime = 0;

	// 아이템 타임 배율
	private float m_itemTimeRate = 0;

	// 해당 혁신의 기본 소환 시간
	private float[] m_kHitTime;

	// 사물 오브젝트 풀
	private Dictionary<int, ObjectPool<Pipe>> m_pipePool = null;

	// 초기화 함수
	public override void Initialize()
	{
		// 카메라 영역 길이 구하기
		CameraRange();

		float posY = CameraHeight * 1.2f;

		transform.position = new Vector3( CameraWidth , posY );

		// 혁신이 소환 범위
		m_pipeCreateRange = CameraWidth * 2f / 29;

		// 혁신이 소환 시간
		m_enemyList = new List<GameObject>();

		// 혁신이 소환 갯수 리스트
		m_createTimer = new Dictionary<int, UpdateTimer>();

		// 시간의 경우
		// 혁신들의 기본 시간 종류 만큼 생성하여 시간의 기준으로 잡는다
		m_kHitTime = new float[m_enemy.Length+1];
		// Keys 0 and 1 both get 0.8 s, and key i from 2 on gets i - 0.2 (1.8, 2.8, 3.8). The
		// length is m_enemy.Length + 1, so keys line up with the pool keys below.
		for ( int i=0; i<m_kHitTime.Length; ++i )
		{
			if ( i == 0 )
			{
				// 컨트롤 바는 각각 생성 타이머의 관리방식이 다르기때문에 명시적으로 작성
				m_kHitTime[ i ] = ( i ) + 0.8f;
			} 
			else
			{
				m_kHitTime[ i ] = ( i - 1 ) + 0.8f;
			}

		}

		// 문서에 의해 버프 아이템 시간이 max 10초 이므로 기본 3초로 설정해놓음
		ItemTime();

		// Update looks up m_pipePool by every timer key, so the pool keys must cover
		// 0..m_kHitTime.Length-1. Keys 0 and 1 share prefab 0, and key 4 spawns at the player.
		m_pipePool = new Dictionary<int , ObjectPool<Pipe>>();
		m_pipePool.Add( 0 , new ObjectPool<Pipe>( 6 ,createPipe0 , initializePipe0 ) );
		m_pipePool.Add( 1 , new ObjectPool<Pipe>( 6 ,createPipe0, initializePipe0 ) );
		m_pipePool.Add( 2 , new ObjectPool<Pipe>( 3 ,createPipe1, initializePipe0 ) );
		m_pipePool.Add( 3 , new ObjectPool<Pipe>( 2 ,createPipe2, initializePipe0 ) );
		m_pipePool.Add( 4 , new ObjectPool<Pipe>( 2 ,createPipe3, initializePipe1 ) );

		// Inactive means no Update and no spawning until InitGameEnvironment reactivates it.
		gameObject.SetActive( false );
	}

	private void Update()
	{
		int size = m_createTimer.Count;
		
		// Timer keys are added as 0..Count-1, which is what lets the dictionary be indexed by the
		// loop counter.
		for ( int i=0; i<size; ++i )
		{
			// 파이프 생성 타이머
			if ( m_createTimer[i].Update( Time.deltaTime ) )
			{
				// 적 소환
				CreateEnemy( i );

				// 적 스폰 속도 조절 함수
				ControlCreateSpeed( i , m_createTimer[i]);
			}
		}

		// 아이템 슬로우 타이머
		if ( m_slowTime > 0 )
		{
			// The remaining time goes to GameManager every frame for the item display, and is
			// clamped to zero once it goes under.
			m_slowTime -= Time.deltaTime;
			GameManager.Instance.SetItemTimer( m_slowTime );

			if ( m_slowTime < 0 )
			{
				m_slowTime = 0;
			}
		}
	}

	// 적 소환 속도 조절 함수  
	// 시간이 지남에 따라 다리에 표시되는 파이프의 품목들이 늘어날수록 소환 속도도 증가함
	private void ControlCreateSpeed( int key , UpdateTimer timer)
	{
		float hitTime = 0;

		// 슬로우 코드
		if ( m_slowTime > 0 )
		{
			// Stretches the interval by up to 3x: full slow (3*rate s left) turns 0.8 s into 2.4
			// s, and half left gives 1.6 s.
			hitTime = m_kHitTime[key] + 2*( m_kHitTime[key] * ( m_slowTime / ( 3f * m_itemTimeRate ) ) );
		}
		else
		{
			hitTime = m_kHitTime[key];
		}

		// 난이도 x 배율 조절로 파이프 생성시간 조절
		float currentScore = GameManager.Instance.GetCurrentScore();
		// The score cuts up to 2/3 s, capped at score 60. Score 30 cuts 1/3 s, so key 0 goes 0.8
		// to about 0.47 s.
		timer.kHitTime = hitTime - ( ( currentScore > 60 ? 1 : currentScore/60 ) * 2f / 3f);
	}

	private void CreateEnemy( int key )
	{
		UIManager.Instance.SetStart();

		m_pipePool[key].PopObject();
	}

	/// <summary>
	/// 상자 위치를 랜덤으로 바꾸는 함수
	/// </summary>
	private void MoveRandomPosition()
	{
		int position = Random.Range( 0 , 30 );

		Vector3 pos = transform.position;

		// The int Range excludes 30, giving slots 0..29 of width 2W/29. Slot 0 is x = -W and slot
		// 29 is x = +W.
		pos.x = position * m_pipeCreateRange - CameraWidth;
		pos.y = CameraHeight * 1.3f;

		transform.position = pos;
	}

	/// <summary>
	/// 특정 포지션에 파이프 생성 배치
	/// </summary>
	private void MoveToPlayerPosition()
	{
		Vector3 pos = transform.position;

		// 유저의 x포지션 값을 얻어와 대입
		pos.x = GameManager.Instance.GetPlayerPosition();
		pos.y = CameraHeight * 1.5f;

		transform.position = pos;
	}

	public override void InitGameEnvironment()
	{
		gameObject.SetActive( true );

		m_createTimer.Clear();

		// 혁신들의 기본 시간 종류 만큼 생성하여 시간의 기준으로 잡는다
		for ( int i=0; i<m_kHitTime.Length; ++i )
		{
			m_createTimer.Add( i, new UpdateTimer( m_kHitTime[i] ) );
		}

		m_slowTime = 0;

		ItemTime();
	}

	public override void InitPosition()
	{
		Vector3 pos;
		pos = new Vector3();
		pos.x = -CameraWidth;
		pos.y = CameraHeight;
		transform.position = pos;
	}

	/// <summary>
	/// 적을 파괴
	/// </summary>
	public void DestoryPipe()
	{
		int size = m_enemyList.Count;
		// m_enemyList holds every instance any pool created, so all pipes are hidden and become
		// reusable.
		for ( int i=0; i<size; ++i )
		{
			// 죽는 모션을 추가함에 따라 삭제시키지않고
			// 비활성화 시킴
			m_enemyList[i].SetActive( false );
		}
	}

	public List<GameObject> GetEnemyList()
	{
		return m_enemyList;
	}

	public void SetEnemySlow()
	{
		for ( int i = 0; i < m_pipePool.Count; i++ )
		{
			for ( int j = 0; j < m_pipePool[i].m_objectPoolList.Count; j++ )
			{
				// This marks pooled pipes too, including inactive ones. A reused pipe restarts
				// slowed while slow time remains, since InitGameEnvironment does not clear IsSlow.
				m_pipePool[i].m_objectPoolList[j].GetComponent<Pipe>().IsSlow = true;
			}
		}
	}

	/// <summary>
	/// 슬로우 시간 설정
	/// </summary>
	public void SetSlowTime()
	{
		// Pickups stack: each adds 3 s, or 6 s after ItemTimeIncrease.
		m_slowTime += 3f * m_itemTimeRate;
	}

	public float GetSlowTime()
	{
		return m_slowTime;
	}

	public void ItemTimeIncrease()
	{
		m_itemTimeRate = 2f;
	}

	public void ItemTime()
	{
		m_itemTimeRate = 1f;
	}


	private Pipe createPipe0()
	{
		GameObject enemyObj = null;
		// The instance is created inactive so isReusable reports it free until the pool
		// initializes it.
		enemyObj = Instantiate( m_enemy[0] ,
				transform.position ,
				Quaternion.identity ) as GameObject;

		enemyObj.SetActive( false );

		if ( null != enemyObj )
		{
			m_enemyList.Add( enemyObj );
		}

		return enemyObj.GetComponent<Pipe>();
	}

	private Pipe createPipe1()
	{
		GameObject enemyObj = null;
		enemyObj = Instantiate( m_enemy[1] ,
				transform.position ,
				Quaternion.identity ) as GameObject;

		enemyObj.SetActive( false );

		if ( null != enemyObj )
		{
			m_enemyList.Add( enemyObj );
		}

		return enemyObj.GetComponent<Pipe>();
	}

	private Pipe createPipe2()
	{
		GameObject enemyObj = null;
		enemyObj = Instantiate( m_enemy[2] ,
				transform.position ,
				Quaternion.identity ) as GameObject;

		enemyObj.SetActive( false );

		if ( null != enemyObj )
		{
			m_enemyList.Add( enemyObj );
		}

		return enemyObj.GetComponent<Pipe>();
	}

	private Pipe createPipe3()
	{
		GameObject enemyObj = null;
		enemyObj = Instantiate( m_enemy[3] ,
				transform.position ,
				Quaternion.identity ) as GameObject;

		enemyObj.SetActive( false );

		if ( null != enemyObj )
		{
			m_enemyList.Add( enemyObj );
		}

		return enemyObj.GetComponent<Pipe>();
	}

	private void initializePipe0( Pipe pipe )
	{
		MoveRandomPosition();

		// The box moves first, and the pipe then takes the box's new position.
		pipe.transform.position = transform.position;
		pipe.InitGameEnvironment();
		pipe.gameObject.SetActive( true );
	}

	private void initializePipe1( Pipe pipe )
	{
		MoveToPlayerPosition();

		pipe.transform.position = transform.position;
		pipe.InitGameEnvironment();
		pipe.gameObject.SetActive( true );
	}
}

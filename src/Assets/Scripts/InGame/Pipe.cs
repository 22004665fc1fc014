using UnityEngine;

public class Pipe : MoveBase ,PelbeLor.Library.IObjectPool
{
	public float Speed = 0;

	public float Speed2 = 0;

	public int Coin = 1;

	public bool IsSlow = false;

	private float m_speed = 0;

	// Use this for initialization
	private void Awake()
	{
		// 사이즈
		CameraRange();

		// 길이 스케일
		Vector3 scale = new Vector3(CameraWidth / 2.8f, CameraWidth / 2.8f, 1f);
		transform.localScale = scale;

		// 조작바 터렛
		float controlBarTowerPosY = GetControlBarHeightPosition();

		float scaleY = transform.FindChild("Pipe").GetComponent<SpriteRenderer>().bounds.size.y;

		DestroyPosition = controlBarTowerPosY - scaleY;

		// The random speed is picked once per instance in Awake, so a pooled pipe keeps it on
		// every reuse.
		if ( Speed2 != 0 )
		{
			Speed = Random.Range( Speed ,Speed2 );
		}

		// Scaled by screen height, per frame. Speed 1 with CameraHeight 5 falls 0.175 units a
		// frame.
		Speed *= CameraHeight * 0.035f;

		m_speed = Speed;

		IsSlow = false;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if ( Time.timeScale == 0 )
		{
			return;
		}
		Slow();

		Move();

		// 파괴되야할 경우
		if ( transform.position.y < DestroyPosition )
		{
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// 슬로우
	/// </summary>
	private void Slow()
	{
		if ( IsSlow )
		{
			float slowTime = GameManager.Instance.GetSlowTime();

			if ( slowTime > 0 )
			{
				// With 3 s of slow left the pipe falls at a quarter speed. When IsSlow clears,
				// m_speed stays at its last slowed value until InitGameEnvironment.
				m_speed = Speed / ( slowTime + 1 );
			} 
			else
			{
				IsSlow = false;
			}
		}
	}



	/// <summary>
	/// 하늘에서 내려오는 함수
	/// </summary>
	private void Move()
	{
		Vector3 position = transform.position;
		position.y -= m_speed;
		transform.position = position;
	}

	/// <summary>
	/// 게임 환경 초기화 함수
	/// </summary>
	public override void InitGameEnvironment()
	{
		m_speed = Speed;
	}

	public bool isReusable()
	{
		return !gameObject.activeSelf;
	}
}

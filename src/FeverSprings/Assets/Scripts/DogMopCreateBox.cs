/*
 * Spawns a ground hazard on whichever side of the screen the player has stayed for five seconds: a
 * warning plus a mop on the right, or a warning plus a dog on the left. Update first asks
 * CheckPlayerPosition whether the hold time has run out. MoveToGound then moves this box just
 * off-screen on the player's side at control-bar height, and the pooled objects are popped there.
 * Every instance the create callbacks make is kept in m_dogMopList, so DestoryDogMop can hide them
 * all when a game ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogMopCreateBox : MoveBase
{
	public GameObject dog;
	public GameObject Mop;
	public GameObject[ ] warning;

	/// <summary>
	/// Every dog, mop and warning instantiated by the create callbacks, active or not.
	/// </summary>
	List<GameObject> m_dogMopList;
	/// <summary>
	/// Seconds left before a spawn; restarted at 5 whenever the player crosses sides.
	/// </summary>
	float m_holdingTime;
	float m_pastPositionX;
	Dictionary<int, PelbeLor.Library.ObjectPool<Mop>> m_mopPool;
	Dictionary<int, PelbeLor.Library.ObjectPool<Dog>> m_dogPool;
	Dictionary<int, PelbeLor.Library.ObjectPool<Warning>> m_waringPool;

	public override void Initialize()
	{
		CameraRange( );

		m_dogMopList = new List<GameObject>( );

		m_mopPool = new Dictionary<int, PelbeLor.Library.ObjectPool<Mop>>( );
		m_mopPool.Add( (int)DirectionType.HORIZONTAL_RIGHT, new PelbeLor.Library.ObjectPool<Mop>( 1, new PelbeLor.Library.ObjectPool<Mop>.CreateFunc( CreateMop ), new PelbeLor.Library.ObjectPool<Mop>.InitializeFunc( InitializeMop ) ) );

		m_dogPool = new Dictionary<int, PelbeLor.Library.ObjectPool<Dog>>( );
		m_dogPool.Add( (int)DirectionType.HORIZONTAL_RIGHT, new PelbeLor.Library.ObjectPool<Dog>( 1, new PelbeLor.Library.ObjectPool<Dog>.CreateFunc( CreateDog ), new PelbeLor.Library.ObjectPool<Dog>.InitializeFunc( InitializeDog ) ) );

		m_waringPool = new Dictionary<int, PelbeLor.Library.ObjectPool<Warning>>( );
		m_waringPool.Add( (int)DirectionType.HORIZONTAL_LEFT, new PelbeLor.Library.ObjectPool<Warning>( 1, new PelbeLor.Library.ObjectPool<Warning>.CreateFunc( CreateWarningLeft ), new PelbeLor.Library.ObjectPool<Warning>.InitializeFunc( InitializeWarning ) ) );
		m_waringPool.Add( (int)DirectionType.HORIZONTAL_RIGHT, new PelbeLor.Library.ObjectPool<Warning>( 1, new PelbeLor.Library.ObjectPool<Warning>.CreateFunc( CreateWarningRight ), new PelbeLor.Library.ObjectPool<Warning>.InitializeFunc( InitializeWarning ) ) );
		// Stays inactive until InitGameEnvironment, so Update does not run between Initialize and
		// the start of a game.
		gameObject.SetActive( false );
	}

	void Update()
	{
		if ( !CheckPlayerPosition( ) )
		{
			return;
		}

		int direction = MoveToGound( );
		if ( 1 == direction )
		{
			m_waringPool[ (int)DirectionType.HORIZONTAL_RIGHT ].PopObject( );
			m_mopPool[ (int)DirectionType.HORIZONTAL_RIGHT ].PopObject( );
		}
		else
		{
			m_waringPool[ (int)DirectionType.HORIZONTAL_LEFT ].PopObject( );
			m_dogPool[ (int)DirectionType.HORIZONTAL_RIGHT ].PopObject( );
		}
	}

	bool CheckPlayerPosition()
	{
		float positionX = GameManager.Instance.GetPlayerPosition( );
		// The signs are multiplied: staying on one side gives 1 and counts down, while a crossing
		// gives -1 and restarts the timer. Moving from -0.5 to 0.3 gives -1 * 1 = -1, so the timer
		// resets. An x of exactly 0 counts as the left side.
		if ( 0 < IsPositive( positionX ) * IsPositive( m_pastPositionX ) )
		{
			m_holdingTime -= Time.deltaTime;
		}
		else
		{
			m_holdingTime = 5.0f;
		}

		m_pastPositionX = positionX;

		if ( 0.0f >= m_holdingTime )
		{
			m_holdingTime = 5.0f;
			return true;
		}

		return false;
	}

	int IsPositive( float x )
	{
		return ( 0 < x ) ? 1 : -1;
	}

	int MoveToGound()
	{
		float positionX = GameManager.Instance.GetPlayerPosition( );
		// The spawn side matches the player's side, and 1.8 camera widths puts the box off-screen.
		int direction = ( 0 < positionX ) ? 1 : -1;

		Vector3 position;
		position = new Vector3( );
		position.x = direction * CameraWidth * 1.8f;
		position.y = GetControlBarHeightPosition( );
		transform.position = position;

		return direction;
	}

	public override void InitGameEnvironment()
	{
		m_holdingTime = 5.0f;
		gameObject.SetActive( true );
	}

	public override void InitPosition()
	{
		float positionX = CameraWidth * 1.5f;
		transform.position = new Vector3( positionX, 0.0f );
	}

	public void DestoryDogMop()
	{
		int dogmopCount = m_dogMopList.Count;
		for ( int i = 0; i < dogmopCount; ++i )
		{
			m_dogMopList[ i ].SetActive( false );
		}
	}

	Mop CreateMop()
	{
		// Created hidden, so it only appears once the initialize callback activates it.
		GameObject dogmop = null;
		dogmop = Instantiate( Mop, transform.position, Quaternion.identity ) as GameObject;
		dogmop.SetActive( false );

		if ( null != dogmop )
		{
			m_dogMopList.Add( dogmop );
		}
		return dogmop.GetComponent<Mop>( );
	}

	void InitializeMop( Mop mop )
	{
		mop.gameObject.SetActive( true );
		mop.transform.position = transform.position;
		mop.InitPosition( );
		mop.InitGameEnvironment( );
	}

	Dog CreateDog()
	{
		GameObject dog = null;
		dog = Instantiate( this.dog, transform.position, Quaternion.identity ) as GameObject;
		dog.SetActive( false );

		if ( null != dog )
		{
			m_dogMopList.Add( dog );
		}
		return dog.GetComponent<Dog>( );
	}

	void InitializeDog( Dog dog )
	{
		dog.gameObject.SetActive( true );
		// Position is set before InitPosition, which raises the dog by half its height from this
		// box's ground level.
		dog.transform.position = transform.position;
		dog.InitPosition( );
		dog.InitGameEnvironment( );
	}

	Warning CreateWarningLeft()
	{
		GameObject warning = null;
		// Index 0 holds the left warning prefab and index 1 the right one.
		warning = Instantiate( this.warning[ 0 ], transform.position, Quaternion.identity ) as GameObject;
		warning.SetActive( false );

		if ( null != warning )
		{
			m_dogMopList.Add( warning );
		}
		return warning.GetComponent<Warning>( );
	}

	Warning CreateWarningRight()
	{
		GameObject warning = null;
		warning = Instantiate( this.warning[ 1 ], transform.position, Quaternion.identity ) as GameObject;
		warning.SetActive( false );

		if ( null != warning )
		{
			m_dogMopList.Add( warning );
		}
		return warning.GetComponent<Warning>( );
	}

	void InitializeWarning( Warning warning )
	{
		warning.gameObject.SetActive( true );
		warning.transform.position = transform.position;
		warning.InitPosition();
		warning.InitGameEnvironment( );
	}
}

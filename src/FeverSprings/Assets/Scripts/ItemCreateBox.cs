/*
 * Spawns falling coins and effect items from pools on two repeating timers, and turns live enemies
 * into coins on request. Each timed spawn moves this box to one of 30 evenly spaced slots along
 * the top edge and places the item there. The rate multiplier set by ItemCreateRateHigh or
 * ItemCreateRateLow is read only when InitGameEnvironment builds the timers, so it must be set
 * before that call. All created items are tracked, so DestoryItem can hide them at game end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ItemType
{
	COIN_NORMAL,
	COIN_RARE,
	COIN_EXTREME,
	ITEM_CHANGE_TO_COIN,
	ITEM_POWER,
	ITEM_SHIELD,
	ITEM_SLOW
}

public enum ItemCreateTimerType
{
	COIN,
	EFFECT
}

public class ItemCreateBox : MoveBase
{
	/// <summary>
	/// Prefabs indexed by ItemType, so the array must follow the enum order.
	/// </summary>
	public GameObject[ ] m_item = null;

	List<GameObject> m_itemList;
	/// <summary>
	/// Timers keyed by ItemCreateTimerType; Update relies on the keys being 0 and 1.
	/// </summary>
	Dictionary<int, UpdateTimer> m_createTimer;
	float m_itemCreateRange;
	float m_itemCreateRate;
	Dictionary<int, PelbeLor.Library.ObjectPool<Item>> m_itemPool;

	public override void Initialize()
	{
		CameraRange( );
		float posY = CameraHeight * 1.2f;
		transform.position = new Vector3( CameraWidth, posY );
		// Slot spacing for 30 slots: slot 0 is at -CameraWidth and slot 29 at 29 * 2W/29 - W = +W.
		m_itemCreateRange = 2.0f * CameraWidth / 29.0f;
		m_itemList = new List<GameObject>( );
		m_createTimer = new Dictionary<int, UpdateTimer>( );
		ItemCreateRateLow( );

		m_itemPool = new Dictionary<int, PelbeLor.Library.ObjectPool<Item>>( );
		m_itemPool.Add( (int)ItemType.COIN_NORMAL, new PelbeLor.Library.ObjectPool<Item>( 6, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateCoin0 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.COIN_RARE, new PelbeLor.Library.ObjectPool<Item>( 2, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateCoin1 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.COIN_EXTREME, new PelbeLor.Library.ObjectPool<Item>( 1, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateCoin2 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.ITEM_CHANGE_TO_COIN, new PelbeLor.Library.ObjectPool<Item>( 1, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateItem0 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.ITEM_POWER, new PelbeLor.Library.ObjectPool<Item>( 1, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateItem1 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.ITEM_SHIELD, new PelbeLor.Library.ObjectPool<Item>( 1, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateItem2 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		m_itemPool.Add( (int)ItemType.ITEM_SLOW, new PelbeLor.Library.ObjectPool<Item>( 1, new PelbeLor.Library.ObjectPool<Item>.CreateFunc( CreateItem3 ), new PelbeLor.Library.ObjectPool<Item>.InitializeFunc( InitializeItem ) ) );
		gameObject.SetActive( false );
	}

	void Update()
	{
		// Iterates keys 0 to Count-1, which matches the two timer keys. When a timer's Update
		// returns true, that kind of item is spawned.
		for ( int i = 0; i < m_createTimer.Count; i++ )
		{
			if ( m_createTimer[ i ].Update( Time.deltaTime ) )
			{
				CreateItem( i );
			}
		}
	}

	void CreateItem( int key )
	{
		int itemType;
		if ( (int)ItemCreateTimerType.COIN == key )
		{
			const int normalCoin = 75;
			const int rareCoin = 21;
			int randomNum = UnityEngine.Random.Range( 0, 100 );
			// randomNum runs from 0 to 99: 0-75 (76 values) gives a normal coin, 76-96 (21 values)
			// a rare one, and 97-99 (3 values) an extreme one.
			itemType = ( normalCoin >= randomNum ) ? (int)ItemType.COIN_NORMAL : ( normalCoin + rareCoin >= randomNum ) ? (int)ItemType.COIN_RARE : (int)ItemType.COIN_EXTREME;
		}
		else
		{
			// The int overload excludes the upper bound, so the +1 lets ITEM_SLOW be chosen; the
			// four effect items are equally likely.
			itemType = UnityEngine.Random.Range( (int)ItemType.ITEM_CHANGE_TO_COIN, (int)ItemType.ITEM_SLOW + 1 );
		}

		m_itemPool[ itemType ].PopObject( );
	}

	void MoveRandomPosition()
	{
		int objNum = UnityEngine.Random.Range( 0, 30 );
		Vector3 position = transform.position;
		position.x = objNum * m_itemCreateRange - CameraWidth;
		position.y = CameraHeight;
		transform.position = position;
	}

	public override void InitGameEnvironment()
	{
		gameObject.SetActive( true );
		// Cleared first because Add throws on an existing key when a new game starts. With the
		// high rate of 0.8, the intervals passed are 1.6 and 6.4 instead of 2 and 8.
		m_createTimer.Clear( );
		m_createTimer.Add( (int)ItemCreateTimerType.COIN, new UpdateTimer( 2.0f * m_itemCreateRate ) );
		m_createTimer.Add( (int)ItemCreateTimerType.EFFECT, new UpdateTimer( 8.0f * m_itemCreateRate ) );
	}

	public override void InitPosition()
	{
		Vector3 position;
		position = new Vector3( );
		position.x = -CameraWidth;
		position.y = CameraHeight;
		transform.position = position;
	}

	public void DestoryItem()
	{
		int itemCount = m_itemList.Count;
		for ( int j = 0; j < itemCount; ++j )
		{
			m_itemList[ j ].SetActive( false );
		}
	}

	public void ConvertEnemyToCoin( List<GameObject> objList )
	{
		for ( int i = 0; i < objList.Count; i++ )
		{
			// Only active enemies are converted. Each one is hidden and replaced by a coin at its
			// position, with the same odds as timed coins.
			if ( objList[ i ].activeSelf )
			{
				const int normalCoin = 75;
				const int rareCoin = 21;
				int randomNum = UnityEngine.Random.Range( 0, 100 );
				int itemType = ( normalCoin >= randomNum ) ? (int)ItemType.COIN_NORMAL : ( normalCoin + rareCoin >= randomNum ) ? (int)ItemType.COIN_RARE : (int)ItemType.COIN_EXTREME;

				Item coin = m_itemPool[ itemType ].PopObject( );
				// Overrides whatever spawn position the coin was given.
				coin.transform.position = objList[ i ].transform.position;
				objList[ i ].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Multiplies the timer intervals, so a smaller value means more frequent spawns.
	/// </summary>
	public void ItemCreateRateHigh()
	{
		m_itemCreateRate = 0.8f;
	}

	public void ItemCreateRateLow()
	{
		m_itemCreateRate = 1.0f;
	}

	Item CreateCoin0()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.COIN_NORMAL ], transform.position, Quaternion.identity ) as GameObject;
		// Created hidden; InitializeItem activates it after moving it to a random slot.
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateCoin1()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.COIN_RARE ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateCoin2()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.COIN_EXTREME ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateItem0()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.ITEM_CHANGE_TO_COIN ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateItem1()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.ITEM_POWER ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateItem2()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.ITEM_SHIELD ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	Item CreateItem3()
	{
		GameObject item = null;
		item = Instantiate( m_item[ (int)ItemType.ITEM_SLOW ], transform.position, Quaternion.identity ) as GameObject;
		item.SetActive( false );

		if ( null != item )
		{
			m_itemList.Add( item );
		}
		return item.GetComponent<Item>( );
	}

	void InitializeItem( Item item )
	{
		// The box is moved first, so the item takes the new slot position; y is the camera's top
		// edge.
		MoveRandomPosition( );
		item.transform.position = transform.position;

		item.gameObject.SetActive( true );
	}
}

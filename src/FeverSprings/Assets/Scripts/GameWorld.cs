/*
 * Holds one game run together. It owns the player and the pipe, item and dog-and-mop spawners,
 * starts and tears them down in a fixed order, and routes pickups such as shields, power, slow and
 * enemy-to-coin to the right object. Initialize looks the spawners up once. GameStart creates the
 * player and applies the character and UIManager item bonuses. GameFinished hides all pooled
 * objects, destroys the player and resets the shield count.
 */
using System.Collections.Generic;
using UnityEngine;

public enum PlayerID 
{
	MAGICAL_GIRL,
	JOCKEY,
	PRIEST,
	PIERROT,
	HANDSOME_MAN,
	DETECTIVE,
	CHILD,
	ASCETIC
}

public enum DirectionType
{
	HORIZONTAL_LEFT,
	HORIZONTAL_RIGHT
}

public class GameWorld : MonoBehaviour
{
	public Sprite[ ] shieldSet = null;
	public GameObject Shield = null;
	public GameObject[ ] playerSet = null;
	public GameObject destroyEnemy = null;
	public GameObject destroyShield = null;
	public GameObject destroyCoin = null;

	private Player m_player = null;
	private PipeCreateBox m_pipeCreateBox = null;
	private ItemCreateBox m_itemCreateBox = null;
	private DogMopCreateBox m_dogMopCreateBox = null;
	/// <summary>
	/// -1 means no shield, 0 to 3 select shieldSet sprites, and 4 is an overflow state that still
	/// shows sprite 3.
	/// </summary>
	private int m_ShieldCount;

	public void Initialize()
	{
		m_pipeCreateBox = transform.FindChild( "PipeCreateBox" ).GetComponent<PipeCreateBox>( );
		m_pipeCreateBox.Initialize( );

		m_itemCreateBox = transform.FindChild( "ItemCreateBox" ).GetComponent<ItemCreateBox>( );
		m_itemCreateBox.Initialize( );

		m_dogMopCreateBox = transform.FindChild( "DogMopCreateBox" ).GetComponent<DogMopCreateBox>( );
		m_dogMopCreateBox.Initialize( );

		InitShieldCount( );
	}

	public void GameStart()
	{
		gameObject.SetActive( true );
		CreatePlayer( );
		InitPlayer( );
		InitEnemyCreateBox( );
		// InitItemEffect must run before InitItemCreateBox, because the create rate is read when
		// the spawner builds its timers. The player must already exist for the shield effects.
		InitItemEffect( );
		InitItemCreateBox( );
		InitPlayerEffect( );
		UIManager.Instance.SetReady( );
	}

	public void DoDeadMotion()
	{
		m_player.DoDeadMotion( );
	}

	public void GameFinished()
	{
		m_pipeCreateBox.DestoryPipe( );
		m_dogMopCreateBox.DestoryDogMop( );
		m_itemCreateBox.DestoryItem( );
		gameObject.SetActive( false );
		// Pooled objects are only deactivated, while the player is destroyed and recreated by the
		// next GameStart.
		Destroy( m_player.gameObject );
		InitShieldCount( );
	}

	public void CreatePlayer()
	{
		int playerId = GameManager.Instance.GetPlayerId( );
		var player = Instantiate( playerSet[ playerId ] ) as GameObject;
		m_player = player.GetComponent<Player>( );
	}

	public void InitPlayer()
	{
		m_player.InitGameEnvironment( );
		m_player.InitPosition( );
	}

	public void InitEnemyCreateBox()
	{
		m_pipeCreateBox.InitGameEnvironment( );
		m_pipeCreateBox.InitPosition( );

		m_dogMopCreateBox.InitGameEnvironment( );
		m_dogMopCreateBox.InitPosition( );
	}

	public void InitItemCreateBox()
	{
		m_itemCreateBox.InitGameEnvironment( );
		m_itemCreateBox.InitPosition( );
	}

	void InitPlayerEffect()
	{
		int playerID = GameManager.Instance.GetPlayerId( );
		// Bonuses stack by ID order: every character after MAGICAL_GIRL gets one shield and every
		// one after JOCKEY a second. DETECTIVE ends with three calls, taking the count from -1 to
		// 2.
		if ( (int)PlayerID.MAGICAL_GIRL < playerID )
		{
			GetShield( );

			if ( (int)PlayerID.JOCKEY < playerID )
			{
				GetShield( );

				if ( (int)PlayerID.PIERROT == playerID )
				{
					GameManager.Instance.SetGetCoinRateIncrease( 2 );
				}
				else if ( (int)PlayerID.HANDSOME_MAN == playerID )
				{
				}
				else if ( (int)PlayerID.DETECTIVE == playerID )
				{
					GetShield( );
					m_player.ItemTimeIncrease( );
					m_pipeCreateBox.ItemTimeIncrease( );
				}
			}
		}
	}

	void InitItemEffect()
	{
		if ( UIManager.Instance.IsItemShield( ) )
		{
			GetShield( );
		}

		if ( UIManager.Instance.IsItemChance( ) )
		{
			m_itemCreateBox.ItemCreateRateHigh( );
		}
		else
		{
			m_itemCreateBox.ItemCreateRateLow( );
		}

		if ( UIManager.Instance.IsItemCoinDouble( ) )
		{
			GameManager.Instance.SetGetCoinRateIncrease( 10 );
		}
	}

	public float GetPlayerPosition()
	{
		return m_player.transform.position.x;
	}

	public void GetPower()
	{
		m_player.SetPowerTime( );
	}

	public void GetShield()
	{
		ItemShieldIncrease( );
		// A count of 0 means the first shield, which is created as the player's child; counts 1 to
		// 3 only swap its sprite. Once the count reaches the cap of 4, each shield instead pays 10
		// coins times the coin rate.
		if ( m_ShieldCount < 4 && m_ShieldCount >= 0 )
		{
			if ( 0 == m_ShieldCount )
			{
				var shield = Instantiate( Shield, this.transform.position, Quaternion.identity ) as GameObject;
				shield.transform.parent = m_player.transform;
				shield.transform.localPosition = new Vector3( 0.0f, -0.1f );
				shield.transform.localScale = new Vector3( 3.0f, 3.0f );
			}
			else
			{
				// The shield is expected to be the player's first child.
				GetPlayerTransform( ).GetChild( 0 ).GetComponent<SpriteRenderer>( ).sprite = shieldSet[ m_ShieldCount ];
			}
		}
		else
		{
			if ( 4 <= m_ShieldCount )
			{
				int coinRate = GameManager.Instance.GetGetCoinRate( );
				// A Coin component is attached only to call IncreaseCoin and is destroyed right
				// after.
				gameObject.AddComponent<Coin>( ).IncreaseCoin( 10 * coinRate );
				Destroy( gameObject.GetComponent<Coin>( ) );
				UIManager.Instance.NoticeGetCoins( 10 * coinRate, gameObject.name );
				SoundManager.Instance.PlayCoin( );
			}
		}
	}

	public void ItemShieldIncrease()
	{
		if ( 4 <= m_ShieldCount )
		{
			return;
		}
		m_ShieldCount += 1;
	}

	public void ItemShieldDecrease()
	{
		// From the overflow value 4 the count drops by two, to 2, one step below the sprite 3 that
		// was still showing. Falling to -1 removes the shield object.
		if ( 4 == m_ShieldCount )
		{
			m_ShieldCount -= 1;
		}
		m_ShieldCount -= 1;
		if ( -1 >= m_ShieldCount )
		{
			Destroy( GetPlayerTransform( ).GetChild( 0 ).gameObject );
		}
		else
		{
			GetPlayerTransform( ).GetChild( 0 ).GetComponent<SpriteRenderer>( ).sprite = shieldSet[ m_ShieldCount ];
		}
	}

	void InitShieldCount()
	{
		m_ShieldCount = -1;
	}

	public void GetEnemyToCoin()
	{
		List<GameObject> pipeList = GetEnemyList( );
		m_itemCreateBox.ConvertEnemyToCoin( pipeList );
	}

	public List<GameObject> GetEnemyList()
	{
		return m_pipeCreateBox.GetEnemyList( );
	}

	public Transform GetPlayerTransform()
	{
		return m_player.transform;
	}

	public void SetPlayerPosition( Vector3 pos )
	{
		m_player.transform.position = pos;
	}

	public float PlayerDestroyPosition()
	{
		return m_player.PlayerDestroyPosition( );
	}

	public void GetSlow()
	{
		m_pipeCreateBox.SetEnemySlow( );
		m_pipeCreateBox.SetSlowTime( );
	}

	public float GetSlowTime()
	{
		return m_pipeCreateBox.GetSlowTime( );
	}

	public void DestroyEnemy( Collider2D collider )
	{
		Vector3 pos = collider.transform.position;
		var destroy = Instantiate( destroyEnemy, pos, Quaternion.identity ) as GameObject;
		destroy.transform.localScale = new Vector3( 1.0f, 1.0f );
	}

	public void DestroyShield()
	{
		Vector3 pos = GetPlayerTransform( ).position;
		var destroy = Instantiate( destroyShield, pos, Quaternion.identity ) as GameObject;
		destroy.transform.localScale = new Vector3( 1.0f, 1.0f );
	}

	public void DestroyCoin( Collider2D collider )
	{
		Vector3 pos = collider.transform.position;
		var destroy = Instantiate( destroyCoin, pos, Quaternion.identity ) as GameObject;
		destroy.transform.localScale = new Vector3( 1.0f, 1.0f );
	}

	public bool IsDead()
	{
		return m_player.IsDead( );
	}
}

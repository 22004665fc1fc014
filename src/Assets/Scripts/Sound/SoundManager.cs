/*
 * Routes the game's sound requests to three child boxes under a scene object named SoundBox:
 * background music, general effects and enemy effects. Initialize must run before any other call,
 * since it finds and initializes each box; every other method forwards to one box. The
 * enemy-effect box starts closed, and EffectSoundEnable and EffectSoundDisable toggle only that
 * box by activating or deactivating its game object.
 */
using UnityEngine;
using PelbeLor.Library.Unity;

public class SoundManager : TMonoSingleton<SoundManager>
{
	private BackgrondSoundBox m_backgroundSoundBox = null;
	private EffectSoundBox m_effectSoundBox = null;
	private EnemyEffectSoundBox m_enemyEffectSoundBox = null;

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Initialize()
	{
		// If no active object is named SoundBox, Find returns null and the next line throws, so
		// that object must exist and be active here.
		GameObject soundBox = GameObject.Find( "SoundBox" );

		// 사운드
		m_backgroundSoundBox = soundBox.transform.FindChild( "BackgroundSoundBox" ).GetComponent<BackgrondSoundBox>();
		m_backgroundSoundBox.Initialize();

		m_effectSoundBox = soundBox.transform.FindChild( "EffectSoundBox" ).GetComponent<EffectSoundBox>();
		m_effectSoundBox.Initialize();

		m_enemyEffectSoundBox = soundBox.transform.FindChild( "EnemyEffectSoundBox" ).GetComponent<EnemyEffectSoundBox>();
		m_enemyEffectSoundBox.Initialize();

		// 초기 이펙트가 작동되는 시간 때문에 Disable 처리
		EffectSoundDisable();
	}

	public void PlayBGM( string bgm, bool loop )
	{
		m_backgroundSoundBox.PlayBGM( bgm, loop );
	}

	public bool IsPlayingBGM()
	{
		return m_backgroundSoundBox.IsPlayingBGM();
	}

	public string IsPlayingBGMName()
	{
		return m_backgroundSoundBox.IsPlayingBGMName();
	}

	public void EffectSoundDisable()
	{
		m_enemyEffectSoundBox.Close();
	}

	public void EffectSoundEnable()
	{
		m_enemyEffectSoundBox.Open();
	}

	public void PlayCoin()
	{
		m_effectSoundBox.PlayCoin();
	}

	public void PlayDestroyShield()
	{
		m_effectSoundBox.PlayDestroyShield();
	}

	public void PlayCollision()
	{
		m_effectSoundBox.PlayCollision();
	}

	public void PlayItem()
	{
		m_effectSoundBox.PlayItem();
	}

	public void PlayDog()
	{
		m_enemyEffectSoundBox.PlayDog();
	}
}

/*
 * Plays enemy effect clips looked up by name; Initialize leaves the object deactivated, and Open
 * and Close switch it on and off.
 */
using UnityEngine;

public class EnemyEffectSoundBox : MonoBehaviour
{
	public AudioClip[] m_audioClipSet = null;

	public void Initialize()
	{

		audio.loop = false;
		Close();
	}

	public void PlayDog()
	{
		audio.clip = FindSound( "Dog" );
		audio.Play();
	}

	private AudioClip FindSound( string soundName )
	{
		AudioClip clip = null;
		foreach ( AudioClip at in m_audioClipSet )
		{
			if ( at.name == soundName )
				clip = at;
		}

		return clip;
	}

	public void Open()
	{
		gameObject.SetActive( true );
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}
}

/*
 * Plays one-shot effect clips by name on this object's AudioSource; each call replaces the current
 * clip, cutting off a sound still playing.
 */
using UnityEngine;

public class EffectSoundBox : MonoBehaviour
{
	public AudioClip[] m_audioClipSet = null;

	public void Initialize()
	{
		audio.loop = false;
	}

	public void PlayCoin()
	{
		audio.clip = FindSound( "Coin" );
		// Volume is set on every call because the source keeps the last value, which the shield
		// sound sets to 1.
		audio.volume = 0.3f;
		audio.Play();
	}

	public void PlayDestroyShield()
	{
		audio.clip = FindSound( "DestroyShield" );
		audio.volume = 1f;
		audio.Play();
	}

	public void PlayCollision()
	{
	}

	public void PlayItem()
	{
		audio.clip = FindSound( "Coin" );
		audio.volume = 0.3f;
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

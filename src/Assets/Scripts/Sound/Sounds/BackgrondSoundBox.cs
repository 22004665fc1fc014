/*
 * Plays background music on this object's AudioSource, picking clips by name from the
 * inspector-assigned m_audioClipSet.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

public class BackgrondSoundBox : MonoBehaviour
{
	public AudioClip[] m_audioClipSet = null;

	public List<AudioClip> m_list;

	public void Initialize()
	{
		m_list = new List<AudioClip>();
		m_list.Add( FindSound( "GameMain" ) );
		m_list.Add( FindSound( "GameOver" ) );
	}

	public void PlayBGM( string bgm, bool loop )
	{
		audio.clip = FindSound( bgm );
		audio.loop = loop;
		audio.Play();
	}

	public bool IsPlayingBGM()
	{
		if ( audio.isPlaying )
			return true;
		return false;
	}

	public string IsPlayingBGMName()
	{
		return audio.clip.name;
	}

	/// <summary>
	/// Checks every clip and keeps the last one whose name matches, so with duplicate names the
	/// later entry wins; no match returns null.
	/// </summary>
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
}

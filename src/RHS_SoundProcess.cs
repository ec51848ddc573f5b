/*
 * Music and sound effects on the global object: a looping source for the music and one for the
 * effects, clips loaded from "RHS/Sound/<name>". The volumes are static and kept in PlayerPrefs.
 */
using UnityEngine;

public class RHS_SoundProcess : MonoBehaviour
{
	public static float m_fDefaultMusicVolume = 0.5f;
	public static float m_fDefaultSoundVolume = 0.5f;
	public static float m_fMusicVolume = m_fDefaultMusicVolume;
	public static float m_fSoundVolume = m_fDefaultSoundVolume;

	private static AudioSource m_MusicSource;
	private static AudioSource m_SoundSource;
	private static string m_sMusicName = string.Empty;

	void Awake()
	{
		m_MusicSource = gameObject.AddComponent<AudioSource>();
		m_MusicSource.loop = true;
		m_SoundSource = gameObject.AddComponent<AudioSource>();
		m_sMusicName = string.Empty;
	}

	public static void PlayMusic(string name)
	{
		// The tune already playing goes on without a restart.
		if(!m_MusicSource || name == m_sMusicName)
		{
			return;
		}
		m_sMusicName = name;
		m_MusicSource.clip = (AudioClip)Resources.Load("RHS/Sound/" + name, typeof(AudioClip));
		m_MusicSource.volume = m_fMusicVolume;
		m_MusicSource.Play();
	}

	public static void PlaySound(string name)
	{
		if(!m_SoundSource)
		{
			return;
		}
		// Played once, at the source's volume: the sound volume.
		m_SoundSource.volume = m_fSoundVolume;
		m_SoundSource.PlayOneShot((AudioClip)Resources.Load("RHS/Sound/" + name, typeof(AudioClip)), 1.0f);
	}

	/// <summary>
	/// Applies m_fMusicVolume to the music playing now.
	/// </summary>
	public static void ChangeMusicVolume()
	{
		if(m_MusicSource)
		{
			m_MusicSource.volume = m_fMusicVolume;
		}
	}

	public static void LoadConfig()
	{
		m_fMusicVolume = PlayerPrefs.GetFloat("RHS_MusicVolume", m_fDefaultMusicVolume);
		m_fSoundVolume = PlayerPrefs.GetFloat("RHS_SoundVolume", m_fDefaultSoundVolume);
	}

	public static void SaveConfig()
	{
		PlayerPrefs.SetFloat("RHS_MusicVolume", m_fMusicVolume);
		PlayerPrefs.SetFloat("RHS_SoundVolume", m_fSoundVolume);
	}
}

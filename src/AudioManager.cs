/*
 * Keeps the game's two audio sources and its ten effect clips behind a singleton that is made on
 * first use if none exists. The first instance to wake takes the slot and survives scene loads,
 * and any later one destroys its own object. Music and effects are muted from GameData.isMusic and
 * isSound. MuteAllClip silences both until UnMuteAllClip reads those flags again, and each effect
 * call checks isSound before it plays a one-shot.
 */
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; effects play only while sound is on.
/// </summary>
public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Goes up by one on every coin effect call, even while sound is off. Nothing in this class
	/// resets it.
	/// </summary>
	public static int coinClipCount;

	public AudioSource musicSource;
	public AudioSource effectSource;

	public AudioClip bonusClip, bridgeGrowthClip, bridgeLandClip, coinClip, collisionClip, newCharClip, newRecordClip, pointClip, receivePingClip, videoSuccessClip;

	#region Instance
	private static AudioManager m_instance = null;

	public static AudioManager _instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("AudioManager").AddComponent<AudioManager>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// The object is kept across loads even when it is a duplicate that was just marked for
	/// destruction.
	/// </summary>
	void Awake()
	{
		if(m_instance == null)
		m_instance = this;
		else if(m_instance != this) Destroy(gameObject);

		DontDestroyOnLoad(gameObject);
	}
	#endregion

	//Music starts after loading..
	public void DealyStart()
	{
		musicSource.Play();
	}

	public void MusicChange()
	{
		musicSource.mute = !GameData.isMusic;
	}

	public void SoundChange()
	{
		effectSource.mute = !GameData.isSound;
	}

	public void MuteAllClip()
	{
		musicSource.mute = true;
		effectSource.mute = true;
	}

	public void UnMuteAllClip()
	{
		// Restores each source from its own flag, so a source that was muted before MuteAllClip
		// stays muted afterwards.
		MusicChange();
		SoundChange();
	}

	void PlayEffect(AudioClip clip)
	{
		// This check is separate from effectSource.mute, so effects stay silent while isSound is
		// false even if SoundChange was never called.
		if (GameData.isSound)
			effectSource.PlayOneShot(clip);
	}

	public void Play_Effect_Bonus() { PlayEffect(bonusClip); }
	public void Play_Effect_BridgeGrowth() { PlayEffect(bridgeGrowthClip); }
	public void Play_Effect_BridgeLand() { PlayEffect(bridgeLandClip); }
	public void Play_Effect_Collision() { PlayEffect(collisionClip); }
	public void Play_Effect_NewCharEffect() { PlayEffect(newCharClip); }
	public void Play_Effect_NewRecord() { PlayEffect(newRecordClip); }
	public void Play_Effect_Point() { PlayEffect(pointClip); }
	public void Play_Effect_ReceivePing() { PlayEffect(receivePingClip); }
	public void Play_Effect_VideoSuccess() { PlayEffect(videoSuccessClip); }

	//Counts the coins of a run..
	public void Play_Effect_CoinEffect()
	{
		coinClipCount++;
		PlayEffect(coinClip);
	}
}

/*
 * Owns four audio sources, for music, effects, engine and voice lines, and exposes them to other
 * scripts through the static Instance.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;
	public AudioSource as_bg;
	public AudioSource as_sfx;
	public AudioSource as_car;
	public AudioSource as_vocals;

	public AudioClip clip_PlayButton, clip_OtherButton, clip_Car, clip_Coin, clip_Blast, clip_Particle;
	public AudioClip[] clip_Appreciation;

	public int totEnemyForVocal;

	#region Methods ( do not add main methods here)
	// **************** Awake ****************
	void Awake()
	{
		Instance = this;
	}
	// **************** Start ****************
	void Start()
	{
		as_bg.Play();
		// At startup, hands the other-button clip and 1f to the promotion config.
		PRIDALINPromotionExtraConfig.Instance.SetConfig(clip_OtherButton, 1f);
	}
	
	public void BackGroundSound()
	{
		// Music plays at 0.3 volume during play and 0.5 when paused.
		if(!UIScript._isPause)
			as_bg.volume = 0.3f;
		else
			as_bg.volume = 0.5f;
	}
	
	// **************** Play Car Sound ****************
	public void CarSound()
	{
		as_car.Play();
	}

	// **************** Stop Car Sound ****************
	public void StopCarSound()
	{
		as_car.Stop();
	}

	public void Play_SFX(AudioClip sfxclip)
	{
		// PlayOneShot lets effects overlap instead of replacing each other on the shared source.
		this.as_sfx.PlayOneShot(sfxclip, 1);
	}

	public void StopVocal()
	{
		as_vocals.Stop();
	}

	#endregion

		// in this function we play vocal forcefully
	public void play_vocals_Forcefully(AudioClip vocalClip)
	{
		as_vocals.Stop();
		as_vocals.clip = vocalClip;
		as_vocals.Play();
	}

			// in this func we play vocal if it is not playing yet
	public void play_vocals(AudioClip vocalClip)
	{
		// If a voice line is already playing, the new clip is dropped, not queued;
		// play_vocals_Forcefully cuts the current line off instead.
		if(!as_vocals.isPlaying)
		{
			as_vocals.clip = vocalClip;
			as_vocals.Play();
		}		
	}
}

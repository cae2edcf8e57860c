using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// Plays the button click sound of the promotion popups. SoundManager gives the clip.
	/// </summary>
	public class PRIDALINPromotionExtraConfig : PRIDALINSingleton<PRIDALINPromotionExtraConfig>
	{
		AudioClip clickSound;
		float volume;
		AudioSource source;

		/// <summary>
		/// Kept across scene loads.
		/// </summary>
		void Awake()
		{
			source = gameObject.AddComponent<AudioSource>();
			PRIDALINHandling.MakeChildOfPRIDALIN(transform);
		}

		public void SetConfig(AudioClip clip, float volume)
		{
			clickSound = clip;
			this.volume = volume;
		}

		/// <summary>
		/// Silent until SetConfig gave a clip.
		/// </summary>
		public void PlayBtnClickSound()
		{
			if (clickSound)
			{
				source.PlayOneShot(clickSound, volume);
			}
		}
	}
}

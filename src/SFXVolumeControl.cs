/*
 * Keeps this AudioSource at AudioManager's adjustment of its Inspector volume, reapplied every
 * physics step so changes to the sound settings take effect.
 */
using UnityEngine;

public class SFXVolumeControl : MonoBehaviour
{
	float orgVolume;
	AudioSource audioSource;

	void Awake()
	{
		audioSource = this.GetComponent<AudioSource>();
		// The original volume is stored once, so repeated adjustments start from it and do not
		// compound.
		orgVolume = audioSource.volume;

		audioSource.volume = AudioManager.Instance().AdjustSoundVolume(orgVolume);
	}

	void FixedUpdate()
	{
		audioSource.volume = AudioManager.Instance().AdjustSoundVolume(orgVolume);
	}
}

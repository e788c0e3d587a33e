using UnityEngine;

/// <summary>
/// On the Animator's object: plays the step sound on each PlayerStep animation event;
/// StopPlayerSteps cuts a step that is still sounding.
/// </summary>
public class PlayerSoundEvents : MonoBehaviour
{
	public AudioClip stepClip;
	public float volume = 0.5f;
	public Vector2 pitchRange = new Vector2(0.9f, 1.1f);

	AudioSource source;

	void Awake()
	{
		source = AudioManager.Instance().Add3DSource(gameObject);
		source.clip = stepClip;
	}

	void PlayerStep()
	{
		if (stepClip != null)
		{
			AudioManager.Instance().Play(source, volume, Random.Range(pitchRange.x, pitchRange.y), false);
		}
	}

	public void StopPlayerSteps()
	{
		source.Stop();
	}
}

/*
 * Runs a time-lapse until the clock's added seconds reach hoursUntilEvent hours. While not there
 * yet, holding left or right runs game time sixteen times faster and advances the clock, and up to
 * three looping music layers are blended by speed and by progress. Once the time is reached, time
 * scale goes back to 1 and the player's animator gets eventTriggerName. After eventDelay seconds
 * the layers stop, the aftermath loop starts through AudioManager and the player is put into
 * WorkingStandup.
 */
using UnityEngine;

public class ControllTimelapseByInput : MonoBehaviour 
{
    public AnalogClockAnimator clock;
    public int hoursUntilEvent = 24;
	public string eventTriggerName;
	public bool deactivateScriptOnEvent = false;
	public AudioClip musicLayer01, musicLayer02, musicLayer03;
	public AudioClip aftermathLoop;

	private AudioSource musicSrc01, musicSrc02, musicSrc03;
	private StoryPlayer storyPlayer;
	private Animator anim;
	private float eventDelay = 1.25f;
	private float eventDelayTimeStamp;
	private bool _doPlayerAnimation;
	private bool eventFinished = false;

	/// <summary>
	/// Only a change from false to true fires the trigger and stamps the time that Update's delay
	/// counts from. Later true assignments keep both the trigger and the stamp as they are.
	/// </summary>
	private bool doPlayerAnimation
	{
		get { return _doPlayerAnimation; }
		set 
		{ 
			if(value == true && _doPlayerAnimation != value)
			{
				if(storyPlayer)
				{
					anim.SetTrigger(eventTriggerName);
				}
				else
				{
					Debug.Log("Can't Fire Event: No StoryPlayer found.");
				}
				
				eventDelayTimeStamp = Time.time;
			}
			_doPlayerAnimation = value;
		}
	}

	void Start ()
	{
		//if background music is playing, stop playing them
		if(AudioManager.Instance().IsMusicPlaying())
			AudioManager.Instance().StopMusic(2f);

		if (storyPlayer == null) { storyPlayer = FindObjectOfType<StoryPlayer>(); }
		anim = storyPlayer.GetComponentInChildren<Animator>();

		if(musicLayer01 != null)
		{
			musicSrc01 = gameObject.AddComponent<AudioSource>();
			musicSrc01.clip = musicLayer01;
			musicSrc01.volume = 1f;
			musicSrc01.loop = true;
			musicSrc01.Stop();
		}
		if(musicLayer02 != null)
		{
			musicSrc02 = gameObject.AddComponent<AudioSource>();
			musicSrc02.clip = musicLayer02;
			musicSrc02.volume = 0f;
			musicSrc02.loop = true;
			musicSrc02.Stop();
		}
		if(musicLayer03 != null)
		{
			musicSrc03 = gameObject.AddComponent<AudioSource>();
			musicSrc03.clip = musicLayer03;
			musicSrc03.volume = 0f;
			musicSrc03.loop = true;
			musicSrc03.Stop();
		}
		
		// The layers start only when all three clips are assigned, so they share one start point.
		// If any clip is missing, none is started here.
		if(musicSrc01 != null && musicSrc02 != null && musicSrc03 != null)
		{
			musicSrc01.Play();
			musicSrc02.Play();
			musicSrc03.Play();
		}
	}

    /// <summary>
    /// The target is hoursUntilEvent × 3600 seconds: 24 hours gives 86400. Each frame with input
    /// adds 20 seconds to the clock, on top of the faster time scale.
    /// </summary>
    void Update()
    {
		//if it's not yet the required point in time,
		//fast forward while there is input,
		//and do final things when the point in time is reached 
		if(clock && clock.additionalSeconds < hoursUntilEvent * 3600)
		{

			if(clock)
			{
				// Input counts only past ±0.5 on the axis. fixedDeltaTime is scaled with timeScale
				// (0.02 × 16 = 0.32) so physics takes the same number of steps per game second.
				if(InputManager.GetAxis("LeftRight") > 0.5f || InputManager.GetAxis("LeftRight") < -0.5f)
				{
					Time.timeScale = 16f;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					clock.additionalSeconds += 20;
				}
				else
				{
					Time.timeScale = 1f;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
				}
			}
			
			float progressionIndicator = clock.additionalSeconds / (hoursUntilEvent * 3600);
			
			// A layer whose clip is unassigned has no source.
			if(musicSrc01 != null) musicSrc01.volume = AudioManager.Instance().AdjustMusicVolume(1f);
			// Layer one stays at full volume, and each volume passes through
			// AudioManager.AdjustMusicVolume. Layer two follows the speed-up: timeScale 1 gives
			// (1−1)/15 = 0, and timeScale 16 gives 15/15 = 1.
			if(musicSrc02 != null) musicSrc02.volume = AudioManager.Instance().AdjustMusicVolume((Time.timeScale-1f)/15);
			// Layer three follows the sixth power of progress, so it stays faint until the target
			// is close.
			if(musicSrc03 != null) musicSrc03.volume = AudioManager.Instance().AdjustMusicVolume(Mathf.Pow(progressionIndicator, 6f));

		}
		else
		{

			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			// This is assigned every frame once the time is reached, but only the first assignment
			// fires the trigger.
			doPlayerAnimation = true;
		}

		if (doPlayerAnimation && !eventFinished) 
		{
			// Waits eventDelay (1.25 s) after the trigger fired; timeScale is already back to 1 by
			// then.
			if (Time.time - eventDelayTimeStamp >= eventDelay) 
			{
				// FinishEvent sets eventFinished, so this block runs once. The state check avoids
				// restarting WorkingStandup if it is already playing.
				FinishEvent();

				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("WorkingStandup"))
					anim.Play("WorkingStandup");

			}
		}
	}

	void FinishEvent()
	{
		// When deactivating, this component is disabled and every AudioSource on the object is
		// destroyed. Destroy takes effect at the end of the frame, so the Stop calls below still
		// reach the sources.
		if (deactivateScriptOnEvent) 
		{
			GetComponent<ControllTimelapseByInput>().enabled = false;
			//remove all AudioSources of this object
			AudioSource[] audioSources = GetComponents<AudioSource>();
			foreach(AudioSource src in audioSources)
			{
				Destroy(src);
			}

		}
		
		if(musicSrc01 != null) musicSrc01.Stop();
		if(musicSrc02 != null) musicSrc02.Stop();
		if(musicSrc03 != null) musicSrc03.Stop();
		
		AudioManager.Instance().PlayMusic(aftermathLoop, 2f, true);
		
		eventFinished = true;
	}
}

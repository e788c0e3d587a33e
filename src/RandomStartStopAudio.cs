/*
 * Switches its AudioSource on and off at random. It plays for a time drawn from ringingTimeRange,
 * then stays silent for a time drawn from waitingTimeRange, and checkTime counts the current
 * phase.
 */
using UnityEngine;

public class RandomStartStopAudio : MonoBehaviour 
{
	public Vector2 ringingTimeRange;
	public Vector2 waitingTimeRange;

	private float rndRing;
	private float rndWait;
	private float checkTime;
	private AudioSource myAudioSource;

	void Awake () 
	{
		myAudioSource = GetComponent<AudioSource>();
		
		myAudioSource.Stop();
		
		// The first wait is drawn from 0 rather than from the range's minimum.
		rndWait = Random.Range(0, waitingTimeRange.y);
	}

	void Update () 
	{
		checkTime += Time.deltaTime;
		if(myAudioSource.isPlaying) 
		{
			if(checkTime > rndRing)
			{
				DoAudio();
			}
		}
		else
		{
			if(checkTime > rndWait)
			{
				DoAudio();
			}
		}
	}

	void DoAudio()
	{
		// checkTime resets at each switch so it always measures the phase that has just started.
		checkTime = 0;
		
		if(myAudioSource.isPlaying)
		{
			myAudioSource.Stop();
			
			rndWait = Random.Range(waitingTimeRange.x, waitingTimeRange.y);
		}
		else
		{
			myAudioSource.Play();
			
			rndRing = Random.Range(ringingTimeRange.x, ringingTimeRange.y);
		}
	}
}

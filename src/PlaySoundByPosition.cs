/*
 * Plays this object's AudioSource only while the StoryPlayer runs onto ground it has not yet
 * reached. That means rightward from the collider's left edge, or with flipDirection leftward from
 * its right edge. Stepping back or standing still pauses the sound, and passing maxPos stops it.
 */
using UnityEngine;

public class PlaySoundByPosition : MonoBehaviour {

	public bool flipDirection = false;
	public Transform maxPos;
	private float latestPosX;
	private StoryPlayer target;
	private Bounds myBounds;
	private AudioSource myAudio;
	
	void Start () {
		if(target == null)
			target = FindObjectOfType<StoryPlayer>();
		
		myBounds = GetComponent<Collider2D>().bounds;
		myAudio = GetComponent<AudioSource>();
		
		// latestPosX holds the furthest point reached so far and starts at the collider edge the
		// player enters from.
		if(flipDirection)
			latestPosX = myBounds.max.x;
		else
			latestPosX = myBounds.min.x;
	}
	
	
	void Update () {
		
		
		if(flipDirection)
		{
			if(target.transform.position.x < maxPos.position.x)
			{
				if(myAudio.isPlaying)
					myAudio.Stop();
				return;
			}
			
			// A non-zero RunSpeed counts as moving. With latestPosX at 5, moving left to 4.8 plays
			// the sound and records 4.8. Turning back to 4.9 pauses it until the player reaches
			// 4.8 again.
			if(target.transform.position.x <= latestPosX && target.GetComponentInChildren<Animator>().GetFloat("RunSpeed") != 0)
			{
				if(!myAudio.isPlaying)
					myAudio.Play();
				
				latestPosX = target.transform.position.x;
			}
			else
			{
				if(myAudio.isPlaying)
					myAudio.Pause();
			}
		}
		else
		{
			if(target.transform.position.x > maxPos.position.x)
			{
				// Stop rewinds the clip, unlike the Pause calls below, which keep its position.
				if(myAudio.isPlaying)
					myAudio.Stop();
				return;
			}
			
			if(target.transform.position.x >= latestPosX && target.GetComponentInChildren<Animator>().GetFloat("RunSpeed") != 0)
			{
				if(!myAudio.isPlaying)
					myAudio.Play();
				
				latestPosX = target.transform.position.x;
			}
			else
			{
				if(myAudio.isPlaying)
					myAudio.Pause();
			}
		}
	}
	
}

/*
 * Flashes a Light2D at random. Each frame the light colour eases toward fadeOutColor, and with a
 * chance of probability in 100 it jumps to color and plays a random strobe sound. A coroutine then
 * waits minSecondsInBetween before another flash is allowed.
 */
using UnityEngine;
using System.Collections;

public class RandomLightStrobe : MonoBehaviour {

	public Color color = new Color(1f, 1f, 1f, 1f);
	public Color fadeOutColor = new Color(0f, 0f, 0f, 0f);
	public float fadeOutSpeed = 1f;
    public int probability = 7;
	public float minSecondsInBetween = 1f;
    public AudioClip[] strobeSounds;

    private AudioSource myAudioSource;

	private Light2D light2d;

	private bool canStrobe = true;

	void Start () 
	{
		light2d = GetComponent<Light2D>();
		myAudioSource = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		// Coroutines stop when the object is deactivated, so canStrobe is reset here or it could
		// stay false.
		canStrobe = true;
	}
	
	void Update () 
	{
		// Lerp with fadeOutSpeed × deltaTime closes a fraction of the remaining gap each frame, so
		// the fade slows as it nears fadeOutColor.
		light2d.lightColor = Color.Lerp( light2d.lightColor, fadeOutColor, fadeOutSpeed * Time.deltaTime);

		// The integer Random.Range(0, 100) never returns 100, so probability 7 gives a 7% chance
		// per frame, and the rate of flashes depends on frame rate.
		if (canStrobe && Random.Range(0,100) < probability) 
        {
            if(strobeSounds.Length > 0)
                myAudioSource.PlayOneShot(strobeSounds[Random.Range(0, strobeSounds.Length)], 1f);

			light2d.lightColor = color;
			canStrobe = false;
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait () 
	{
		yield return new WaitForSeconds(minSecondsInBetween);
		canStrobe = true;
	}
}

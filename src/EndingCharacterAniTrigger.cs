/*
 * Reacts to a stage's OnStageStart message by firing one end animation after `wait` seconds,
 * chosen by character. The bed and the wife get an Animator trigger, and the oscilloscope gets a
 * tiled-texture animation.
 */
using UnityEngine;
using System.Collections;

public class EndingCharacterAniTrigger : MonoBehaviour
{
	public enum CharacterType
	{
		CharBed, Wife, Oscilloscope
	}
	Animator animator;
	AnimateTiledTextureAdvanced tiledTexture;

	public float wait = 0.0f;
	public CharacterType character;

	void Start()
	{
		// The Animator is looked up among children, while the tiled texture must sit on this
		// object itself.
		animator = this.GetComponentInChildren<Animator>();
		tiledTexture = this.GetComponent<AnimateTiledTextureAdvanced>();
	}

	void OnStageStart()
	{
		if(character == CharacterType.CharBed)
		{	
			StartCoroutine( SetTrigger("Die") );
		}
		if(character == CharacterType.Wife)
		{
			StartCoroutine( SetTrigger("End") );
		}
		if(character == CharacterType.Oscilloscope)
		{
			StartCoroutine( SetAnimatedTexture("dead") );
		}
	}

	IEnumerator SetTrigger (string triggerName)
	{
		// WaitForSeconds uses scaled time, so the delay stretches while Ending is still raising
		// timeScale.
		yield return new WaitForSeconds (wait);
		animator.SetTrigger (triggerName);
	}

	IEnumerator SetAnimatedTexture (string animationName)
	{
		yield return new WaitForSeconds (wait);
		tiledTexture.SetAnimation (animationName);
	}
}

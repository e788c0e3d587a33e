/*
 * While the StoryPlayer crosses this trigger, maps its x position over the collider's width to a
 * weight that runs from 1 at the left edge to 0 at the right edge. The weight is applied to a
 * named animator layer and can also slow time. Leaving the trigger or disabling the component sets
 * timeScale back to 1.
 */
using UnityEngine;

public class FadeAnimatorLayer : MonoBehaviour {

	public float minTimeScale = 1f;
	public string blendLayerName;

	private float fadeDistanceX;
	private Vector3 startPos;
	private Vector3 endPos;
	private bool leftToRight;
	private int blendLayerIndex;
	private Animator anim;
	private StoryPlayer player;

	void Start () {
		player = FindObjectOfType<StoryPlayer>();
		startPos = GetComponent<Collider2D>().bounds.min;
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.GetComponent<StoryPlayer>())
		{
			// The layer index is looked up by name on each entry. If no name matches, the index
			// keeps its previous value, which is 0 at first.
			anim = player.GetComponentInChildren<Animator>();
			if(blendLayerName != string.Empty)
			{
				for(int i = 0; i < anim.layerCount; i++)
				{
					if(anim.GetLayerName(i) == blendLayerName)
						blendLayerIndex = i;
				}
			}

			fadeDistanceX = GetComponent<Collider2D>().bounds.size.x;
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (!other.GetComponent<StoryPlayer>()) return;
		// Example: a collider starting at x = 10 with width 4 and the player at 11 gives (10 + 4 −
		// 11) / 4 = 0.75.
		float weight = (startPos.x + fadeDistanceX - player.transform.position.x) / fadeDistanceX;
		float layerWeight;
		
		if(weight > 1f)
			layerWeight = 1f;
		else if(weight > 0f)
			layerWeight = weight;
		else
			layerWeight = 0f;

		
		// With minTimeScale 0.3, a weight of 0.75 is not below 0.7, so timeScale is 0.3. A weight
		// of 0.2 gives a timeScale of 0.8, and a weight of 0 or less gives 1. Time therefore
		// speeds back up toward the right edge.
		if(minTimeScale != 1f)
		{
			if(weight <= 0)
				Time.timeScale = 1f;
			else if(weight < 1 - minTimeScale)
				Time.timeScale = 1 - weight;
			else
				Time.timeScale = minTimeScale;
		}
		
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		if(blendLayerName != string.Empty)
			anim.SetLayerWeight(blendLayerIndex, layerWeight);
	}
	
	void OnTriggerExit2D(Collider2D other) 
	{
		if (!other.GetComponent<StoryPlayer>()) return;
		Time.timeScale = 1f;
		
		if(blendLayerName != string.Empty)
			anim.SetLayerWeight(blendLayerIndex, 0);
	}

	void OnDisable()
	{
		Time.timeScale = 1f;
	}
}

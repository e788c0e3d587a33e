/*
 * Keeps a permanent shatter around `position` whose radius only grows. While the player is between
 * leftEnd and position on x, the radius becomes the larger of its current value and the player's
 * distance plus radiusOffset.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingMovingShatterizer : MonoBehaviour
{
	public float startRadius;
	public float radiusOffset;
	public float strength;
	public float alphaFalloffFactor;
	public Transform position;
	public Transform leftEnd;
	public List<GameObject> shatterObjects = new List<GameObject>();

	Shatterizer shatterizer;
	StoryPlayer player;
	float radius;

	void Start()
	{
	    // Empty list entries are dropped before the list is handed to the shatterizer.
	    shatterObjects.RemoveAll(item => item == null);
		player = FindObjectOfType<StoryPlayer>();
		radius = startRadius;
		shatterizer = Shatterizer.New(Shatterizer.ShatterMode.Permanent);
		shatterizer.AddObjects(shatterObjects);
		shatterizer.radius = startRadius;
		shatterizer.strength = strength;
		shatterizer.origin = position.position;
		shatterizer.alphaFalloffFactor = alphaFalloffFactor;
		shatterizer.Run();
	}

	void Update()
	{
		if (player.transform.position.x < position.position.x)
		{
			if (player.transform.position.x > leftEnd.position.x)
			{
				// Example: distance 6 with offset 2 gives radius 8; walking back toward position
				// never shrinks it.
				radius = Mathf.Max(radius, Vector3.Distance(player.transform.position, position.position) + radiusOffset);
				shatterizer.radius = radius;
			}
		}
		// Parameters are pushed every frame, even when the radius has not changed.
		shatterizer.UpdateShatterParameters();
	}
}

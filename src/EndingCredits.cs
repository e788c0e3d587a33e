/*
 * Shatters this object and all of its descendants permanently around shatterPosition, following
 * that transform every frame. Once an OnStageStart message arrives, it scrolls the whole object
 * upward.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingCredits : MonoBehaviour
{
	public Transform shatterPosition;
	Shatterizer shatterizer;
	bool move = false;

	void Start()
	{
		List<GameObject> shatterObjects = new List<GameObject>();
		
		// GetComponentsInChildren includes this object's own Transform, so the root is shattered
		// too.
		foreach (Transform t in this.GetComponentsInChildren<Transform>())
		{
			shatterObjects.Add(t.gameObject);
		}

		shatterizer = Shatterizer.New(Shatterizer.ShatterMode.Permanent);
		shatterizer.AddObjects(shatterObjects);
		shatterizer.strength = 1.0f;
		shatterizer.radius = 5.0f;
		shatterizer.Run();
	}

	void Update()
	{
		shatterizer.origin = shatterPosition.position;
		shatterizer.UpdateShatterParameters();

		if (!move) return;
		// Rises 0.45 world units per second.
		this.transform.position += Vector3.up * Time.deltaTime * 0.45f;
	}

	void OnStageStart()
	{
		move = true;
	}
}

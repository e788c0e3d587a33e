/*
 * Writes `gravity` into the _Gravity property of every child renderer's material on each physics
 * step, so a change such as EndingChangeShatterGravity's takes effect right away.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingShatterGravity : MonoBehaviour
{
	public Vector3 gravity = new Vector3(-8, 4, 0);
	List<Renderer> renderers = new List<Renderer>();

	void Start()
	{
		// Renderers are gathered once at Start; ones added later are not included.
		renderers = new List<Renderer>(GetComponentsInChildren<Renderer>());
	}

	void FixedUpdate()
	{
		foreach (Renderer r in renderers)
		{
			r.material.SetVector("_Gravity", gravity);
		}
	}
}

/*
 * Each time the component is enabled, moves this object to spawnPos in world or local space unless
 * spawnPos is zero. On a StoryPlayer it also sets the child puppet's flip to flipStoryPlayer.
 */
using UnityEngine;

public class SetPositionOnEnable : MonoBehaviour {
	public Vector3 spawnPos;
	public bool useLocalPosition = default(bool);
	public bool flipStoryPlayer = false;

	private Puppet2D_GlobalControl puppet;
	
	void OnEnable () 
	{
		if (useLocalPosition) {
			// A zero vector means keep the current position, so the origin itself can't be used as
			// a spawn point.
			if (spawnPos != Vector3.zero) {
				transform.localPosition = spawnPos;
			}
		} else {
			if (spawnPos != Vector3.zero) {
				transform.position = spawnPos;
			}
		}

		if(GetComponent<StoryPlayer>())
		{
			puppet = GetComponentInChildren<Puppet2D_GlobalControl>();

			if(puppet != null)
				puppet.flip = flipStoryPlayer;
		}
	}
}

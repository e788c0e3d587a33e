// Stand-in for the Puppet2D bone plug-in's global control, written for this project: `flip`
// mirrors the rig by the sign of its x scale.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
	public bool flip;

	void LateUpdate()
	{
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Abs(scale.x) * (flip ? -1f : 1f);
		transform.localScale = scale;
	}
}

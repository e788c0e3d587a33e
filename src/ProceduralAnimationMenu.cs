using UnityEngine;

/// <summary>
/// While the player stands in the menu world, a bone of its look (the head) sways slowly; the sway
/// eases in on entering menu mode and out on leaving it.
/// </summary>
public class ProceduralAnimationMenu : MonoBehaviour
{
	public Transform bone;
	public float swayAngle = 4f;
	public float swaySpeed = 1.5f;
	public float blendSpeed = 2f;

	bool inMenu;
	float weight;
	Quaternion restRotation;

	void Start()
	{
		if (bone == null)
		{
			bone = transform;
		}
		restRotation = bone.localRotation;
	}

	public void SwitchToMenu(bool state)
	{
		inMenu = state;
	}

	void LateUpdate()
	{
		weight = Mathf.MoveTowards(weight, inMenu ? 1f : 0f, blendSpeed * Time.deltaTime);
		if (weight > 0f || inMenu)
		{
			bone.localRotation = restRotation * Quaternion.Euler(0f, 0f, Mathf.Sin(Time.time * swaySpeed) * swayAngle * weight);
		}
	}
}

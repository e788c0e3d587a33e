/*
 * Blocks opening the menu by key while this object is active and allows it again when the object
 * is disabled.
 */
using UnityEngine;

public class EndOfDemo : MonoBehaviour
{

	void OnEnable()
	{
		MenuActivator.CanOpenMenuWithKey(false);
	}

	void OnDisable()
	{
		MenuActivator.CanOpenMenuWithKey(true);
	}
}

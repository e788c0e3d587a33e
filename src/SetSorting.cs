/*
 * At Start, in the editor too, puts every renderer on this object and its children into the
 * sorting layer named by the enum and gives them all the same sorting order.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetSorting : MonoBehaviour 
{
	public enum SortingLayers
	{
		NPC,
		NPC2,
		EnvironmentOverlay,
		NPC3,
		EnvironmentOverlay2,
		Player,
		Bones,
		Controls,
		Default
	}

	public SortingLayers sortingLayer = SortingLayers.Default;
	public int sortingOrder = 0;

	void Start () 
	{
		Renderer[] allRenderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in allRenderers)
		{
			// ToString gives the enum member's name, which must match a sorting layer defined in
			// the project.
			rend.sortingLayerName = sortingLayer.ToString();
			rend.sortingOrder = sortingOrder;
		}
	}
}

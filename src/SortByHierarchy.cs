/*
 * Gives every renderer under this object one sorting layer and consecutive sorting orders in
 * GetComponentsInChildren order, ending at orderStartValue. In the editor this is repeated every
 * Update, so hierarchy changes are picked up.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortByHierarchy : MonoBehaviour 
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
	public int orderStartValue = 0;
	
	void Start () {
		
		Renderer[] allRenderers = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < allRenderers.Length; i++)
		{
			allRenderers[i].sortingLayerName = sortingLayer.ToString();
			// Example: three renderers with orderStartValue 0 get −2, −1 and 0, so later renderers
			// in the list draw on top.
			allRenderers[i].sortingOrder = (orderStartValue - allRenderers.Length) + (i + 1);

		}
	}
	
	void Update () {
		
		if(!Application.isPlaying)
		{
		Renderer[] allRenderers = GetComponentsInChildren<Renderer>();
			for(int i = 0; i < allRenderers.Length; i++)
			{
				allRenderers[i].sortingLayerName = sortingLayer.ToString();
				allRenderers[i].sortingOrder = (orderStartValue - allRenderers.Length) + (i + 1);
				
			}
		}
	}
}

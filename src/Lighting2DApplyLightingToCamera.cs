using UnityEngine;

/// <summary>
/// Marks a camera whose picture gets the 2D lightmap: Lighting2D makes one lighting camera for
/// each camera carrying this component.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Lighting2DApplyLightingToCamera : MonoBehaviour
{
}

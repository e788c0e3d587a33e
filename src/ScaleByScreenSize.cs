/*
 * Empty component marked to run in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByScreenSize : MonoBehaviour {
}

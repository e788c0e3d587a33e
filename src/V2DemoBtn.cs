/*
 * Marker component with empty Start and Update; ChapterController collects its indicators by this
 * type.
 */
using UnityEngine;

public class V2DemoBtn : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}

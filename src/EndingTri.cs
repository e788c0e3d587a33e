/*
 * Wobbles the object around its starting rotation. Each axis adds a sine of time, scaled to
 * rotationAmount degrees, with angular frequency rotationSpeed × 0.1 radians per second.
 */
using UnityEngine;

public class EndingTri : MonoBehaviour
{
	public Vector3 rotationSpeed = new Vector3(1, 2, 3);
	public Vector3 rotationAmount = new Vector3(10, 10, 10);
	Quaternion orgRotation;
	Vector3 addEuler = new Vector3(0, 0, 0);

	void Start()
	{
		orgRotation = transform.rotation;
	}

	void Update()
	{
		addEuler.x = Mathf.Sin(Time.time * rotationSpeed.x * 0.1f);
		addEuler.y = Mathf.Sin(Time.time * rotationSpeed.y * 0.1f);
		addEuler.z = Mathf.Sin(Time.time * rotationSpeed.z * 0.1f);
		addEuler.Scale(rotationAmount);
		// Offsets are added to the starting Euler angles, so each axis swings ±rotationAmount, ±10
		// degrees by default.
		transform.rotation = Quaternion.Euler(orgRotation.eulerAngles + addEuler);
	}
}

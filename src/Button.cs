/*
 * A pressure plate that detects physics-simulated objects standing on it and tells up to two
 * linked objects when it is pressed or released. The trigger callbacks mark contact during each
 * physics step. The next FixedUpdate treats a step with no contact as a release, sends
 * Trigger(false), and then clears the mark. While pressed, the plate child slides between two
 * local heights. A yellow button delays the first target: a light indicator appears at the button,
 * triggers the target on the next step, flies toward it, and then attaches to it.
 */
using UnityEngine;
using System.IO;

public class Button : MonoBehaviour, IResettable
{
	public enum Color
	{
		Blue,
		Red,
		Yellow
	}

	/// <summary>
	/// Local Y heights of the "trigger" child. FixedUpdate moves it at pressurePlateSpeed units per
	/// second, so the 0.18-unit travel from idle to pressed takes 0.09 s.
	/// </summary>
	private const float idlePosition = 0.55f;
	private const float pressedPosition = 0.37f;
	private const float pressurePlateSpeed = 2f;
	
	public Color color;

	public GameObject triggeredObject;
	public GameObject triggeredObject2;
	public bool triggerOnce;
	private bool isPressed;
	/// <summary>
	/// Set by any qualifying trigger contact and cleared at the end of every FixedUpdate. If a
	/// FixedUpdate finds it false while isPressed is true, the button is released.
	/// </summary>
	private bool wasPressedLastFrame;
	private Transform pressurePlate;
	private GameObject buttonLight;
	private ParticleSystem[] glowParticles;

	/// <summary>
	/// State for the yellow indicator. moveLightIndicator keeps the indicator shown and moving.
	/// indicatorArrival is the SmoothDamp smoothing time, which shrinks every step. hasTriggered
	/// makes the first target fire once per press.
	/// </summary>
	private bool moveLightIndicator;
	private Vector3 indicatorVelocity;
	private float indicatorArrival;
	private bool hasTriggered;
	
	private void Start()
	{
		pressurePlate = transform.Find("trigger");
		buttonLight = transform.Find("dyn_buttonLight").gameObject;
		glowParticles = buttonLight.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem p in glowParticles)
		{
			p.Stop();
		}
		
		// Only a target that has an AutomatedPlatform gets its child ChangeColorOfPlatform pointed
		// back at this button. Its Start is then called again so it runs with the button assigned.
		if (triggeredObject != null && triggeredObject.GetComponent<AutomatedPlatform>() != null)
		{
			ChangeColorOfPlatform change = triggeredObject.GetComponentInChildren<ChangeColorOfPlatform>();
			if (change != null)
			{
				change.button = this;
				change.Start();
			}
		}
		if (triggeredObject2 != null && triggeredObject2.GetComponent<AutomatedPlatform>() != null)
		{
			ChangeColorOfPlatform change = triggeredObject2.GetComponentInChildren<ChangeColorOfPlatform>();
			if (change != null)
			{
				change.button = this;
				change.Start();
			}
		}
	}

	/// <summary>
	/// Enter and exit both go through the stay handler, so an exit still counts as contact for that
	/// step. The release is then detected one FixedUpdate later.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) { OnTriggerStay2D(other); }
	private void OnTriggerExit2D(Collider2D other) { OnTriggerStay2D(other); }

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.GetComponent<LocalAngerSpot>())
			return;

		PhysicsSimulatedObject psim = other.GetComponent<PhysicsSimulatedObject>();
		if (psim == null)
			return;

		// Hack: avoid triggering while falling into pit
		bool gravityEqual = Utilities.GravityEqual(psim.GetGravityVector(), -transform.up);
		if (!gravityEqual)
			return;

		wasPressedLastFrame = true;
		
		// Actions run only on the change from unpressed to pressed. Later contacts only refresh
		// wasPressedLastFrame.
		if (!isPressed)
		{
			isPressed = true;
		
			AudioManager.Instance().Play3D("button-pressed", transform.position, 1f, 1f);
			
			if (triggeredObject != null)
			{
				ITriggerable trig = triggeredObject.GetInterfaceComponent<ITriggerable>();
				// A yellow button does not trigger its first target here. It resets the indicator
				// state and shows the light, and FixedUpdate sends Trigger(true) on its next pass.
				if (color == Color.Yellow)
				{
					indicatorVelocity = Vector3.zero;
					// The first smoothing time is 0.75 s.
					indicatorArrival = 3.0f / 4;
					hasTriggered = false;
					
					AudioManager.Instance().Play3D("button-light", transform.position, 1f, 1f);
					ActivateLightIndicator();
				}
				else
				{
					trig.Trigger(true);
				}
			}
			if (triggeredObject2 != null)
			{
				ITriggerable trig = triggeredObject2.GetInterfaceComponent<ITriggerable>();
				trig.Trigger(true);
			}
		}
	}
	
	private void FixedUpdate()
	{
		// A triggerOnce button never leaves the pressed state, so its targets never receive
		// Trigger(false).
		if (isPressed && !wasPressedLastFrame && !triggerOnce)
		{
			isPressed = false;
			
			AudioManager.Instance().Play3D("button-released", transform.position, 1f, 1f);
			
			if (triggeredObject != null)
			{
				ITriggerable trig = triggeredObject.GetInterfaceComponent<ITriggerable>();
				trig.Trigger(false);
				moveLightIndicator = false;
			}
			if (triggeredObject2 != null)
			{
				ITriggerable trig = triggeredObject2.GetInterfaceComponent<ITriggerable>();
				trig.Trigger(false);
			}
		}
		
		if (moveLightIndicator)
		{
			// The first active step triggers the target. Later steps SmoothDamp the light toward
			// the target with a smoothing time that drops by deltaTime each step. Once the light
			// is within 0.05 units, it is parented to the target at the target's origin.
			float dist = Vector3.Distance(buttonLight.transform.position, triggeredObject.transform.position);
			if (!hasTriggered)
			{
				ITriggerable trig = triggeredObject.GetInterfaceComponent<ITriggerable>();
				trig.Trigger(true);
				hasTriggered = true;
			}
			else if (dist < 0.05f)
			{
				buttonLight.transform.parent = triggeredObject.transform;
				buttonLight.transform.localPosition = Vector3.zero;
			}
			else
			{
				Vector3 newpos = Vector3.SmoothDamp(buttonLight.transform.position, triggeredObject.transform.position, ref indicatorVelocity, indicatorArrival);
				buttonLight.transform.position = newpos;
				indicatorArrival -= Time.deltaTime;
			}
		}
		else
		{
			// Runs on every step while the indicator is not moving, so the light stays hidden.
			DeactivateLightIndicator();
		}
		
		wasPressedLastFrame = false;
		
		float pressurePlateHeight = pressurePlate.localPosition.y;
		// The plate eases toward the pressed height when isPressed is true and back to idle when
		// it is false.
		float pressurePlateTarget = isPressed ? pressedPosition : idlePosition;
		float newPressurePlateHeight = Mathf.MoveTowards(pressurePlateHeight, pressurePlateTarget, pressurePlateSpeed * Time.deltaTime);
		pressurePlate.SetLocalY(newPressurePlateHeight);
	}
	
	
	#region Button Ligth Indicator Functions
	
	/// <summary>
	/// Turns the light off while reparenting it to the button at local zero, which undoes any
	/// earlier attachment to a target. It then turns the light back on, enables all its renderers,
	/// and starts the particles.
	/// </summary>
	private void ActivateLightIndicator()
	{
		buttonLight.SetActive(false);
		buttonLight.transform.parent = transform;
		buttonLight.transform.localPosition = Vector3.zero;
		buttonLight.SetActive(true);
		foreach (Renderer rend in buttonLight.GetComponentsInChildren<Renderer>())
		{
			rend.enabled = true;
		}
		foreach (ParticleSystem p in glowParticles)
		{
			p.Play();
		}
		moveLightIndicator = true;
	}
	
	private void DeactivateLightIndicator()
	{
		foreach (Renderer rend in buttonLight.GetComponentsInChildren<Renderer>())
		{
			// Renderers that belong to particle systems stay enabled; those systems are stopped in
			// the loop below.
			if (rend.GetComponent<ParticleSystem>())
				continue;
			
			rend.enabled = false;
		}
		foreach (ParticleSystem p in glowParticles)
		{
			p.Stop();
		}
	}
	
	#endregion
	
	#region State Load/Save Functions
	/// <summary>
	/// Writes only the two press flags. RestoreObjectState reads them back in the same order.
	/// </summary>
	public void SaveObjectState(BinaryWriter writer)
	{
		writer.Write(isPressed);
		writer.Write(wasPressedLastFrame);
	}
	
	public void RestoreObjectState(BinaryReader reader)
	{
		isPressed = reader.ReadBoolean();
		wasPressedLastFrame = reader.ReadBoolean();
	}
	#endregion
}

/*
 * A sliding gate driven by trigger calls. Trigger toggles it open or closed, only once when
 * triggerOnce is set. Closing can start a waitClose countdown that holds the gate open, with a
 * blinking light and timer sound that pause while the button is held. FixedUpdate drives the gate
 * along its local X through rigidbody velocity and spins the gears. It treats a gate that barely
 * moved since the last step as blocked and shows sparks. Update shortens the collider when gravity
 * runs across the door.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(AudioSource))]
public class Door : MonoBehaviour, ITriggerable, IResettable
{
	/// <summary>
	/// Local X positions of the gate child.
	/// </summary>
	private const float positionClosed = 1f;
	private const float positionOpen = -2.26f;
	/// <summary>
	/// Fraction of the expected step distance below which a moving gate counts as blocked.
	/// </summary>
	private const float sparkTolerance = 0.25f;
	
	public float speed = 6f;
	public bool isOpen;
	public bool triggerOnce;
	private bool wasTriggered;
	public float waitClose;
	private float waitCloseTimer;
	public bool dynamicCollider = true;
	private float sparkCheck;
	private float gearSpeed = 100f;
	
	private float oldColliderSize;
	
	private bool isBlocked;
	private bool buttonIsDown;
	
	private Transform gate;
	private Transform gearLeft;
	private Transform gearRight;
	
	private ParticleSystem sparks;
	
	private AudioClip gateMoveSound;
	private AudioClip gateTimerSound;
	
	private Animator myAnimator;
	private AudioSource myAudio;
	private Rigidbody2D gateRigidbody;
	private BoxCollider2D myCollider;

	private void Start ()
	{
		gate = transform.Find("gate");
		gearLeft = transform.Find("gear_left");
		gearRight = transform.Find("gear_right");
		
		sparks = GetComponent<ParticleSystem>();
		myAnimator = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource>();
		
		gateRigidbody = gate.GetComponent<Rigidbody2D>();
		myCollider = GetComponentInChildren<BoxCollider2D>();
		oldColliderSize = myCollider.size.y;
		
		// The gate is locked on X when the door's rounded Z angle is a multiple of 180°, and on Y
		// otherwise.
		int roundedAngle = Mathf.RoundToInt(transform.eulerAngles.z);
		Utilities.LockObjectOnAxis(gate.gameObject, ((roundedAngle % 180 == 0) ? GlobalEnums.Axis.X : GlobalEnums.Axis.Y));
		
		gate.SetLocalX(isOpen ? positionOpen : positionClosed);

		AudioManager.Instance().FindClip("gate-move", out gateMoveSound);
		AudioManager.Instance().FindClip("gate-timed", out gateTimerSound);
		myAudio.clip = gateMoveSound;
	}
	
	private void Update()
	{
		if (dynamicCollider)
		{
			// An absolute dot product above 0.5 means gravity is within 60° of the door's up axis.
			// In that case the original collider height is used; otherwise the height becomes
			// 0.98.
			if (Mathf.Abs(Vector2.Dot(LevelManager.Instance().gravityVector, transform.up)) > 0.5f)
			{
				myCollider.size = new Vector2(myCollider.size.x, oldColliderSize);
			}
			else
			{
				myCollider.size = new Vector2(myCollider.size.x, 0.98f);
			}
		}
	}
	
	private void FixedUpdate()
	{
		if (LevelManager.Instance().freezeObjects)
		{
			gateRigidbody.velocity = Vector2.zero;
			return;
		}
	
		// While the close timer runs, the target stays at the open position even after isOpen
		// becomes false.
		float target = (isOpen || waitCloseTimer > 0f) ? positionOpen : positionClosed;
		
		isBlocked = false;
		
		if (waitCloseTimer > 0f)
		{
			waitCloseTimer -= Time.deltaTime;
			if (buttonIsDown)
			{
				myAnimator.Play("LightOff");
				myAudio.Stop();
			}
			else
			{
				myAudio.clip = gateTimerSound;
				AudioManager.Instance().Play(myAudio, 0.5f, 1f, true);
				
				myAnimator.Play("Blinking");
				// Animation speed rises from 0 toward 1 as the timer runs out. For example, with
				// waitClose 4 and 1 s left, the speed is 1 - 0.25 = 0.75.
				myAnimator.speed = 1f - (waitCloseTimer / waitClose);
			}
		}
		else
		{
			myAudio.clip = gateMoveSound;
		}
		
		// Move the gate if it's not there already.
		if (Mathf.Abs(gate.localPosition.x - target) > 0.005f)
		{
			gateRigidbody.isKinematic = false;

			float moveDist = speed * Time.deltaTime;
			Vector3 oldPos = gate.localPosition;
			
			// Compares against the position at the start of the previous step. For example, speed
			// 6 and deltaTime 0.02 give moveDist 0.12, so moving less than 0.03 marks the gate as
			// blocked.
			isBlocked = Mathf.Abs(sparkCheck - oldPos.x) < (moveDist * sparkTolerance);
			sparkCheck = oldPos.x;
			
			float moveDir = Mathf.Sign(target - oldPos.x);
			gearLeft.Rotate(0f, 0f, 	-moveDir * moveDist * gearSpeed);
			gearRight.Rotate(0f, 0f,	 moveDir * moveDist * gearSpeed);
			
			Vector3 newPos = oldPos;
			newPos.x = Mathf.MoveTowards(oldPos.x, target, moveDist);
			
			// The local step is turned into a velocity and then a world direction, so the
			// rigidbody carries the gate there rather than the position being set directly.
			Vector2 velocity = (Vector2)(newPos - gate.localPosition) / Time.deltaTime;
			gateRigidbody.velocity = transform.TransformDirection(velocity);
			
			if (!myAudio.isPlaying)
			{
				AudioManager.Instance().Play(myAudio, 1f, 1f, true);
			}
			
			myAnimator.Play("LightOn");
		}
		else
		{
			gateRigidbody.isKinematic = true;
			gateRigidbody.velocity = Vector2.zero;
			// Reset to infinity so the first moving step after rest cannot read as blocked.
			sparkCheck = float.PositiveInfinity;
			
			// The end sound and light change wait until any close timer has run out.
			if (myAudio.isPlaying && waitCloseTimer <= 0f)
			{
				myAudio.Stop();
				AudioManager.Instance().Play3D("gate-end", transform.position, 1f, 1f);
				myAnimator.Play("LightOff");
			}
		}
		
		// Handle sparks.
		if (sparks.isPlaying != isBlocked)
		{
			if (isBlocked)
			{
				sparks.Play();
			}
			else
			{
				sparks.Stop();
			}
		}
	}
	
	public void Toggle()
	{
		isOpen = !isOpen;
		// Every toggle to closed restarts the timer. With waitClose 0, the gate heads closed on
		// the next step.
		if (!isOpen) waitCloseTimer = waitClose;
	}
	
	public void Trigger(bool activated)
	{
		// Only respond to activation the first time it's done when trigger once.
		if (!triggerOnce || !wasTriggered)
		{
			wasTriggered = true;
			Toggle();
		}
		
		// buttonIsDown follows every call, even when triggerOnce ignores the toggle.
		if (activated) buttonIsDown = true;
		else buttonIsDown = false;
	}
	
	public bool IsOpen()
	{
		return isOpen;
	}
	
	public bool IsBlocked()
	{
		return isBlocked;
	}
	
	#region State Load/Save Functions
	/// <summary>
	/// Saves the gate's position along with the flags and timers, in the order RestoreObjectState
	/// reads them.
	/// </summary>
	public void SaveObjectState(BinaryWriter writer)
	{
		writer.Write(isOpen);
		writer.Write(wasTriggered);
		writer.Write(sparkCheck);
		writer.Write(waitCloseTimer);
		writer.Write(gate.transform.localPosition);
	}
	
	public void RestoreObjectState(BinaryReader reader)
	{
		isOpen = reader.ReadBoolean();
		wasTriggered = reader.ReadBoolean();
		sparkCheck = reader.ReadSingle();
		waitCloseTimer = reader.ReadSingle();
		gate.transform.localPosition = reader.ReadVector3();
		sparks.Stop();
		myAnimator.Play("LightOff");
	}
	#endregion
}

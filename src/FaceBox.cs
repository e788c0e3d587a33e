/*
 * A pushable box built on PhysicsSimulatedObject, with Normal, Stuck, Killed and Respawning
 * states. PhysicsUpdate damps velocity when a box cast in the gravity direction hits the static
 * level, and plays a scraping sound while the player touches the box and it slides. Death triggers
 * kill the box, while spikes hit from the right direction stick it instead. Animation callbacks
 * OnFinishRespawn and OnFinishKilled complete those transitions. OnEnable and RestoreObjectState
 * reapply the current state's effects.
 */
using UnityEngine;
using System.IO;

public class FaceBox : PhysicsSimulatedObject
{
	private enum BoxState
	{
		Normal,
		Stuck,
		Killed,
		Respawning
	}

	/// <summary>
	/// Layer masks shared by all boxes and computed by the first Awake; -1 marks them as not yet
	/// computed.
	/// </summary>
	private static int collisionLayers = -1;
	private static int wallLayer = -1;

	private bool touchedByPlayer;
	private BoxState state;
	private Vector3 previousPosition;
	
	private Animator myAnimator;
	private AudioSource myAudio;
	private Collider2D myCollider;
	
	public void Awake()
	{
		// Usual initialization.
		base.Awake();

		// Get the attached components.
		myAnimator = this.RequireComponent<Animator>();
		myCollider = this.RequireComponent<Collider2D>();

		if (collisionLayers == -1)
		{
			collisionLayers = LayerMask.GetMask("Solid Objects", "Semi-Kinematic", "Player");
			wallLayer = LayerMask.GetMask("Static Level");
		}
		
		state = BoxState.Normal;
	}

	public void Start()
	{	
		myAudio = AudioManager.Instance().Add3DSource(gameObject);
		
		AudioClip clip;
		
		AudioManager.Instance().FindClip("box-move", out clip);
		myAudio.clip = clip;
	}

	public override Vector2 PhysicsUpdate(Vector2 velocity)
	{
		// Check to see if the box is resting against a wall.
		// If so, slow the box down.
		previousPosition = transform.position;
		Vector2 center	= myCollider.bounds.center;
		Vector2 size	= myCollider.bounds.size;
		Vector2 gravity	= GetGravityVector();
		
		float dist = 0f;
		float crossSpeed = 0f;
		bool wasCast = false;
		
		if (Mathf.Abs(gravity.x) > 0.5f) // If gravity is horizontal
		{
			// The cast box is halved along gravity and narrowed to 90% across it. The distance of
			// half the reduced size plus 0.05 makes its leading edge reach 0.05 past the
			// collider's side.
			size.x *= 0.5f;		size.y *= 0.9f;
			dist = size.x / 2 + 0.05f;
			// crossSpeed is the speed perpendicular to gravity.
			crossSpeed = Mathf.Abs(velocity.y); // Point of view of the observer.
		}
		else
		{
			size.x *= 0.9f;		size.y *= 0.5f;
			dist = size.y / 2 + 0.05f;
			crossSpeed = Mathf.Abs(velocity.x); // Point of view of the observer.
		}
		
		RaycastHit2D wallCast 		= Physics2D.BoxCast(center, size, 0, gravity, dist, wallLayer);
		
		if (wallCast.collider != null)
		{
			// The gravity-aligned component keeps its full value and the cross component is scaled
			// by 0.9. For gravity (0, -1), x is multiplied by 0.9 and y by 1.
			velocity.x *= Mathf.Abs(gravity.x) * 0.1f + 0.9f;
			velocity.y *= Mathf.Abs(gravity.y) * 0.1f + 0.9f;
			wasCast = true;
		}
		
		if (wasCast && touchedByPlayer && crossSpeed > 0.02f)
		{
			AudioManager.Instance().Play(myAudio, 0.65f, 1f, true);
		} 
		else
		{
			myAudio.Stop();
		}
		
		// Uses the rigidbody's current speed, not the velocity being returned.
		myAnimator.SetFloat("Speed", myRigidbody.velocity.magnitude);
		
		return velocity;
	}

	private void OnEnable()
	{
		// Reapplies the current state's physics and animation when the box is re-enabled.
		if (state == BoxState.Killed)
		{
			Kill(true);
		}
		else if (state == BoxState.Stuck)
		{
			MakeStuck();
		}
		else if (state == BoxState.Respawning)
		{
			Respawn(transform.position);
		}
	}

	public void Respawn(Vector2 atLocation)
	{
		// Set position
		transform.position = new Vector3(atLocation.x, atLocation.y, transform.position.z);
		
		// Make sure the spawning area isn't occupied
		Vector2 min = new Vector2(myCollider.bounds.min.x, myCollider.bounds.min.y);
		Vector2 max = new Vector2(myCollider.bounds.max.x, myCollider.bounds.max.y);
		
		Collider2D[] hits = Physics2D.OverlapAreaAll(min, max, collisionLayers);
		
		bool spawnOccupied = false;
		
		foreach (var thing in hits)
		{
			// Trigger colliders and the box's own collider do not count as occupying the spawn
			// area.
			if (thing.isTrigger || thing.gameObject == gameObject) continue;
			
			spawnOccupied = true;
			break;
		}
		
		if (spawnOccupied)
		{
			// An occupied spawn area kills the box rather than letting it overlap something.
			Kill();
			return;
		}
				
		touchedByPlayer = false;
		
		state = BoxState.Respawning;
		// The box stays kinematic and outside the custom physics until OnFinishRespawn.
		myRigidbody.isKinematic = true;
		myRigidbody.velocity = Vector2.zero;
		activePhysics = false;
		
		myAnimator.SetTrigger("Spawn");
		AudioManager.Instance().Play2D("box-spawn", 1f, 1f);
	}
	
	public void Kill(bool force = false)
	{
		// Don't activate the animation when nothing's changed.
		if (!force && state == BoxState.Killed) return;
		
		state = BoxState.Killed;
		// Turning off simulated removes the box from the physics world while the shatter animation
		// plays.
		myRigidbody.simulated = false;
		activePhysics = false;
		
		myAnimator.SetTrigger("Killed");
		myAudio.Stop();
	}
	
	// Callback when respawn animation is complete.
	public void OnFinishRespawn()
	{
		myRigidbody.isKinematic = false;
		activePhysics = true;
		state = BoxState.Normal;
	}

	// Callback when box shatter animation is complete.
	public void OnFinishKilled()
	{
		LevelManager.Instance().SafeDestroyObject(gameObject);
	}
	
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (state == BoxState.Killed) return;
		
		if (collider.gameObject.tag == "DeathTrigger")
		{
			if (collider.gameObject.name == "dyn_spikes")
			{
				// A box that is already stuck ignores further spike contacts.
				if (state == BoxState.Stuck)
				{
					return;
				}
				// Don't destroy on falling vertically on spikes.
				Vector3 lastStep = (transform.position - previousPosition);
				// The last step is reduced to the sign of its dominant axis. The box sticks only
				// when that direction matches the spikes' negative up, so other spike contacts do
				// nothing.
				if (Mathf.Abs(lastStep.x) > Mathf.Abs(lastStep.y))
				{
					lastStep = new Vector3(Mathf.Sign(lastStep.x), 0f, 0f);
				}
				else
				{
					lastStep = new Vector3(0f, Mathf.Sign(lastStep.y), 0f);
				}
				
				if (Utilities.GravityEqual(lastStep, -collider.transform.up))
				{
					MakeStuck();
				}
			}
			else
			{
				Kill();
			}
		}
	}
	
	private void MakeStuck()
	{
		myRigidbody.isKinematic = true;
		myRigidbody.velocity = Vector2.zero;
		activePhysics = false;
		
		myAnimator.SetTrigger("Stuck");
		state = BoxState.Stuck;
		
		AudioManager.Instance().Play3D("box-stuck", transform.position, 1f, 1f);
	}
	
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.GetComponent<Player>())
		{
			myAnimator.SetBool("Touched", true);
			touchedByPlayer = true;
		
			if (state != BoxState.Stuck)
			{
				// The integer Random.Range excludes its maximum, so this picks 1 or 2.
				int rand = Random.Range(1, 3);
				AudioManager.Instance().Play2D("box-whisper-" + rand, 1f, 1f);
			}
		}
	}
	
	private void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.gameObject.GetComponent<Player>())
		{
			myAnimator.SetBool("Touched", false);
			touchedByPlayer = false;
		}
	}
	
	#region Save/Load States
	/// <summary>
	/// Writes the base state first and then the box fields; RestoreObjectState reads them in the
	/// same order.
	/// </summary>
	public override void SaveObjectState(BinaryWriter writer)
	{
		base.SaveObjectState(writer);
		
		writer.Write(touchedByPlayer);
		writer.Write((int)state);
		writer.Write(previousPosition);
	}

	public override void RestoreObjectState(BinaryReader reader)
	{
		base.RestoreObjectState(reader);
		
		touchedByPlayer = reader.ReadBoolean();
		state = (BoxState)reader.ReadInt32();
		previousPosition = reader.ReadVector3();
		
		myAnimator.SetFloat("Speed", myRigidbody.velocity.magnitude);
		myAnimator.SetBool("Touched", touchedByPlayer);
		
		// Replays the restored state. A Respawning box reruns Respawn at its current position,
		// which kills it if the area is occupied. A Normal box fires the Reset animation trigger.
		if (state == BoxState.Killed)
		{
			Kill(true);
		}
		
		else if (state == BoxState.Stuck)
		{
			MakeStuck();
		}
		
		else if (state == BoxState.Respawning)
		{
			Respawn(transform.position);
		}
		
		else myAnimator.SetTrigger("Reset");
	}

	#endregion
}

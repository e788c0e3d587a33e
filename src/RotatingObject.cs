/*
 * Spins the object about one local axis by `speed` degrees per physics step. In Permanent mode it
 * always spins; in PlayerVelocity mode it spins only while the player is grounded and moving.
 * Start finds the player's Rigidbody2D and Animator.
 */
using UnityEngine;

public class RotatingObject : MonoBehaviour
{
	public enum Axis
	{
		X,
		Y,
		Z
	}

	public enum RotationType
	{
		Permanent,
		PlayerVelocity
	}

	public RotationType type;
	
	public Axis axis = Axis.Z;
	public float speed = 1.0f;

	StoryPlayer storyPlayer;
	Animator anim;
	Vector3 rotationAxis;

	Rigidbody2D playerRigidbody;

	void Start()
	{
		if (axis == Axis.X)
		{
			rotationAxis = new Vector3(1, 0, 0);
		}

		if (axis == Axis.Y)
		{
			rotationAxis = new Vector3(0, 1, 0);
		}

		if (axis == Axis.Z)
		{
			rotationAxis = new Vector3(0, 0, 1);
		}

		// MainPlayer is preferred when both players exist; if neither is found, PlayerVelocity
		// mode has no rigidbody or animator to read.
		if (FindObjectOfType<MainPlayer>())
		{
			playerRigidbody = FindObjectOfType<MainPlayer>().GetComponent<Rigidbody2D>();
			anim = FindObjectOfType<MainPlayer>().GetComponentInChildren<Animator>();
		}
		else if (FindObjectOfType<StoryPlayer>())
		{
			playerRigidbody = FindObjectOfType<StoryPlayer>().GetComponent<Rigidbody2D>();
			storyPlayer = playerRigidbody.GetComponent<StoryPlayer>();
		}
	}

	void FixedUpdate()
	{
		if (type == RotationType.Permanent)
		{
			transform.Rotate(rotationAxis, speed);
		}
		if (type == RotationType.PlayerVelocity)
		{
			if (storyPlayer != null)
			{
				// The story player's animator is fetched on every step rather than cached.
				anim = storyPlayer.GetAnimator();
			}

			if (anim.GetBool("Grounded"))
			{				
				// The x and y velocities are summed, so (2, −0.5) gives 1.5 and spins forward,
				// while (−1, −1) gives −2 and spins backward. Sums within ±1 leave the object
				// still.
				float velocity = playerRigidbody.velocity.x + playerRigidbody.velocity.y;
				if (velocity > 1.0f)
				{
					transform.Rotate(rotationAxis, speed);
				}
				else if (velocity < -1.0f)
				{
					transform.Rotate(rotationAxis, -speed);
				}
			}
		}
	}

}

using UnityEngine;

/// <summary>
/// The player of the story scenes: walks left and right on "LeftRight" while useInput is on and
/// drives the current look's Animator (RunSpeed, Grounded).
/// </summary>
public class StoryPlayer : MonoBehaviour
{
	public float runSpeed = 4f;
	// On from the start: Ending.OnEnable reads it before any Start runs.
	public bool useInput = true;

	Rigidbody2D body;
	Collider2D bodyCollider;
	StoryPlayerGFX gfx;

	void Awake()
	{
		body = GetComponent<Rigidbody2D>();
		bodyCollider = GetComponent<Collider2D>();
		gfx = GetComponent<StoryPlayerGFX>();
	}

	public Animator GetAnimator()
	{
		return gfx != null && gfx.animator != null ? gfx.animator : GetComponentInChildren<Animator>();
	}

	void FixedUpdate()
	{
		float input = useInput ? InputManager.GetAxis("LeftRight") : 0f;
		body.velocity = new Vector2(input * runSpeed, body.velocity.y);

		Animator animator = GetAnimator();
		if (animator != null)
		{
			animator.SetFloat("RunSpeed", Mathf.Abs(input) * runSpeed);
			animator.SetBool("Grounded", IsGrounded());
		}
		if (input != 0f)
		{
			Puppet2D_GlobalControl puppet = GetComponentInChildren<Puppet2D_GlobalControl>();
			if (puppet != null)
			{
				puppet.flip = input < 0f;
			}
		}
	}

	// Solid ground just below the collider.
	bool IsGrounded()
	{
		float reach = bodyCollider != null ? bodyCollider.bounds.extents.y + 0.05f : 0.05f;
		Vector2 from = bodyCollider != null ? (Vector2)bodyCollider.bounds.center : (Vector2)transform.position;
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(from, Vector2.down, reach))
		{
			if (hit.collider != bodyCollider && !hit.collider.isTrigger)
			{
				return true;
			}
		}
		return false;
	}
}

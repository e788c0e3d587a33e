using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story player's looks, one object with its own Animator each; only the current one is
/// active. A look given as a prefab is copied under the player when first prepared.
/// </summary>
public class StoryPlayerGFX : MonoBehaviour
{
	public enum GFXID
	{
		Denial,
		Anger,
		Bargaining,
		Depression,
		Wheelchair
	}

	[System.Serializable]
	public class Look
	{
		public GFXID id;
		public GameObject gfx;
	}

	public List<Look> looks = new List<Look>();
	public GFXID startGFX = GFXID.Wheelchair;

	[HideInInspector]
	public Animator animator;

	void Awake()
	{
		ChangeGFX(startGFX);
	}

	Look Find(GFXID id)
	{
		return looks.Find(l => l.id == id);
	}

	public void ForcePrepareGFX(GFXID id)
	{
		Look look = Find(id);
		if (!look.gfx.transform.IsChildOf(transform))
		{
			look.gfx = Instantiate(look.gfx, transform.position, transform.rotation);
			look.gfx.transform.SetParent(transform, true);
			look.gfx.SetActive(false);
		}
	}

	public void ChangeGFX(GFXID id)
	{
		ForcePrepareGFX(id);
		foreach (Look look in looks)
		{
			if (look.gfx.transform.IsChildOf(transform))
			{
				look.gfx.SetActive(look.id == id);
			}
		}
		animator = Find(id).gfx.GetComponentInChildren<Animator>();
	}
}

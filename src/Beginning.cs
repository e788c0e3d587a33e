/*
 * Plays an intro sequence in which the story player's graphics cycle through the stages in gfxIDs
 * order. Each stage starts black, fades to white and fades back to black, while a shatter on a
 * black wall grows one step per stage with a heartbeat sound. Start prepares every stage's
 * graphics, shows the first one black and starts the wall shatter. Update keeps input off, waits
 * startWait seconds, then runs the FadeIn/FadeOut cycle. After the last stage it switches to the
 * wheelchair graphics, swaps the two object lists and enters Shatter mode, which opens the wall
 * until it and this component are destroyed and input returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beginning : MonoBehaviour
{
	public enum FadeMode
	{
		FadeIn,
		FadeOut,
		Shatter
	}

	public Transform blackWall;
	public Transform playerStartPosition;
	public Transform shatterizerPosition;

	public List<GameObject> enableObjects = new List<GameObject>();
	public List<GameObject> disableObjects = new List<GameObject>();
	
	Shatterizer shatterizer;
	/// <summary>
	/// Radius added per IncreaseBlackWallShatter call: once after startWait, then once for each
	/// later stage, so with four stages the radius reaches 4 × 2 = 8 before Shatter mode begins.
	/// </summary>
	float shatterRadiusIncrease = 2f;

	StoryPlayerGFX storyPlayerGFX;
	/// <summary>
	/// Play order of the stages. currentGFXIndex indexes this array, and index 0 is shown first.
	/// </summary>
	StoryPlayerGFX.GFXID[] gfxIDs =
	{
		StoryPlayerGFX.GFXID.Depression,
		StoryPlayerGFX.GFXID.Bargaining,
		StoryPlayerGFX.GFXID.Anger,
		StoryPlayerGFX.GFXID.Denial
	};

	/// <summary>
	/// ChangeGFX reads this with the indexer, so every ID in gfxIDs needs an entry here or the
	/// lookup throws KeyNotFoundException.
	/// </summary>
	Dictionary<StoryPlayerGFX.GFXID, string> animationStates = new Dictionary<StoryPlayerGFX.GFXID, string>()
	{
		{ StoryPlayerGFX.GFXID.Denial, "Intro01" }, 
		{ StoryPlayerGFX.GFXID.Anger, "Intro02" },
		{ StoryPlayerGFX.GFXID.Bargaining, "Intro03" },
		{ StoryPlayerGFX.GFXID.Depression, "Intro04" },
	};

    float startWait = 2.0f;
    float startWaitTimer;

    float fadeOutTimer;
    float fadeInTimer;
    /// <summary>
    /// Stays at 0, so the fade-out starts in the same Update that completes the fade-in.
    /// </summary>
    float waitForFadeOut;
    float waitForFadeIn = 0.05f;

    /// <summary>
    /// Step per frame, not scaled by deltaTime, so a full fade takes 1 / 0.05 = 20 frames at any
    /// frame rate.
    /// </summary>
    float fadeSpeed = 0.05f;
    int currentGFXIndex;

	FadeMode fadeMode;

	/// <summary>
	/// 0 maps to black and 1 to white through Color.Lerp.
	/// </summary>
	float colorFader;

	Color currentPlayerColor = Color.white;

	Renderer[] renderers;

    void Start()
	{
		// Needs a StoryPlayer in the scene with a StoryPlayerGFX on the same object.
		storyPlayerGFX = FindObjectOfType<StoryPlayer>().GetComponent<StoryPlayerGFX>();

		foreach (StoryPlayerGFX.GFXID id in gfxIDs)
		{
			storyPlayerGFX.ForcePrepareGFX(id);
		}

		// Shows the first stage at once, so the player stays black during startWait.
		ChangeGFX(gfxIDs[0]);

		// Objects meant for the end of the intro stay hidden until the last stage finishes.
		foreach(GameObject g in enableObjects) g.SetActive(false);

		// Radius 0 leaves the wall whole; each IncreaseBlackWallShatter call opens it further.
		shatterizer = Shatterizer.New(Shatterizer.ShatterMode.Permanent);		
		shatterizer.radius = 0;
		shatterizer.strength = 0.1f;
		shatterizer.rotationFactor = 0.0f;
		shatterizer.origin = shatterizerPosition.position;
		shatterizer.alphaFalloffFactor = 0.0f;
		shatterizer.AddObject(blackWall.gameObject);
		shatterizer.Run();

		AudioManager.Instance().Play2D("introBackground", 0.75f, 1.0f);
	}

	void SetPuppetSorting(SetSorting.SortingLayers layer)
	{
		// Uses the enum value's name as the sorting-layer name for every Puppet2D_SortingLayer
		// renderer under the player.
		Puppet2D_SortingLayer[] cachedSortingLayers = storyPlayerGFX.GetComponentsInChildren<Puppet2D_SortingLayer>();
		foreach (Puppet2D_SortingLayer sortingLayer in cachedSortingLayers)
		{
			sortingLayer.transform.GetComponent<Renderer>().sortingLayerName = layer.ToString();
		}
	}

	void CacheRenderers()
	{
		// Must be refreshed after each graphics change, because the fade loops in Update write
		// only to the renderers cached here.
		renderers = storyPlayerGFX.GetComponentsInChildren<Renderer>();
	}

	void ChangeGFX(StoryPlayerGFX.GFXID id)
	{
		storyPlayerGFX.ChangeGFX(id);
		// Speed 0 holds the stage on the first frame of its intro state.
		storyPlayerGFX.animator.speed = 0;
		storyPlayerGFX.animator.Play(animationStates[id]);
		SetPuppetSorting(SetSorting.SortingLayers.Controls);
		CacheRenderers();
		foreach (Renderer r in renderers)
		{
			// Every stage begins black; colorFader is 0 at this point, so the FadeIn branch
			// brightens it from here.
			r.material.color = Color.black;
		}
	}

	void IncreaseBlackWallShatter()
	{
		shatterizer.radius += shatterRadiusIncrease;
		shatterizer.UpdateShatterParameters();
		AudioManager.Instance().Play2D("introHeartbeat", 1.0f, 1.0f);
	}

    void Update()
	{
		// Called every frame, so input stays off for the whole intro; only the end of Shatter mode
		// turns it back on.
		InputManager.Disable();

        if (startWaitTimer < startWait)
        {
            startWaitTimer += Time.deltaTime;
            // Fires once, on the frame the timer crosses startWait; the return lets the fade begin
            // on the next frame.
            if (startWaitTimer >= startWait)
            {
                IncreaseBlackWallShatter();
            }
            return;
        }

		if (fadeMode == FadeMode.FadeOut) fadeOutTimer += Time.deltaTime;
		if (fadeMode == FadeMode.FadeIn) fadeInTimer += Time.deltaTime;

		if (fadeInTimer >= waitForFadeIn && fadeMode == FadeMode.FadeIn)
		{
			colorFader = Mathf.MoveTowards(colorFader, 1.0f, fadeSpeed);
			currentPlayerColor = Color.Lerp(Color.black, Color.white, colorFader);
			foreach (Renderer r in renderers)
			{
				r.material.color = currentPlayerColor;
			}
			// An exact comparison works here because MoveTowards returns the target itself once it
			// is within one step.
			if (colorFader == 1)
			{
				fadeInTimer = 0;
				fadeMode = FadeMode.FadeOut;
			}
		}

		if (fadeOutTimer >= waitForFadeOut && fadeMode == FadeMode.FadeOut)
		{
			colorFader = Mathf.MoveTowards(colorFader, 0.0f, fadeSpeed);
			currentPlayerColor = Color.Lerp(Color.black, Color.white, colorFader);
			foreach (Renderer r in renderers)
			{
				r.material.color = currentPlayerColor;
			}
			
			if (colorFader == 0)
			{
				fadeOutTimer = 0;
				currentGFXIndex++;
				// All four stages have been shown, so the intro switches to the gameplay setup.
				if (currentGFXIndex >= gfxIDs.Length)
				{
					// Starts a short light fade and chains a second fade from its completion
					// callback.
					LightFade.FadeIn(0.0f, 0.2f, 0, () =>
					{
						LightFade.FadeOut(0.0f, 1.0f, 0, null);
					});
					storyPlayerGFX.ChangeGFX(StoryPlayerGFX.GFXID.Wheelchair);
				    storyPlayerGFX.transform.position = playerStartPosition.position;
					storyPlayerGFX.GetComponentInChildren<Animator>().Play("Intro");
					foreach(GameObject g in enableObjects) g.SetActive(true);
					foreach(GameObject g in disableObjects) g.SetActive(false);
					fadeMode = FadeMode.Shatter;
					AudioManager.Instance().Play2D("shatterBass", 1.0f, 1.0f);
					// The return skips the Shatter branch on this frame.
					return;
				}
				else
				{
					ChangeGFX(gfxIDs[currentGFXIndex]);
					fadeMode = FadeMode.FadeIn;
					// Each new stage also widens the hole in the wall.
					IncreaseBlackWallShatter();
				}
			}
		}

		if (fadeMode == FadeMode.Shatter)
		{
			// Radius moves 0.1 per frame from 8 toward 30, but the ≥ 25 check ends the sequence
			// after (25 − 8) / 0.1 = 170 frames. Falloff reaches 8 in 8 frames, and strength goes
			// from 0.1 to 4 in 16 frames.
			shatterizer.radius = Mathf.MoveTowards(shatterizer.radius, 30, 0.1f);
			shatterizer.alphaFalloffFactor = Mathf.MoveTowards(shatterizer.alphaFalloffFactor, 8.0f, 1.0f);
			shatterizer.strength = Mathf.MoveTowards(shatterizer.strength, 4.0f, 0.25f);
			shatterizer.UpdateShatterParameters();
			if (shatterizer.radius >= 25)
			{
				InputManager.Enable();
				shatterizer.Finish();
				Destroy(blackWall.gameObject);
				// Destroys only this component, not its GameObject.
				Destroy(this);
			}
		}
	}
}

/*
 * Runs the ending once the story player enters this trigger. It eases time scale back to 1, starts
 * the dead clip, and then starts each EndingStageData in startTimeStamp order as elapsed time
 * passes it. All subscribed stages are ticked every frame through StageUpdate. When the music
 * stops it plays the credits clip; when music stops again it unlocks an achievement and opens the
 * menu. OnDisable and OnEnable save and restore the music position.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Ending : MonoBehaviour
{
	public AudioClip deadClip;
	public AudioClip creditsClip;
	public GameObject stagesContainer;
	public float deadClipVolume = 1.0f;
	public float creditsClipVolume = 1.0f;

	public EndingLightFader lightFader;
	public EndingLightFader lightFaderDark;
	
	StoryPlayer player;

	[HideInInspector]
	public System.Action StageUpdate;
	List<EndingStageData> sortedStages;
	int currentStage = 0;
	float currentTime = 0;

	public bool debugSecondPart = false;
	bool playedCredits = false;
	bool playedDeadClip = false;
	float musicPosition = 0f;

	void Awake()
	{
		player = FindObjectOfType<StoryPlayer>();

		List<EndingStageData> stages = new List<EndingStageData>(stagesContainer.GetComponentsInChildren<EndingStageData>());
		// Sorting lets currentStage advance in a straight line. OrderBy is stable, so stages with
		// equal timestamps keep their child order.
		sortedStages = stages.OrderBy(o => o.startTimeStamp).ToList();

		foreach (EndingStageData data in sortedStages)
		{
			// Each stage receives UpdateStage every frame from the first ending frame, even before
			// its own StartStage runs.
			this.StageUpdate += data.UpdateStage;
		}
	}

	void Update()
	{
		// Stays idle until OnTriggerEnter2D clears useInput.
		if (player.useInput) return;

		if (Time.timeScale != 1)
		{
			// Steps 0.1 per frame, so from 0.2 it reaches 1 after 8 frames; fixedDeltaTime is
			// scaled along with it so physics keeps pace.
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1.0f, 0.1f);
			if (debugSecondPart) Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
		}

		if (Time.timeScale == 1 && !playedDeadClip)
		{
			if (debugSecondPart)
			{
				// Debug path: jumps to the end of the dead clip and hides the renderers of every
				// stage whose start time has already passed.
				currentTime = deadClip.length;
				foreach (EndingStageData data in sortedStages)
				{
					if (data.startTimeStamp < currentTime)
					{
						foreach (GameObject g in data.shatterObjects)
						{
							foreach (Renderer r in g.GetComponentsInChildren<Renderer>())
							{
								r.enabled = false;
							}
						}

						foreach (GameObject g in data.triggerObjects)
						{
							foreach (Renderer r in g.GetComponentsInChildren<Renderer>())
							{
								r.enabled = false;
							}
						}
					}
				}
			}
			else
			{
				if (!AudioManager.Instance().IsMusicPlaying(deadClip))
				{
					AudioManager.Instance().PlayMusic(deadClip, 0f, false);
					AudioManager.Instance().SetMusicVolume(deadClipVolume, 0.1f);
				}
			}
			playedDeadClip = true;
		}
		else if (Time.timeScale != 1)
		{
			// The ending waits until time scale is back at 1.
			return;
		}

		if (currentStage < sortedStages.Count)
		{
			currentTime += Time.deltaTime;
			// At most one stage starts per frame, so stages with the same timestamp start on
			// consecutive frames.
			if (currentTime >= sortedStages[currentStage].startTimeStamp)
			{
				StartStage(currentStage);
				currentStage++;
			}
		}

		StageUpdate();

		// The first time music stops, credits start. The next time, with playedCredits set, the
		// achievement and menu follow, and the credits clip is started again in the same frame.
		if (!AudioManager.Instance().IsMusicPlaying(null))
		{
			if (playedCredits)
			{
				Achievements.Unlock(Achievements.Steam.A11_Credits);
				MenuActivator.OpenMenu();
			}
			AudioManager.Instance().PlayMusic(creditsClip, 0f, false);
			AudioManager.Instance().SetMusicVolume(creditsClipVolume, 0f);
			playedCredits = true;
			MenuGameEnding.doSpecialEnding = true;
		}
	}

	void StartStage(int inID)
	{
		// Stages need both faders in their ZeroOne phase, so they are handed over just before
		// StartStage.
		sortedStages[inID].lightFader = lightFader;
		sortedStages[inID].lightFaderDark = lightFaderDark;
		sortedStages[inID].StartStage();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<StoryPlayer>())
		{
			player.useInput = false;
		}
	}

	void OnEnable()
	{
		if (!player.useInput)
		{
			// Resumes from the position saved in OnDisable while the ending is running.
			AudioManager.Instance().SetMusicTime(musicPosition);
		}
	}

	void OnDisable()
	{
		if (!player.useInput)
		{
			if (AudioManager.Instance().GetMusicClip() == deadClip || AudioManager.Instance().GetMusicClip() == creditsClip)
			{
				musicPosition = AudioManager.Instance().GetMusicTime();
			}
		}
	}
}

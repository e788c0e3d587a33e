/*
 * Unlocks the acceptance achievement when a StoryPlayer enters this trigger, and also the
 * deathless one if no death has been recorded.
 */
using UnityEngine;

public class AchievementDeathless : MonoBehaviour
{
	void OnTriggerEnter2D ( Collider2D collider)
	{
		if( collider.GetComponent<StoryPlayer>() != null)
		{
			Achievements.Unlock(Achievements.Steam.A06_Acceptance);
			// The "HasDied" flag is set to "true" by LevelManager.OnPlayerDeath; a missing key
			// reads as "false".
			if( StorageInspector.repository.GetString("HasDied", "false") == "false")
			{
				Achievements.Unlock(Achievements.Steam.A07_Deathless);
			}
		}

	}

}

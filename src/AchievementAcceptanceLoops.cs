/*
 * Adds one step of acceptance-loops achievement progress each time any object with a Player
 * component enters this trigger.
 */
using UnityEngine;

public class AchievementAcceptanceLoops : MonoBehaviour
{
	void OnTriggerEnter2D ( Collider2D other)
	{
		if( other.GetComponent<Player>() != null)
		{
			Achievements.Progress(Achievements.Steam.A12_AcceptanceLoops, 1);
		}
	}

}

using UnityEngine;

/// <summary>
/// Plays the scene's voice-over line &lt;scene&gt;_&lt;localClipID&gt; once, when a player first enters.
/// </summary>
public class VoiceOverTrigger : MonoBehaviour
{
	public string localClipID;

	string clipName;
	AudioClip clip;
	bool played;

	/// <summary>
	/// Loads the line; call it once localClipID is set.
	/// </summary>
	public void PreloadVoiceOver()
	{
		clipName = Application.loadedLevelName + "_" + localClipID;
		clip = VoiceOverCore.LoadVoiceFile(clipName);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!played && other.GetComponent<Player>() != null)
		{
			played = true;
			VoiceOverCore.Play(clipName, clip);
		}
	}
}

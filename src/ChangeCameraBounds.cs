/*
 * When the tracked object enters this trigger, resizes the assigned box collider to newWidth and
 * moves its x offset to newOffsetX, keeping its height and y offset. The tracked object defaults
 * to the StoryPlayer found at Start.
 */
using UnityEngine;

public class ChangeCameraBounds : MonoBehaviour {

	public BoxCollider2D boxCollider;
	public Transform trackObject;
	public float newWidth = 10f;
	public float newOffsetX = 10f;

	private BoxCollider2D col;

	void Start () 
	{
		if(trackObject == null)
			trackObject = FindObjectOfType<StoryPlayer>().transform;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.transform == trackObject)
		{
			if(boxCollider)
			{
				boxCollider.size = new Vector2(newWidth, boxCollider.size.y);
				boxCollider.offset = new Vector2(newOffsetX, boxCollider.offset.y);
			}
		}
	}
}

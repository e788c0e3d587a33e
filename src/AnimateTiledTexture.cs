/*
 * Plays sprite-sheet clips by setting the main texture's scale to one grid cell and moving its
 * offset from cell to cell. Awake maps 1-based cell keys to UV offsets, registers each
 * SpriteAnimation by name and shows the start cell. On each new frame tick while playing, Update
 * steps index according to the current clip's mode. SetAnimation switches clips, and Play and Stop
 * only gate stepping.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimateTiledTexture : MonoBehaviour
{
	protected bool playing;
	protected int index;
	protected int timeStamp;
	protected int lastTimeStamp;
	
	bool isXFlipped;
	bool isYFlipped;

	[System.Serializable]
	public class SpriteAnimation
	{
		[System.Serializable]
		public enum Mode
		{
			forward,
			pingPong,
			reverse,
			custom
		}

		public int start;
		public int end = 1;
		public float framesPerSecond = 10;
		public string name = string.Empty;
		public Mode mode;
		/// <summary>
		/// Used only in custom mode: these cell keys are shown in order and looped. Awake reads
		/// element 0, so the list needs at least one entry.
		/// </summary>
		public List<int> customSequence = new List<int>();
		public string customSequenceText = string.Empty;

		[HideInInspector]
		public int customIndex;

		/// <summary>
		/// Holds the pingPong direction. SetAnimation does not reset it, so a clip resumes in its
		/// last direction.
		/// </summary>
		bool pingPongForward = true;

		//setter for pingPongState
		public void SetPingPongForward (bool inState)
		{
			pingPongForward = inState;
		}

		//getter for pingPongState
		public bool GetPingPongForward ()
		{
			return pingPongForward;
		}
	}
		
	public int columns = 2;
	public int rows = 2;

	public bool playOnStart = true;
	public string startAnimation = string.Empty;

	/// <summary>
	/// Entered in pixels. Awake divides each axis by one cell's pixel size, subtracts the result
	/// from the texture scale and adds half of it to every tile offset.
	/// </summary>
	public Vector2 crop = new Vector2(0,0);

	protected string currentAnimationName = string.Empty;

	[SerializeField]
	public List<SpriteAnimation> spriteAnimations = new List<SpriteAnimation>();

	protected Dictionary<string, SpriteAnimation> _spriteAnimations = new Dictionary<string, SpriteAnimation>();

	protected Dictionary<int, Vector2> _tiles = new Dictionary<int, Vector2>();

	protected virtual void Awake () 
	{
		if(playOnStart)
		{
			playing = true;
		}

		// For a 512-pixel-wide texture with 4 columns a cell is 128 pixels, so crop.x 8 becomes
		// 0.0625.
		crop.x /= (float)GetComponent<Renderer>().material.mainTexture.width / columns;
        crop.y /= (float)GetComponent<Renderer>().material.mainTexture.height / rows;

        int count = 1;
		// Keys run 1..rows*columns; row counts down so key 1 is the top-left cell. For 2×2 (plus
		// crop/2): 1→(0,0.5), 2→(0.5,0.5), 3→(0,0), 4→(0.5,0).
		if(_tiles.Count == 0)
		{
			for(int row = rows; row > 0; row--)
			{
                for (int column = 0; column < columns; column++)
                {
                    _tiles.Add(count, new Vector2((float)column / columns, (float)(row - 1) / rows) + crop * 0.5f);
                    count++;
				}
			}
		}

		foreach(SpriteAnimation a in spriteAnimations)
		{
			// When startAnimation is empty, the first listed clip becomes the start clip.
			if(startAnimation == string.Empty)
			{
				startAnimation = a.name;
			}
			_spriteAnimations.Add(a.name, a);

			if(a.mode == SpriteAnimation.Mode.custom)
			{
				a.start = a.customSequence[0];
			}
		}
		currentAnimationName = startAnimation;
		// Throws if startAnimation names no registered clip, which includes the case of an empty
		// list.
		index = _spriteAnimations[currentAnimationName].start;

        Vector2 scale = new Vector2(1.0f/columns,1.0f/rows);
        scale -= crop;

        GetComponent<Renderer>().material.SetTextureScale("_MainTex", scale);
		if(_tiles.ContainsKey(index))
		{
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", _tiles[index]);
		}			
	}

	protected virtual void Start () 
	{
		// Intentionally left blank..
	}

	protected virtual void Update () 
	{
		if(!_spriteAnimations.ContainsKey(currentAnimationName)){return;}
		// Frame tick: at 10 fps in a 2×2 grid, 1.25 s gives 12 % 4 = 0. Only a change in this
		// value triggers a step.
		timeStamp = (int)(Time.timeSinceLevelLoad * _spriteAnimations[currentAnimationName].framesPerSecond) % (rows * columns);
		if(timeStamp != lastTimeStamp && playing)
		{
			if(_spriteAnimations[currentAnimationName].mode == SpriteAnimation.Mode.forward)
			{
				index++;
				// Forward with start 1 and end 4 shows 1,2,3,1,2,3, so end itself is never shown.
				if(index >= _spriteAnimations[currentAnimationName].end)
				{
					index = _spriteAnimations[currentAnimationName].start;
				}
			}
			if(_spriteAnimations[currentAnimationName].mode == SpriteAnimation.Mode.reverse)
			{
				index--;
				// Reverse with start 1 and end 4 shows 4,3,2,4,3,2 after the first step.
				if(index <= _spriteAnimations[currentAnimationName].start)
				{
					index = _spriteAnimations[currentAnimationName].end;
				}
			}
			if(_spriteAnimations[currentAnimationName].mode == SpriteAnimation.Mode.pingPong)
			{
				if(_spriteAnimations[currentAnimationName].GetPingPongForward())
				{
					index++;
				}
				else
				{
					index--;
				}
				// Direction flips on reaching either end, so start 1 and end 4 runs 2,3,4,3,2,1,2.
				if(index >= _spriteAnimations[currentAnimationName].end)
				{
					_spriteAnimations[currentAnimationName].SetPingPongForward(false);
				}
				if(index <= _spriteAnimations[currentAnimationName].start)
				{
					_spriteAnimations[currentAnimationName].SetPingPongForward(true);
				}
			}   
			if(_spriteAnimations[currentAnimationName].mode == SpriteAnimation.Mode.custom)
			{
				_spriteAnimations[currentAnimationName].customIndex++;
				// The index advances before it is read, so after a reset to 0 the first step shows
				// element 1. Element 0 was already shown as start.
				if(_spriteAnimations[currentAnimationName].customIndex >= _spriteAnimations[currentAnimationName].customSequence.Count)
				{
					_spriteAnimations[currentAnimationName].customIndex = 0;
				}
				index = _spriteAnimations[currentAnimationName].customSequence[_spriteAnimations[currentAnimationName].customIndex];
			}
			// An unknown key leaves lastTimeStamp unchanged, so the next Update steps again within
			// the same tick.
			if(!_tiles.ContainsKey(index))
			{
				return;
			}
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", _tiles[index]);
			lastTimeStamp = timeStamp;
		}
	}

	public virtual void Play()
	{
	    playing = true;
	}

	public virtual void Stop()
	{
	    playing = false;
	}

	public virtual void SetAnimation(string inName)
	{		
		// Requesting the clip that is already playing does not restart it.
		if(currentAnimationName == inName || inName == null || !_spriteAnimations.ContainsKey(inName)){return;}
		currentAnimationName = inName;
		index = _spriteAnimations[currentAnimationName].start;
		if(_tiles.ContainsKey(index))
		{
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", _tiles[index]);
		}

		if(_spriteAnimations[currentAnimationName].mode == SpriteAnimation.Mode.custom)
		{
			_spriteAnimations[currentAnimationName].customIndex = 0;
		}
	}
	public string GetAnimation()
	{
		return currentAnimationName;
	}

	public bool IsXFlipped()
	{
		return isXFlipped;
	}

	public bool IsYFlipped()
	{
		return isYFlipped;
	}

	public virtual void FlipX()
	{
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		isXFlipped = !isXFlipped;
	}

	public virtual void FlipY()
	{
		transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
		isYFlipped = !isYFlipped;
	}

	public Vector2 GetAnimationPosition()
	{        
		if(_spriteAnimations[GetAnimation()].mode != SpriteAnimation.Mode.custom)
		{
			// Returns (clip length minus one, steps from start). For example, start 1 and end 4 at
			// index 3 gives (2, 2).
			return new Vector2(_spriteAnimations[GetAnimation()].end - _spriteAnimations[GetAnimation()].start - 1, index - _spriteAnimations[GetAnimation()].start);
		}
		else
		{
			// With 5 entries and customIndex 2, posCustom is 2 and the result is (4, 3). y is
			// always customIndex + 1.
			int posCustom = (_spriteAnimations[currentAnimationName].customSequence.Count - 1) - _spriteAnimations[GetAnimation()].customIndex;
			return new Vector2(_spriteAnimations[currentAnimationName].customSequence.Count - 1, _spriteAnimations[currentAnimationName].customSequence.Count - posCustom);
		}
	}

}

/*
 * Handles one timed step of the ending. Awake builds a permanent shatterizer over shatterObjects,
 * closed for OneZero or open at shatterRadius for ZeroOneWaitZero. StartStage, called by Ending or
 * by itself when standalone, activates the objects, sends OnStageStart and picks a state.
 * UpdateStage then drives the radius. ZeroOne eases it to 0, sends OnStageWait and waits `wait`
 * seconds. OneZero then eases it to shatterRadius, activates nextStage and may destroy the object.
 * Strength follows the radius throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingStageData : MonoBehaviour
{	
	private enum State
	{
		Ready,
		Wait,
		OneZero,
		ZeroOne,
		Finished
	}

	public enum ShatterType
	{
		OneZero,
		ZeroOneWaitZero
	}
	public float startTimeStamp;
	public ShatterType type;
	public List<GameObject> shatterObjects = new List<GameObject>();
	public List<GameObject> triggerObjects = new List<GameObject>();
	public Transform shatterPos;

	public float shatterStrength = 1.0f;
	public float shatterRadius = 10.0f;
	public float shatterAlphaFalloff = 1.0f;
	public float shatterTime = 1.0f;
	public float shatterRotation = 1.0f;
	public float wait = 1.0f;

	/// <summary>
	/// When set, Start and Update drive the stage instead of Ending's StageUpdate.
	/// </summary>
	public bool standalone;
	public bool selfDestruct;
	public bool disableShatterGOOnStart;

	public Color lightColor = Color.white;

	[HideInInspector]
	public EndingLightFader lightFader;
	[HideInInspector]
	public EndingLightFader lightFaderDark;

	public EndingStageData nextStage;

	public bool changeLightColor;

	Shatterizer shatterizer;
	State state;
	float waitCounter;
	/// <summary>
	/// Ease progress values run from 0 to just past 1.
	/// </summary>
	float oneZero_t;
	float oneZero_orgRadius;
	float zeroOne_t;
	float zeroOne_orgRadius;

	public void EnableShatterObjects(bool inState)
	{
		foreach (GameObject g in shatterObjects) g.SetActive(inState);
		foreach (GameObject g in triggerObjects) g.SetActive(inState);
	}

	void Awake()
	{
		Setup();

		if (disableShatterGOOnStart)
		{
			EnableShatterObjects(false);
		}
	}

	void Start()
	{
		if (standalone) StartStage();
	}

	void Update()
	{	
		if (standalone) UpdateStage();
	}

	void Setup()
	{
		// Without an explicit shatterPos, the stage's own transform is the shatter origin.
		if (shatterPos == null)
			shatterPos = this.transform;

		shatterObjects.RemoveAll(item => item == null);
		triggerObjects.RemoveAll(item => item == null);

		shatterizer = Shatterizer.New(Shatterizer.ShatterMode.Permanent);		
		shatterizer.alphaFalloffFactor = shatterAlphaFalloff;
		shatterizer.origin = shatterPos.position;
		shatterizer.AddObjects(shatterObjects);
		// Scales the shatterizer's own rotation factor rather than replacing it.
		shatterizer.rotationFactor *= shatterRotation;
		shatterizer.Run();

		switch (type)
		{
			case ShatterType.OneZero:
				// OneZero starts whole, with radius and strength at 0.
				shatterizer.radius = 0;
				shatterizer.strength = 0;
				break;
			case ShatterType.ZeroOneWaitZero:
				shatterizer.radius = shatterRadius;
				shatterizer.strength = shatterStrength;
				break;
			default:
				break;
		}
		shatterizer.UpdateShatterParameters();
	}

	public void StartStage()
	{
		EnableShatterObjects(true);

		switch (type)
		{
			case ShatterType.OneZero:
				oneZero_orgRadius = shatterizer.radius;
				state = State.OneZero;
				break;
			case ShatterType.ZeroOneWaitZero:
				zeroOne_orgRadius = shatterizer.radius;
				state = State.ZeroOne;
				break;
			default:
				break;
		}

		// Reaches this object and every shatter and trigger object, for example
		// EndingCharacterAniTrigger or EndingCredits; objects without a receiver are ignored.
		this.gameObject.SendMessage("OnStageStart", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject g in shatterObjects) g.SendMessage("OnStageStart", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject g in triggerObjects) g.SendMessage("OnStageStart", SendMessageOptions.DontRequireReceiver);
	}

	public void UpdateStage()
	{
		// Ending's StageUpdate still calls a stage that destroyed itself.
		if (this == null) return;
		shatterizer.origin = shatterPos.position;
		// Strength tracks radius: at radius 5 with shatterRadius 10, strength is half of
		// shatterStrength. Mathf.Lerp clamps, so a larger radius keeps full strength.
		shatterizer.strength = Mathf.Lerp(0, shatterStrength, shatterizer.radius / shatterRadius);
		shatterizer.UpdateShatterParameters();
		// Checked in this order, so ZeroOne can switch to Wait, and Wait to OneZero, within a
		// single call.
		if (state == State.ZeroOne) ZeroOne();
		if (state == State.Wait)
		{
			waitCounter += Time.deltaTime;
			if (waitCounter >= wait) state = State.OneZero;
		}
		if (state == State.OneZero) OneZero();
	}

	void OneZero()
	{
		// The ≤ 1 test lets t overshoot once; SmoothStep clamps it, so the last radius is exactly
		// shatterRadius.
		if (oneZero_t <= 1)
		{
			oneZero_t += Time.deltaTime / shatterTime;
			// Example: with shatterTime 2, t gains 0.5 per second and the ease takes about 2 s.
			shatterizer.radius = Mathf.Lerp(oneZero_orgRadius, shatterRadius, EaseInOut(oneZero_t, 0));
		}
		else
		{
			// This branch repeats on every later call until the object is destroyed.
			if (nextStage != null) nextStage.gameObject.SetActive(true);
			if (selfDestruct) Destroy(this.gameObject);
		}
	}

	bool _didLightFade = false;
	void ZeroOne()
	{
		if (zeroOne_t <= 1)
		{
			zeroOne_t += Time.deltaTime / shatterTime;
			shatterizer.radius = Mathf.Lerp(zeroOne_orgRadius, 0, EaseInOut(zeroOne_t, 0));
			
			// At 75% of the closing ease, both light fades start once. The dark fader's target is
			// tinted componentwise, so white becomes (0.4, 0.6, 0.8).
			if (zeroOne_t >= 0.75 && !_didLightFade && changeLightColor)
			{
				lightFader.SetTargetColor(lightColor);
				lightFaderDark.SetTargetColor(lightColor * new Color(0.4f, 0.6f, 0.8f, 1.0f));
				_didLightFade = true;
			}
		}
		else
		{			
			this.gameObject.SendMessage("OnStageWait", SendMessageOptions.DontRequireReceiver);
			foreach (GameObject g in shatterObjects)
				g.SendMessage("OnStageWait", SendMessageOptions.DontRequireReceiver);

			foreach (GameObject g in triggerObjects)
				g.SendMessage("OnStageWait", SendMessageOptions.DontRequireReceiver);

			// UpdateStage counts `wait` seconds in Wait, then moves to OneZero.
			state = State.Wait;
		}
	}

	/// <summary>
	/// Applies SmoothStep 1 + hardness times; every call here passes 0, so 0.25 maps to 0.15625 and
	/// 0.5 stays 0.5.
	/// </summary>
	float EaseInOut(float lerpFactor, int hardness)
	{
		float t = Mathf.SmoothStep(0.0f, 1.0f, lerpFactor);
		for (int i = 0; i < hardness; i++)
		{
			t = Mathf.SmoothStep(0.0f, 1.0f, t);
		}
		return t;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Idle variations: after a random wait in the idle state, one of the triggers is set at random.
/// </summary>
public class RandomAnimation : MonoBehaviour
{
	public string idleState = "Idle";
	public List<string> triggers = new List<string>();
	public float minWait = 4f;
	public float maxWait = 10f;

	Animator animator;
	float timer;

	void Start()
	{
		animator = GetComponentInChildren<Animator>();
		timer = Random.Range(minWait, maxWait);
	}

	void Update()
	{
		if (triggers.Count == 0 || !animator.GetCurrentAnimatorStateInfo(0).IsName(idleState))
		{
			return;
		}
		timer -= Time.deltaTime;
		if (timer <= 0f)
		{
			animator.SetTrigger(triggers[Random.Range(0, triggers.Count)]);
			timer = Random.Range(minWait, maxWait);
		}
	}
}

// Stand-in for the Unity engine's Animator, AnimatorStateInfo, RuntimeAnimatorController and StateMachineBehaviour, written for this project: a plain state machine that keeps parameters and the current state of each layer.
using System.Collections.Generic;

namespace UnityEngine
{
	// What a controller asset would say: layers, and per state its length, where it leads and who hears of it.
	public class RuntimeAnimatorController : Object
	{
		public class State
		{
			public string name;
			public int layer;
			public float length = 1f;
			public bool loop;
			public string next;  // entered when a run that does not loop ends
			public Dictionary<string, string> on = new Dictionary<string, string>();  // condition → state
			public List<string> events = new List<string>();  // messages sent to the object at each run's end
			public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		}

		public string[] layers = { "Base Layer" };
		public List<State> states = new List<State>();
		// Conditions that lead to a state from any other one. A condition is a parameter's name
		// (a set trigger, a true bool, a nonzero number) or "!" and the name (false or zero).
		public Dictionary<string, string> anyState = new Dictionary<string, string>();

		internal State Find(string name, int layer)
		{
			foreach (State state in states)
				if (state.name == name && state.layer == layer)
					return state;
			return null;
		}
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal int shortHash, fullHash;
		public bool IsName(string name) { int hash = Animator.StringToHash(name); return hash == shortHash || hash == fullHash; }
	}

	public class Animator : Behaviour
	{
		class Run
		{
			public string name;
			public RuntimeAnimatorController.State state;
			public float time;
			public float length { get { return state != null ? state.length : 1f; } }
		}

		RuntimeAnimatorController controller;
		// Runtime state, which a copy made by Instantiate starts afresh.
		[System.NonSerialized] Run[] runs;
		[System.NonSerialized] Dictionary<int, float> values = new Dictionary<int, float>();
		[System.NonSerialized] HashSet<int> triggers = new HashSet<int>();
		public float speed = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; runs = null; }
		}

		// FNV-1a, so the same name always gives the same hash.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		public int layerCount { get { return controller != null ? controller.layers.Length : 0; } }
		public string GetLayerName(int layer) { return controller.layers[layer]; }

		// Each layer starts in the first state the controller lists for it.
		Run[] Runs()
		{
			if (runs == null)
			{
				runs = new Run[System.Math.Max(1, layerCount)];
				for (int i = 0; i < runs.Length; i++)
				{
					runs[i] = new Run();
					if (controller != null)
						foreach (RuntimeAnimatorController.State state in controller.states)
							if (state.layer == i)
							{
								Enter(i, state.name, 0f);
								break;
							}
				}
			}
			return runs;
		}

		AnimatorStateInfo Info(int layer)
		{
			Run run = Runs()[layer];
			if (run.name == null)
				return new AnimatorStateInfo();
			string layerName = controller != null ? controller.layers[layer] : "Base Layer";
			return new AnimatorStateInfo { shortHash = StringToHash(run.name), fullHash = StringToHash(layerName + "." + run.name) };
		}

		void Enter(int layer, string name, float normalizedTime)
		{
			Run run = runs[layer];
			if (run.state != null)
				foreach (StateMachineBehaviour behaviour in run.state.behaviours)
					behaviour.OnStateExit(this, Info(layer), layer);
			run.name = name;
			run.state = controller != null ? controller.Find(name, layer) : null;
			run.time = normalizedTime * run.length;
			if (run.state != null)
				foreach (StateMachineBehaviour behaviour in run.state.behaviours)
					behaviour.OnStateEnter(this, Info(layer), layer);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			layer = System.Math.Max(layer, 0);
			if (Runs()[layer].name == stateName && float.IsNegativeInfinity(normalizedTime))
				return;
			Enter(layer, stateName, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(layerIndex); }

		// A layer's weight only blends what is drawn, and nothing is drawn, so none is kept.
		public void SetLayerWeight(int layerIndex, float weight) { }

		float Value(int id) { float value; values.TryGetValue(id, out value); return value; }
		public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }
		public void SetBool(int id, bool value) { values[id] = value ? 1f : 0f; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public bool GetBool(string name) { return Value(StringToHash(name)) != 0f; }
		public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }
		public float GetFloat(string name) { return Value(StringToHash(name)); }
		public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }
		public int GetInteger(string name) { return (int)Value(StringToHash(name)); }

		// True when the condition holds; a trigger it reads is used up.
		bool Holds(string condition)
		{
			if (condition.StartsWith("!"))
				return Value(StringToHash(condition.Substring(1))) == 0f;
			int id = StringToHash(condition);
			return triggers.Remove(id) || Value(id) != 0f;
		}

		string Transition(Run run)
		{
			if (controller == null)
				return null;
			foreach (KeyValuePair<string, string> pair in controller.anyState)
				if (pair.Value != run.name && Holds(pair.Key))
					return pair.Value;
			if (run.state != null)
				foreach (KeyValuePair<string, string> pair in run.state.on)
					if (Holds(pair.Key))
						return pair.Value;
			return null;
		}

		void Update()
		{
			Step(Time.deltaTime);
		}

		// Moves every layer on by dt: a state's time runs at speed, its end sends its events and,
		// if it does not loop, leads to its next state; a holding condition leads at once.
		internal void Step(float dt)
		{
			Run[] all = Runs();
			for (int layer = 0; layer < all.Length; layer++)
			{
				Run run = all[layer];
				string target = Transition(run);
				if (target != null)
				{
					Enter(layer, target, 0f);
					continue;
				}
				if (run.name == null)
					continue;
				float before = run.time / run.length;
				run.time += dt * speed;
				float after = run.time / run.length;
				RuntimeAnimatorController.State state = run.state;
				if (state == null || after < 1f || Mathf.Floor(after) <= Mathf.Floor(before) || (!state.loop && before >= 1f))
					continue;
				foreach (string message in state.events)
					gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
				if (!state.loop && state.next != null && run.state == state)
					Enter(layer, state.next, 0f);
			}
		}
	}
}

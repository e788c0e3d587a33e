// Stand-in for the Unity engine's player loop, written for this project: the host drives frames, scenes, input and output through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested;

		/// <summary>
		/// Every frame advances time by exactly this step in this stub, while Unity's deltaTime
		/// follows the real frame rate. At timeScale 1 with the default fixedDeltaTime of 0.02, the
		/// fixed loop in Frame runs FixedUpdate once in five of every six frames and not at all in
		/// the sixth.
		/// </summary>
		internal const float frameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Exception> exceptions = new List<Exception>();
		internal static int suspend, assetBuild, frameCount;
		internal static double time, fixedTime, unscaledTime, levelLoadTime;
		internal static float deltaTime, unscaledDeltaTime;
		internal static bool inFixed;
		internal static IList<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int loadedLevel = -1, pendingLevel = -1;
		internal static string[] layers = new string[0];
		internal static Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		// Other parts add their own static state clearing here.
		internal static Action onReset;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		public static void Print(string line) { Output.WriteLine(line); }

		public static void Reset()
		{
			// what the last run left is gone: singletons that hold it see null
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			GUI.labels.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			exceptions.Clear();
			suspend = assetBuild = frameCount = 0;
			time = fixedTime = unscaledTime = levelLoadTime = 0;
			deltaTime = unscaledDeltaTime = 0;
			inFixed = QuitRequested = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			scenes = new List<KeyValuePair<string, Action>>();
			loadedLevel = pendingLevel = -1;
			layers = new string[0];
			resources = new Dictionary<string, Func<Object>>();
			assets.Clear();
			PlayerPrefs.SetFile(null);
			Input.Reset();
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			UnityEngine.EventSystems.EventSystem.ResetStatics();
			onReset?.Invoke();
		}

		public static void SetPrefsFile(string path) { PlayerPrefs.SetFile(path); }
		public static void SetScenes(IList<KeyValuePair<string, Action>> scenes) { EngineHost.scenes = scenes; }
		public static void SetLayers(string[] layers) { EngineHost.layers = layers; }
		public static void SetResources(IDictionary<string, Func<Object>> table)
		{
			resources = new Dictionary<string, Func<Object>>(table, StringComparer.OrdinalIgnoreCase);
			assets.Clear();
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static void HoldKey(KeyCode key) { Input.Hold(key); }
		public static void ReleaseKey(KeyCode key) { Input.Release(key); }
		public static void PressButton(string name) { Input.PressButton(name); }
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
		public static void SetJoysticks(params string[] names) { Input.joysticks = (string[])names.Clone(); }
		public static void Touch(float x, float y) { Input.TouchAt(x, y); }
		public static void Untouch() { Input.Untouch(); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * Time.timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
			RunStarts();
			while (Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				Broadcast("FixedUpdate");
				try
				{
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				catch (Exception e)
				{
					Report(e);
				}
				inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			Resume();
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			// OnGUI is sent once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			Broadcast("OnGUI");
			for (int i = 0; i < pendingDestroys.Count; i++)
				if (pendingDestroys[i].Value <= time)
				{
					Object obj = pendingDestroys[i].Key;
					pendingDestroys.RemoveAt(i--);
					DestroyNow(obj);
				}
			if (pendingLevel >= 0)
				LoadScene(pendingLevel);
			Input.EndFrame();
		}

		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			bool first = loadedLevel < 0;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroy)
					DestroyNow(go);
			loadedLevel = index;
			levelLoadTime = time;
			Print("scene: " + scenes[index].Key + " (" + index + ")");
			suspend++;
			try
			{
				scenes[index].Value?.Invoke();
			}
			finally
			{
				suspend--;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Activate(go);
			// As in a player, the first scene is not "loaded" for OnLevelWasLoaded.
			foreach (GameObject go in first ? new GameObject[0] : objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					Send(go, "OnLevelWasLoaded", index);
		}

		public static string Describe()
		{
			var sb = new StringBuilder();
			sb.Append("scene: " + (loadedLevel >= 0 ? scenes[loadedLevel].Key : "none") + " (" + loadedLevel + ")\n");
			sb.Append(UnityEngine.EventSystems.EventSystem.Describe());
			foreach (string label in GUI.labels)
				sb.Append("gui: \"" + label + "\"\n");
			return sb.ToString().TrimEnd('\n');
		}

		internal static void Quit()
		{
			QuitRequested = true;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					Send(go, "OnApplicationQuit", null);
		}

		// Lifecycle

		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most-derived declaration of a message method, of any visibility, preferring the given parameter count.
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters && (found == null || m.GetParameters().Length == args))
						found = m;
			methodCache[key] = found;
			return found;
		}

		// Calls a message on a component; false when it has no such method.
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(c.GetType(), name, hasArg ? 1 : 0);
			if (m == null)
				return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new[] { arg != null || !p.IsValueType ? arg : Activator.CreateInstance(p) };
			}
			try
			{
				object result = m.Invoke(c, args);
				// In this stub any message that returns an IEnumerator runs as a coroutine. Unity
				// allows this only for some messages, such as Start, and rejects it for Update.
				if (result is IEnumerator e && c is MonoBehaviour mb)
					StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Report(e);
			}
			return true;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			string trace = e.StackTrace ?? "";
			int nl = trace.IndexOf('\n');
			Print("exception: " + e.GetType().Name + ": " + e.Message + " " + (nl > 0 ? trace.Substring(0, nl) : trace).Trim());
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go.Live())
				any |= Call(c, name, value, value != null);
			return any;
		}

		static void Broadcast(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.Live())
					if (c.started && c.enabledCalled && c.Enabled && go.activeInHierarchy)
						Call(c, name);
			}
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.Live())
							if (!c.started && c.enabledCalled && c.Enabled && go.activeInHierarchy)
							{
								c.started = again = true;
								Call(c, "Start");
							}
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				if (!t.destroyed)
					foreach (GameObject g in Tree(t.gameObject))
						yield return g;
		}

		internal static void Activate(GameObject root)
		{
			if (suspend > 0 || root.isAsset || root.destroyed || !root.activeInHierarchy)
				return;
			foreach (GameObject go in Tree(root))
				foreach (Component c in go.Live())
				{
					if (!go.activeInHierarchy)
						break;
					if (!c.awoken)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
					if (!c.destroyed && c.Enabled && !c.enabledCalled && go.activeInHierarchy)
					{
						c.enabledCalled = true;
						Call(c, "OnEnable");
					}
				}
		}

		static void Deactivate(GameObject root)
		{
			foreach (GameObject go in Tree(root))
				foreach (Component c in go.Live())
				{
					if (c.enabledCalled)
					{
						c.enabledCalled = false;
						Call(c, "OnDisable");
					}
					coroutines.RemoveAll(co => co.owner == c);
				}
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (suspend > 0 || go.isAsset || go.activeInHierarchy == before)
				return;
			if (before)
				Deactivate(go);
			else
				Activate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (suspend > 0 || b.go == null || b.go.isAsset || !b.go.activeInHierarchy || !b.awoken)
				return;
			if (b.enabled && !b.enabledCalled)
			{
				b.enabledCalled = true;
				Call(b, "OnEnable");
			}
			else if (!b.enabled && b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject root)
			{
				var tree = new List<GameObject>(Tree(root));
				foreach (GameObject go in tree)
					foreach (Component c in go.Live())
						if (c.enabledCalled)
						{
							c.enabledCalled = false;
							Call(c, "OnDisable");
						}
				foreach (GameObject go in tree)
					foreach (Component c in go.Live())
						if (c.awoken)
							Call(c, "OnDestroy");
				foreach (GameObject go in tree)
				{
					objects.Remove(go);
					foreach (Component c in go.components)
						Forget(c);
					go.destroyed = true;
				}
				Transform p = root.transform.parent;
				if (p != null)
					p.children.Remove(root.transform);
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component comp)
			{
				if (comp.enabledCalled)
				{
					comp.enabledCalled = false;
					Call(comp, "OnDisable");
				}
				if (comp.awoken)
					Call(comp, "OnDestroy");
				comp.go.components.Remove(comp);
				Forget(comp);
			}
			else
				obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				if (co.stack.Count == 0)
				{
					co.done = true;
					coroutines.Remove(co);
					// A coroutine waiting on this one goes on at once, as in Unity.
					foreach (Coroutine waiter in coroutines.ToArray())
						if (waiter.wait == co)
							Step(waiter);
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					co.done = true;
					coroutines.Remove(co);
					return;
				}
				if (!coroutines.Contains(co))
					return;
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				// Every yielded value except a nested IEnumerator resumes in a later frame's
				// Resume pass, after Update. WaitForSeconds resumes once its time is up, a
				// Coroutine once it is done, and anything else, null included, one frame later.
				// Unity gives other yield instructions, such as WaitForFixedUpdate, their own
				// timing.
				co.wait = y;
				co.waitFrame = frameCount;
				if (y is WaitForSeconds w)
					co.until = time + w.seconds;
				return;
			}
		}

		// Resumes the coroutines waiting on a frame, seconds or other coroutines.
		static void Resume()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co))
					continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					continue;
				}
				object w = co.wait;
				bool ready;
				if (co.waitFrame >= frameCount)
					ready = false;
				else if (w is WaitForSeconds)
					ready = time >= co.until - 1e-6;
				else if (w is Coroutine other)
					ready = other.done;
				else
					ready = true;
				if (ready)
					Step(co);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || time < inv.due - 1e-6)
					continue;
				invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m == null || m.GetParameters().Length != 0)
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else
					Call(inv.owner, inv.method);
			}
		}
	}
}

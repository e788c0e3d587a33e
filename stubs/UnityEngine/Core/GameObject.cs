// Stand-in for the Unity engine's GameObject, written for this project: components, hierarchy activity, tags, messages, lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal bool dontDestroy;
		Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = EngineHost.assetBuild > 0;
			transformValue = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transformValue.gameObject = this;
			this.components.Add(transformValue);
			if (!isAsset)
				EngineHost.objects.Add(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		/// <summary>
		/// Any string is accepted in this stub; Unity rejects a tag that is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// There is no range check in this stub; Unity allows only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			EngineHost.ActiveChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return transformValue;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			FillSerialized(c);
			c.gameObject = this;
			components.Add(c);
			EngineHost.Activate(this);
			return c;
		}

		internal IEnumerable<Component> Live()
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed)
					yield return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in Live())
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Collect<Component>(type, false, false); }
		public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return First<T>(typeof(T), true, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(typeof(T), true, includeInactive); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transformValue; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
				{
					Component c = t.gameObject.GetComponent(type);
					if (c != null)
						return c;
				}
			return null;
		}

		T First<T>(Type type, bool children, bool includeInactive)
		{
			T[] all = Collect<T>(type, children, includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		T[] Collect<T>(Type type, bool children, bool includeInactive)
		{
			var list = new List<T>();
			Gather(type, children, includeInactive, list);
			return list.ToArray();
		}

		void Gather<T>(Type type, bool children, bool includeInactive, List<T> list)
		{
			if (children && !includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in Live())
				if (type.IsInstanceOfType(c))
					list.Add((T)(object)c);
			if (children)
				foreach (Transform child in transformValue.children.ToArray())
					if (!child.destroyed)
						child.gameObject.Gather(type, true, includeInactive, list);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[0] || name.StartsWith("/") && go.transform.parent != null)
					continue;
				if (path.Length == 1)
					return go;
				Transform t = go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}

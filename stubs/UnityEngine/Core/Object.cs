// Stand-in for the Unity engine's Object base class, written for this project: identity, null-on-destroy, Destroy, Instantiate, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId;
		int instanceId = ++nextId;
		string objName = "";
		internal bool destroyed;

		/// <summary>
		/// The name can still be read and set here after the object is destroyed, whereas Unity
		/// throws a MissingReferenceException for a destroyed object.
		/// </summary>
		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return instanceId; }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				EngineHost.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + t));
		}
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) { Array a = FindObjectsOfType(type); return a.Length > 0 ? (Object)a.GetValue(0) : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject or a Component can be cloned here. Any other Object, such as a
			// ScriptableObject, fails this cast with an InvalidCastException, whereas Unity's
			// Instantiate copies it.
			GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			EngineHost.suspend++;
			try
			{
				root = CopyTree(srcGo, map);
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Value is Component c && !(c is Transform))
					{
						CopyFields(pair.Key, c, map, 0);
						FillSerialized(c);
					}
				root.name = srcGo.name + "(Clone)";
				if (position.HasValue)
				{
					root.transform.position = position.Value;
					root.transform.rotation = rotation.Value;
				}
			}
			finally
			{
				EngineHost.suspend--;
			}
			EngineHost.Activate(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelfValue;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.CopyLocal(st);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children)
				if (!child.destroyed)
					CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		static bool Serialized(FieldInfo f, bool engineType)
		{
			if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !engineType)
				return false;
			return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// Unity's serializer never leaves a serialized string, array, list or serializable class of a script null.
		internal static void FillSerialized(object obj, int depth = 0)
		{
			for (Type t = obj.GetType(); t != null && t.Assembly != typeof(Object).Assembly && depth < 7; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (!Serialized(f, false) || f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType)
						continue;
					if (ft == typeof(string))
						f.SetValue(obj, "");
					else if (ft.IsArray)
						f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(obj, Activator.CreateInstance(ft));
					else if (ft.IsClass && !ft.IsAbstract && !ft.ContainsGenericParameters && (ft.IsDefined(typeof(SerializableAttribute), false) || ft.Assembly == typeof(Object).Assembly)
						&& ft.Assembly != typeof(object).Assembly && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						object v = Activator.CreateInstance(ft, true);
						f.SetValue(obj, v);
						FillSerialized(v, depth + 1);
					}
				}
		}

		static readonly object skip = new object();

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f, engineType))
						continue;
					object v = CopyValue(f.GetValue(src), map, depth, engineType);
					if (v != skip)
						f.SetValue(dst, v);
				}
			}
		}

		// Copies a field value as Unity's serialisation would: Objects inside the copied tree are
		// pointed at their copies, arrays, lists and serializable classes are copied.
		static object CopyValue(object v, Dictionary<object, object> map, int depth, bool engineType)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			object mapped;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			if (v is Object || depth > 10)
				return v;
			Type type = v.GetType();
			if (v is Array arr)
			{
				Array na = Array.CreateInstance(type.GetElementType(), arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++)
				{
					object e = CopyValue(arr.GetValue(i), map, depth + 1, engineType);
					na.SetValue(e == skip ? null : e, i);
				}
				return na;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				map[v] = nl;
				foreach (object o in (IList)v)
				{
					object e = CopyValue(o, map, depth + 1, engineType);
					nl.Add(e == skip ? null : e);
				}
				return nl;
			}
			// Delegates are copied here, and each part is rebound to the clone of its target when
			// that target lies in the copied tree. Unity does not serialize delegate fields, so a
			// clone there does not receive them.
			if (v is Delegate d)
			{
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
				{
					object target = null;
					bool rebind = part.Target != null && map.TryGetValue(part.Target, out target);
					result = Delegate.Combine(result, rebind ? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part);
				}
				return result;
			}
			if (type.Assembly == typeof(object).Assembly || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
			{
				if (!engineType)
					return skip;
				try { return Activator.CreateInstance(type, v); }
				catch (Exception) { return v; }
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(Object).Assembly)
				return skip;
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			// Recording the copy makes every later reference to the same instance share it.
			// Unity's serializer, without SerializeReference, gives each field its own copy of a
			// plain serializable class.
			map[v] = copy;
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}

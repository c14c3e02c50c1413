// Stand-in for the Unity engine: the runtime behind it - the objects of the scene, the lifecycle
// messages (found by name, private methods too), the frame loop, destruction, scene loading and
// cloning. All state is static and single-threaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		// Above 0 while a scene is built or a clone is made: Awake waits until it is complete.
		internal static int deferring;
		internal static int pendingLevel = -1;
		// Clips end within this of their length, so that float steps don't add a frame.
		internal const float Tolerance = 1e-4f;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ------------------------------------------------------------ messages
		internal static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, argc), out m))
			{
				return m;
			}
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo c in t.GetMethods(Declared))
				{
					if (c.Name == name && c.GetParameters().Length == argc)
					{
						m = c;
						break;
					}
				}
			}
			return methods[(type, name, argc)] = m;
		}

		/// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e);
			}
			return null;
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), message, args.Length);
			if (m != null)
			{
				Call(b, m, args);
			}
		}

		// ------------------------------------------------------------ lifecycle
		internal static bool InScene(GameObject go)
		{
			return !go.destroyed && !go.prefab && go.activeInHierarchy;
		}

		static bool live(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabledField && InScene(b.go);
		}

		/// <summary>Awake (once) and OnEnable for a component of an object active in the scene.</summary>
		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b == null)
			{
				c.Activated();
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabledField && !b.onEnabled && !b.destroyed && InScene(b.go))
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
		}

		static void wakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (InScene(go))
				{
					Wake(c);
				}
			}
		}

		static void activate(GameObject go)
		{
			if (deferring > 0 || !InScene(go))
			{
				return;
			}
			wakeObject(go);
			foreach (Transform t in go.transform.children.ToArray())
			{
				if (t.go.activeField)
				{
					activate(t.go);
				}
			}
		}

		static void deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				c.Deactivated();
			}
			foreach (Transform t in go.transform.children.ToArray())
			{
				if (t.go.activeField)
				{
					deactivate(t.go);
				}
			}
		}

		/// <summary>The object's activity in the hierarchy may have changed from was.</summary>
		internal static void Changed(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now != was && !go.prefab && !go.destroyed)
			{
				if (now)
				{
					activate(go);
				}
				else
				{
					deactivate(go);
				}
			}
		}

		// ------------------------------------------------------------ destruction
		internal static void RemoveRef<T>(List<T> list, T item)
		{
			int i = list.FindIndex(e => ReferenceEquals(e, item));
			if (i >= 0)
			{
				list.RemoveAt(i);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			Component c = o as Component;
			if ((object)go != null)
			{
				if (InScene(go))
				{
					deactivate(go);
				}
				kill(go);
				go.transform.attach(null);
			}
			else if ((object)c != null)
			{
				// Destroying a Transform does nothing here and logs nothing. Unity also refuses
				// it, but it logs an error telling you to destroy the GameObject instead.
				if (c is Transform)
				{
					return;
				}
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null)
				{
					b.Deactivated();
					if (b.awoken)
					{
						Send(b, "OnDestroy");
					}
				}
				RemoveRef(c.go.components, c);
				c.destroyed = true;
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void kill(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray())
			{
				kill(t.go);
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && b.awoken)
				{
					b.StopAllCoroutines();
					Send(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			RemoveRef(objects, go);
		}

		static void flushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
			}
		}

		// ------------------------------------------------------------ scenes and frames
		/// <summary>
		/// Destroys the scene's objects but the DontDestroyOnLoad ones, builds scene index with Awake
		/// deferred, then wakes its active objects in the order they were made.
		/// </summary>
		internal static void LoadScene(int index)
		{
			Action build;
			if (!scenes.TryGetValue(index, out build))
			{
				throw new ArgumentException("scene " + index + " is not registered");
			}
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parentField == null && !go.dontDestroy)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevel = index;
			deferring++;
			try
			{
				build();
			}
			finally
			{
				deferring--;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (InScene(go))
				{
					wakeObject(go);
				}
			}
		}

		/// <summary>
		/// One frame: Start for new behaviours, Update, coroutines, Invoke timers, the engine's
		/// components, LateUpdate, OnGUI, then the destroys, a pending LoadLevel and the input edges.
		/// </summary>
		internal static void Frame()
		{
			Time.advance(Host.FrameTime);
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects)
			{
				if (!go.prefab)
				{
					all.AddRange(go.components);
				}
			}
			foreach (Component c in all)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.started && live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			pass(all, "Update");
			foreach (Component c in all)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.destroyed && b.coroutines.Count > 0 && b.go.activeInHierarchy)
				{
					b.stepCoroutines();
				}
			}
			foreach (Component c in all)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.destroyed)
				{
					b.stepInvokes();
				}
			}
			foreach (Component c in all)
			{
				if (!c.destroyed && InScene(c.go))
				{
					c.Tick();
				}
			}
			pass(all, "LateUpdate");
			GUI.begin();
			pass(all, "OnGUI");
			GUI.end();
			flushDestroys();
			if (pendingLevel >= 0)
			{
				LoadScene(pendingLevel);
			}
			Input.endFrame();
		}

		static void pass(List<Component> all, string message)
		{
			foreach (Component c in all)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && b.started && live(b))
				{
					Send(b, message);
				}
			}
		}

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
			{
				SendToObject(go, message, args);
			}
		}

		internal static void SendToObject(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && live(b))
				{
					Send(b, message, args);
				}
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parentField == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			Input.clear();
			GUI.clear();
			Time.reset();
		}

		// ------------------------------------------------------------ cloning
		/// <summary>
		/// Clones the hierarchy of a GameObject (or of a component's GameObject) with new components
		/// whose saved fields are copied; references into the original hierarchy lead to the clone.
		/// </summary>
		internal static Object Clone(Object original)
		{
			Component comp = original as Component;
			GameObject src = (object)comp != null ? comp.go : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			deferring++;
			try
			{
				root = cloneNode(src, map);
				root.transform.localPosition = src.transform.position;
				foreach (KeyValuePair<object, object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						copyFields((Component)pair.Key, (Component)pair.Value, map);
					}
				}
			}
			finally
			{
				deferring--;
			}
			root.name = src.name + "(Clone)";
			activate(root);
			return (object)comp != null ? (Object)map[comp] : root;
		}

		static GameObject cloneNode(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			go.activeField = src.activeField;
			map[src] = go;
			map[src.transform] = go.transform;
			// Only the local position, scale and Euler angles are copied. The clone's separate
			// rotation property stays at identity, whereas Unity's Instantiate gives the clone the
			// original's rotation.
			Transform s = src.transform, t = go.transform;
			t.localPosition = s.localPosition;
			t.localScale = s.localScale;
			t.localEulerAngles = s.localEulerAngles;
			foreach (Component c in src.components)
			{
				if (!(c is Transform))
				{
					map[c] = go.AddRaw(c.GetType());
				}
			}
			foreach (Transform child in s.children)
			{
				cloneNode(child.go, map).transform.attach(t);
			}
			return go;
		}

		// The engine's own components copy all their state; scripts copy what Unity would save:
		// public fields (not readonly, not [NonSerialized]) of serializable types.
		static void copyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour)
			{
				((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
			}
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (engine || saved(f))
					{
						f.SetValue(dst, copy(f.GetValue(src), map, engine, 0));
					}
				}
			}
		}

		static bool saved(FieldInfo f)
		{
			// Only public fields count for scripts here. A private field marked [SerializeField]
			// is left at its default in the clone, while Unity saves such a field and copies it on
			// Instantiate.
			return f.IsPublic && !f.IsInitOnly && !f.IsNotSerialized && serializable(f.FieldType);
		}

		static bool serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && serializable(t.GetElementType());
			}
			if (t.IsGenericType)
			{
				return t.GetGenericTypeDefinition() == typeof(List<>) && serializable(t.GetGenericArguments()[0]);
			}
			return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static object copy(object v, Dictionary<object, object> map, bool all, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
			{
				return v;
			}
			object mapped;
			if (v is Object)
			{
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
				{
					n.SetValue(copy(a.GetValue(i), map, all, depth), i);
				}
				return n;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
				{
					n.Add(copy(e, map, all, depth));
				}
				return n;
			}
			if (all)
			{
				IDictionary d = v as IDictionary;
				if (d == null)
				{
					return v;
				}
				IDictionary n = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in d)
				{
					n[e.Key] = copy(e.Value, map, all, depth);
				}
				return n;
			}
			// A [Serializable] class of the game is saved by value, as Unity does.
			if (depth > 7)
			{
				return null;
			}
			Type type = v.GetType();
			object c = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (saved(f))
				{
					f.SetValue(c, copy(f.GetValue(v), map, false, depth + 1));
				}
			}
			return c;
		}
	}
}

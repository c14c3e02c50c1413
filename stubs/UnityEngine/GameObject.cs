// Stand-in for the Unity engine: GameObject - activity, components and the lookups over them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool prefabMark;
		internal bool dontDestroy;
		readonly Transform transformField;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformField = new Transform();
			transformField.go = this;
			components.Add(transformField);
			Engine.objects.Add(this);
		}

		// A prefab (Host.Prefab) and everything under it is an asset, outside the scene.
		internal bool prefab
		{
			get
			{
				for (Transform t = transformField; t != null; t = t.parentField)
				{
					if (t.go.prefabMark)
					{
						return true;
					}
				}
				return false;
			}
		}

		public Transform transform
		{
			get { return transformField; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformField; t != null; t = t.parentField)
				{
					if (!t.go.activeField)
					{
						return false;
					}
				}
				return true;
			}
		}

		[Obsolete("use activeSelf / SetActive")]
		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (value != activeField)
			{
				bool was = activeInHierarchy;
				activeField = value;
				Engine.Changed(this, was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>On an active object of the scene the component gets Awake at once.</summary>
		public Component AddComponent(Type componentType)
		{
			// AddRaw makes no check on the type, so a second Transform is simply added beside the
			// first, while Unity refuses it with an error and returns null.
			Component c = AddRaw(componentType);
			if (Engine.deferring == 0 && Engine.InScene(this))
			{
				Engine.Wake(c);
			}
			return c;
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>Depth first, self included, active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>Depth first, self included; active objects only unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				collect(this, list, includeInactive);
			}
			return list.ToArray();
		}

		static void collect<T>(GameObject go, List<T> list, bool all)
		{
			foreach (Component c in go.components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transformField.children)
			{
				if (all || child.go.activeField)
				{
					collect(child.go, list, all);
				}
			}
		}
	}
}

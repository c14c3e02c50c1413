// Stand-in for the Unity engine: Component and Transform. A world position is the parent's world
// position plus the local position (rotation and scale do not move children here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		// Engine components advance here each frame while their object is active in the scene.
		internal virtual void Tick()
		{
		}

		// The object just became active in the scene / left it.
		internal virtual void Activated()
		{
		}

		internal virtual void Deactivated()
		{
		}
	}

	public class Transform : Component
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 forward
		{
			get { return Vector3.forward; }
		}

		public Vector3 up
		{
			get { return Vector3.up; }
		}

		public Vector3 right
		{
			get { return Vector3.right; }
		}

		/// <summary>Setting it keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentField; }
			set
			{
				if (ReferenceEquals(value, parentField))
				{
					return;
				}
				for (Transform p = value; p != null; p = p.parentField)
				{
					if (ReferenceEquals(p, this))
					{
						return;
					}
				}
				Vector3 world = position;
				bool was = go.activeInHierarchy;
				attach(value);
				position = world;
				Engine.Changed(go, was);
			}
		}

		internal void attach(Transform p)
		{
			if (parentField != null)
			{
				Engine.RemoveRef(parentField.children, this);
			}
			parentField = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		[System.Obsolete("use childCount")]
		public int GetChildCount()
		{
			return children.Count;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}

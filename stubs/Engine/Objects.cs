// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a plain object tree with the engine's life cycle,
// driven by Engine (Runtime.cs). No rotation; positions and scales compose through the parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// As in the engine, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// This gives the bare name; Unity adds the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal Transform transformComponent;
		internal readonly List<Component> components = new List<Component>();
		bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool inRoots;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] componentTypes) : this(name, true)
		{
			foreach (Type t in componentTypes) AddComponent(t);
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			if (register) Engine.AddRoot(this);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = transformComponent.parentTransform;
				return p == null ? inRoots : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.type) == null) AddComponent(req.type);
			}
			if (type == typeof(RectTransform))
			{
				if (!(transformComponent is RectTransform)) transformComponent.ReplaceWith(new RectTransform());
				return transformComponent;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			c.OnAdded();
			Engine.RefreshComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		/// <summary>
		/// Active objects only. A name with '/' is a path; a leading '/' starts at a root.
		/// </summary>
		public static GameObject Find(string name)
		{
			Transform t = Engine.FindTransform(name, true);
			return t == null ? null : t.gameObject;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool live;
		internal bool started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		internal override string GetName() { return owner.name; }
		internal override void SetName(string value) { owner.name = value; }

		internal virtual void OnAdded() { }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.RefreshComponent(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		/// <summary>
		/// Starts the IEnumerator method of that name; StopCoroutine with the name stops it.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		/// <summary>
		/// Keeps the world position and scale unless told otherwise, as the engine does.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Vector3 lossy = lossyScale;
			Detach();
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			else
			{
				Engine.AddRoot(owner);
			}
			if (worldPositionStays)
			{
				Vector3 parentLossy = newParent == null ? Vector3.one : newParent.lossyScale;
				Vector3 parentPos = newParent == null ? Vector3.zero : newParent.position;
				localPos = Vector3.Divide(world - parentPos, parentLossy);
				localScl = Vector3.Divide(lossy, parentLossy);
			}
			Engine.Refresh(owner);
		}

		internal void Detach()
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.RemoveRoot(owner);
			parentTransform = null;
		}

		/// <summary>
		/// Child by name, or a relative path such as "A/B"; inactive children count.
		/// </summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
				{
					if (!c.destroyed && c.name == part)
					{
						found = c;
						break;
					}
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void SetSiblingIndex(int index)
		{
			List<Transform> list = Siblings();
			// A root transform keeps its place here, whereas Unity reorders the root objects of
			// the scene.
			if (list == null) return;
			int owned = list.IndexOf(this);
			if (owned < 0) return;
			list.RemoveAt(owned);
			list.Insert(Math.Min(index, list.Count), this);
		}

		List<Transform> Siblings()
		{
			if (parentTransform != null) return parentTransform.children;
			return null;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPos;
				return parentTransform.position + Vector3.Scale(localPos, parentTransform.lossyScale);
			}
			set
			{
				if (parentTransform == null) localPos = value;
				else localPos = Vector3.Divide(value - parentTransform.position, parentTransform.lossyScale);
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null) return localScl;
				return Vector3.Scale(parentTransform.lossyScale, localScl);
			}
		}

		/// <summary>
		/// This is fixed because the stub has no rotation; in Unity it follows the transform's
		/// rotation.
		/// </summary>
		public Vector3 forward { get { return Vector3.forward; } }

		internal Matrix4x4 WorldToLocal()
		{
			Vector3 s = lossyScale;
			Vector3 inv = new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
			return new Matrix4x4 { scale = inv, translation = -Vector3.Scale(position, inv) };
		}

		/// <summary>
		/// Puts another transform (a RectTransform) in this one's place on the same object.
		/// </summary>
		internal void ReplaceWith(Transform other)
		{
			other.owner = owner;
			other.parentTransform = parentTransform;
			other.children = children;
			other.localPos = localPos;
			other.localScl = localScl;
			foreach (Transform c in children) c.parentTransform = other;
			if (parentTransform != null)
			{
				int i = parentTransform.children.IndexOf(this);
				parentTransform.children[i] = other;
			}
			owner.components[owner.components.IndexOf(this)] = other;
			owner.transformComponent = other;
		}
	}

	/// <summary>
	/// anchoredPosition is the local x and y.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Unity measures this from the anchor reference point, which this stub does not model.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPos.x, localPos.y); }
			set { localPos = new Vector3(value.x, value.y, localPos.z); }
		}
	}
}

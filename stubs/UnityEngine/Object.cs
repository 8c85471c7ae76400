// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): written for this project from its callers, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!obj) return;
			if (t > 0f) { Engine.delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); return; }
			// A zero delay destroys at once, so the object reads as null right after the call;
			// Unity waits until the current update loop ends. A Transform is only marked destroyed
			// here; Unity refuses and logs an error.
			if (obj is GameObject go) go.DestroyTree(true);
			else if (obj is Component c && !(obj is Transform)) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}

		// Copies the whole hierarchy with its components' fields; references into the copied
		// hierarchy are pointed at the copy. The copy has no parent and starts as new.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// Fields are copied as they stand, so lists and non-Object arrays are shared with the
			// original and only Object and Object[] fields are re-pointed; Unity's serialized copy
			// gets its own lists and arrays.
			GameObject copy = source.CloneTree(map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in new List<Object>(map.Values))
				if (o is Component c && !(c is Transform)) Remap(c, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (copy.activeInHierarchy) Engine.Activate(copy);
			return (T)map[original];
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Object[] arr)
					{
						var copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						f.SetValue(c, copy);
					}
				}
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { owner = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value || destroyed) return;
			if (value)
			{
				activeSelf = true;
				if (activeInHierarchy && !Engine.loading) Engine.Activate(this);
			}
			else
			{
				if (activeInHierarchy && !Engine.loading) Engine.Deactivate(this);
				activeSelf = false;
			}
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : class
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) found.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { owner = this };
			// Unity loads a script's public string fields from the scene as "", never null.
			if (c is MonoBehaviour)
				foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			components.Add(c);
			if (activeInHierarchy && !Engine.loading && c is MonoBehaviour b) Engine.Wake(b);
			return c;
		}

		// Calls the method, private too, on each MonoBehaviour of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// A name that no script here has is skipped silently; Unity's default SendMessage logs
			// an error.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && c) Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, and an empty array below; Unity throws a
			// UnityException.
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b && b.enabled && activeInHierarchy) Engine.Call(b, "OnDisable");
			Engine.Forget(c);
			components.Remove(c);
			c.destroyed = true;
		}

		internal void DestroyTree(bool detach)
		{
			if (destroyed) return;
			if (activeInHierarchy) Engine.Deactivate(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree(false);
			// No OnDestroy is called here; Unity calls it on each destroyed script whose object
			// had been active.
			foreach (Component c in components) { Engine.Forget(c); c.destroyed = true; }
			destroyed = true;
			Engine.objects.Remove(this);
			if (detach && transform.parent != null) transform.parent.children.Remove(transform);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			var go = (GameObject)Copy();
			go.components = new List<Component>();
			map[this] = go;
			foreach (Component c in components)
			{
				var cc = (Component)c.Copy();
				cc.owner = go;
				if (cc is MonoBehaviour mb) mb.started = mb.awoken = false;
				go.components.Add(cc);
				map[c] = cc;
			}
			go.transform = (Transform)map[transform];
			go.transform.parent_ = null;
			go.transform.children = new List<Transform>();
			Engine.objects.Add(go);
			foreach (Transform child in transform.children)
			{
				GameObject cg = child.gameObject.CloneTree(map);
				cg.transform.parent_ = go.transform;
				go.transform.children.Add(cg.transform);
			}
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!Engine.loading && gameObject.activeInHierarchy && this is MonoBehaviour b)
				{
					if (value) Engine.Wake(b);
					else Engine.Call(b, "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int afterFrame;
		internal float until;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started, awoken;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = this };
			// Its first step runs even on an inactive object; Unity refuses there and logs an
			// error.
			Engine.Resume(co);
			return co;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, time = Time.time + time });
		}
	}

	public class Transform : Component
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position and rotation, as Unity's parent setter does.
		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// Parents' rotation and scale do not turn or stretch localPosition here as they do in
			// Unity, so a child of a rotated or scaled parent sits elsewhere.
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public int childCount { get { return children.Count; } }
	}
}

// Stand-in for the Unity engine (not the engine's code): objects, components, behaviours and transforms,
// with only the members that the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as gone. The == operator is not
		/// overloaded here, so a destroyed object still compares unequal to null, unlike Unity,
		/// where it compares equal.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>Clones the original's GameObject with its children and returns the clone's matching component.</summary>
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			// The clone keeps the original's name as it is, while Unity appends "(Clone)". Every
			// field, private ones too, is copied shallowly, so the clone shares any array or list
			// that is not an Object[] with the original; Unity copies only serialized fields, as
			// new values.
			GameObject copy = source.Copy(null, map);
			foreach (object made in map.Values)
				if (made is Component)
					Engine.Remap((Component)made, map);
			Engine.Enter(copy);
			return component != null ? (Object)map[component] : copy;
		}

		public static void DestroyImmediate(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Engine.Destroy(go);
				return;
			}
			// This stub sends no OnDisable or OnDestroy and leaves the behaviour's coroutines
			// running, unlike Unity, which sends both to a MonoBehaviour.
			Component component = (Component)obj;
			component.gameObject.components.Remove(component);
			component.destroyed = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && go.activeInHierarchy)
						return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		internal bool prefab;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (activeInHierarchy != was)
				Engine.Activated(this, !was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Fill(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && Engine.Live(this))
				Engine.Wake(behaviour);
			return component;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>Calls the method of that name on each behaviour: one that takes the value, or one that takes nothing.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					received |= Engine.Call((MonoBehaviour)c, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The active scene object of that name, as the host asks for it.</summary>
		public static GameObject Find(string name)
		{
			// This stub matches only the whole name, unlike Unity, which also takes a path joined
			// with / through the hierarchy.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			map[this] = copy;
			copy.prefab = false;
			Engine.objects.Add(copy);
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				Component made = c.Clone();
				map[c] = made;
				copy.Attach(made);
			}
			copy.transform = (Transform)map[transform];
			copy.transform.up = parent;
			if (parent != null)
				parent.children.Add(copy.transform);
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Engine.Result(this, methodName, value));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.Stop(this);
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		internal override Component Clone()
		{
			Transform copy = (Transform)base.Clone();
			copy.children = new List<Transform>();
			return copy;
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return up == null ? local : up.position + up.rotation * local; }
			set { local = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRot : up.rotation * localRot; }
			set { localRot = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		/// <summary>Turns about the local axis, in degrees.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRot = localRot * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>Turns about the world axis through the world origin.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			RotateAround(Vector3.zero, axis, angle);
		}
	}
}

// Stand-in for the Unity engine's player loop (not the engine's code): the host registers scenes, loads one
// and runs frames, and the scripts get their messages in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static int level;
		internal static int pending = -1;
		static int frameCount;

		/// <summary>The objects of the loaded scene, in the order they were made.</summary>
		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

		/// <summary>Registers a scene: a method that makes its objects and sets their fields, as the scene file would.</summary>
		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = build;
			sceneIndex[name] = index;
		}

		/// <summary>Takes an object that the host made out of the scene: it gets no messages until it is instantiated.</summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>Loads a scene now: the old scene's objects are disabled and destroyed, then the new one is built and wakes.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.destroyed)
					Destroy(go);
			objects.Clear();
			routines.Clear();
			Physics.Clear();
			level = index;
			loading = true;
			try
			{
				scenes[index]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.activeSelf)
					Activated(go, true);
		}

		/// <summary>Runs one frame of the given length: Start, Update, coroutines, triggers, then a pending scene load.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
							live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in live)
				if (Alive(b))
					Call(b, "Update", null);
			Resume();
			Physics.Step();
			Input.EndFrame();
			if (pending >= 0)
			{
				int next = pending;
				pending = -1;
				LoadScene(next);
			}
		}

		static bool Alive(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static int IndexOf(string name)
		{
			return sceneIndex[name];
		}

		internal static bool Live(GameObject go)
		{
			return !loading && !go.prefab && !go.destroyed && go.activeInHierarchy;
		}

		internal static void Enter(GameObject go)
		{
			if (Live(go))
				Activated(go, true);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled)
				Call(b, "OnEnable", null);
		}

		/// <summary>The object's place in the hierarchy went active (on) or inactive: its behaviours and its children's hear of it.</summary>
		internal static void Activated(GameObject go, bool on)
		{
			if (loading || go.prefab || go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
					continue;
				if (on)
					Wake(b);
				else
				{
					if (b.enabled)
						Call(b, "OnDisable", null);
					Stop(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.self)
					Activated(child.gameObject, on);
		}

		internal static void Destroy(GameObject go)
		{
			Destroyed(go, !go.prefab && go.activeInHierarchy);
			if (go.transform.up != null)
				go.transform.up.children.Remove(go.transform);
		}

		static void Destroyed(GameObject go, bool active)
		{
			foreach (Component c in go.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					if (active && b.enabled && b.awoken)
						Call(b, "OnDisable", null);
					if (b.awoken)
						Call(b, "OnDestroy", null);
					Stop(b);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				Destroyed(child.gameObject, active && child.gameObject.self);
		}

		/// <summary>What the engine's loader fills: empty arrays for null ones, new elements for a [Serializable] class's array, "" for null strings.</summary>
		internal static void Fill(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				object value = f.GetValue(c);
				if (t == typeof(string) && value == null)
					f.SetValue(c, "");
				else if (t.IsArray && value == null)
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsArray && t.GetElementType().IsClass && Attribute.IsDefined(t.GetElementType(), typeof(SerializableAttribute))
					&& t.GetElementType().GetConstructor(Type.EmptyTypes) != null)
				{
					Array items = (Array)value;
					for (int i = 0; i < items.Length; i++)
						if (items.GetValue(i) == null)
							items.SetValue(Activator.CreateInstance(t.GetElementType()), i);
				}
			}
		}

		/// <summary>Points a clone's fields that refer into the original at the clone's own objects.</summary>
		internal static void Remap(Component c, Dictionary<object, object> map)
		{
			object made;
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Any))
				{
					object value = f.GetValue(c);
					if (value is Object && map.TryGetValue(value, out made))
						f.SetValue(c, made);
					else if (value is Object[])
					{
						Object[] items = (Object[])((Object[])value).Clone();
						for (int i = 0; i < items.Length; i++)
							if (items[i] != null && map.TryGetValue(items[i], out made))
								items[i] = (Object)made;
						f.SetValue(c, items);
					}
				}
		}

		/// <summary>Calls the behaviour's method of that name, at any access: one that takes the value, else one that takes nothing.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			object result;
			return Call(b, name, value, out result);
		}

		internal static object Result(MonoBehaviour b, string name, object value)
		{
			object result;
			Call(b, name, value, out result);
			return result;
		}

		static bool Call(MonoBehaviour b, string name, object value, out object result)
		{
			result = null;
			MethodInfo m = Find(b.GetType(), name, value);
			if (m == null)
				return false;
			try
			{
				result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name, object value)
		{
			(Type, string, Type) key = (type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Any))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value))
						return cache[key] = m;
					if (p.Length == 0 && found == null)
						found = m;
				}
			return cache[key] = found;
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps == null)
				return null;
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r))
				routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = wait == null ? -1 : Time.time + wait.seconds;
			r.frame = frameCount;
			return true;
		}

		static void Resume()
		{
			foreach (Routine r in routines.ToArray())
			{
				bool due = r.until < 0 ? frameCount > r.frame : Time.time >= r.until;
				if (due && routines.Contains(r) && !Step(r))
					routines.Remove(r);
			}
		}

		internal static void Stop(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>The scaled time since the program started.</summary>
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.level; } }

		/// <summary>The load happens at the end of the current frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			Engine.pending = Engine.IndexOf(name);
		}
	}
}

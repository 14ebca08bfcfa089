// Stand-in for the Unity engine's animation, particle, mesh, audio and resource types, its log and its
// editor attributes (not the engine's code). Nothing is drawn or heard: each keeps the state the scripts read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Plays clips by name; a clip is playing until its length has passed in game time.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }

		public void AddClip(AnimationClip added, string newName)
		{
			clips[newName] = added;
		}

		public bool Play()
		{
			return Play(clip);
		}

		public bool Play(string animation)
		{
			AnimationClip found;
			return clips.TryGetValue(animation, out found) && Play(found);
		}

		bool Play(AnimationClip played)
		{
			if (played == null)
				return false;
			end = Time.time + played.length;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;

		public void Clear()
		{
			vertices = null;
			uv = null;
			triangles = null;
		}
	}

	/// <summary>Reading mesh when none is set creates and keeps a new, empty one, as the engine does.</summary>
	public class MeshFilter : Component
	{
		Mesh kept;
		public Mesh mesh { get { return kept ?? (kept = new Mesh()); } set { kept = value; } }
	}

	public class Renderer : Behaviour
	{
	}

	public class MeshRenderer : Renderer
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>From the Resources folder beside the program: a TextAsset for .json and .txt, an AudioClip for .wav, else null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string text in new[] { ".json", ".txt" })
				if (File.Exists(file + text))
					return new TextAsset { name = name, text = File.ReadAllText(file + text) };
			if (File.Exists(file + ".wav"))
				return new AudioClip { name = name };
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>The editor's drawing aid: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AndroidJavaObject
	{
	}
}

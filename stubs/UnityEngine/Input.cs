// Stand-in for the Unity engine's input (not the engine's code): the host presses, moves and releases the
// mouse and presses keys; Down and Up are true only in the frame of the change.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		A,
		F
	}

	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static void PressMouse(Vector3 at)
		{
			held = true;
			mousePosition = at;
		}

		public static void MoveMouse(Vector3 to)
		{
			mousePosition = to;
		}

		public static void ReleaseMouse()
		{
			held = false;
		}

		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			pressed.Clear();
		}
	}
}

// Stand-in for the Unity engine (not the engine itself): keyboard and mouse as the host sets
// them for each frame. A key or a click pressed by the host lasts one frame and is released on
// the next.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Escape = 27, Space = 32 }

	public static class Input
	{
		static HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static HashSet<KeyCode> _up = new HashSet<KeyCode>();
		static List<KeyCode> _pressNext = new List<KeyCode>();
		static bool _mouseHeld, _mouseDown, _mouseUp, _clickNext;
		static string _typeNext = "";

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; private set; } = "";

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Code(name)); }
		/// <summary>
		/// Only the left button (0) can be held; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

		/// <summary>
		/// Only space, escape and backspace are known, and any other name gives None, where Unity
		/// throws an ArgumentException.
		/// </summary>
		public static KeyCode Code(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "space": return KeyCode.Space;
				case "escape": return KeyCode.Escape;
				case "backspace": return KeyCode.Backspace;
				default: return KeyCode.None;
			}
		}

		// Host side: input for the next frame.
		public static void PressKey(KeyCode key) { _pressNext.Add(key); }
		public static void Click(Vector3 screenPoint) { mousePosition = screenPoint; _clickNext = true; }
		public static void Type(string text) { _typeNext += text; }

		internal static void BeginFrame()
		{
			_down.Clear();
			_up.Clear();
			_up.UnionWith(_held);
			_held.Clear();
			foreach (KeyCode k in _pressNext)
			{
				_up.Remove(k);
				_held.Add(k);
				_down.Add(k);
			}
			_pressNext.Clear();
			_mouseUp = _mouseHeld;
			_mouseDown = _mouseHeld = _clickNext;
			if (_clickNext) _mouseUp = false;
			_clickNext = false;
			inputString = _typeNext;
			_typeNext = "";
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}
}

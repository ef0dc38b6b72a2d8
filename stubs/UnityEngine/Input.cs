// Stand-in for UnityEngine.Input: keys, touches and mouse set by the host for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<Touch> pendingTouches = new List<Touch>();
		static Touch[] current = new Touch[0];
		static Vector2 lastTouch;
		static Vector3 mouse, pendingMouse;
		static bool mouseDown, mouseWas, pendingMouseDown;

		public static void HostKeyDown(KeyCode k) { pendingKeys.Add(k); }
		public static void HostTouch(Vector2 pos, TouchPhase phase)
		{
			Vector2 from = phase == TouchPhase.Began ? pos : lastTouch;
			lastTouch = pos;
			pendingTouches.Add(new Touch { position = pos, deltaPosition = pos - from, phase = phase });
		}
		public static void HostMouse(Vector3 pos, bool isDown) { pendingMouse = pos; pendingMouseDown = isDown; }

		internal static void BeginFrame()
		{
			up = down;
			down = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
			current = pendingTouches.ToArray();
			pendingTouches.Clear();
			mouseWas = mouseDown;
			mouseDown = pendingMouseDown;
			mouse = pendingMouse;
		}
		internal static void Reset()
		{
			pendingKeys.Clear(); down.Clear(); up.Clear(); pendingTouches.Clear();
			current = new Touch[0];
			mouse = pendingMouse = Vector3.zero;
			mouseDown = mouseWas = pendingMouseDown = false;
		}

		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		/// <summary>
		/// GetKey is true only in the frame a key was reported, just as GetKeyDown is, unlike
		/// Unity, where it stays true while the key is held; GetKeyUp is then true in the following
		/// frame.
		/// </summary>
		public static bool GetKey(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked; any other button always gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && !mouseWas; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseDown && mouseWas; }
	}
}

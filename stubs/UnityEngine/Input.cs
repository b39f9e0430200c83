// Stand-in for the Unity engine's Input, Screen and their value types (host program, not rebuilt): state the host presets through the Set* methods and setters.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, bool[]> buttons = new Dictionary<string, bool[]>();
		static readonly Dictionary<KeyCode, bool[]> keys = new Dictionary<KeyCode, bool[]>();
		static readonly Dictionary<int, bool[]> mouseButtons = new Dictionary<int, bool[]>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, float> rawAxes = new Dictionary<string, float>();
		static AccelerationEvent[] accelerationEvents = new AccelerationEvent[0];

		// stand-in: host sets state (held, went down this frame, went up this frame)
		public static void SetButton(string buttonName, bool held, bool down = false, bool up = false)
		{
			buttons[buttonName] = new bool[] { held, down, up };
		}

		// stand-in: host sets state
		public static void SetKey(KeyCode key, bool held, bool down = false, bool up = false)
		{
			keys[key] = new bool[] { held, down, up };
		}

		// stand-in: host sets state
		public static void SetMouseButton(int button, bool held, bool down = false, bool up = false)
		{
			mouseButtons[button] = new bool[] { held, down, up };
		}

		// stand-in: host sets state; sets the raw value too
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
			rawAxes[axisName] = value;
		}

		// stand-in: host sets state
		public static void SetAxisRaw(string axisName, float value)
		{
			rawAxes[axisName] = value;
		}

		// stand-in: host sets state
		public static void SetAccelerationEvents(params AccelerationEvent[] events)
		{
			accelerationEvents = events;
		}

		// stand-in: at the end of a frame, what went down or up and the typed text are gone; what is held stays held
		internal static void EndFrame()
		{
			foreach (bool[] s in buttons.Values) s[1] = s[2] = false;
			foreach (bool[] s in keys.Values) s[1] = s[2] = false;
			foreach (bool[] s in mouseButtons.Values) s[1] = s[2] = false;
			inputString = "";
		}

		// stand-in: clears all input state
		internal static void Clear()
		{
			buttons.Clear();
			keys.Clear();
			mouseButtons.Clear();
			axes.Clear();
			rawAxes.Clear();
			accelerationEvents = new AccelerationEvent[0];
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			inputString = "";
			acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
		}

		static bool State<T>(Dictionary<T, bool[]> map, T id, int which)
		{
			bool[] s;
			return map.TryGetValue(id, out s) && s[which];
		}

		static bool Any(int which)
		{
			foreach (bool[] s in keys.Values) if (s[which]) return true;
			foreach (bool[] s in mouseButtons.Values) if (s[which]) return true;
			return false;
		}

		public static bool GetButton(string buttonName) { return State(buttons, buttonName, 0); }
		public static bool GetButtonDown(string buttonName) { return State(buttons, buttonName, 1); }
		public static bool GetButtonUp(string buttonName) { return State(buttons, buttonName, 2); }

		public static bool GetKey(KeyCode key) { return State(keys, key, 0); }
		public static bool GetKeyDown(KeyCode key) { return State(keys, key, 1); }
		public static bool GetKeyUp(KeyCode key) { return State(keys, key, 2); }

		public static bool GetMouseButton(int button) { return State(mouseButtons, button, 0); }
		public static bool GetMouseButtonDown(int button) { return State(mouseButtons, button, 1); }
		public static bool GetMouseButtonUp(int button) { return State(mouseButtons, button, 2); }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			float v;
			return rawAxes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool anyKey
		{
			get { return Any(0); }
		}

		public static bool anyKeyDown
		{
			get { return Any(1); }
		}

		// setters below: stand-in, host sets state
		public static Vector3 mousePosition { get; set; }

		public static string inputString { get; set; } = "";

		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static Vector3 acceleration { get; set; }

		public static int accelerationEventCount
		{
			get { return accelerationEvents.Length; }
		}

		public static AccelerationEvent GetAccelerationEvent(int index)
		{
			return accelerationEvents[index];
		}

		public static DeviceOrientation deviceOrientation { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		A = 97,
		H = 104,
		J = 106,
		K = 107,
		L = 108
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct AccelerationEvent
	{
		// setters: stand-in, host builds events
		public Vector3 acceleration { get; set; }
		public float deltaTime { get; set; }
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}

	public sealed class Screen
	{
		// setters of width, height and resolutions: stand-in, host sets state
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool fullScreen { get; set; }
		public static Resolution[] resolutions { get; set; } = new Resolution[1];

		internal static void Clear()
		{
			width = 1024;
			height = 768;
			fullScreen = false;
			resolutions = new Resolution[1];
		}
	}

	public struct Resolution
	{
	}
}

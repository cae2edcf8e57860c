// Stands in for the Unity engine (UnityEngine.dll): Input (touches, mouse, keys; each lasts one frame).
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		// What the host set for the next frame, and what this frame sees.
		internal static Touch? nextTouch;
		internal static bool nextDown, nextUp, mouseDown, mouseUp;
		internal static KeyCode nextKeyUp, keyUp;
		static Touch? touch;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => touch.Value;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyUp(KeyCode key) => key != KeyCode.None && key == keyUp;

		internal static void BeginFrame()
		{
			touch = nextTouch; mouseDown = nextDown; mouseUp = nextUp; keyUp = nextKeyUp;
			nextTouch = null; nextDown = nextUp = false; nextKeyUp = KeyCode.None;
		}

		internal static void EndFrame()
		{
			touch = null; mouseDown = mouseUp = false; keyUp = KeyCode.None;
		}

		internal static void Clear()
		{
			EndFrame();
			nextTouch = null; nextDown = nextUp = false; nextKeyUp = KeyCode.None;
			mousePosition = Vector3.zero;
		}
	}
}

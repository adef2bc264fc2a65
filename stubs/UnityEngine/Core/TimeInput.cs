// Stand-in for Unity's engine (UnityEngine.Time, Input, Touch, KeyCode): 1/60 s frames; touches and keys injected by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// In Unity, deltaTime is the measured length of the last frame. Here it is the engine's
		/// fixed FrameTime times timeScale, so time advances by the same step every frame.
		/// </summary>
		public static float deltaTime { get { return StandIn.Engine.FrameTime * timeScale; } }
		public static float time { get; private set; }
		internal static void Advance() { time += deltaTime; }
		internal static void Reset() { time = 0f; timeScale = 1f; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		static readonly Queue<Vector2> taps = new Queue<Vector2>();
		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch? touch;

		/// <summary>
		/// At most one touch exists here, and GetTouch ignores its index. Unity reports every
		/// finger on the screen.
		/// </summary>
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index) { return touch.Value; }
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Mouse buttons are read from the injected touch rather than from a mouse, so any button
		/// other than 0 is never down, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Ended; }
		public static bool GetMouseButton(int button) { return button == 0 && touch.HasValue && touch.Value.phase != TouchPhase.Ended; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>The host's tap: Began on the next frame, Ended on the one after (pixels, origin bottom left).</summary>
		public static void QueueTap(float x, float y) { taps.Enqueue(new Vector2(x, y)); }

		/// <summary>The host's key: down for the next frame.</summary>
		public static void QueueKey(KeyCode key) { queuedKeys.Add(key); }

		internal static void BeginFrame()
		{
			keysDown.Clear();
			keysDown.UnionWith(queuedKeys);
			queuedKeys.Clear();
			if (touch.HasValue && touch.Value.phase == TouchPhase.Began) touch = new Touch { position = touch.Value.position, phase = TouchPhase.Ended };
			else if (taps.Count > 0) touch = new Touch { position = taps.Dequeue(), phase = TouchPhase.Began };
			else touch = null;
			if (touch.HasValue) mousePosition = new Vector3(touch.Value.position.x, touch.Value.position.y, 0f);
		}

		internal static void Reset() { taps.Clear(); queuedKeys.Clear(); keysDown.Clear(); touch = null; }
	}
}

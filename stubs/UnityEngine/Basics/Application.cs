// Stand-in for Unity's engine (UnityEngine.Application, Caching, RuntimePlatform, NetworkReachability, LogType): an Android device
// whose data folders lie under $UNITY_STANDIN_DATA (default ./.persist).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;

		// The root of the device's storage: $UNITY_STANDIN_DATA, or .persist in the current directory.
		internal static string dataRoot
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
				if (string.IsNullOrEmpty(root))
					root = Path.Combine(Directory.GetCurrentDirectory(), ".persist");
				Directory.CreateDirectory(root);
				return root;
			}
		}

		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(dataRoot, "persistent")).FullName; } }
		public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(dataRoot, "cache")).FullName; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handlers = logMessageReceived;
			if (handlers != null)
				handlers(condition, stackTrace, type);
		}
	}

	public static class Caching
	{
		// Unity's cache of downloaded asset bundles; the stand-in downloads none, so there is nothing to clear.
		public static bool CleanCache() { return true; }
	}
}

// Stand-in for Unity's engine (UnityEngine.Screen, SystemInfo, Profiler): a 1242x2208 portrait screen, a stable device id,
// and memory figures taken from the .NET runtime.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1242; } }
		public static int height { get { return 2208; } }
	}

	public static class SystemInfo
	{
		// A random id made once and kept in the data folder, so it stays the same across runs.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(Application.dataRoot, "device_id");
				if (!File.Exists(path))
					File.WriteAllText(path, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(path).Trim();
			}
		}
	}

	public static class Profiler
	{
		static uint Clamp(long bytes) { return (uint)Math.Clamp(bytes, 0L, uint.MaxValue); }

		// Managed heap in use, and the managed heap committed.
		public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }
		public static uint GetMonoHeapSize() { return Clamp(Math.Max(GC.GetTotalMemory(false), GC.GetGCMemoryInfo().TotalCommittedBytes)); }

		// The process's working set, and its peak.
		public static uint GetTotalAllocatedMemory() { return Clamp(Environment.WorkingSet); }
		public static uint GetTotalReservedMemory()
		{
			using (Process p = Process.GetCurrentProcess())
				return Clamp(Math.Max(Environment.WorkingSet, p.PeakWorkingSet64));
		}
	}
}

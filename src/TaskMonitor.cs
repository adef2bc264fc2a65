/*
 * Draws an on-screen debug panel listing Mono memory use and what every registered TaskExecutor
 * and TaskThread is doing. The static dictionaries are filled as executors and threads register,
 * so one panel sees all of them. Start fixes the box position and font once; the public fields are
 * read only there. Update hides the panel for good once MonoBehaviourExt.loadscenename is set, and
 * nothing here shows it again. OnGUI rebuilds the labels on each GUI event.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskMonitor : MonoBehaviour 
{
	public float POS_X = 10f;
	public float POS_Y = 40f;
	public float GUI_WIDTH = 800f;
	public float GUI_HEIGHT = 200f;
	private const float INNER_X = 8f;
	private const float INNER_Y = 5f;

	public int FONTSIZE = 20;
	private GUIStyle guiStyle = new GUIStyle();

	private Rect outer;
	private Rect inner;

	private bool bView;

	void Start() 
	{
		guiStyle.normal.textColor = Color.white;
		guiStyle.fontSize = FONTSIZE;

		outer = new Rect(POS_X, POS_Y, GUI_WIDTH, GUI_HEIGHT);
		// The inner area is inset on all sides; with the defaults it is (18, 45, 784, 190).
		inner = new Rect(POS_X + INNER_X, POS_Y + INNER_Y, GUI_WIDTH - 2 * INNER_X, GUI_HEIGHT - 2 * INNER_Y);
		bView = true;
	}

	void Update()
	{
		if (MonoBehaviourExt.loadscenename != null)
		{
			bView = false;
		}
	}

	void OnGUI()
	{
		if (!bView)
			return;

		GUI.Box(outer, string.Empty);

		GUILayout.BeginArea(inner);
		GUILayout.BeginVertical();

		uint total = Profiler.GetMonoUsedSize();
		uint reserved = Profiler.GetMonoHeapSize();
		uint allocated = Profiler.GetTotalAllocatedMemory();
		uint poolsize = Profiler.GetTotalReservedMemory();

		// Byte counts are divided by 1024 as integers, but the percentages use double. Example:
		// 2097152 used of 4194304 gives "used:2048/4096 kb(50.0%)".
		string mem = string.Format("used:{0}/{1} kb({2:f1}%)\ntotal:{3}/{4} kb({5:f1}%)\n",
			total / 1024, reserved / 1024, 100.0 * total / reserved, allocated / 1024, poolsize / 1024, 100.0 * allocated / poolsize);

		GUILayout.Label(mem, guiStyle);
			
		GUILayout.Label("number of tasks:" + getAliveTaskCount(), guiStyle);

		// Only executors with queued tasks are listed, and "[F]" marks a fixed-update task; a null
		// name prints as empty.
		foreach(KeyValuePair<TaskExecutor, string> pair in mTasks)
		{
			TaskExecutor task = pair.Key;
			if (task.Count() > 0)
			{
				Task t = task.GetCurrentTask();
				if(t == null)
				{
					continue;
				}
					
				string f = t.bFixedUpdate ? "[F]" : string.Empty;

				GUILayout.Label("task:" + pair.Value + f + "(" +　t.GetMethodName() + ")(" + t.GetParamCount() + ")", guiStyle);
			}
		}

		GUILayout.Label("number of threads:" + getAliveThreadCount(), guiStyle);

		// Every queued task of a thread is listed, not just the current one.
		foreach(KeyValuePair<TaskThread, string> pair in mThreads)
		{
			TaskThread thread = pair.Key;

			if (thread.Count() > 0)
			{
				List<Task> list = thread.GetThreadList();

				foreach(Task t in list)
				{
					string f = t.bFixedUpdate ? "[F]" : string.Empty;

					GUILayout.Label("task:" + pair.Value + f + "(" + t.GetMethodName() + ")("+ t.GetParamCount() + ")", guiStyle);
				}
			}

		}

		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Static, so registrations outlive any one monitor instance.
	/// </summary>
	static Dictionary<TaskExecutor, string> mTasks = new Dictionary<TaskExecutor, string>();
	
	static Dictionary<TaskThread, string> mThreads = new Dictionary<TaskThread, string>();

	public static void AddTask(TaskExecutor taskexec, string name)
	{
		mTasks.Add(taskexec, name);
	}

	/// <summary>
	/// Counts executors with at least one queued task, the same test OnGUI uses when listing them.
	/// </summary>
	public int getAliveTaskCount()
	{
		int num = 0;
		foreach(KeyValuePair<TaskExecutor, string> pair in mTasks)
		{
			TaskExecutor task = pair.Key;

			if (task.Count() > 0)
			{
				num++;
			}
		}

		return num;
	}

	public static void AddThread(TaskThread thread, string name)
	{
		mThreads.Add(thread, name);
	}

	public int getAliveThreadCount()
	{
		int num = 0;

		foreach(KeyValuePair<TaskThread, string> pair in mThreads)
		{
			TaskThread thread = pair.Key;

			if (thread.Count() > 0)
			{
				num++;
			}
		}

		return num;
	}
}

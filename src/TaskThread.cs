using System.Collections.Generic;

/// <summary>
/// Runs every task in the list each call, in parallel per frame, rather than one at a time.
/// </summary>
public class TaskThread
{
	List<Task>					mTaskQueue;
	Dictionary<string, object>	mListParam;

	List<Task>	mDeleteList = new List<Task>();

	/// <summary>
	/// constructer
	/// (do not set name.it's register for debug)
	/// </summary>
	public TaskThread(string name = null)
	{
		mTaskQueue = new List<Task>();
		mListParam = new Dictionary<string, object>();

		TaskMonitor.AddThread(this, name);
	}

	/// <summary>
	/// execute task
	/// </summary>
	public bool Excute(bool fixedupdate = false)
	{
		if (mTaskQueue.Count == 0)
			return false;

		// Finished tasks are collected and removed after the loop because removing inside the for
		// loop would skip the next task.
		List<Task> list = mTaskQueue;

		mDeleteList.Clear();

		for (int i=0;i< list.Count;i++)
		{ 
			Task task = list[i];
			if (task.bFixedUpdate == fixedupdate)
			{
				bool ret = task.Run();
				if (!ret)
				{
					mDeleteList.Add(task);
				}
			}
		}

		int num = 0;

		foreach(Task t in mDeleteList)
		{
			// list and mTaskQueue are the same list, so the second Remove finds nothing and only
			// the first has any effect.
			list.Remove(t);
			mTaskQueue.Remove(t);
			num++;
		}
			
		if(list.Count == 0)
		{
			// Parameters are cleared once every task is gone, so they never carry over into a
			// later batch.
			mListParam.Clear();
			return false;
		}

		return true;
	}


	/// <summary>
	/// get task list
	/// </summary>
	public List<Task> GetThreadList()
	{
		return mTaskQueue;
	}

	/// <summary>
	/// add task
	/// </summary>
	public void AddTask(taskfunc callback)
	{
		// Tasks here are always created with the immediate flag set, but this class never reads
		// it.
		Task task = new Task(callback, mListParam, false, true);
		mTaskQueue.Add(task);
	}

	/// <summary>
	/// add task
	/// </summary>
	public void AddTaskToFixedUpdate(taskfunc callback)
	{
		Task task = new Task(callback, mListParam, true, true);
		mTaskQueue.Add(task);
	}

	/// <summary>
	/// is empty
	/// </summary>
	public bool isEnd()
	{
		if (mTaskQueue.Count == 0)
			return true;

		return false;
	}

	/// <summary>
	/// number of tasks
	/// </summary>
	public int Count()
	{
		return mTaskQueue.Count;
	}

	public void Clear()
	{
		if(mListParam != null)
		{
			mListParam.Clear();
		}
		mTaskQueue.Clear();
	}
}

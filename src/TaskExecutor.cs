/*
 * Runs a queue of callback tasks one at a time for its owner, always from the head of the queue.
 * Excute is called once per update; the head task runs and stays queued while Run returns true,
 * and is removed when it returns false. A task marked as immediate that reaches the head runs in
 * the same call. Every task gets the same parameter dictionary, which is cleared once the queue
 * empties. Tasks can be flagged for the fixed-update pass, and each executor registers itself with
 * TaskMonitor.
 */
using System.Collections.Generic;

public class TaskExecutor
{
	List<Task>					mTaskQueue;

	/// <summary>
	/// Shared by every task this executor creates, so tasks can pass values to the ones that
	/// follow.
	/// </summary>
	Dictionary<string, object>	mParamDic;

	Task						mCurrentTask;

	bool mPause = false;

	/// <summary>
	/// constructer
	/// (do not set name.it's register for debug)
	/// </summary>
	public TaskExecutor(string name = null)
	{
		mTaskQueue = new List<Task>();
		mParamDic = new Dictionary<string, object>();

		// TaskMonitor.AddTask uses Dictionary.Add, so each executor is registered exactly once; a
		// null name is allowed.
		TaskMonitor.AddTask(this, name);
	}

	/// <summary>
	/// excute task
	/// </summary>
	private bool _Excute(bool fixedupdate = false)
	{
		mCurrentTask = mTaskQueue[0];
		// A head task whose pass flag differs from the call is left alone, so it blocks the queue
		// until the matching pass runs it.
		if (mCurrentTask.bFixedUpdate == fixedupdate)
		{
			if (!mPause)
			{
				bool ret = mCurrentTask.Run();

				if (!ret)
				{
					mTaskQueue.Remove(mCurrentTask);
				}
			}
		}

		// Clearing the parameters here means a later batch of tasks starts with an empty
		// dictionary.
		if (mTaskQueue.Count == 0)
		{
			mParamDic.Clear();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Excute this instance.
	/// </summary>
	public void Excute(bool fixedupdate = false)
	{
		// Guards the mTaskQueue[0] read in _Excute.
		if (mTaskQueue.Count == 0)
		{
			return;
		}

		bool ret = _Excute(fixedupdate);
		if (ret)
		{
			while (true)
			{
				// Example: with queue [A, B], where B is immediate, A.Run returns false and A is
				// removed; B's flag is cleared and B runs in the same call.
				Task task = mTaskQueue[0];
				if (!task.bImmediateExcute)
					break;

				task.bImmediateExcute = false;
				if(!_Excute(fixedupdate))
					break;
			}
		}
	}

	public Task GetCurrentTask()
	{
		return mCurrentTask;
	}

	//現在走っているタスク？
	public bool IsCurrentTask(taskfunc callback)
	{
		return mCurrentTask.IsCurrentTask(callback);
	}

	/// <summary>
	/// Adds the task.
	/// </summary>
	/// <param name="task">Task.</param>
	public void AddTask(taskfunc callback, bool immediateExcute = false)
	{
		Task newTask = new Task(callback, mParamDic, false, immediateExcute);
		mTaskQueue.Add(newTask);
	}

	public void InsertTask(taskfunc callback, int index = -1, bool immediateExcute = false)
	{
		Task newTask = new Task(callback, mParamDic, false, immediateExcute);

		// Any negative index appends; an index above Count throws from List.Insert.
		if (index >= 0)
		{
			mTaskQueue.Insert(index, newTask);
		}
		else
		{
			mTaskQueue.Add(newTask);
		}
	}

	public void AddTaskToFixedUpdate(taskfunc callback, bool immediateExcute = false)
	{
		Task newTask = new Task(callback, mParamDic, true, immediateExcute);
		mTaskQueue.Add(newTask);
	}

	public void InsertTaskToFixedUpdate(taskfunc callback, int index = -1, bool immediateExcute = false)
	{
		Task newTask = new Task(callback, mParamDic, true, immediateExcute);

		if(index >= 0)
		{
			mTaskQueue.Insert(index, newTask);
		}
		else
		{
			mTaskQueue.Add(newTask);
		}
	}

	//taskはもう追加されてないのか
	public bool isEnd()
	{
		return mTaskQueue.Count == 0;
	}

	//taskキューの数
	public int Count()
	{
		return mTaskQueue.Count;
	}

	public void Clear()
	{
		ClearParam();
		mTaskQueue.Clear();
	}

	public void ClearParam()
	{
		if(mParamDic != null)
		{
			mParamDic.Clear();
		}
	}

	public Dictionary<string, object> GetParam()
	{
		return mParamDic;
	}

	public void SetPause(bool flag)
	{
		mPause = flag;
	}

	public bool IsPause()
	{
		return mPause;
	}

	public void CancelCurrentTask()
	{
		if(mCurrentTask != null)
		{
			mCurrentTask.Cancel();
		}
	}
}

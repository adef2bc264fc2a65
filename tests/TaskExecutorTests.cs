/*
 * Checks that each Excute call runs the head task with its own run count, moving to the next task
 * only after it returns false, so five calls log a0, a1, a2, b0.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	public class TaskExecutorTests
	{
		[Fact]
		public void QueuedTasksRunOneAfterAnotherEachStartingOnceThePreviousReturnsFalse()
		{
			var log = new List<string>();
			var executor = new TaskExecutor();
			executor.AddTask(p => { log.Add("a" + p.mProceedCount); return p.mProceedCount < 2; }, false);
			executor.AddTask(p => { log.Add("b" + p.mProceedCount); return false; }, false);
			for (int i = 0; i < 5; i++) executor.Excute(false);
			Assert.Equal(new[] { "a0", "a1", "a2", "b0" }, log);
			Assert.True(executor.isEnd());
		}
	}
}

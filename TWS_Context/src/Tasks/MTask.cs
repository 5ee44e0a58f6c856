using System;
using System.Threading.Tasks;

namespace TWS_Context.Tasks.Multithreading
{
	/// <summary>
	/// One worker slot of CSmartMultiTasks. IsWorkingDo starts true; a shrink sets it to false so
	/// the slot is no longer counted nor restarted.
	/// </summary>
	public class MTask
	{
		public Task Task { get; set; }

		public bool IsWorkingDo { get; set; } = true;
	}

	/// <summary>
	/// State handed to a worker: the action to run on each dequeued item and the worker's slot.
	/// IsEnding is set by the worker once it has found the queue empty.
	/// </summary>
	public class MTaskState<T>
	{
		public Action<T> DoTreat { get; set; }

		public int NumTask { get; set; }

		public bool IsEnding { get; set; }
	}
}

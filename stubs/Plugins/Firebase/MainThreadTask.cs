// Part of the Firebase stand-ins (no Firebase class of this name): the Task the *Async calls answer with.
// It is a real, already completed System.Threading.Tasks.Task; its ContinueWith(action) runs the action
// at once on the calling (main) thread, where Task.ContinueWith would queue it to the thread pool, so the
// game's continuations touch the engine from the main thread and runs repeat.
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public partial class MainThreadTask : Task
	{
		public MainThreadTask() : base(() => { })
		{
			RunSynchronously();
		}

		public new Task ContinueWith(Action<Task> continuationAction)
		{
			continuationAction(this);
			return CompletedTask;
		}
	}

	public partial class MainThreadTask<TResult> : Task<TResult>
	{
		public MainThreadTask(TResult result) : base(() => result)
		{
			RunSynchronously();
		}

		public new Task ContinueWith(Action<Task<TResult>> continuationAction)
		{
			continuationAction(this);
			return CompletedTask;
		}
	}
}

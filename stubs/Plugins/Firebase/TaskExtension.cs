// Stand-in of the Firebase SDK's task extension (Firebase.Extensions.TaskExtension): ContinueWithOnMainThread
// runs the continuation on the main thread; the stand-in's tasks are complete when handed out and asked for
// there, so it runs at once, as MainThreadTask's ContinueWith does.
using System;
using System.Threading.Tasks;

namespace Firebase.Extensions
{
	public static class TaskExtension
	{
		public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
		{
			continuation(task);
			return Task.CompletedTask;
		}
	}
}

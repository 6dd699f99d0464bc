/*
 * Turns a Google Play services Task into a .NET Task<T>. One listener, registered for both success
 * and failure, completes a TaskCompletionSource: success casts the Java result to T, and failure
 * faults the task with the Java exception.
 */
using System.Threading.Tasks;
using Android.Runtime;
using Android.Gms.Tasks;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Extensions
{
	public static class TaskExtensions
	{
		public static Task<T> AsAsync<T>(this Android.Gms.Tasks.Task task) where T: class, IJavaObject
		{
			TaskCompletionSource<T> tcs = new();
			OnListener<T> listener = new(tcs);
			task.AddOnSuccessListener(listener);
			task.AddOnFailureListener(listener);
			return tcs.Task;
		}

		private class OnListener<T> : Java.Lang.Object, IOnSuccessListener, IOnFailureListener where T: class, IJavaObject
		{
			private readonly TaskCompletionSource<T> _tcs;

			public OnListener(TaskCompletionSource<T> tcs)
			{
				_tcs = tcs;
			}

			public void OnSuccess(Java.Lang.Object result)
			{
				// TrySet calls are used so that a later callback cannot throw once the source has
				// completed.
				_tcs.TrySetResult(result.JavaCast<T>());
			}

			public void OnFailure(Java.Lang.Exception e)
			{
				_tcs.TrySetException(e);
			}
		}
	}
}

// Stand-in of the Firebase core SDK (Firebase.FirebaseApp, Firebase.DependencyStatus): the dependencies
// are always there.
namespace Firebase
{
	public enum DependencyStatus
	{
		Available
	}

	public partial class FirebaseApp
	{
		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}

		// Completes at once; its ContinueWith runs the continuation at once (see MainThreadTask).
		public static MainThreadTask<DependencyStatus> FixDependenciesAsync()
		{
			return new MainThreadTask<DependencyStatus>(DependencyStatus.Available);
		}
	}
}

// Stand-in for the Firebase app SDK (namespaces Firebase and Firebase.Unity.Editor): the default app,
// the dependency check (always available here) and the exception type that the Firebase services fail with.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        FirebaseApp() { }

        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;

        public static Task FixDependenciesAsync() => Task.CompletedTask;
    }

    public class FirebaseException : Exception
    {
        public int ErrorCode { get; }

        internal FirebaseException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        // The database here is in memory, so the URL is only accepted.
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) { }
    }
}

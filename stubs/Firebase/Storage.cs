// Stand-in for Firebase Storage (Firebase.Storage): a folder on this machine stands in for the bucket,
// the folder named by the environment variable FIREBASE_STORAGE_DIR, else "firebase-storage" under the
// system temp folder. An object is the file at its path in that folder, whatever the bucket.
// Transfers complete at once; a missing object fails the task with a StorageException.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public sealed class FirebaseStorage
    {
        public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();

        FirebaseStorage() { }

        public static FirebaseStorage GetInstance(string url) => DefaultInstance;

        public StorageReference GetReference(string path) => new StorageReference(path);

        // gs://bucket/path/to/object
        public StorageReference GetReferenceFromUrl(string url) =>
            new StorageReference(Uri.UnescapeDataString(new Uri(url).AbsolutePath));
    }

    public sealed class StorageReference
    {
        readonly string file; // where the object lives on this machine

        internal StorageReference(string path)
        {
            string dir = Environment.GetEnvironmentVariable("FIREBASE_STORAGE_DIR");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "firebase-storage");
            file = Path.Combine(dir, path.Trim('/'));
        }

        public Task<StorageMetadata> PutFileAsync(string filePath) => Copy(LocalPath(filePath), file, new StorageMetadata());

        public Task GetFileAsync(string destinationFilePath) =>
            File.Exists(file) ? Copy(file, LocalPath(destinationFilePath), true) : Task.FromException(NotFound());

        public Task<Uri> GetDownloadUrlAsync()
        {
            if (!File.Exists(file)) return Task.FromException<Uri>(NotFound());
            return Task.FromResult(new Uri(Path.GetFullPath(file)));
        }

        // A failed copy (no local file to upload, say) fails the task as Firebase does.
        static Task<T> Copy<T>(string from, string to, T result)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(to)));
                File.Copy(from, to, true);
                return Task.FromResult(result);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return Task.FromException<T>(new StorageException(StorageException.ErrorUnknown, e.Message));
            }
        }

        static StorageException NotFound() =>
            new StorageException(StorageException.ErrorObjectNotFound, "Object does not exist at location.");

        // The game names local files as file:// URIs or as plain paths.
        static string LocalPath(string path) => path.StartsWith("file://") ? path.Substring("file://".Length) : path;
    }

    public sealed class StorageMetadata
    {
        internal StorageMetadata() { }
    }

    public sealed class StorageException : Exception
    {
        internal const int ErrorUnknown = -13000;
        internal const int ErrorObjectNotFound = -13010;

        internal StorageException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}

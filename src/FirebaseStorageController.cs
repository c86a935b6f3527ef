/*
 * Uploads and downloads a user's file in Firebase Storage under USERS/userID/fileName of the
 * URL_STORAGE bucket, moving it to or from a file under Application.persistentDataPath. Each
 * transfer first sets the shared storageLocation field and then calls GetStorageReference, which
 * reads that field, so this order must hold. Results go back through callbacks from task
 * continuations: the upload returns a download URL, and the download returns a status code with
 * the local file URI.
 */
using System;
using Firebase;
using Firebase.Storage;
using UnityEngine;
using System.Threading.Tasks;

public class FirebaseStorageController: MonoBehaviour
{
	private FirebaseStorage _Storage;

	protected static string UriFileScheme = Uri.UriSchemeFile + "://";

	protected string storageLocation;

	#region Reference URL
	public static readonly string URL_STORAGE = "gs://YOUR_PROJECT_ID.appspot.com/";
	public static readonly string USER_FOLDER = "USERS";
	#endregion

	public void Initialize ()
	{
		_Storage = FirebaseStorage.DefaultInstance;
	}

	protected virtual string PathToPersistentDataPathUriString ( string filename )
	{
		if ( filename.StartsWith ( UriFileScheme ) ) {
			return filename;
		} else {
			return string.Format ( "{0}{1}/{2}", UriFileScheme, Application.persistentDataPath, filename );
		}
	}

	protected StorageReference GetStorageReference ()
	{
		if ( storageLocation.StartsWith ( "gs://" ) ||
			storageLocation.StartsWith ( "http://" ) ||
			storageLocation.StartsWith ( "https://" ) ) {
			Uri storageUri = new Uri ( storageLocation );
			FirebaseStorage storage =
				FirebaseStorage.GetInstance ( string.Format ( "{0}://{1}", storageUri.Scheme, storageUri.Host ) );
			return storage.GetReferenceFromUrl ( storageLocation );
		} else {
			return FirebaseStorage.DefaultInstance.GetReference ( storageLocation );

		}
	}

	//Upload

	public void UploadSaveFile ( string userID, string fileName, string directoryTemp, Action<bool, string> callback )
	{
		storageLocation = PineUtil.CreateStrings ( URL_STORAGE, USER_FOLDER, "/", userID, "/", fileName );

		StorageReference storageRef = GetStorageReference ();
		string pickedFile = PathToPersistentDataPathUriString ( PineUtil.CreateStrings ( directoryTemp, "/", fileName ) );
		Debug.Log ( string.Format ( "<>===### upload from filepath: {0}", pickedFile ) );

		// Success needs two steps: the file upload, then a request for its download URL.
		storageRef.PutFileAsync ( pickedFile )
		.ContinueWith ( ( Task<StorageMetadata> task ) => {
			if ( task.IsFaulted || task.IsCanceled ) {
				Debug.Log ( "<>===### Error Upload: " + task.Exception.ToString () );
				callback ( false, string.Empty );
			} else {
				// A faulted or canceled URL request reports failure; otherwise the URL is passed on.
				storageRef.GetDownloadUrlAsync ().ContinueWith ( ( Task<Uri> taskUri ) => {
					if ( taskUri.IsFaulted || taskUri.IsCanceled ) {
						callback ( false, string.Empty );
					} else if ( taskUri.IsCompleted ) {
						string downloadUrl = taskUri.Result.ToString ();
						Debug.Log ( "<>===### Finished upload file name " + fileName );
						Debug.Log ( "<>===### download url = " + downloadUrl );
						callback ( true, downloadUrl );
					}
				} );
			}
		} );

	}

	// Download

	public void DownloadSaveFile ( string userID, string fileName, string directoryTemp, Action<int, string> callback )
	{
		storageLocation = PineUtil.CreateStrings ( URL_STORAGE, USER_FOLDER, "/", userID, "/", fileName );
		StorageReference storage_Ref = GetStorageReference ();

		// Create local filesystem URL
		var localFilenameUriString = PathToPersistentDataPathUriString ( PineUtil.CreateStrings ( directoryTemp, "/", fileName ) );
		Debug.Log ( string.Format ( "<>===### download to filepath: {0}", localFilenameUriString ) );

		storage_Ref.GetFileAsync ( localFilenameUriString ).ContinueWith ( ( Task task ) => {
			// Codes: 1 for success, -1 for failure, and 0 when a StorageException with ErrorCode
			// -13011 or -13010 is found; the local URI is returned with every code.
			int resultCode = 1;
			if ( task.IsCanceled || task.IsFaulted ) {
				Debug.LogError ( "<>===### Storage download error: " + task.Exception.ToString () );
				resultCode = -1;
				int messageCount = task.Exception.InnerExceptions.Count;
				for ( int i = 0; i < messageCount; ++i ) {
					// A non-StorageException inner exception makes this cast null; such entries
					// are skipped.
					StorageException storageException = task.Exception.InnerExceptions[i] as StorageException;
					if ( storageException == null ) {
						continue;
					}
					Debug.LogError ( "<>==### Storage Exception: " + storageException.ToString () + " code: " + storageException.ErrorCode.ToString () );
					// Only the direct inner exceptions are checked, not flattened ones, and the
					// first matching code ends the loop.
					if ( storageException.ErrorCode == -13011 ||
						storageException.ErrorCode == -13010 ) {
						resultCode = 0;
						break;
					}
				}
			} else {
				resultCode = 1;
			}

			callback ( resultCode, localFilenameUriString );
		} );

	}

}

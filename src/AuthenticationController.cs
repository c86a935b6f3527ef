/*
 * Wraps Firebase Authentication: it keeps the default FirebaseAuth and a cached User, signs in
 * anonymously, with Facebook, Google or email and password, and links further credentials to the
 * signed-in account. Each async call finishes in a ContinueWith continuation that marks failure on
 * cancel or fault, stores task.Result in User on success in most paths, and reports to the
 * caller's callback along with the method used. ContinueWith is called without a scheduler, so
 * callbacks are not marshalled back to Unity's main thread. Initialize must run before the sign-in
 * and link methods, which dereference Auth.
 */
using UnityEngine;
using System.Threading.Tasks;
using Firebase;
using Firebase.Auth;
using System;

public class AuthenticationController : MonoBehaviour
{
	/// <summary>
	/// Set by Initialize; null until then.
	/// </summary>
	public FirebaseAuth Auth{ get; private set; }
	/// <summary>
	/// Cached signed-in user, updated by AuthStateChanged and by the sign-in continuations; null
	/// when nobody is signed in.
	/// </summary>
	public FirebaseUser User{ get; private set; }

	public void Initialize ()
	{
		Auth = FirebaseAuth.DefaultInstance;
		Auth.StateChanged += AuthStateChanged;
		// Calls the handler once by hand so that User matches any user Firebase already has signed
		// in, without waiting for the first StateChanged event.
		AuthStateChanged ( this, null );
	}

	#region Auth State Change

	public void RefreshStateAuthChange ()
	{
		AuthStateChanged ( this, null );
	}

	private void AuthStateChanged ( object sender, System.EventArgs eventArgs )
	{
		string authResults = string.Empty;
		if ( Auth.CurrentUser != User ) {

			// Inside this branch the users already differ, so signedIn reduces to CurrentUser !=
			// null; it is false only when Firebase now has no user, and the sign-out message is
			// built only if a user was cached before.
			bool signedIn = User != Auth.CurrentUser && Auth.CurrentUser != null;

			if ( !signedIn && User != null ) {
				Debug.Log ( "Signed out " + User.UserId );
				authResults += "Signed out: " + User.UserId + "\n";
			}

			// Replaces the cache in every changed case: a new sign-in, a different user, or null
			// after sign-out.
			User = Auth.CurrentUser;
		}

		Debug.Log ( "<>===### Auth state change: " + authResults );
	}
	#endregion

	#region Authentication

	public void FirebaseSignIn ( Action<bool, AUTHENTICATION_METHOD> callback, AUTHENTICATION_METHOD authenticationMethod )
	{
		if ( authenticationMethod == AUTHENTICATION_METHOD.ANONYMOUS ) {
			AnonymousSignIn ( callback );
		} else if ( authenticationMethod == AUTHENTICATION_METHOD.FACEBOOK ) {
			// The Facebook access token is read from FacebookManagerController at the moment of
			// this call.
			FacebookSignIn ( FacebookManagerController.Instance.AccessToken, callback );
		} else if ( authenticationMethod == AUTHENTICATION_METHOD.GOOGLE ) {

		}
	}

	#endregion

	#region Link Credential

	//Link

	public void FirebaseLinkCredential ( Action<bool, AUTHENTICATION_METHOD, Task> callback, AUTHENTICATION_METHOD authenticationMethod )
	{
		Debug.Log ( "<>==### LINK CREDENTIAL: " + authenticationMethod );
		if ( authenticationMethod == AUTHENTICATION_METHOD.FACEBOOK ) {
			// Adapts the two-argument link callback by adding the method that was requested.
			LinkWithFacebookCredential ( FacebookManagerController.Instance.AccessToken, ( isSuccessful, task ) => {
				callback ( isSuccessful, authenticationMethod, task );
			} );
		} else if ( authenticationMethod == AUTHENTICATION_METHOD.GOOGLE ) {

		}
	}

	#endregion

	#region Sign In Credential

	// Specific sign-in

	public void AnonymousSignIn ( Action<bool, AUTHENTICATION_METHOD> callback )
	{
		Auth.SignInAnonymouslyAsync().ContinueWith ( task => {
			bool signInSuccessful = true;

			if ( task.IsCanceled ) {
				Debug.Log ( "<>===### Sign in Anonymous is canceled" );
				signInSuccessful = false;
			}

			if ( task.IsFaulted ) {
				Debug.Log ( "<>===### Sign in Anonymouse error" );
				signInSuccessful = false;
			}

			// task.Result is read only when the task was neither cancelled nor faulted, because
			// reading Result of a failed task throws.
			if ( signInSuccessful ) {
				User = task.Result;
				Debug.Log ( "<>===### User signed in successfully: " + User.DisplayName + " " + User.UserId );
			}

			if ( callback != null ) {
				callback ( signInSuccessful, AUTHENTICATION_METHOD.ANONYMOUS );
			}
		} );
	}

	public void FacebookSignIn ( string facebookAccessToken, Action<bool, AUTHENTICATION_METHOD> callback )
	{
		// The Facebook access token becomes a Firebase credential, and sign-in then follows the
		// same cancel and fault checks as the anonymous path.
		Credential credential = FacebookAuthProvider.GetCredential ( facebookAccessToken );

		Auth.SignInWithCredentialAsync ( credential ).ContinueWith ( task => {
			bool signInSuccessful = true;
			if ( task.IsCanceled ) {
				Debug.LogError ( "<>===### SignInWithCredentialAsync Facebook was canceled." );
				signInSuccessful = false;
			}
			if ( task.IsFaulted ) {
				Debug.LogError ( "<>===### SignInWithCredentialAsync Facebook encountered an error: " + task.Exception );
				signInSuccessful = false;
			}
			if ( signInSuccessful ) {
				User = task.Result;
			}

			callback ( signInSuccessful, AUTHENTICATION_METHOD.FACEBOOK );

		} );
	}

	public void GoogleSignIn ( string googleIdToken, string googleAccessToken, Action<bool, AUTHENTICATION_METHOD> callback )
	{
		// Builds the credential from the Google ID token and access token.
		Credential credential = GoogleAuthProvider.GetCredential ( googleIdToken, googleAccessToken );

		Auth.SignInWithCredentialAsync ( credential ).ContinueWith ( task => {
			bool signInSuccessful = true;
			if ( task.IsCanceled ) {
				Debug.LogError ( "<>===### SignInWithCredentialAsync was canceled." );
				signInSuccessful = false;
			}
			if ( task.IsFaulted ) {
				Debug.LogError ( "<>===### SignInWithCredentialAsync encountered an error: " + task.Exception );
				signInSuccessful = false;
			}
			if ( signInSuccessful ) {
				User = task.Result;
			}

			callback ( signInSuccessful, AUTHENTICATION_METHOD.GOOGLE );

		} );
	}

	public void CreateUserWithEmailPassword ( string email, string password, Action<bool, AUTHENTICATION_METHOD> callback )
	{
		// Creating an account also signs it in, so the new user is cached in User on success.
		Auth.CreateUserWithEmailAndPasswordAsync ( email, password ).ContinueWith ( task => {
			bool createUserSuccessful = true;

			if ( task.IsCanceled ) {
				createUserSuccessful = false;
				Debug.LogError ( "<>===### CreateUserWithEmailAndPasswordAsync was canceled." );
			}
			if ( task.IsFaulted ) {
				createUserSuccessful = false;
				Debug.LogError ( "<>===### CreateUserWithEmailAndPasswordAsync encountered an error: " + task.Exception );
			}
			if ( createUserSuccessful ) {
				User = task.Result;
			}

			callback ( createUserSuccessful, AUTHENTICATION_METHOD.EMAIL_PASSWORD );
		} );
	}

	public void EmailPasswordSignIn ( string email, string password, Action<bool, AUTHENTICATION_METHOD> callback )
	{
		Auth.SignInWithEmailAndPasswordAsync ( email, password ).ContinueWith ( task => {
			bool signInSuccessful = true;

			if ( task.IsCanceled ) {
				signInSuccessful = false;
				Debug.LogError ( "<>===### SignInWithEmailAndPasswordAsync was canceled." );
			}
			if ( task.IsFaulted ) {
				signInSuccessful = false;
				Debug.LogError ( "<>===### SignInWithEmailAndPasswordAsync encountered an error: " + task.Exception );
			}
			if ( signInSuccessful ) {
				FirebaseUser newUser = task.Result;
			}

			callback ( signInSuccessful, AUTHENTICATION_METHOD.EMAIL_PASSWORD );
		} );
	}

	#endregion

	#region LINK CREDENTIAL

	public void LinkWithFacebookCredential ( string accessToken, Action<bool, Task> callback )
	{
		Credential credential = FacebookAuthProvider.GetCredential ( accessToken );
		LinkCredential ( credential, callback );
	}

	public void LinkWithGoogleCredential ( string googleIdToken, string googleAccessToken, Action<bool, Task> callback )
	{
		Credential credential = GoogleAuthProvider.GetCredential ( googleIdToken, googleAccessToken );
		LinkCredential ( credential, callback );
	}

	public void LinkWithEmailPasswordCredential ( string email, string password, Action<bool, Task> callback )
	{
		Credential credential = EmailAuthProvider.GetCredential ( email, password );
		LinkCredential ( credential, callback );
	}

	public void LinkCredential ( Credential credential, Action<bool, Task> callback )
	{
		Debug.Log ( "<>==### LINK CREDENTIAL MAIN METHOD: " + Auth.CurrentUser );
		// Linking needs a signed-in account; without one the callback fires at once,
		// synchronously, with a null task.
		if ( Auth.CurrentUser == null ) {
			callback ( false, null );
		} else {
			Auth.CurrentUser.LinkWithCredentialAsync ( credential ).ContinueWith ( authTask => {
				bool succeded = CheckLogTaskCompletion ( authTask );
				Debug.Log ( "<>==### LinkWithCredentialAsync: " + succeded );
				// The task is passed on with the flag so callers can read its exception
				// themselves.
				callback ( succeded, authTask );
			} );
		}
	}

	#endregion

	#region RE-AUTHENTICATION

	public void ReAuthentication ()
	{
		if ( Auth != null && User != null ) {
			Debug.Log ( "<>==### Check TOken" );
			// TokenAsync(true) forces a refresh of the ID token instead of returning a cached one;
			// the outcome is only logged.
			User.TokenAsync ( true ).ContinueWith ( authTask => {
				if ( authTask.IsCanceled ) {
					Debug.Log ( "<>==## FAILED 1 Token: " + authTask.Exception.ToString () );
				} else if ( authTask.IsFaulted ) {
					Debug.Log ( "<>==## FAILED 2 Token: " + authTask.Exception.ToString () );
				} else if ( authTask.IsCompleted ) {
					Debug.Log ( "<>==### Token SuccessFul: " + authTask.Result.ToString () );
				}
			} );

		}
	}
	#endregion

	#region HELPER

	/// <summary>
	/// Success is cleared on any cancellation or fault; a FirebaseException among the inner
	/// exceptions is logged with its auth error code.
	/// </summary>
	private bool CheckLogTaskCompletion ( Task task )
	{
		bool isSuccess = true;

		if ( task.IsCanceled ) {
			Debug.Log ( "<>===### canceled." );
			isSuccess = false;
		} else if ( task.IsFaulted ) {
			isSuccess = false;
			// Flatten unwraps nested AggregateExceptions so each underlying exception is logged
			// separately.
			foreach ( System.Exception exception in task.Exception.Flatten().InnerExceptions ) {

				string authErrorCode = string.Empty;
				Firebase.FirebaseException firebaseEx = exception as Firebase.FirebaseException;
				if ( firebaseEx != null ) {
					// The numeric ErrorCode is cast to AuthError so the log shows its enum name;
					// exceptions of other types are logged with an empty prefix.
					authErrorCode = string.Format ( "<>===### AuthError.{0}: ", ( ( AuthError ) firebaseEx.ErrorCode ).ToString () );
					isSuccess = false;
				}
				Debug.Log ( authErrorCode + exception.ToString () );
			}
		}

		return isSuccess;
	}

	#endregion
}

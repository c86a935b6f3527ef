/*
 * Keeps one persistent Firebase manager across scenes and starts the authentication, analytics and
 * storage controllers once Firebase dependencies are confirmed available.
 */
using UnityEngine;
using Firebase;

public class FirebaseModuleManagerController : MonoBehaviour
{
	public static FirebaseModuleManagerController Instance;

	//---CONTROLLERS---

	[Header ( "Controllers" )]
	public AuthenticationController Authentication_GC;
	public AnalyticGoogleController Analytic_GC;
	public FirebaseStorageController Storage_GC;

	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	/// <summary>
	/// True only on the instance that claimed Instance in Awake; it gates Initialize and lets
	/// OnDestroy clear Instance without a destroyed duplicate erasing the primary.
	/// </summary>
	private bool _IsPrimary = false;

	//---

	void Awake ()
	{

		if ( Instance == null ) {
			DontDestroyOnLoad ( this.gameObject );
			Instance = this;
			_IsPrimary = true;
			Initialize ();
		} else if ( Instance != this ) {
			Destroy ( gameObject );
		}
	}

	private void OnDestroy ()
	{
		if ( _IsPrimary ) {
			Instance = null;

		}
	}

	public void Initialize ()
	{
		if ( _IsPrimary ) {
			dependencyStatus = FirebaseApp.CheckDependencies ();
			if ( dependencyStatus != DependencyStatus.Available ) {
				// When dependencies are missing, the fix runs asynchronously and the status is
				// checked again afterwards; the controllers start only if it is then Available.
				FirebaseApp.FixDependenciesAsync ().ContinueWith ( task => {
					dependencyStatus = FirebaseApp.CheckDependencies ();
					if ( dependencyStatus == DependencyStatus.Available ) {
						InitializeFirebase ();
					} else {
						Debug.LogError ( "Could not resolve all Firebase dependencies: " + dependencyStatus );
					}
				} );

			} else {
				// Firebase is ready to use.
				InitializeFirebase ();
			}
		}
	}

	private void InitializeFirebase ()
	{
		Authentication_GC.Initialize ();
		Analytic_GC.Initialize ();
		Storage_GC.Initialize ();
	}
}

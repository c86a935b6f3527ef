/*
 * Persistent singleton that starts the game's managers and switches between the main menu and
 * gameplay scenes. The first instance survives scene loads, and later copies destroy themselves.
 * Init starts the quality, skin, save, music, menu-data and remote-config managers in that order.
 * Both scene changes go through ActiveLoadSceneAsync.
 */
using MEC;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NorreraGameManager : MonoBehaviour
{
	public static NorreraGameManager Instance;

	private readonly string SCENE_GAMEPLAY = "GamePlay";

	private readonly string SCENE_MAINMENU = "MainMenu";

	private readonly string SCENE_TEST = "TestScene";

	private void Awake()
	{
		if (Instance == null)
		{
			Object.DontDestroyOnLoad(base.gameObject);
			Instance = this;
		}
		else if (Instance != this)
		{
			Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		QualitySettingManager.Instance.Init();
		SkinManager.Instance.Init();
		SaveGameManager.LoadSaveGame();
		MusicGameController.Instance.Init();
		DataMenuToPlay.Instance.Init();
		FirebaseRemoteController.Instance.Initialize();
	}

	public void LoadGamePlayScene()
	{
		// Half a second later, all MEC coroutines, this object's Unity coroutines and every
		// LeanTween tween are stopped, so nothing from the menu keeps running into gameplay.
		Timing.CallDelayed(0.5f, delegate
		{
			Debug.Log("<====###### 1. Stop KillCoroutines");
			Timing.KillCoroutines();
			StopAllCoroutines();
			LeanTween.cancelAll();
			Debug.Log("<====###### 2. StartWaiting");
			LoadingWaiting.Instance.StartWaiting();
			Debug.Log("<====###### 3. ActiveLoadSceneAsync");
			StartCoroutine(ActiveLoadSceneAsync(SCENE_GAMEPLAY));
		});
	}

	public void LoadMenuScene()
	{
		// Every way back from a match passes here (game over, home from pause, the error dialog): as on the way in,
		// the match's MEC coroutines stop, and so does its music.
		Timing.KillCoroutines();
		MusicGameController.Instance.MusicInGameStop();
		StartCoroutine(ActiveLoadSceneAsync(SCENE_MAINMENU));
	}

	public System.Collections.IEnumerator ActiveLoadSceneAsync(string nameScene)
	{
		Debug.Log("<====###### 4. LoadSceneAsync");
		AsyncOperation AO = SceneManager.LoadSceneAsync(nameScene, LoadSceneMode.Single);
		AO.allowSceneActivation = false;
		// With allowSceneActivation off, Unity holds progress at 0.9, so the loop ends there
		// instead of waiting for isDone. The new scene is then activated one second later.
		while (AO.progress < 0.9f && !AO.isDone)
		{
			Debug.Log("AO.progress :" + AO.progress);
			yield return null;
		}
		Debug.Log("<====###### 5. AO.isDone");
		Timing.CallDelayed(1f, delegate
		{
			Debug.Log("<====###### 6 AO.allowSceneActivation");
			AO.allowSceneActivation = true;
		});
	}

	public bool CheckNetWork()
	{
		// Until the tutorial is finished, the network counts as available whatever its
		// reachability.
		if (!SaveGameManager.SaveDataGame._isDoneTutorial)
		{
			return true;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		return true;
	}
}

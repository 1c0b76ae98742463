/*
 * Runs the startup flow for the splash scene. Start waits one second, then either activates Google
 * Play Games sign-in (when CsManager's login flag is false) or skips straight to data loading.
 * After a successful sign-in, it posts a form, treats the response text as an image URL, and
 * downloads that image into a sprite on CsManager. It then loads XML and user data. Saved user
 * info leads to an async load of the Main scene; otherwise the flow switches splash panels and
 * saves fresh user info. Any failure or ten-second timeout shows the notice object and ends the
 * chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class SplashManager : MonoBehaviour {
	public GameObject[] Splash;
	public GameObject pat;
	public GameObject notice;
	public Text loading_text;

	// Use this for initialization
	void Start () {
		StartCoroutine ("splash_animation");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		CsManager.GetInstance ().android_Topic ();
	}

	IEnumerator splash_animation(){
		yield return new WaitForSeconds (1f);
		pat.SetActive (true);
		// The login flag false means sign-in is still needed; otherwise data loading runs without
		// touching Google Play.
		if (!CsManager.GetInstance().login) {
			google_activate ();
		} else {
			xml_load ();
		}
	}
	void google_activate(){
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration
			.Builder()
			.EnableSavedGames()
			.RequireGooglePlus()
			.Build ();
		GooglePlayGames.PlayGamesPlatform.InitializeInstance (config);
		GooglePlayGames.PlayGamesPlatform.Activate ();
		google_Sign ();
		loading_text.text = "로딩중";
	}

	void google_Sign(){
		Social.localUser.Authenticate((bool success) =>
			{
				// On failure only the notice is shown, so xml_load and the scene load are never
				// reached on this path.
				if(success){
				CsManager.GetInstance().Google_login = success;
				notice_load ();
				}else{
					notice.SetActive (true);
				}
			});
	}
	void notice_load(){
		StartCoroutine ("notice_loading");
	}
	IEnumerator notice_loading() {
		string urlJson = "http://203.0.113.10/onepunch_w/onepunch_w.php";
		WWWForm form = new WWWForm();
		form.AddField("select", "popup");
		WWW www = new WWW(urlJson,form);
		float wwwTime = 0.0f;
		// wwwTime adds each frame's deltaTime, so the request is abandoned after roughly ten
		// seconds of frames.
		while (!www.isDone) {
			if (wwwTime < 10.0f) {
				wwwTime += Time.deltaTime;
			} else {
				notice.SetActive (true);
				www.Dispose ();
				www = null;
				Resources.UnloadUnusedAssets ();
				GC.Collect ();
				yield break;
			}
			yield return true;
		}
		if (www.error != null) {
			notice.SetActive (true);
			www.Dispose ();
			www = null;
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		} else {
			// The response body is passed as the argument to notice_down and used there as the URL
			// of the notice image.
			StartCoroutine ("notice_down", www.text);
			www.Dispose ();
			www = null;
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		}
	}
	IEnumerator notice_down(string url){
		WWW www = new WWW (url);
		float wwwTime = 0.0f;
		while (!www.isDone) {
			if (wwwTime < 10.0f) {
				wwwTime += Time.deltaTime;
			} else {
				notice.SetActive (true);
				www.Dispose ();
				www = null;
				Resources.UnloadUnusedAssets ();
				GC.Collect ();
				yield break;
			}
			yield return true;
		}
		if (www.error != null) {
			notice.SetActive (true);
			www.Dispose ();
			www = null;
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		} else {
			// The sprite covers the whole texture, with a bottom-left pivot (0,0) and 100 pixels
			// per unit.
			Rect rec = new Rect (0, 0, www.texture.width, www.texture.height);
			CsManager.GetInstance ().notice_img = Sprite.Create (www.texture, rec, new Vector2 (0, 0), 100);
			www.Dispose ();
			www = null;
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
			xml_load ();
		}
	}
	void xml_load(){
		CsManager.GetInstance ().Loadxml ();
		user_load ();
	}
	void user_load(){
		// Existing saved data goes straight to GameStart; a first run instead shows the second
		// splash panel and does not call GameStart.
		if (PlayerPrefs.HasKey ("userInfo")) {
			CsManager.GetInstance ().userInfo_load ();
			GameStart ();
		} else {
			Splash [0].SetActive (false);
			Splash [1].SetActive (true);
			// An opion_price array of exactly 4 entries is replaced by a new 10-entry array of
			// zeros before the save.
			if (CsManager.GetInstance ().user.opion_price.Length == 4) {
				CsManager.GetInstance ().user.opion_price = new ulong[10];
			}
			CsManager.GetInstance ().userInfo_save ();
		}
	}
	public void GameStart(){
		StartCoroutine ("GameStart_Main");
	}
	IEnumerator GameStart_Main(){
		pat.SetActive (false);
		Splash [2].SetActive (true);
		AsyncOperation async = SceneManager.LoadSceneAsync("Main");
		// Yielding the AsyncOperation suspends the coroutine until the Main scene has finished
		// loading.
		yield return async;
	}
	public void GameQuit(){
		Application.Quit ();
	}
}

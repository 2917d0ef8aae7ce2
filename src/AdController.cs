/*
 * Connects the game to a Java ads object on Android through one shared instance, adcontrol. Awake
 * builds that object from the current Unity activity, bannerID and iadID, and each public method
 * forwards one named call to it. showExitPopup shows the popup, then polls the Java state and
 * calls finish once it reports false.
 */
using UnityEngine;
using System.Collections;

public class AdController : MonoBehaviour {
	public static AdController adcontrol;
	public string bannerID;
	public string iadID;
	public string urlnavigate;

	private AndroidJavaObject talrivan_ads; 
	private bool isLoaded = true; //Finish flag

	void Awake () {
		// Only the first instance claims adcontrol and creates the Java object; any later copy
		// destroys its own GameObject.
		if (adcontrol == null)
		{
			adcontrol = this;
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			talrivan_ads = new AndroidJavaObject("com.talrivan.ads.TalrivanAds", currentActivity, bannerID, iadID);
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		} else
		{
			Destroy(gameObject);  
		}			                                        
	}

	void Start () {
		hideBanner();
	}
	
	public void showBanner() {
		talrivan_ads.Call("showBanner");
	}

	public void hideBanner() {		
		talrivan_ads.Call("hideBanner");
	}

	public void reloadBanner() {
		talrivan_ads.Call("reloadBanner");
	}

	public void showPopup() {		
		talrivan_ads.Call("showPopup");
	}

	public void showExitPopup() {
		Camera.main.camera.enabled = false; //pause game
		talrivan_ads.Call("showPopup");
		StartCoroutine(CheckforExit());
	}

	public bool getIADState(){
		return talrivan_ads.Call<bool>("getIADState");
	}
	
	/// <summary>
	/// Polls every 0.2 seconds. Nothing sets isLoaded back to true, so after one exit a later call
	/// skips the wait and calls finish at once.
	/// </summary>
	IEnumerator CheckforExit(){
		while (isLoaded) {
			isLoaded = getIADState(); // Check for finish state
			yield return new WaitForSeconds(0.2f);
		}
		finish(); // Quit application
	}

	public void share() {		
		talrivan_ads.Call("share");
	}

	public void like() {
		talrivan_ads.Call("like");
	}

	public void finish() {		
		talrivan_ads.Call("finish");
	}

	public void navigate() {       
		  
		talrivan_ads.Call("navigate",urlnavigate);
	}

	public void refresh() {
		talrivan_ads.Call("refresh");
	}
}

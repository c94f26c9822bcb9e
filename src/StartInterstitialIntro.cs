/*
 * Fills a start-up progress bar over at most `timeout` seconds, then either shows a black
 * background when AdsManager reports a loaded ad or hands off to the "Splash" scene. Start
 * launches the coroutine, SpeedUp switches it from time-based filling to fixed per-frame steps,
 * and HandleStartInterstitial runs when the loop ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartInterstitialIntro : MonoBehaviour {
	public static StartInterstitialIntro Instance 
	{
		get 
		{
			if(instance == null) 
			{
				instance = FindObjectOfType (typeof (StartInterstitialIntro)) as StartInterstitialIntro;
			}
			return instance;
		}
	}

	public static float timeout = 8.0f;
	
	public static float normalStep;
	public static float speedupStep;
	public static float step;
	
	public Image progressBar;
	public Image blackBg;
	
	private bool stopTimer = false;
	private bool speedUp = false;
	private bool interstitialCalled = false;
	
	private static StartInterstitialIntro instance;
	
	void Start ()
	{
		speedupStep = 0.017f;
		StartCoroutine ("StartProgressBar");
	}
	
	private IEnumerator StartProgressBar ()
	{
		yield return new WaitForSeconds (0.2f);
		
		var currentTime = Time.time;
		while ((Time.time - currentTime) <= timeout && !stopTimer) 
		{
			if (!speedUp) 
			{
				// Fill is elapsed time over timeout, e.g. 4 s of 8 gives 0.5.
				step = (Time.time - currentTime) / timeout ;
				progressBar.fillAmount = step;
			} 
			else 
			{
				// After SpeedUp, each frame adds 0.017, so from 0.5 the bar fills in about 30
				// frames.
				progressBar.fillAmount += step;
			}
			
			if (progressBar.fillAmount == 1) 
			{
				stopTimer = true;
			}
			yield return null;
		}
		
		// Forces a full bar when the loop ends by timeout.
		progressBar.fillAmount = 1f;
		HandleStartInterstitial ();
	}
	
	public void SpeedUp ()
	{
		speedUp = true;
		step = speedupStep;
	}
	
	private void HandleStartInterstitial () 
	{
		if (AdsManager.Instance.adLoaded) 
		{
			interstitialCalled = true;
			blackBg.enabled = true;
		} 
		else 
		{
			AdsManager.Instance.CMSLoadingHidden();
			EnableFakeLoadingAndLoadSplash ();
		}
	}
	
	public void EnableFakeLoadingAndLoadSplash ()
	{
		FakeLoading.showFakeLoading = true;
		AdsManager.Instance.AppStartFinished ();
		AdsManager.Instance.CMSLoadingHidden();		
		Application.LoadLevel ("Splash");
	}
	
	void OnApplicationPause (bool status)
	{
		// On resume, a loaded ad not yet used is marked unloaded, so HandleStartInterstitial takes
		// the splash branch.
		if (!status && AdsManager.Instance.adLoaded && !interstitialCalled) 
		{
			AdsManager.Instance.adLoaded = false;
		}
	}
}

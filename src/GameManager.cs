/*
 * Static front end for platform hooks: it records the game state in GameLc.gameState and runs or
 * defers callbacks. On Android, or while bTestMode is true, a callback runs directly. On other
 * platforms with test mode off, the callback goes to AdsManager instead, or the call only clears
 * the resume ad. Payment calls store their callback in GameInterface.payAction so the payment side
 * can run it later.
 */
using System;
using UnityEngine;

public class GameManager  {

	public static bool bUnityRank = true;
	/// <summary>
	/// Starts true, so every platform check takes its first branch on every platform until
	/// SetTestMode(false) is called.
	/// </summary>
	public static bool bTestMode = true;

	public static void SetTestMode(bool bTest) {
		bTestMode  = bTest;
	}

	public static void SetbUnityRank(bool bur) {
		bUnityRank = bur;
	}

	public static void SetGameState(GameStateLc gs) {
		GameLc.gameState = gs;
	}

	public static void SetPackage(String pn) {
		GameLc.packageName = pn;
	}

	public static bool CheckPackage() {
		return true;
	}

	/// <summary>
	/// On Android or in test mode nothing happens. Elsewhere the only effect is
	/// AdsManager.SetResumeAd(false). ShareOther, OpenDownload and the leaderboard and achievement
	/// requests follow the same pattern.
	/// </summary>
	public static void RateGame() {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
			AdsManager.SetResumeAd(false);
	} 

	public static void ShareOther() {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
			AdsManager.SetResumeAd(false);
	} 

	public static void OpenDownload(String pName) {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
			AdsManager.SetResumeAd(false);
	} 

	public static void ShowLeaderboardsRequested() {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
			AdsManager.SetResumeAd(false);
	} 

	public static void ShowAchievementsRequested() {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
			AdsManager.SetResumeAd(false);
	} 

	/// <summary>
	/// Only the Android or test branch does anything, and all it does is log the score.
	/// </summary>
	public static void submitScore(String lbItem, int score) {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			Debug.Log("submitScore:"+score);
		}else
		{
		}
	}

	public static void unlockAchievement(String amItem) {		
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
		}else
		{
		}
	}

	public static void GameStart() {
		SetGameState(GameStateLc.MENU);
		Debug.Log("Lc++GameStart");
	}

	/// <summary>
	/// The state is set to GAMEPLAY before the callback. On the direct path a null action is
	/// skipped and a non-null one runs at once. Otherwise the action is handed to
	/// AdsManager.ShowFullAds, so that method decides when it runs. GamePause, GameOver and
	/// BackMenu differ only in the state they set and the log text.
	/// </summary>
	public static void LoadGame(Action action) {
		SetGameState(GameStateLc.GAMEPLAY);
		Debug.Log("Lc++LoadGame");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
			
		}else
			AdsManager.ShowFullAds(action);
	}

	public static void GamePause(Action action) {
		SetGameState(GameStateLc.PAUSE);
		Debug.Log("Lc++GamePause");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
			
		}else
			AdsManager.ShowFullAds(action);
	}

	public static void GameOver(Action action) {
		SetGameState(GameStateLc.GAMEOVER);
		Debug.Log("Lc++GameOver");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
			
		}else
			AdsManager.ShowFullAds(action);
	}

	public static void BackMenu(Action action) {
		SetGameState(GameStateLc.MENU);
		Debug.Log("Lc++ExitMenu");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
			
		}else
			AdsManager.ShowFullAds(action);
	}

	/// <summary>
	/// Unlike the other state changes, the non-Android path uses AdsManager.ShowFullAdsNoAdLc.
	/// MoreGame does the same.
	/// </summary>
	public static void ExitGame(Action action) {
		SetGameState(GameStateLc.EXIT);
		Debug.Log("Lc++ExitGame");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
		}else
			AdsManager.ShowFullAdsNoAdLc(action);
	}

	public static void MoreGame(Action action) {
		SetGameState(GameStateLc.MORE);
		Debug.Log("Lc++MoreGame");
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			if (action != null)
				action();
		}else
			AdsManager.ShowFullAdsNoAdLc(action);
	}

	/// <summary>
	/// The callback is stored before the Java call, so it is in place by the time the activity's
	/// showPayAd reports back. There is no platform check here. Any exception from the JNI lookup
	/// or the call, such as on a platform without an Android player, is caught and ignored.
	/// </summary>
	public static void OpenPay(String payItem, Action action = null, bool bConsume = true) {
		{
			GameInterface.payAction = action;
			Debug.Log("OpenPay:"+payItem);
			try
			{
				// The using blocks dispose the Java class and activity references once showPayAd
				// returns.
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("showPayAd", payItem);
					}
				}		
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Stores the callback the same way as OpenPay, but goes through
	/// GameInterface.gameInterface.Pay, and only on Android or in test mode.
	/// </summary>
	public static void OpenPaySub(String payItem, Action action = null) {
		GameInterface.payAction = action;
		Debug.Log("OpenPay:"+payItem);
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			GameInterface.gameInterface.Pay(payItem);
		}else
		{
		}
	}

	/// <summary>
	/// Only writes a log entry, and only on Android or in test mode. OpenTermsOfUse does the same.
	/// </summary>
	public static void OpenPrivateURL () {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			LogsLc.Log("OpenPrivateURL");
		}
	}

	public static void OpenTermsOfUse () {
		if (Application.platform == RuntimePlatform.Android || bTestMode)
		{
			LogsLc.Log("OpenTermsOfUse");
		}
	}
}

/*
 * On-screen driving controls. Buttons are bound to press and release handlers through
 * EventTriggerListener, and each handler works out the button from its GameObject name, so the
 * scene object names must match the case labels. In the game scene every button is bound once. In
 * the guide scene the handlers are swapped step by step: a first-press handler reports to
 * GuideView and then rebinds the buttons to the normal guide handlers. canDrift is raised only by
 * the second steering step.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : PanelBase<GameView>
{
	public Button btnSteerLeft, btnSteerRight, btnFullG, btnFullA1, btnFullA2, btnFullW,
	btnBrakeW, btnBrakeG, btnBrakeA1, btnBrakeA2, btnCamera, btnPause;

	/// <summary>
	/// Raised only by holding left steer during the second guide step, and passed to Brake by the
	/// guide handlers.
	/// </summary>
	[HideInInspector]public bool canDrift;
	/// <summary>
	/// Follows the G brake only while the second-step handler is bound. If a press completes that
	/// step, the release goes to the game-scene handler and this stays true.
	/// </summary>
	[HideInInspector]public bool btnBrakeGDown;
	/// <summary>
	/// Counts full presses in the guide: the 1st and 2nd notify GuideView, and later presses only
	/// call UseFullInGuide.
	/// </summary>
	private int isDownNum = 0;
	
	/// <summary>
	/// Full buttons get a press handler only. Brake and steer buttons also get a release handler,
	/// so letting go clears the input. GameInfoView's instance must exist because its btnUseFull is
	/// bound here.
	/// </summary>
	public void InitInGameScene()
	{
		RegisterBtn(btnPause, OnBtnPauseClick);
		RegisterBtn(btnCamera, OnBtnCameraClick);
		
		AddEventDown(btnFullG, OnDownOnlyInGameScene);
		AddEventDown(btnFullA1, OnDownOnlyInGameScene);
		AddEventDown(btnFullA2, OnDownOnlyInGameScene);
		AddEventDown(btnFullW, OnDownOnlyInGameScene);
		AddEventDown(PanelBase<GameInfoView>.Instance.btnUseFull, OnDownOnlyInGameScene);
		
		AddEventAlways(btnBrakeW, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeG, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeA1, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeA2, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnSteerLeft, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnSteerRight, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
	}

	/// <summary>
	/// Only the brakes get first-step handlers. Turning off raycastTarget on all ten images means
	/// they take no touches until it is set true again; InitFullGuideScene does that for the four
	/// full buttons.
	/// </summary>
	public void InitInGuideScene()
	{
		AddEventForBrakeFirstInGuideScene();
		
		btnBrakeW.image.raycastTarget = false;
		btnBrakeG.image.raycastTarget = false;
		btnBrakeA1.image.raycastTarget = false;
		btnBrakeA2.image.raycastTarget = false;
		btnSteerLeft.image.raycastTarget = false;
		btnSteerRight.image.raycastTarget = false;
		btnFullG.image.raycastTarget = false;
		btnFullA1.image.raycastTarget = false;
		btnFullA2.image.raycastTarget = false;
		btnFullW.image.raycastTarget = false;
	}

	public void InitFullGuideScene()
	{
		AddEventDown(btnFullG, OnDownOnlyInGuideScene);
		AddEventDown(btnFullA1, OnDownOnlyInGuideScene);
		AddEventDown(btnFullA2, OnDownOnlyInGuideScene);
		AddEventDown(btnFullW, OnDownOnlyInGuideScene);

		btnFullG.image.raycastTarget = true;
		btnFullA1.image.raycastTarget = true;
		btnFullA2.image.raycastTarget = true;
		btnFullW.image.raycastTarget = true;
	}

	private void OnBtnPauseClick()
	{
		// Every AudioSource in the scene is disabled before the ad. The panel swap happens inside
		// the ShowFullAds callback, and showCpAdVideo is called straight after, whatever the
		// callback does.
		AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
		for (int i = 0; i < audios.Length; i++)
		{
			audios[i].enabled = false;
		}
		AdsManager.ShowFullAds(() =>
		{
			this.UIGameObject.SetActive(false);
			PanelBase<PauseView>.Instance.ShowPanel();
		});	
		Ads.ads.showCpAdVideo();
	}

	private void OnBtnCameraClick() => GameMgr.Instance.SetCamera();
	
	/// <summary>
	/// Assigning replaces any handlers already on the button, so each rebind in the guide removes
	/// the previous step's handlers.
	/// </summary>
	private void AddEventAlways(Button btn, VoidDelegate OnDown, VoidDelegate OnUp)
	{
		EventTriggerListener l = EventTriggerListener.Get(btn.gameObject);
		l.onDown = null;
		l.onUp = null;

		l.onDown = OnDown;
		l.onUp = OnUp;
	}

	/// <summary>
	/// Leaves onUp as it was, so an earlier release handler on the same button stays.
	/// </summary>
	private void AddEventDown(Button btn, VoidDelegate OnDown)
	{
		EventTriggerListener l = EventTriggerListener.Get(btn.gameObject);
		l.onDown = null;
		l.onDown = OnDown;
	}

	public void ShowPanel()
	{
		UIGameObject.SetActive(true);
		Time.timeScale = 1;
	}

	private void OnUpAlwaysInGameScene(GameObject go)
	{
		BtnAlwaysInGameScene(go, false);
	}
	private void OnDownAlwaysInGameScene(GameObject go)
	{
		BtnAlwaysInGameScene(go, true);
	}

	/// <summary>
	/// A GameObject name not listed here does nothing. All four brake buttons map to the same
	/// Brake(b) call.
	/// </summary>
	private void BtnAlwaysInGameScene(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnSteerLeft":
				InputSystem.Instance.left = b;
				break;
			case "btnSteerRight":
				InputSystem.Instance.right = b;
				break;
			case "btnBrakeW":
				InputSystem.Instance.Brake(b);
				break;
			case "btnBrakeG":
				InputSystem.Instance.Brake(b);
				break;
			case "btnBrakeA1":
				InputSystem.Instance.Brake(b);
				break;
			case "btnBrakeA2":
				InputSystem.Instance.Brake(b);
				break;
		}
	}

	/// <summary>
	/// The guide has no release handler of its own. The game-scene one is used, which calls Brake
	/// without canDrift.
	/// </summary>
	private void OnDownAlwaysInGuideScene(GameObject go) => BtnAlwaysInGuideScene(go, true);

	/// <summary>
	/// Same mapping as the game-scene version, except that brakes also pass the current canDrift.
	/// </summary>
	private void BtnAlwaysInGuideScene(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnSteerLeft":
				InputSystem.Instance.left = b;
				break;
			case "btnSteerRight":
				InputSystem.Instance.right = b;
				break;
			case "btnBrakeW":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeG":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeA1":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeA2":
				InputSystem.Instance.Brake(b, canDrift);
				break;
		}
	}
	/// <summary>
	/// Both steer buttons get the first-step handler, which hands over to the normal guide handlers
	/// after the first touch.
	/// </summary>
	public void AddEventForSteerFirstInGuideScene()
	{
		AddEventAlways(btnSteerLeft, BtnSteerFirstDown, BtnSteerFirstUp);
		AddEventAlways(btnSteerRight, BtnSteerFirstDown, BtnSteerFirstUp);
	}
	private void BtnSteerFirstDown(GameObject go) => BtnSteerInGuideSceneFirst(go, true);
	private void BtnSteerFirstUp(GameObject go) => BtnSteerInGuideSceneFirst(go, false);
	/// <summary>
	/// This runs on press and on release. Since the press already rebinds the buttons, the release
	/// of that same touch goes to OnUpAlwaysInGameScene, which clears left or right.
	/// </summary>
	private void BtnSteerInGuideSceneFirst(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnSteerLeft":
				InputSystem.Instance.left = b;
				break;
			case "btnSteerRight":
				InputSystem.Instance.right = b;
				break;
		}
		PanelBase<GuideView>.Instance.OnBtnSteerClick();
		AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
	}
	private void AddEventForBrakeFirstInGuideScene()
	{
		AddEventAlways(btnBrakeA1, BtnBrakeFirstDown, BtnBrakeFirstUp);
		AddEventAlways(btnBrakeA2, BtnBrakeFirstDown, BtnBrakeFirstUp);
		AddEventAlways(btnBrakeG, BtnBrakeFirstDown, BtnBrakeFirstUp);
		AddEventAlways(btnBrakeW, BtnBrakeFirstDown, BtnBrakeFirstUp);
	}
	private void BtnBrakeFirstDown(GameObject go) => BtnBrakeInGuideSceneFirst(go, true);
	private void BtnBrakeFirstUp(GameObject go) => BtnBrakeInGuideSceneFirst(go, false);
	/// <summary>
	/// Like the first steering step: the press calls OnBtnBrakeClick and rebinds all four brakes,
	/// so its release reaches OnUpAlwaysInGameScene and Brake(false) is called without canDrift.
	/// </summary>
	public void BtnBrakeInGuideSceneFirst(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnBrakeW":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeG":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeA1":
				InputSystem.Instance.Brake(b, canDrift);
				break;
			case "btnBrakeA2":
				InputSystem.Instance.Brake(b, canDrift);
				break;
		}
		PanelBase<GuideView>.Instance.OnBtnBrakeClick();
		AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
		AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
	}
	/// <summary>
	/// Second step: only left steer and the G and A1 brakes get handlers. Holding left is what sets
	/// canDrift.
	/// </summary>
	public void AddEventForSteerSecondInGuideScene()
	{
		AddEventAlways(btnSteerLeft, BtnSteerSecondDown, BtnSteerSecondUp);
		AddEventAlways(btnBrakeG, BtnBrakeSecondDown, BtnBrakeSecondUp);
		AddEventAlways(btnBrakeA1, BtnBrakeSecondDown, BtnBrakeSecondUp);
	}
	private void BtnSteerSecondDown(GameObject go) => BtnSteerInGuideSceneSecond(go, true);
	private void BtnSteerSecondUp(GameObject go) => BtnSteerInGuideSceneSecond(go, false); 
	/// <summary>
	/// Only the left button is matched. Trace: left down sets canDrift true; left up sets it false
	/// again while this handler is still bound.
	/// </summary>
	private void BtnSteerInGuideSceneSecond(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnSteerLeft":
				InputSystem.Instance.left = b;
				canDrift = b;
				break;
		}
	}
	private void BtnBrakeSecondDown(GameObject go) => BtnBrakeInGuideSceneSecond(go, true);
	private void BtnBrakeSecondUp(GameObject go) => BtnBrakeInGuideSceneSecond(go, false);
	private void BtnBrakeInGuideSceneSecond(GameObject go, bool b)
	{
		switch (go.name)
		{
			case "btnBrakeG":
				InputSystem.Instance.Brake(b, canDrift);
				btnBrakeGDown = b;
				break;
			case "btnBrakeA1":
				InputSystem.Instance.Brake(b, canDrift);
				break;
		}
		// The step completes only when a brake goes down while left is held. All six buttons then
		// go to the guide handlers. Left's later release reaches the game-scene handler, which
		// clears left but leaves canDrift true.
		if (canDrift && b)
		{
			PanelBase<GuideView>.Instance.HintOver();
			AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
			AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
			AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
			AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
			AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
			AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
		}
	}
	
	/// <summary>
	/// In the game scene every full button, including GameInfoView's btnUseFull, calls
	/// UseFullInGame(false, false) on press only.
	/// </summary>
	private void OnDownOnlyInGameScene(GameObject go) => GameMgr.Instance.gameControll.UseFullInGame(false, false);
	private void OnDownOnlyInGuideScene(GameObject go)
	{
		GameMgr.Instance.gameControll.UseFullInGuide();
		isDownNum++;
		if (isDownNum == 1)
		{
			PanelBase<GuideView>.Instance.OnFullClickOnce();
		}

		if (isDownNum == 2)
		{
			PanelBase<GuideView>.Instance.OnFullClickTwice();
		}
	}
}

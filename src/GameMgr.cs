/*
 * Singleton that owns the active GameControll, starts a race, drives the per-tick player and timer
 * updates while the race is running, and switches the in-game panels and time scale.
 */
using UnityEngine;

public class GameMgr
{
	public static GameMgr Instance;
	public GameMgr()
	{
		// Instance is assigned by the constructor, so the last GameMgr created becomes the global
		// one.
		Instance = this;
	}
	
	public static AdGetType gt;
	public static BackPanel bp;
	public GameControll gameControll;
	public int playnum;
	public int tgcount;

	public void GameStart()
	{
		// Checked before the increment, so the 1st, 4th, 7th… starts (playnum 0, 3, 6) set bp to
		// Gift.
		if (playnum%3==0)
		{
			bp = BackPanel.Gift;
		}
		playnum++;
		gameControll.start = true;
		gameControll.GameRacing();
	}

	public void GameUpdate()
	{
		if (gameControll.start)
		{
			gameControll.PlayerUseFull();
			gameControll.PlayerFly();
			gameControll.PlayerSafeDrive();
			gameControll.CalculateAndUpdateTime();
		}
	}

	public void GamePause(bool isPause)
	{
		// Going by the code, true shows GameView and GameInfoView with time running at scale 1,
		// and false hides them and freezes time at scale 0.
		if (isPause)
		{
			PanelBase<GameView>.Instance.ShowPanel();
			PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(true);
			Time.timeScale = 1;
		}
		else
		{
			PanelBase<GameView>.Instance.Hide();
			PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
			Time.timeScale = 0;
		}
	} 

	public void SetCamera()
	{
		RCC_Camera.Instance.ChangeCamera();
	}
}

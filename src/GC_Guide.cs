/*
 * Runs the tutorial race. GameStart spawns the player's car at the level spawn point, gives its AI
 * driver the first waypoint container and the rank waypoints, and makes it the only entry in cars.
 * LoadMaps then binds input and camera to that car and empties the fuel gauge. GameRacing swaps
 * the game view for control selection, AddFull fills the gauge, and GameOver hands the car to its
 * AI and records that the guide was completed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GC_Guide : GameControll {


	/// <summary>
	/// Set the first time fuel reaches its cap, so the full-button hint appears only once.
	/// </summary>
	bool isFirstAddFullMax;

	public override void GameStart(RCC_AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
	{
		PlayerAiWay = points[0]; 

		cars = new List<RCC_AICarController>();
		GameObject prefabPlayerCar = GameObject.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject, GamePlay.Instance.currentLevel.playerSpawnPoint.position, GamePlay.Instance.currentLevel.playerSpawnPoint.rotation);
		playerCarControll = prefabPlayerCar.GetComponent<RCC_CarControllerV3>();

        playerAICarControll = prefabPlayerCar.GetComponent<RCC_AICarController>();
		playerAICarControll.waypointsContainer = points [0];

		playerAICarControll.currentRankWaypoint = GamePlay.Instance.currentLevel.currentRankWayPoint;
		playerAICarControll.SetRankWayPoint (GamePlay.Instance.rankWay, GamePlay.Instance.currentLevel.isForward, 
												GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.endRank, 
												GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.currentRankWayPoint,GamePlay.Instance.currentLevel.lapOutStart  );
		
		cars.Add(playerAICarControll);

		// The controller is disabled while the rigidbody stays non-kinematic, so physics still
		// moves the car.
		playerCarControll.enabled = false;

        playerCarControll.rigid.isKinematic = false;
		rbe = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();
	}

	public override void LoadMaps()
	{
		PoolManager.Instance.InitAllPool();
		ResManager.Instance.UnLoadAll();
        PanelBase<PauseView>.Instance.SetCamera();
        InputSystem.Instance.carController = playerCarControll;

		RCC_Camera.Instance.playerCar = playerCarControll.transform;
		RCC_Camera.Instance.GetPlayerCar();

		// The gauge starts empty, and only AddFull raises it.
		fullTime = 0;
		PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime/CarManager.Instance.currentCar.CurrentFuel;
        PanelBase<GameView>.Instance.InitInGuideScene();
    }

    public override void GameRacing()
    {
        base.GameRacing();
        PanelBase<GameView>.Instance.Hide();
        PanelBase<GuideView>.Instance.ShowSelectControll();
    }

    public override void GameOver()
    {        
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);
        CalculateCoins();
        // Turning on AI control keeps the car driving after the race, while input and the race UI
        // are switched off below.
        playerCarControll.AIController = true;
        playerCarControll.GetComponent<RCC_AICarController>().enabled = true;
		PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
		PanelBase<GameView>.Instance.Hide();
		InputSystem.Instance.enabled = false;

        //标记玩家已经学过如何操作  不再出现引导界面
        PlayerManager.Instance.GuideEd = true;
    }

    /// <summary>
    /// 计算得星
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        star = 3;//新手关强制给三星
    }

    public override void AddFull(int ft)
    {
        base.AddFull(ft);
        // Only 30% of the amount counts, truncated to an int: ft 10 becomes 3, and ft 3 becomes 0.
        ft = (int)(ft * 0.3f);
        fullTime += ft;

        // Clamp to the car's fuel capacity. With fullTime 90, capacity 100 and ft 50, 15 is added,
        // 105 clamps to 100, and the gauge reads full.
        if (fullTime > CarManager.Instance.currentCar.CurrentFuel)
        {
        fullTime = CarManager.Instance.currentCar.CurrentFuel;

            if (!isFirstAddFullMax)
            {
                PanelBase<GameView>.Instance.InitFullGuideScene();
                PanelBase<GuideView>.Instance.ShowHintForBtnFull();
                isFirstAddFullMax = true;
            }
        }

        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
    }
}

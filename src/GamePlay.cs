/*
 * Scene bootstrap for a race. Start picks and keeps one Level, destroys the others, creates the
 * controller and starts it in a fixed order. After that FixedUpdate and LateUpdate forward every
 * tick to GameMgr. StartGame is an intro coroutine that moves the level camera through three timed
 * sweeps before play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlay : MonoBehaviour
{	
	public static GamePlay Instance;
	public bool guideScene;
	public Level currentLevel;
	public Level[] levels;
	public RankWaypointsContainer rankWay;
	public RCC_AIWaypointsContainer[] aiways;
	private int t = 1;

	private void Start()
	{
		Instance = this;
		// Indexed before the guide check, so sceneLevel must be a valid index into levels even in
		// the guide scene.
		currentLevel = levels[MapManager.Instance.currentMap.sceneLevel];
		if (guideScene)
		{
			currentLevel = levels[0];
		}

		// The controller must exist before the GameStart, InitPlayer and LoadMaps calls below,
		// which run in that order.
		GameMgr.Instance.gameControll = GameControll.CreateControl(guideScene, MapManager.Instance.currentMap.gameMode);

		currentLevel.gameObject.SetActive(true);

		// Destroying every level except the chosen one leaves only currentLevel's objects in the
		// scene.
		for (int i = 0; i < levels.Length; i++)
		{
			if (levels[i] != currentLevel)
			{
				Destroy(levels[i].gameObject);
			}
		}
		if (SoundManager.Instance != null)
		{
			// The integer Range excludes its upper bound, so n is 1 to 4 and picks one of BGM1 to
			// BGM4.
			int n = UnityEngine.Random.Range(1,5);
			SoundManager.Instance.PlayBGM("BGM"+n);
			SoundManager.Instance.BGMVolume = 1;
		}
		GameMgr.Instance.gameControll.GameStart(aiways, currentLevel.aiSpawnPoint);
		GameMgr.Instance.gameControll.InitPlayer();
		GameMgr.Instance.gameControll.LoadMaps();

		GameMgr.bp = BackPanel.Cars;
	}

	private void FixedUpdate()
	{
		GameMgr.Instance.GameUpdate();
	}

	private void LateUpdate()
	{
		// t counts down from 1 to 0 and is reset to 1 on every frame, so the controller's
		// LateUpdate runs once per frame.
		t--;
		if (t==0)
		{
			GameMgr.Instance.gameControll.LateUpdate();
			t=1;
		}		
		
	}

	public IEnumerator StartGame()
	{
		currentLevel.fireEndPos.gameObject.SetActive(false);
		RCC_Camera.Instance.cam.enabled = false;
		float time0=0;
		float time1=0;
		float time2=0;
		// Each sweep lasts 2 seconds and eases from 0 to 1 via time/2. The yield comes before the
		// move, and Lerp clamps the value, so a final value above 2 still lands exactly on the end
		// pose.
		while (time0<2)
		{
			time0 += Time.deltaTime;
			yield return time0;
			currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos0start.position,currentLevel.pos0end.position,(time0/2));
			currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos0start.rotation,currentLevel.pos0end.rotation,(time0/2));
		}
		while (time1<2)
		{
			time1 += Time.deltaTime;
			yield return time1;
			currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos1start.position,currentLevel.pos1end.position,(time1/2));
			currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos1start.rotation,currentLevel.pos1end.rotation,(time1/2));
		}
		while (time2<2)
		{
			time2 += Time.deltaTime;
			yield return time2;
			currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos2start.position,currentLevel.pos2end.position,(time2/2));
			currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos2start.rotation,currentLevel.pos2end.rotation,(time2/2));
		}
		// After the intro camera is gone, the coroutine waits 5 seconds before removing
		// fireStartPos, if one is set.
		Destroy(currentLevel.camera.gameObject);
		yield return new WaitForSeconds(5);
		if (currentLevel.fireStartPos)
		{
			Destroy(currentLevel.fireStartPos.gameObject);
		}
	}
}

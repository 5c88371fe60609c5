/*
 * Drives the race-setup panel in two stages: a level view with five groups (Amateur, Urban, Club,
 * Professional, Classic) and a map list for the chosen group. Awake wires the buttons and Start
 * records the resting positions that the slide animations return to. Picking or unlocking a level
 * calls ShowSelectGameMaps. It copies that group's Map data from MapManager into MapArgs, rebuilds
 * the MapSelelct entries, then ShowSelectMap sets MapManager's currentMap, moves the imgCurrentMap
 * marker onto its entry and refreshes the details and the Play button. Play loads directly the
 * first time and afterwards opens an ad prompt whose buttons also end in LoadGame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class MapView : PanelBase<MapView> {
	public Button btnBack;

	public Button btnPlay;

	public Button btnAmateur;

	public Button btnUnLockedAmateur;

	public Button btnUrban;

	public Button btnUnLockedUrban;
	public Button btnClub;

	public Button btnUnLockedClub;

	public Button btnProfessional;

	public Button btnUnLockedProfe;

	public Button btnClassic;

	public Button btnUnLockedClassic;

	public Button btnOpenShop;
	public Button btnGetNos;

	public Button btnOk;
	public Button btnCancel;
	public Button btnClose;
	public Button btnGetFree;

	public Text txtstarAmateur;
	public Text txtUnLockedAmateur;
	public Text txtstarUrban;
	public Text txtUnLockedUrban;
	public Text txtstarClub;
	public Text txtUnLockedClub;
	public Text txtstarProfessional;
	public Text txtUnLockedProfe;
	public Text txtstarClassic;
	public Text txtUnLockedClassic;

	public Text txtLimitCar;
	public Text txtBestTime;
	public Text txtMapDes;

	public Text txtPlayerTickets;
	public Text txtPlayerCoins;
	public Text txtPlayerNos;
	public Text txtPlayerStars;

	public Image imgShowAdGetNos;
	public Image imgSelectGameLevel;

	public Image imgSelectGameMap;

	public Image imgCurrentMap;

	public Image imgBtnPlayFrom;

	public Image imgMask;
	public GameObject carContatiner;
	public GameObject Load;

	public RectTransform mapContainer;

	public GameObject selectMap;

	public string[] sceneName;

	public Sprite[] sceneSprite;

	public string[] cardes;

	public string[] modedes;

	public string[] modename;

	public List<GameObject> mapList = new List<GameObject>();


	RectTransform imgSelectGameLevelRct;
	
	Vector3 imgSelectGameLevelPos;

	RectTransform imgSelectGameMapRct;
	
	Vector3 imgSelectGameMapPos;

	RectTransform BtnPlayRct;
	
	Vector3 imgBtnPlayFromPos;

	Vector3 imgBtnPlayToPos;

	float width;

	float centrePosX;







	public override void Awake ()
		{
		base.Awake();
		RegisterBtn (btnPlay, OnBtnPlayClick);	
		RegisterBtn (btnBack, OnBtnBackClick);
		RegisterBtn (btnOpenShop, OnOpenShopPanel);
		RegisterBtn (btnGetNos, () => {
			PanelBase<ShopView>.Instance.ShowShopNosPanel ();
		});
		RegisterBtn (btnAmateur, SelectedLevel, 0);
		RegisterBtn (btnUrban, SelectedLevel, 1);
		RegisterBtn (btnClub, SelectedLevel, 2);
		RegisterBtn (btnProfessional, SelectedLevel, 3);
		RegisterBtn (btnClassic, SelectedLevel, 4);
		RegisterBtn (btnUnLockedAmateur, OnBtnUnMapLockedClick, 0);
		RegisterBtn (btnUnLockedUrban, OnBtnUnMapLockedClick, 1);
		RegisterBtn (btnUnLockedClub, OnBtnUnMapLockedClick, 2);
		RegisterBtn (btnUnLockedProfe, OnBtnUnMapLockedClick, 3);
		RegisterBtn (btnUnLockedClassic, OnBtnUnMapLockedClick, 4);

		RegisterBtn (btnCancel, LoadGame);
		RegisterBtn (btnClose, LoadGame);
		RegisterBtn (btnOk, OnBtnGetFreeNosClick);
		RegisterBtn (btnGetFree, OnBtnGetFreeCoinsClick);
		}
	
	void Start(){
		// These positions are read once here. The animation calls later slide panels from an
		// offset back to them, so Start must run before either view is shown.
		imgSelectGameLevelRct = imgSelectGameLevel.GetComponent<RectTransform> ();
		
		imgSelectGameLevelPos = imgSelectGameLevelRct.localPosition;
		
		BtnPlayRct = btnPlay.GetComponent<RectTransform> ();
		
		imgBtnPlayFromPos = imgBtnPlayFrom.GetComponent<RectTransform> ().localPosition;

		imgBtnPlayToPos = BtnPlayRct.localPosition;

		imgSelectGameMapRct = imgSelectGameMap.GetComponent<RectTransform> ();
		
		imgSelectGameMapPos = imgSelectGameMapRct.localPosition;

		// The panel root's world x is the target that SetMapContainerPos scrolls the selected
		// entry to.
		Vector3 center = UIGameObject.transform.position;
		
		centrePosX = center.x;

		Debug.Log (mapContainer.transform.localPosition);
	}

	
	private void OnBtnGetFreeCoinsClick()
	{
		// The reward kind is stored on GameMgr before the ad is requested.
		GameMgr.gt = AdGetType.Coins;
		AdsManager.ShowRewardAds ("AdGetType.Coins");
	}

	private void OnBtnGetFreeNosClick()
	{
		GameMgr.gt = AdGetType.NosAndLoad;
		AdsManager.ShowRewardAds ("AdGetType.NosAndLoad");

	}
	//解锁地图
	void OnBtnUnMapLockedClick(int i)
	{

		// The cost comes from GameData.unLockedDiamond at the level index. If GetTickets reports
		// false, a message is shown, the shop opens and nothing is unlocked.
		int needDiamond= GameData.unLockedDiamond[i];

		if (!PlayerManager.Instance.GetTickets(needDiamond))
		{
			MessageWindow.Instance.ShowMessage("没有足够的钻石");

			PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);

			return;
		}
		// Indexes 0 to 4 match the level buttons registered in Awake: Amateur, Urban, Club,
		// Professional, Classic.
		switch (i)
		{
			case 0:

				PlayerManager.Instance.AmateurLocked=false;
				
				break;

			case 1:

				PlayerManager.Instance.UrbanLocked=false;
				
				break;

			case 2:

				PlayerManager.Instance.ClubLocked=false;
				
				break;

			case 3:

				PlayerManager.Instance.ProfessionalLocked=false;
				
				break;

			case 4:

				PlayerManager.Instance.ClassicLocked=false;
				
				break;
		}


		// After the flag is cleared, MapManager rechecks unlocks, the level's map list opens, the
		// currency texts refresh and each unlock button reappears only for groups still locked.
		MapManager.Instance.CheckUnLocked();
		ShowSelectGameMaps(i);
		UpdateTopText();

		btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmateurLocked);
		btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);
		
		btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);
		
		btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);
		
		btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);

		MessageWindow.Instance.ShowMessage("解锁成功");

	}

	void OnOpenShopPanel()
	{
		PanelBase<ShopView>.Instance.ShowShopNomalPanel (0);
	}


	void OnBtnPlayClick()
	{
		// The first Play press sets IsPlayedGame and loads at once. Later presses open the ad
		// panel: its Ok button starts a rewarded ad, while Cancel and Close call LoadGame.
		if (PlayerManager.Instance.IsPlayedGame)
		{
			imgShowAdGetNos.gameObject.SetActive(true);
		}
		else
		{
			PlayerManager.Instance.IsPlayedGame=true;

			LoadGame();
		}

	}


	/// <summary>
	/// Same as LoadGame but without the tap sound.
	/// </summary>
	public void LoadGameByVideo()
	{
		imgMask.gameObject.SetActive(true);
		
		Load.SetActive(true);

	}



	public void LoadGame()
	{
		
		imgMask.gameObject.SetActive(true);

		SoundManager.Instance.PlayAudio ("TapOK");

		Load.SetActive (true);

	}
	void OnBtnBackClick()
	{
		SoundManager.Instance.PlayAudio ("TapLightly");
		// Back from the map list returns to the level view; back from the level view hides this
		// panel and shows the cars view.
		if (imgSelectGameMap.gameObject.activeSelf)
		{
			
			ShowSelectGameLevel();
			
		}
		else
		{
			HidePanel();
			PanelBase<CarsView>.Instance.ShowPanel();
		}

	}

	void SelectedLevel(int i)
	{
	
		ShowSelectGameMaps (i);
		SoundManager.Instance.PlayAudio ("TapList");
		Ads.ads.showCpAd();
	}

	//显示选择级别
	public void ShowPanel(){
		UIGameObject.SetActive(true);
		// Showing this panel hides carContatiner, and HidePanel reverses both.
		carContatiner.SetActive(false);
		
		UpdateTopText();
	}
	
	
	public void HidePanel(){
		
		UIGameObject.SetActive(false);
		carContatiner.SetActive(true);
	}


	public void UpdateTopText (){
		
		txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
		
		txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();

		txtPlayerStars.text=PlayerManager.Instance.Star.ToString();

		txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();

	}




	//显示地图级别
	public void ShowSelectGameLevel(){
		ShowPanel();
		// Moving the marker under imgSelectGameMap keeps it out of the map entries, which
		// ShowSelectGameMapList destroys along with their children.
		imgCurrentMap.transform.SetParent (imgSelectGameMap.transform);
		imgSelectGameMap.gameObject.SetActive(false);
		btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmateurLocked);
		btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);

		btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);

		btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);

		btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);


		txtUnLockedAmateur.text = GameData.unLockedStars [0].ToString ();
		txtUnLockedUrban.text = GameData.unLockedStars [1].ToString ();
		txtUnLockedClub.text = GameData.unLockedStars [2].ToString ();
		txtUnLockedProfe.text = GameData.unLockedStars [3].ToString ();
		txtUnLockedClassic.text = GameData.unLockedStars [4].ToString ();

		// Each map is worth three stars, so a group of 8 maps with 10 stars earned shows "10/24".
		txtstarAmateur.text = MapManager.Instance.AmateurStar + "/" + MapManager.Instance.Amateur.Count * 3;
		txtstarUrban.text = MapManager.Instance.UrbanStar + "/" + MapManager.Instance.Urban.Count * 3;
		txtstarClub.text = MapManager.Instance.ClubStar + "/" + MapManager.Instance.Club.Count * 3;
		txtstarProfessional.text = MapManager.Instance.ProfessionalStar + "/" + MapManager.Instance.Professional.Count * 3;
		txtstarClassic.text = MapManager.Instance.ClassicStar + "/" + MapManager.Instance.Classic.Count * 3;
		// The level view slides in from one screen width to the right over 0.3 seconds.
		Vector3 a=new Vector3(imgSelectGameLevelPos.x+Screen.width ,imgSelectGameLevelPos.y,imgSelectGameLevelPos.z);
		UIAnimation.Instance.TransformPosition (imgSelectGameLevelRct, a , imgSelectGameLevelPos, 0.3f,0f,false);
	}


	void ShowSelectGameMaps(int level)
	{
		int index=0;
		List<MapArgs> args = new List<MapArgs>();
		List<Map> currentList=new List<Map>();
		// A level outside 0 to 4 leaves currentList empty.
		switch (level)
		{
		case 0:

			currentList=MapManager.Instance.Amateur;

			break;

		case 1:

			currentList=MapManager.Instance.Urban;

			break;

		case 2:

			currentList=MapManager.Instance.Club;

			break;

		case 3:

			currentList=MapManager.Instance.Professional;
			
			break;
		case 4:

			currentList=MapManager.Instance.Classic;
			
			break;
			
		}

		for (int i = 0; i < currentList.Count; i++)
		{
			MapArgs a = new MapArgs();
			a.id = currentList[i].Id;
			a.sceneId = currentList[i].sceneId;
			a.gameMode = (int)currentList[i].gameMode;
			a.limitCar = (int)currentList[i].limitCar;
			a.locked = currentList[i].Locked;
			a.star = currentList[i].StarNum;
			a.bestMin = currentList[i].BestMinute;
			a.bestSecond = currentList[i].BestSecond;
			a.bestMillisecond = currentList[i].BestMillisecond;
			a.lockedStarNum = currentList[i].StarLocked;

			args.Add(a);
		}

	
		
		ShowSelectGameMapList (args);

		// OtherListMap runs before the index lookup, so it must leave currentMap inside this list
		// for IndexOf to find a real entry.
		if (!currentList.Contains (MapManager.Instance.currentMap))
		{
			MapManager.Instance.OtherListMap (level);
			
		}

		index=currentList.IndexOf(MapManager.Instance.currentMap);

		// Passing false makes ShowSelectMap also scroll the container to the selection.
		ShowSelectMap (MapManager.Instance.currentMap.Id, index, false);
		
	}



	void ShowSelectGameMapList(List<MapArgs> args){
		// All previous entries are destroyed and the list is replaced before the new ones are
		// built.
		for (int i = 0; i < mapList.Count; i++)
		{
			Destroy(mapList[i]);
		}
		mapList = new List<GameObject>();
		
		// The map view slides in from one screen width to the left after 0.1 seconds, while the
		// level view slides out to the right.
		Vector3 imgSelectGameMapFromPos=new Vector3(imgSelectGameMapPos.x-Screen.width ,imgSelectGameMapPos.y,imgSelectGameMapPos.z);
		
		Vector3 imgSelectGameLevelToPos=new Vector3(imgSelectGameLevelPos.x+Screen.width ,imgSelectGameLevelPos.y,imgSelectGameLevelPos.z);
		
		UIAnimation.Instance.TransformPosition (imgSelectGameLevelRct, imgSelectGameLevelRct.localPosition, imgSelectGameLevelToPos,0.3f,0,true);
		
		UIAnimation.Instance.TransformPosition (imgSelectGameMapRct,imgSelectGameMapFromPos,imgSelectGameMapPos,0.3f,0.1f,false);
		
		imgSelectGameLevel.gameObject.SetActive(false);

		imgSelectGameMap.gameObject.SetActive(true);
		
		float perWidth = 295;
		
		
		
		// The container width is half the entry count, rounded up, times 295. For example, 5 maps
		// give (int)2.5+1 = 3, so 885; 4 maps give 590.
		if (args.Count%2==0)
		{
			width=args.Count*0.5f;
		}
		
			else
		{
			width=(int)(args.Count*0.5f)+1;
		}
		width=width*perWidth;
		
		mapContainer.sizeDelta=new Vector2(width,mapContainer.sizeDelta.y);



		for (int i = 0; i < args.Count; i++)
		{
			GameObject o = Instantiate(selectMap);
			o.transform.parent = mapContainer;
			o.transform.localScale = Vector3.one;
			// Entries stack downward by their own height plus 10, so a height of 100 gives y = 0,
			// -110, -220.
			o.transform.localPosition = new Vector3(0, -i * (o.GetComponent<RectTransform>().sizeDelta.y+10), 0);
			MapSelelct m = o.GetComponent<MapSelelct>();
			
			// sceneId selects the name and sprite, and gameMode selects the mode label. i is
			// passed back as the index on click.
			m.Init(args[i].id, i,sceneName[args[i].sceneId],sceneSprite[args[i].sceneId],modename[args[i].gameMode],args[i].star,args[i].lockedStarNum,args[i].locked);
            m.Click+= MapClick;
			mapList.Add(o);
		}


		imgSelectGameLevel.gameObject.SetActive(false);
		imgSelectGameMap.gameObject.SetActive(true);
	}


	void ShowSelectMap(int id,int index ,bool isOneList)
	{
		txtLimitCar.gameObject.GetComponent<ColorAni>().StartShow(CarManager.Instance.currentCar.Locked);
		
		// currentMap is taken from MapManager.mapList by id, so every map id must be a valid index
		// there.
		MapManager.Instance.currentMap = MapManager.Instance.mapList[id];

		MapManager.Instance.ContinerMap ();

		// The marker moves onto the chosen entry and is centred on it.
		imgCurrentMap.transform.SetParent (mapList [index].transform);
		
		imgCurrentMap.transform.localPosition = Vector3.zero;
		
		ShowSelectMap ();

		// Clicks inside the list pass true, so the container is not scrolled.
		if(!isOneList)
			StartCoroutine (SetMapContainerPos ());


	}



	IEnumerator SetMapContainerPos()
	{
		// Yielding a plain value in a Unity coroutine resumes on the next frame, so positions are
		// read after the frame the marker moved in.
		yield return 1f;
		// The container shifts by the gap between the panel centre and the selected entry: centre
		// 400 and entry 700 give -300, moving the entry onto the centre.
		float d1 = centrePosX - imgCurrentMap.transform.parent.transform.position.x;
		
		mapContainer.transform.position += new Vector3(d1, 0, 0);
	}


	void ShowSelectMap ()
		{
		// Each part is padded to two digits, so 1 minute, 5 seconds and 7.3 show as "01:05:07".
		txtBestTime.text=MapManager.Instance.currentMap.BestMinute.ToString("00")+":"+MapManager.Instance.currentMap.BestSecond.ToString("00")+":"+MapManager.Instance.currentMap.BestMillisecond.ToString("00");

		txtLimitCar.text=cardes [(int)(MapManager.Instance.currentMap.limitCar)];
		
		txtMapDes.text=modedes[(int)(MapManager.Instance.currentMap.gameMode)];
		
		// Play is enabled only if the map is unlocked and either allows any car or matches the
		// current car's level.
		btnPlay.interactable = (MapManager.Instance.currentMap.limitCar == CarLevel.AnyCar || MapManager.Instance.currentMap.limitCar == CarManager.Instance.currentCar.carLevel) && (MapManager.Instance.currentMap.Locked == false);
		// The Play button slides from imgBtnPlayFrom's position back to its own over 0.2 seconds.
		UIAnimation.Instance.TransformPosition(BtnPlayRct, imgBtnPlayFromPos, imgBtnPlayToPos, 0.2f, 0);
		}

	public void MapClick(int id, int index)
	{
		ShowSelectMap(id,index,true);
		SoundManager.Instance.PlayAudio ("TapList");
	}



	
	
	
}

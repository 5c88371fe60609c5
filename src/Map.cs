/*
 * Each Map is one race track: a record that combines the player's saved progress with fixed
 * settings. The constructor loads lock state, stars and best time from PreviewLabs.PlayerPrefs,
 * using keys made of a constant prefix plus the map id. It reads mode, car limit, scene, level,
 * laps and required stars from GameData arrays indexed by the same id, then picks the AI count
 * from the mode. The Locked, best-time and StarNum setters write every accepted change straight
 * back to PlayerPrefs. Building a LimitTime map advances a counter shared on MapManager.
 */
using UnityEngine;
public class Map  {
	private int id;
	private bool locked;
	public int aiNum;
	public int aiAcc;
	public int aiMaxSpeed;

	public GameMode gameMode;
	public CarLevel limitCar;

	public const string STR_MAPLOCKED = "STR_MAPLOCKED";

	public const string STR_BESTMIN = "STR_BESTMIN";

	public const string STR_BESTSECOND = "STR_BESTSECOND";

	public const string STR_BESTMILLISECOND = "STR_BESTMILLISECOND";

	public const string STR_STAR = "STR_STAR";
	
	public Map(int id)
		{
				this.id = id;
				// Keys are the prefix followed by the id, so map 3 uses "STR_MAPLOCKED3". With
				// nothing saved, a map starts locked, with zero stars and a zero best time.
				locked = PreviewLabs.PlayerPrefs.GetBool(STR_MAPLOCKED + id, true);
				starNum = PreviewLabs.PlayerPrefs.GetInt(STR_STAR + id, 0);
				bestMinute = PreviewLabs.PlayerPrefs.GetInt(STR_BESTMIN + id, 0);
				bestSecond = PreviewLabs.PlayerPrefs.GetInt(STR_BESTSECOND + id, 0);
				bestMillisecond = PreviewLabs.PlayerPrefs.GetFloat(STR_BESTMILLISECOND + id, 0);

				// Every GameData array is indexed by id, so id must be a valid index into each
				// one.
				gameMode = (GameMode)GameData.gamemode[id];
				limitCar = (CarLevel)GameData.limitcar[id];

				sceneId = GameData.sceneID[id];
				sceneLevel = GameData.levelindex[id];
				lap = GameData.lap[id];

				starLocked =  GameData.unLockedMapStars[id];

				switch (gameMode) {
				case GameMode.Classics:
						aiNum = 6;
						break;
				case GameMode.LimitTime:
						// Each LimitTime map takes the next pass time from MapManager's shared
						// counter and advances it. The order in which LimitTime maps are built
						// therefore decides which time each one gets.
						passTime = GameData.limitTimePassTime[MapManager.Instance.limitTimeIndex];
						MapManager.Instance.limitTimeIndex++;
						aiNum = 0;
						break;
				case GameMode.OneVsOne:
						aiNum = 1;
						break;
				case GameMode.TestDrive:
						aiNum = 6;
						break;
				case GameMode.WeedOut:
						aiNum = 6;
						break;
				// Any other mode leaves aiNum at 0.
				default:
						break;
				}





				
				}
	public bool Locked {
		get{ return locked;}
		set{ 
			locked = value;
			PreviewLabs.PlayerPrefs.SetBool (STR_MAPLOCKED + Id, value);
		 }
	}

	public int Id {
			get{ return id;}
	}

	private int bestMinute;

	public int BestMinute {
			get { return bestMinute; }
			set { 
				// Zero means no record yet, so the first value is always taken. After that only a
				// smaller value replaces it: stored 2 then set 3 keeps 2, set 1 stores 1. Minute,
				// second and millisecond are each compared on their own.
				if (bestMinute==0) {
					bestMinute = value;
					PreviewLabs.PlayerPrefs.SetInt (STR_BESTMIN + id, value);
				}
				else if (value < bestMinute) {
					bestMinute = value;
					PreviewLabs.PlayerPrefs.SetInt (STR_BESTMIN + id, value);		
				}

			}
	}

	private int bestSecond;

	public int BestSecond {
			get { return bestSecond; }
			set {
				if (bestSecond == 0) {
					bestSecond = value;
					PreviewLabs.PlayerPrefs.SetInt (STR_BESTSECOND + id, value);
				}
				else if (value < bestSecond) {
					bestSecond = value;
					PreviewLabs.PlayerPrefs.SetInt (STR_BESTSECOND + id, value);		
				}

			}
	}

	private float bestMillisecond;

	public float BestMillisecond {
			get { return bestMillisecond; }
			set { 
				if (bestMillisecond == 0) {
					bestMillisecond = value;
					PreviewLabs.PlayerPrefs.SetFloat (STR_BESTMILLISECOND + id, value);
				}
				else if (value < bestMillisecond) {
					bestMillisecond = value;
					PreviewLabs.PlayerPrefs.SetFloat (STR_BESTMILLISECOND + id, value);		
				}

			}
	}

	private int starNum;

	public int StarNum {
			get { return starNum; }
			set { 
					// Stars only rise: with 2 stored, setting 1 is ignored and setting 3 is saved.
					if (value>starNum) {
					starNum = value;
					PreviewLabs.PlayerPrefs.SetInt (STR_STAR + id, value);							
					}

			}
	}

	private float passTime;

	/// <summary>
	/// Only the LimitTime branch of the constructor sets this; other modes return 0.
	/// </summary>
	public float PassTime {
			get { return passTime; }
	}

	public int sceneId;

	public int sceneLevel;

	public int lap;

	private int starLocked;

	public int StarLocked {
			get { return starLocked; }
	}
}

/// <summary>
/// Wraps one Player and exposes its saved values through the static Instance, so other code can
/// reach player data without holding a reference. The constructor sets Instance, loads the Player
/// and then adds one to the saved start counter, so creating a second manager both replaces
/// Instance and counts another start. Coins and tickets are read-only from outside. They change
/// only through the add and spend methods, which go through Player's setters and into storage.
/// </summary>
public class PlayerManager {
	public static PlayerManager Instance;
	private Player player;
	/// <summary>
	/// showGift and showAds are not persisted; every construction resets them to true.
	/// </summary>
	public bool showGift;
	public bool showAds;
	public const string BOOL_IS_PLAYED_GAME = "BOOL_IS_PLAYED_GAME";
	private bool isPlayedGame;

	public PlayerManager(){
		Instance = this;
		player = new Player();
		// This must come after player is created, because StartNum forwards to it. On a fresh
		// install the counter goes from 0 to 1 here.
		StartNum += 1;
		showGift = true;
		showAds = true;
		isPlayedGame = PreviewLabs.PlayerPrefs.GetBool(BOOL_IS_PLAYED_GAME, false);
	}

	public bool IsPlayedGame {
		get {return isPlayedGame;}
		set{isPlayedGame = value; PreviewLabs.PlayerPrefs.SetBool(BOOL_IS_PLAYED_GAME, value);}
	}

    #region Data
    public int Coins {
		get {return player.Coins;}
	}

	public int Tickets {
		get {return player.Tickets;}
	}

	public int Nos {
		get {return player.Nos;}
		set {player.Nos = value;}
	}

	/// <summary>
	/// Computed on every read by summing StarNum over MapManager.Instance.mapList, so
	/// MapManager.Instance must already be set; an empty list gives 0.
	/// </summary>
	public int Star {
		get {int star = 0;
		for (int i = 0; i < MapManager.Instance.mapList.Count;  i++) {
				star += MapManager.Instance.mapList [i].StarNum;
			}
			return star;
		}
	}

	public bool AmateurLocked {
		get {return player.AmateurLocked;}
		set {player.AmateurLocked = value;}
	}
	public bool ClassicLocked {
		get {return player.ClassicLocked;}
		set {player.ClassicLocked = value;}
	}
	public bool ProfessionalLocked {
		get {return player.ProfessionalLocked;}
		set {player.ProfessionalLocked = value;}
	}
	public bool ClubLocked {
		get {return player.ClubLocked;}
		set {player.ClubLocked = value;}
	}
	public bool UrbanLocked {
		get {return player.UrbanLocked;}
		set {player.UrbanLocked = value;}
	}
	public bool RemoveAds {
		get {return player.RemoveAds;}
		set {player.RemoveAds = value;}
	}

	public bool GuideEd {
		get{return player.Guideed;}
		set{player.Guideed = value;}
	}

	public bool Gift0 {
		get{return player.Gift0;}
		set{player.Gift0 = value;}
	}

	public bool Gift1 {
		get{return player.Gift1;}
		set{player.Gift1 = value;}
	}

	public bool Gift2{
		get{return player.Gift2;}
		set{player.Gift2 = value;}
	}

	public int PlayNum {
		get{return player.Playnum;}
		set{player.Playnum = value;}
	}

	public int StartNum {
		get{return player.Startnum;}
		set{player.Startnum = value;}
	}
    #endregion

	/// <summary>
	/// Adds the nos.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddNos(int num)
	{
		player.Nos += num;
	}

	/// <summary>
	/// Adds the coins.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddCoins(int num)
	{
		player.Coins += num;
	}

	/// <summary>
	/// Gets the coins.
	/// </summary>
	/// <returns><c>true</c>, if coins was gotten, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool GetCoins(int num)
	{
		// Deducts only when enough coins are held and leaves the balance unchanged otherwise. With
		// 700 coins, GetCoins(300) leaves 400 and returns true, while GetCoins(800) returns false
		// and keeps 700.
		if (num <= player.Coins) {
			player.Coins -= num;
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Adds the tickets.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddTickets(int num)
	{
		player.Tickets += num;
	}

	/// <summary>
	/// Gets the tickets.
	/// </summary>
	/// <returns><c>true</c>, if tickets was gotten, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool GetTickets(int num)
	{
		// Uses the same check-then-deduct as GetCoins. With 5 tickets, GetTickets(5) leaves 0 and
		// returns true, and a following GetTickets(1) returns false.
		if (num <= player.Tickets) {
			player.Tickets -= num;
			return true;
		} else {
			return false;
		}
	}
}

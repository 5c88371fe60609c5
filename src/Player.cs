/// <summary>
/// Holds the player's saved currencies, counters, level-lock flags and one-time flags, loading each
/// one from PreviewLabs.PlayerPrefs in the constructor and writing it back in the matching property
/// setter. Each value is kept in a private field, so reads never touch storage. Every setter first
/// updates the field and then stores the same value under its key constant. The constants are the
/// storage keys, so renaming one would lose the value already saved under the old key.
/// </summary>
public class Player
{
	public const string STR_COINS = "STR_COINS"; 
	public const string STR_SGIN = "STR_SGIN";
	public const string STR_TICKETS = "STR_TICKETS";
	public const string STR_NOS = "STR_NOS";

	public const string STR_START = "STR_START";
	public const string STR_AMATERUR_LOCKED = "STR_AMATERUR_LOCKED";
	public const string STR_URBAN_LOCKED = "STR_URBAN_LOCKED";
	public const string STR_CLUB_LOCKED = "STR_CLUB_LOCKED";
	public const string STR_PROFESSIONAL_LOCKED = "STR_PROFESSIONAL_LOCKED";
	public const string STR_CLASSIC_LOCKED = "STR_CLASSIC_LOCKED";

	public const string STR_REMOVE_ADS = "STR_REMOVE_ADS";
	public const string STR_GUIDE_ED = "STR_GUIDE_ED";
	public const string STR_GIFT0 = "STR_GIFT0";
	public const string STR_GIFT1 = "STR_GIFT1";
	public const string STR_GIFT2 = "STR_GIFT2";
	public const string STR_PLAYNUM = "STR_PLAYNUM";

	private int coins;
	/// <summary>
	/// Backs the Tickets property and is saved under STR_TICKETS; there is no separate key for this
	/// field.
	/// </summary>
	private int diamond;
	private int nos;
	private bool removeAds;
	private bool guideed;
	private bool gift0, gift1, gift2;
	private bool amateurLocked, urbanLocked, clubLocked, professionalLocked, classicLocked;

    /// <summary>
    /// startnum is saved under STR_START, not under a key named after the field.
    /// </summary>
    private int playnum, startnum;
    public Player()
	{
		// The defaults apply only when nothing is stored yet, so a first run starts with 1000
		// coins, 5 tickets, 3 nos and zeroed play and start counters.
		coins = PreviewLabs.PlayerPrefs.GetInt(STR_COINS, 1000);
		diamond = PreviewLabs.PlayerPrefs.GetInt(STR_TICKETS, 5);
		nos = PreviewLabs.PlayerPrefs.GetInt(STR_NOS, 3);
		playnum = PreviewLabs.PlayerPrefs.GetInt(STR_PLAYNUM, 0);
		startnum = PreviewLabs.PlayerPrefs.GetInt(STR_START, 0);

		guideed = PreviewLabs.PlayerPrefs.GetBool(STR_GUIDE_ED, false);
		gift0 = PreviewLabs.PlayerPrefs.GetBool(STR_GIFT0, false);
		gift1 = PreviewLabs.PlayerPrefs.GetBool(STR_GIFT1, false);
		gift2 = PreviewLabs.PlayerPrefs.GetBool(STR_GIFT2, false);

		removeAds = PreviewLabs.PlayerPrefs.GetBool(STR_REMOVE_ADS, false);
        
		UnityEngine.Debug.Log("=========================================removeAds:" + removeAds);
		// Only the amateur lock defaults to false. On a first run that level is open, while urban,
		// club, professional and classic start locked until their setters are given false.
		amateurLocked = PreviewLabs.PlayerPrefs.GetBool(STR_AMATERUR_LOCKED, false);
		urbanLocked = PreviewLabs.PlayerPrefs.GetBool(STR_URBAN_LOCKED, true);
		clubLocked = PreviewLabs.PlayerPrefs.GetBool(STR_CLUB_LOCKED, true);
		professionalLocked = PreviewLabs.PlayerPrefs.GetBool(STR_PROFESSIONAL_LOCKED, true);
		classicLocked = PreviewLabs.PlayerPrefs.GetBool(STR_CLASSIC_LOCKED, true);
    }

	public int Tickets {
		get{return diamond;}
		// Reads and writes the diamond field, which is stored under STR_TICKETS.
		set{diamond = value; PreviewLabs.PlayerPrefs.SetInt(STR_TICKETS, diamond);}
	}

	public int Nos {
		get {return nos;}
		set {nos = value; PreviewLabs.PlayerPrefs.SetInt(Player.STR_NOS, value);}
	}

	public int Coins {
		get{return coins;}
		set{coins = value;PreviewLabs.PlayerPrefs.SetInt(STR_COINS, value);}
	}

	public bool AmateurLocked {
		get {return amateurLocked;}
		set {amateurLocked=value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_AMATERUR_LOCKED, value);}
	}

	public bool UrbanLocked {
		get {return urbanLocked;}
		set {urbanLocked=value;PreviewLabs.PlayerPrefs.SetBool(Player.STR_URBAN_LOCKED, value);}
	}

	public bool ClubLocked {
		get {return clubLocked;}
		set {clubLocked=value;PreviewLabs.PlayerPrefs.SetBool(Player.STR_CLUB_LOCKED, value);}
	}

	public bool ProfessionalLocked {
		get {return professionalLocked;}
		set {professionalLocked=value;PreviewLabs.PlayerPrefs.SetBool(Player.STR_PROFESSIONAL_LOCKED, value);}
	}
	public bool ClassicLocked {
		get {return classicLocked;}
		set {classicLocked=value;PreviewLabs.PlayerPrefs.SetBool(Player.STR_CLASSIC_LOCKED, value);}
	}
	public bool RemoveAds {
		get {return removeAds;}
		// Only this setter calls Flush right after storing its value; the other setters here do
		// not flush.
		set {removeAds = value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_REMOVE_ADS,value); PreviewLabs.PlayerPrefs.Flush();}
	}

	public bool Guideed {
		get{return guideed;}
		set{guideed = value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_GUIDE_ED,value);}
	}

	public bool Gift0 {
		get{return gift0;}
		set{gift0 = value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_GIFT0,value);}
	}

	public bool Gift1 {
		get{return gift1;}
		set{gift1 = value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_GIFT1,value);}
	}

	public bool Gift2 {
		get{return gift2;}
		set{gift2 = value; PreviewLabs.PlayerPrefs.SetBool(Player.STR_GIFT2,value);}
	}

	public int Playnum {
		get{return playnum;}
		set{playnum = value; PreviewLabs.PlayerPrefs.SetInt(STR_PLAYNUM, value);}
	}

	public int Startnum {
		get{return startnum;}
		// PlayerManager's constructor adds one to this value each time it runs, so the stored
		// number grows by one per manager created.
		set{startnum = value; PreviewLabs.PlayerPrefs.SetInt(Player.STR_START, value);}
	}

}

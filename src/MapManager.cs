using System.Collections.Generic;

/// <summary>
/// Builds every track from GameData (index in mapList = map id), sorts them into the five tiers,
/// keeps the chosen track across launches and opens tracks and tiers as the player's stars grow.
/// </summary>
public class MapManager
{
    public static MapManager Instance;

    public const string STR_CURRENT_MAP = "STR_CURRENT_MAP";

    // Read and advanced by Map's constructor, once per LimitTime track.
    public int limitTimeIndex;

    public List<Map> mapList = new List<Map>();

    public List<Map> Amateur = new List<Map>();
    public List<Map> Urban = new List<Map>();
    public List<Map> Club = new List<Map>();
    public List<Map> Professional = new List<Map>();
    public List<Map> Classic = new List<Map>();

    private Map current;

    public MapManager()
    {
        // Must come first: Map's constructor reads Instance.limitTimeIndex.
        Instance = this;
        limitTimeIndex = 0;
        for (int i = 0; i < GameData.gamemode.Length; i++)
        {
            Map map = new Map(i);
            map.aiAcc = GameData.aiAcc[i];
            map.aiMaxSpeed = GameData.aiMaxSpeed[i];
            mapList.Add(map);
            GetTierList(GameData.maptier[i]).Add(map);
        }

        // The track chosen last time; an unknown id falls back to the first track.
        int id = PreviewLabs.PlayerPrefs.GetInt(STR_CURRENT_MAP, 0);
        if (id < 0 || id >= mapList.Count)
        {
            id = 0;
        }
        current = mapList[id];

        CheckUnLocked();
    }

    public Map currentMap
    {
        get { return current; }
        set { current = value; }
    }

    public int AmateurStar
    {
        get { return SumStar(Amateur); }
    }

    public int UrbanStar
    {
        get { return SumStar(Urban); }
    }

    public int ClubStar
    {
        get { return SumStar(Club); }
    }

    public int ProfessionalStar
    {
        get { return SumStar(Professional); }
    }

    public int ClassicStar
    {
        get { return SumStar(Classic); }
    }

    /// <summary>
    /// Moves the current track to the first track of the given tier (0 Amateur .. 4 Classic).
    /// </summary>
    public void OtherListMap(int level)
    {
        List<Map> list = GetTierList(level);
        if (list.Count > 0)
        {
            currentMap = list[0];
        }
    }

    /// <summary>
    /// Saves the current track, so the next launch starts on it.
    /// </summary>
    public void ContinerMap()
    {
        PreviewLabs.PlayerPrefs.SetInt(STR_CURRENT_MAP, currentMap.Id);
    }

    /// <summary>
    /// Opens every locked track and tier whose star requirement the player's total stars now meet,
    /// and the first track of every open tier. Nothing is ever locked again here.
    /// </summary>
    public void CheckUnLocked()
    {
        int stars = SumStar(mapList);
        for (int i = 0; i < mapList.Count; i++)
        {
            if (mapList[i].Locked && mapList[i].StarLocked <= stars)
            {
                mapList[i].Locked = false;
            }
        }

        PlayerManager pm = PlayerManager.Instance;
        if (pm == null)
        {
            return;
        }
        if (pm.AmateurLocked && GameData.unLockedStars[0] <= stars)
        {
            pm.AmateurLocked = false;
        }
        if (pm.UrbanLocked && GameData.unLockedStars[1] <= stars)
        {
            pm.UrbanLocked = false;
        }
        if (pm.ClubLocked && GameData.unLockedStars[2] <= stars)
        {
            pm.ClubLocked = false;
        }
        if (pm.ProfessionalLocked && GameData.unLockedStars[3] <= stars)
        {
            pm.ProfessionalLocked = false;
        }
        if (pm.ClassicLocked && GameData.unLockedStars[4] <= stars)
        {
            pm.ClassicLocked = false;
        }

        // An open tier, opened by stars or bought with diamonds, opens its first track.
        bool[] tierLocked = { pm.AmateurLocked, pm.UrbanLocked, pm.ClubLocked, pm.ProfessionalLocked, pm.ClassicLocked };
        for (int level = 0; level < tierLocked.Length; level++)
        {
            List<Map> list = GetTierList(level);
            if (!tierLocked[level] && list.Count > 0 && list[0].Locked)
            {
                list[0].Locked = false;
            }
        }
    }

    private List<Map> GetTierList(int level)
    {
        switch (level)
        {
            case 0:
                return Amateur;
            case 1:
                return Urban;
            case 2:
                return Club;
            case 3:
                return Professional;
            default:
                return Classic;
        }
    }

    private static int SumStar(List<Map> list)
    {
        int star = 0;
        for (int i = 0; i < list.Count; i++)
        {
            star += list[i].StarNum;
        }
        return star;
    }
}

/// <summary>
/// The game's fixed tables. Car tables are indexed by car id, track tables by map id; a car's stat
/// rows hold one value per level 0..4 and its upgrade rows one cost per level 0..3, paid in the
/// car's own currency (coins when carCoinsOrDia is true, diamonds otherwise).
/// </summary>
public static class GameData
{
    /// <summary>
    /// Every car table below holds 13 entries, one per car id 0..12, and they must stay in step: a
    /// car's name, price, currency, class and rows all sit at the same index.
    /// </summary>
    public static string[] carNames = {"Rookie", "Sprinter", "Comet", "Falcon", "Viper", "Storm", "Blaze", "Phantom", "Raptor", "Titan", "Nova", "Fury", "Legend"};
    /// <summary>
    /// Read together with carCoinsOrDia: car 1 costs 800 coins, car 2 costs 5 diamonds, and car 0
    /// is free.
    /// </summary>
    public static int[] carPrices = {0, 800, 5, 20000, 50, 30000, 80, 45000, 120, 60000, 200, 90000, 300};
    public static bool[] carCoinsOrDia = {true, true, false, true, false, true, false, true, false, true, false, true, false};
    /// <summary>
    /// Values are CarLevel ints, so 1 is C and 4 is S; no car uses 0 (AnyCar).
    /// </summary>
    public static int[] carLevel = {1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 4};
    /// <summary>
    /// Each row climbs 6 per level, and each car starts 9 above the one before: car 0 runs
    /// 150..174, car 1 runs 159..183.
    /// </summary>
    public static int[][] maxSpeed = {
        new int[] {150, 156, 162, 168, 174},
        new int[] {159, 165, 171, 177, 183},
        new int[] {168, 174, 180, 186, 192},
        new int[] {177, 183, 189, 195, 201},
        new int[] {186, 192, 198, 204, 210},
        new int[] {195, 201, 207, 213, 219},
        new int[] {204, 210, 216, 222, 228},
        new int[] {213, 219, 225, 231, 237},
        new int[] {222, 228, 234, 240, 246},
        new int[] {231, 237, 243, 249, 255},
        new int[] {240, 246, 252, 258, 264},
        new int[] {249, 255, 261, 267, 273},
        new int[] {258, 264, 270, 276, 282}
    };
    /// <summary>
    /// Rows climb 150 per level, and each car starts 200 above the one before.
    /// </summary>
    public static int[][] brake = {
        new int[] {1500, 1650, 1800, 1950, 2100},
        new int[] {1700, 1850, 2000, 2150, 2300},
        new int[] {1900, 2050, 2200, 2350, 2500},
        new int[] {2100, 2250, 2400, 2550, 2700},
        new int[] {2300, 2450, 2600, 2750, 2900},
        new int[] {2500, 2650, 2800, 2950, 3100},
        new int[] {2700, 2850, 3000, 3150, 3300},
        new int[] {2900, 3050, 3200, 3350, 3500},
        new int[] {3100, 3250, 3400, 3550, 3700},
        new int[] {3300, 3450, 3600, 3750, 3900},
        new int[] {3500, 3650, 3800, 3950, 4100},
        new int[] {3700, 3850, 4000, 4150, 4300},
        new int[] {3900, 4050, 4200, 4350, 4500}
    };
    /// <summary>
    /// Rows climb 1 per level, and each car starts 1 above the one before, so car 12 reaches 26 at
    /// level 4.
    /// </summary>
    public static int[][] fuel = {
        new int[] {10, 11, 12, 13, 14},
        new int[] {11, 12, 13, 14, 15},
        new int[] {12, 13, 14, 15, 16},
        new int[] {13, 14, 15, 16, 17},
        new int[] {14, 15, 16, 17, 18},
        new int[] {15, 16, 17, 18, 19},
        new int[] {16, 17, 18, 19, 20},
        new int[] {17, 18, 19, 20, 21},
        new int[] {18, 19, 20, 21, 22},
        new int[] {19, 20, 21, 22, 23},
        new int[] {20, 21, 22, 23, 24},
        new int[] {21, 22, 23, 24, 25},
        new int[] {22, 23, 24, 25, 26}
    };
    /// <summary>
    /// Rows climb 200 per level, and each car starts 300 above the one before.
    /// </summary>
    public static int[][] acc = {
        new int[] {3000, 3200, 3400, 3600, 3800},
        new int[] {3300, 3500, 3700, 3900, 4100},
        new int[] {3600, 3800, 4000, 4200, 4400},
        new int[] {3900, 4100, 4300, 4500, 4700},
        new int[] {4200, 4400, 4600, 4800, 5000},
        new int[] {4500, 4700, 4900, 5100, 5300},
        new int[] {4800, 5000, 5200, 5400, 5600},
        new int[] {5100, 5300, 5500, 5700, 5900},
        new int[] {5400, 5600, 5800, 6000, 6200},
        new int[] {5700, 5900, 6100, 6300, 6500},
        new int[] {6000, 6200, 6400, 6600, 6800},
        new int[] {6300, 6500, 6700, 6900, 7100},
        new int[] {6600, 6800, 7000, 7200, 7400}
    };
    /// <summary>
    /// Coin cars double their cost at each step (200, 400, 800, 1600 for car 0). Diamond cars rise
    /// by 2 (2, 4, 6, 8 for car 2).
    /// </summary>
    public static int[][] upMaxSpeed = {
        new int[] {200, 400, 800, 1600},
        new int[] {200, 400, 800, 1600},
        new int[] {2, 4, 6, 8},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {600, 1200, 2400, 4800},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {5, 7, 9, 11}
    };
    /// <summary>
    /// Same costs as upMaxSpeed, row for row.
    /// </summary>
    public static int[][] upBrake = {
        new int[] {200, 400, 800, 1600},
        new int[] {200, 400, 800, 1600},
        new int[] {2, 4, 6, 8},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {600, 1200, 2400, 4800},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {5, 7, 9, 11}
    };
    /// <summary>
    /// Same costs as upMaxSpeed, row for row.
    /// </summary>
    public static int[][] upFuel = {
        new int[] {200, 400, 800, 1600},
        new int[] {200, 400, 800, 1600},
        new int[] {2, 4, 6, 8},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {600, 1200, 2400, 4800},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {5, 7, 9, 11}
    };
    /// <summary>
    /// Same costs as upMaxSpeed, row for row.
    /// </summary>
    public static int[][] upAcc = {
        new int[] {200, 400, 800, 1600},
        new int[] {200, 400, 800, 1600},
        new int[] {2, 4, 6, 8},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {400, 800, 1600, 3200},
        new int[] {3, 5, 7, 9},
        new int[] {600, 1200, 2400, 4800},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {4, 6, 8, 10},
        new int[] {800, 1600, 3200, 6400},
        new int[] {5, 7, 9, 11}
    };
    public static int[] diamonds = {100, 210, 340, 600, 950, 2000, 3500, 7500};
    public static float[] giftprices = {0.99f, 1.99f, 4.99f};

    // Tracks: five tiers of five, one of each GameMode per tier.
    public static int[] gamemode = {0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4};
    /// <summary>
    /// Values are CarLevel ints, and 0 means no limit. Four tracks are limited: track 3 (TestDrive)
    /// to C, 7 (OneVsOne) to B, 11 (LimitTime) to A and 18 (TestDrive) to S.
    /// </summary>
    public static int[] limitcar = {0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0};
    public static int[] sceneID = {0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 0};
    public static int[] levelindex = {0, 0, 0, 1, 1, 1, 0, 0, 0, 1, 1, 1, 0, 0, 0, 1, 1, 1, 0, 0, 0, 1, 1, 1, 0};
    /// <summary>
    /// Set by mode: WeedOut tracks (4, 9, 14, 19, 24) run 10 laps, LimitTime and TestDrive 1,
    /// Classics and OneVsOne 2.
    /// </summary>
    public static int[] lap = {2, 1, 2, 1, 10, 2, 1, 2, 1, 10, 2, 1, 2, 1, 10, 2, 1, 2, 1, 10, 2, 1, 2, 1, 10};
    /// <summary>
    /// Within a tier each track needs 2 stars more than the one before. A tier's first track needs
    /// exactly that tier's unLockedStars (0, 12, 30, 50, 75), so the tier and its first track open
    /// together.
    /// </summary>
    public static int[] unLockedMapStars = {0, 2, 4, 6, 8, 12, 14, 16, 18, 20, 30, 32, 34, 36, 38, 50, 52, 54, 56, 58, 75, 77, 79, 81, 83};
    /// <summary>
    /// MapManager's constructor sorts track i into the tier list for maptier[i]: tracks 0..4 go to
    /// Amateur, and 20..24 to Classic.
    /// </summary>
    public static int[] maptier = {0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4};
    /// <summary>
    /// MapManager copies this onto each Map, and InitPlayer sets it as maxspeed on every AI car.
    /// Track 12, in tier 2, gets 180.
    /// </summary>
    public static int[] aiMaxSpeed = {130, 130, 130, 130, 130, 155, 155, 155, 155, 155, 180, 180, 180, 180, 180, 205, 205, 205, 205, 205, 230, 230, 230, 230, 230};
    /// <summary>
    /// Copied the same way into the AI cars' engineTorque, so track 12 gets 3000.
    /// </summary>
    public static int[] aiAcc = {2000, 2000, 2000, 2000, 2000, 2500, 2500, 2500, 2500, 2500, 3000, 3000, 3000, 3000, 3000, 3500, 3500, 3500, 3500, 3500, 4000, 4000, 4000, 4000, 4000};
    /// <summary>
    /// Five entries, matching the five LimitTime tracks (1, 6, 11, 16, 21), which take them in
    /// order through MapManager.limitTimeIndex.
    /// </summary>
    public static float[] limitTimePassTime = {50, 45, 40, 36, 32};
    /// <summary>
    /// Indexed by tier in MapManager.CheckUnLocked. A tier opens once the player's star total
    /// reaches its entry.
    /// </summary>
    public static int[] unLockedStars = {0, 12, 30, 50, 75};
    public static int[] unLockedDiamond = {0, 20, 50, 100, 200};
}

using UnityEngine;

/// <summary>
/// One car of the garage. Its fixed values come from GameData by id; the lock, the four upgrade
/// levels (0..4) and the colour are saved in PreviewLabs PlayerPrefs under the STR_ keys plus id.
/// </summary>
public class Car
{
    public const string STR_CAR_LOCKED = "STR_CAR_LOCKED";
    public const string STR_SPEED_LEVEL = "STR_SPEED_LEVEL";
    public const string STR_BRAKE_LEVEL = "STR_BRAKE_LEVEL";
    public const string STR_FUEL_LEVEL = "STR_FUEL_LEVEL";
    public const string STR_ACC_LEVEL = "STR_ACC_LEVEL";
    public const string STR_COLOR = "STR_COLOR";
    const int MAX_LEVEL = 4;

    public int id;
    public string name;
    public int price;
    public bool CoinsOrDia;
    public CarLevel carLevel;

    bool locked;
    int speedLevel, brakeLevel, fuelLevel, accLevel;
    Color carColor;

    public Car(int id)
    {
        this.id = id;
        name = GameData.carNames[id];
        price = GameData.carPrices[id];
        CoinsOrDia = GameData.carCoinsOrDia[id];
        carLevel = (CarLevel)GameData.carLevel[id];
        // Only car 0 is open on a first launch.
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_CAR_LOCKED + id, id != 0);
        speedLevel = PreviewLabs.PlayerPrefs.GetInt(STR_SPEED_LEVEL + id, 0);
        brakeLevel = PreviewLabs.PlayerPrefs.GetInt(STR_BRAKE_LEVEL + id, 0);
        fuelLevel = PreviewLabs.PlayerPrefs.GetInt(STR_FUEL_LEVEL + id, 0);
        accLevel = PreviewLabs.PlayerPrefs.GetInt(STR_ACC_LEVEL + id, 0);
        // CarsView saves a new paint under the same key with SetColor.
        carColor = PreviewLabs.PlayerPrefs.GetColor(STR_COLOR + id, Color.white);
    }

    public bool Locked
    {
        get { return locked; }
        set { locked = value; PreviewLabs.PlayerPrefs.SetBool(STR_CAR_LOCKED + id, value); }
    }

    public Color color
    {
        get { return carColor; }
        set { carColor = value; PreviewLabs.PlayerPrefs.SetColor(STR_COLOR + id, value); }
    }

    public int SpeedLevel
    {
        get { return speedLevel; }
        set { speedLevel = value; PreviewLabs.PlayerPrefs.SetInt(STR_SPEED_LEVEL + id, value); }
    }

    public int BrakeLevel
    {
        get { return brakeLevel; }
        set { brakeLevel = value; PreviewLabs.PlayerPrefs.SetInt(STR_BRAKE_LEVEL + id, value); }
    }

    public int FuelLevel
    {
        get { return fuelLevel; }
        set { fuelLevel = value; PreviewLabs.PlayerPrefs.SetInt(STR_FUEL_LEVEL + id, value); }
    }

    public int AccLevel
    {
        get { return accLevel; }
        set { accLevel = value; PreviewLabs.PlayerPrefs.SetInt(STR_ACC_LEVEL + id, value); }
    }

    public bool SpeedMax { get { return speedLevel == MAX_LEVEL; } }
    public bool BrakeMax { get { return brakeLevel == MAX_LEVEL; } }
    public bool FuelMax { get { return fuelLevel == MAX_LEVEL; } }
    public bool AccMax { get { return accLevel == MAX_LEVEL; } }

    public int CurrentMaxSpeed { get { return GameData.maxSpeed[id][speedLevel]; } }
    public int CurrentBrake { get { return GameData.brake[id][brakeLevel]; } }
    public int CurrentFuel { get { return GameData.fuel[id][fuelLevel]; } }
    public int CurrentAcc { get { return GameData.acc[id][accLevel]; } }

    /// <summary>
    /// The value one level up; at the top level it stays the current value.
    /// </summary>
    public int NextMaxSpeed { get { return GameData.maxSpeed[id][Mathf.Min(speedLevel + 1, MAX_LEVEL)]; } }
    public int NextBrake { get { return GameData.brake[id][Mathf.Min(brakeLevel + 1, MAX_LEVEL)]; } }
    public int NextFuel { get { return GameData.fuel[id][Mathf.Min(fuelLevel + 1, MAX_LEVEL)]; } }
    public int NextAcc { get { return GameData.acc[id][Mathf.Min(accLevel + 1, MAX_LEVEL)]; } }

    /// <summary>
    /// The cost of the next upgrade in the car's own currency; 0 at the top level.
    /// </summary>
    public int NextSpeedCoins { get { return SpeedMax ? 0 : GameData.upMaxSpeed[id][speedLevel]; } }
    public int NextBrakeCoins { get { return BrakeMax ? 0 : GameData.upBrake[id][brakeLevel]; } }
    public int NextFuelCoins { get { return FuelMax ? 0 : GameData.upFuel[id][fuelLevel]; } }
    public int NextAccCoins { get { return AccMax ? 0 : GameData.upAcc[id][accLevel]; } }
}

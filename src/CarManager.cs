using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one Car per car prefab (the car id is the prefab's index) and the car chosen in the
/// garage, whose id is saved so the choice survives a restart.
/// </summary>
public class CarManager
{
    public const string STR_CURRENT_CAR = "STR_CURRENT_CAR";

    public static CarManager Instance;
    public List<Car> cars = new List<Car>();
    /// <summary>
    /// The colour shown on the garage car; it may be an unapplied preview.
    /// </summary>
    public Color currentColor = Color.white;
    Car current;

    public CarManager(PlayShare[] prefabs)
    {
        Instance = this;
        for (int i = 0; i < prefabs.Length; i++)
        {
            cars.Add(new Car(i));
        }
        int id = PreviewLabs.PlayerPrefs.GetInt(STR_CURRENT_CAR, 0);
        current = cars[id < cars.Count ? id : 0];
        currentColor = current.color;
    }

    public Car currentCar
    {
        get { return current; }
        set { current = value; PreviewLabs.PlayerPrefs.SetInt(STR_CURRENT_CAR, value.id); }
    }

    /// <summary>
    /// Moves currentCar one on, from the last car back to the first, and returns it.
    /// </summary>
    public Car GetNextCar()
    {
        currentCar = cars[(current.id + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        currentCar = cars[(current.id + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}

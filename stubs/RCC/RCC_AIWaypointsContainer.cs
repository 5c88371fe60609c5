// Stand-in for Realistic Car Controller's RCC_AIWaypointsContainer: the ordered waypoints of a closed track line.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
}

using UnityEngine;

/// <summary>
/// The rank waypoints (checkpoints) of a track: its children, in the order they are driven.
/// GamePlay.rankWay holds it and the race cars get it through SetRankWayPoint.
/// </summary>
public class RankWaypointsContainer : MonoBehaviour
{
}

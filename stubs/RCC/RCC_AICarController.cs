// Stand-in for Realistic Car Controller's RCC_AICarController: full gas while enabled; holds the lap, waypoint and rank counters
// that the sibling RCC_CarControllerV3 updates as it moves along waypointsContainer.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
    public float distance;
    public int lap;
    public int currentWaypoint;
    public int rankWaypointsPassed;
    public int currentRankWaypoint;
    public int rank;

    // What SetRankWayPoint was given.
    public Component rankWaypoints;
    public bool isForward;
    public int startRank, endRank, firstRank, startRankWaypoint, lapOutStart;
    // The rank waypoints (children of rankWaypoints) and their distances along the line.
    public List<Transform> rankPoints = new List<Transform>();
    public float[] rankDistances;

    void FixedUpdate()
    {
        RCC_CarControllerV3 car = GetComponent<RCC_CarControllerV3>();
        if (car != null)
        {
            car.gasInput = 1f;
            car.brakeInput = 0f;
        }
    }

    public void SetRankWayPoint(Component rankWaypoints, bool isForward, int startRank, int endRank, int firstRank, int currentRankWayPoint, int lapOutStart)
    {
        this.rankWaypoints = rankWaypoints;
        this.isForward = isForward;
        this.startRank = startRank;
        this.endRank = endRank;
        this.firstRank = firstRank;
        startRankWaypoint = currentRankWayPoint;
        this.lapOutStart = lapOutStart;
        currentRankWaypoint = currentRankWayPoint;
        rankWaypointsPassed = 0;
        rankPoints.Clear();
        rankDistances = null;
        if (rankWaypoints != null)
        {
            Transform t = rankWaypoints.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                rankPoints.Add(t.GetChild(i));
            }
        }
        ProjectRankPoints();
    }

    // Projects the rank waypoints onto the line once (deferred until the line has two waypoints).
    public void ProjectRankPoints()
    {
        if (rankDistances != null || waypointsContainer == null || waypointsContainer.waypoints.Count < 2)
        {
            return;
        }
        rankDistances = new float[rankPoints.Count];
        for (int i = 0; i < rankPoints.Count; i++)
        {
            rankDistances[i] = RCC_CarControllerV3.Project(waypointsContainer.waypoints, rankPoints[i].position);
        }
    }
}

// Stand-in for Realistic Car Controller's RCC_CarControllerV3: no physics; each fixed step the speed follows the inputs (the brake
// wins over the gas) and the car is put on the closed waypoint line of its sibling RCC_AICarController, whose counters it updates.
using System.Collections.Generic;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float steerInput, gasInput, brakeInput, handbrakeInput;
    public float maxspeed = 160f;
    public float engineTorque = 3000f;
    public float brakeTorque = 2000f;
    public bool useNOS;
    public bool AIController;
    public bool isGrounded = true;
    public bool drifting;
    public float CurrentSpeed;
    public int direction = 1;
    public Rigidbody rigid;
    public AudioSource engineSoundOn;

    bool placed;
    RCC_AIWaypointsContainer placedOn;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        if (engineSoundOn == null)
        {
            engineSoundOn = gameObject.AddComponent<AudioSource>();
        }
        engineSoundOn.loop = true;
    }

    public void SetDrift()
    {
        drifting = true;
    }

    public void SetRacing()
    {
        drifting = false;
    }

    void FixedUpdate()
    {
        if (rigid != null && rigid.isKinematic)
        {
            return;
        }
        RCC_AICarController ai = GetComponent<RCC_AICarController>();
        if (ai == null || ai.waypointsContainer == null || ai.waypointsContainer.waypoints.Count < 2)
        {
            return;
        }
        if (ai.enabled)
        {
            gasInput = 1f;
            brakeInput = 0f;
        }
        float dt = Time.deltaTime;
        float top = maxspeed * (useNOS ? 1.3f : 1f);
        if (CurrentSpeed > top)
        {
            CurrentSpeed = Mathf.Max(gasInput > 0f ? top : 0f, CurrentSpeed - 20f * dt);
        }
        else if (gasInput > 0f && brakeInput <= 0f)
        {
            CurrentSpeed = Mathf.Min(top, CurrentSpeed + engineTorque / 100f * gasInput * (useNOS ? 2f : 1f) * dt);
        }
        else
        {
            CurrentSpeed -= 5f * dt;
        }
        CurrentSpeed -= (drifting ? 10f : brakeTorque / 50f * brakeInput) * dt;
        CurrentSpeed = Mathf.Max(0f, CurrentSpeed);

        List<Transform> points = ai.waypointsContainer.waypoints;
        float length = LineLength(points);
        if (length <= 0f)
        {
            return;
        }
        if (!placed || placedOn != ai.waypointsContainer)
        {
            float d = Project(points, transform.position);
            ai.distance = d > length / 2f ? d - length : d;
            placed = true;
            placedOn = ai.waypointsContainer;
        }
        ai.ProjectRankPoints();
        float before = ai.distance;
        ai.distance += CurrentSpeed / 3.6f * dt;
        CountRankWaypoints(ai, before, ai.distance, length);
        ai.lap = Mathf.Max(0, Mathf.FloorToInt(ai.distance / length));

        float wrapped = ai.distance - Mathf.Floor(ai.distance / length) * length;
        if (wrapped >= length)
        {
            wrapped = 0f;
        }
        float start = 0f;
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 a = points[i].position, b = points[(i + 1) % points.Count].position;
            float seg = Vector3.Distance(a, b);
            if (wrapped < start + seg || i == points.Count - 1)
            {
                float t = seg > 0f ? Mathf.Clamp01((wrapped - start) / seg) : 0f;
                // In this stub the car is moved by setting its transform onto the waypoint line,
                // so its Rigidbody, wheels and collisions do not move it, unlike RCC, which drives
                // the car by physics through WheelColliders.
                transform.position = Vector3.Lerp(a, b, t);
                if (seg > 0f)
                {
                    transform.rotation = Quaternion.LookRotation(b - a);
                }
                ai.currentWaypoint = (i + 1) % points.Count;
                break;
            }
            start += seg;
        }
    }

    static void CountRankWaypoints(RCC_AICarController ai, float before, float after, float length)
    {
        if (ai.rankDistances == null || after <= before)
        {
            return;
        }
        List<KeyValuePair<float, int>> crossed = new List<KeyValuePair<float, int>>();
        for (int i = 0; i < ai.rankDistances.Length; i++)
        {
            float r = ai.rankDistances[i];
            for (int k = Mathf.Max(0, Mathf.FloorToInt((before - r) / length)); r + k * length <= after; k++)
            {
                if (r + k * length > before)
                {
                    crossed.Add(new KeyValuePair<float, int>(r + k * length, i));
                }
            }
        }
        crossed.Sort((x, y) => x.Key.CompareTo(y.Key));
        foreach (KeyValuePair<float, int> c in crossed)
        {
            ai.rankWaypointsPassed++;
            ai.currentRankWaypoint = c.Value;
        }
    }

    public static float LineLength(List<Transform> points)
    {
        float length = 0f;
        for (int i = 0; i < points.Count; i++)
        {
            length += Vector3.Distance(points[i].position, points[(i + 1) % points.Count].position);
        }
        return length;
    }

    // Distance along the closed line of the point on it closest to p.
    public static float Project(List<Transform> points, Vector3 p)
    {
        float best = float.MaxValue, result = 0f, start = 0f;
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 a = points[i].position, ab = points[(i + 1) % points.Count].position - a;
            float seg = ab.magnitude;
            float t = seg > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / (seg * seg)) : 0f;
            float sq = (a + ab * t - p).sqrMagnitude;
            if (sq < best)
            {
                best = sq;
                result = start + t * seg;
            }
            start += seg;
        }
        return result;
    }
}

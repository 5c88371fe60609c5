/*
 * Each frame moves the attached reflection probe to the main camera's position mirrored across y =
 * 0, then re-renders it.
 */
using UnityEngine;

public class RealtimeReflection : MonoBehaviour
{
    ReflectionProbe probe;
    void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }
    void Update()
    {
        probe.transform.position = new Vector3(Camera.main.transform.position.x, -1 * Camera.main.transform.position.y, Camera.main.transform.position.z);
        probe.RenderProbe();

    }
}

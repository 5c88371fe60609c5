using UnityEngine;

/*
 * 功能：重写时间，使部分慢动作也能触发一定帧率效果
 */

public class TimeWJ : MonoBehaviour
{

    public float lastTime;
    public static float DeltaTime;

    // Update is called once per frame
    void Update()
    {
        // Uses real time, so this stays nonzero when Time.timeScale slows or stops the game. The
        // first frame measures from startup.
        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }
}

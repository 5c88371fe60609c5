/*
 * Pulses this object's scale: every second the target flips between 1 and 2, and each frame Lerp
 * with a TimeWJ.DeltaTime factor moves the scale part of the way toward it.
 */
using UnityEngine;
public class HandAni : MonoBehaviour {
    private bool max;
    private float timer;

    private Vector3 target = Vector3.one;
    private void Update()
    {
        timer +=TimeWJ.DeltaTime;
        transform.localScale = Vector3.Lerp(transform.localScale, target, TimeWJ.DeltaTime);
        if (timer > 1)
        {
            if (max)
            {
                target = Vector3.one;
                max =false;
            }
            else
            {
                target = Vector3.one * 2;
                max =true;
            }
            timer = 0;
        }
    }
}

/*
 * Pops up a text message that scales in from zero, holds for wait seconds, then scales out and
 * hides itself. Init must run first; ShowMessage restarts the Show coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;

    public Text txt;
    public float timeA = 0.3f;
    public float wait = 0.6f;
    public float timerV = 0.3f;

    public void Init()
    {
        Instance = this;

        gameObject.SetActive(false);
        transform.localScale = Vector3.zero;
    }

    public void ShowMessage(string mes)
    {
        txt.text = mes;
        // Stopping a running Show lets a new message restart the animation rather than two
        // coroutines fighting over the scale.
        StopCoroutine("Show");
        gameObject.SetActive(true);
        StartCoroutine("Show");
    }

    IEnumerator Show()
    {
        float t = 0;

        while(t < timeA)
        {
            t += TimeWJ.DeltaTime;
            // Lerping from the current scale eases out, and once t reaches timeA the clamped
            // fraction lands the scale on one.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, t / timeA);
            yield return 1f;
        }

        yield return new WaitForSeconds(wait);

        t = 0;
        while (t < timerV)
        {
            t += TimeWJ.DeltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, t / timerV);
            yield return 1f;
        }

        this.gameObject.SetActive(false);
    }
}

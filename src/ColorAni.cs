using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on MapView.txtLimitCar. While shown, the car-class text flashes between red and its own
/// colour, swapping every 0.3 s of TimeWJ.DeltaTime (so it keeps flashing when the game is paused).
/// </summary>
public class ColorAni : MonoBehaviour
{
    private const float interval = 0.3f;

    private Text text;
    private Color originalColor;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
            originalColor = text.color;
        }
    }

    /// <summary>
    /// true starts flashing (restarting it if it already runs, so only one flash runs at a time);
    /// false stops it and restores the original colour.
    /// </summary>
    public void StartShow(bool show)
    {
        Init();
        StopCoroutine("Flash");
        text.color = originalColor;
        if (show && gameObject.activeInHierarchy)
        {
            StartCoroutine("Flash");
        }
    }

    IEnumerator Flash()
    {
        bool red = true;
        float timer = 0f;
        text.color = Color.red;
        while (true)
        {
            yield return null;
            timer += TimeWJ.DeltaTime;
            if (timer >= interval)
            {
                timer = 0f;
                red = !red;
                text.color = red ? Color.red : originalColor;
            }
        }
    }
}

/*
 * Shows frame rate and frame time in a GUIText that it creates on the first report and destroys
 * when disabled; it also runs in edit mode. Update counts frames, and once more than
 * updateInterval seconds of real time pass it computes the averages, resets the counter and starts
 * a new interval.
 */
using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class ShowFps : MonoBehaviour
{

    private GUIText gui;
    private float updateInterval = 1f;
    private double lastInterval;
    private int frames = 0;

    public void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public void OnDisable()
    {
        if (gui)
        {
            DestroyImmediate(gui.gameObject);
        }
    }

    public void Update()
    {
        ++frames;

        // Real time is used, so the reading ignores Time.timeScale.
        float timeNow = Time.realtimeSinceStartup;

        if (timeNow > lastInterval + updateInterval)
        {

            if (!gui)
            {
                GameObject go = new GameObject("FPS Display", typeof(GUIText));
                // HideAndDontSave keeps the display object out of the hierarchy and out of saved
                // scenes.
                go.hideFlags = HideFlags.HideAndDontSave;
                go.transform.position = new Vector3(0f, 0f, 0f);
                gui = go.GetComponent<GUIText>();

                gui.pixelOffset = new Vector2(5, 55);
            }

            // Averages over the elapsed interval: 120 frames in 2.0 s gives 60.00 FPS and 1000 /
            // 60 = 16.7 ms. The Max guard keeps the ms value finite when fps is 0.
            float fps = (float)(frames / (timeNow - lastInterval));
            float ms = 1000f / Mathf.Max(fps, 0.00001f);
            gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
            frames = 0;
            lastInterval = timeNow;
        }
    }

    public void Main()
    {

    }
}

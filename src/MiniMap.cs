using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race's mini map. Each MapMarker adds itself to markers with an arrow image under this
/// object; Update puts the arrow at the car's ground position (x, z) times scale.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public static MiniMap Instance;
    public List<MapMarker> markers = new List<MapMarker>();
    public float scale = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        for (int i = 0; i < markers.Count; i++)
        {
            MapMarker marker = markers[i];
            if (marker == null || marker.markerImage == null)
            {
                continue;
            }
            Vector3 pos = marker.transform.position;
            marker.markerImage.rectTransform.localPosition = new Vector3(pos.x * scale, pos.z * scale, 0f);
        }
    }
}

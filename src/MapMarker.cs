/*
 * Gives a scene object an arrow icon on the minimap. Start creates an Image under the MiniMap
 * singleton and adds this component to MiniMap.markers. OnDestroy removes both. If no MiniMap
 * exists at Start, no marker is made.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapMarker : MonoBehaviour {
	[HideInInspector]
	public Image markerImage;

	private float markerSize = 10;

	// Use this for initialization
	void Start () {
		if (MiniMap.Instance != null) {
			GameObject markerObject = new GameObject ("Marker");
			markerObject.AddComponent<Image>();
			markerObject.transform.SetParent(MiniMap.Instance.transform);
			markerImage = markerObject.GetComponent<Image> ();
			markerImage.sprite = Resources.Load<Sprite> ("arrow");
			markerImage.rectTransform.localPosition = Vector3.zero;
			markerImage.rectTransform.localScale = Vector3.one;
			markerImage.rectTransform.sizeDelta = new Vector2 (markerSize, markerSize);
			// Player-tagged objects get a red arrow; all others keep the Image's default white.
			if (gameObject.tag == "Player") {
				markerImage.color = Color.red;
			}
			MiniMap.Instance.markers.Add (this);
		}
	}

	void OnDestroy () {
		if (MiniMap.Instance != null) {
			Destroy (markerImage.gameObject);
			MiniMap.Instance.markers.Remove (this);
		}
	}



}

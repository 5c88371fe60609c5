/*
 * Scrolls the Image's material texture horizontally, offset from start at speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;
public class Parallax : MonoBehaviour
{
    public float start;
    private Vector2 offset = new Vector2 (0f, 0f);
    public float speed = 0.5f;
    void Update()
    {
        offset.x = start+Time.time * speed;
        GetComponent<Image>().material.mainTextureOffset = offset;
    }
}

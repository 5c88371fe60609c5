using UnityEngine;
using UnityEngine.EventSystems;

public delegate void VoidDelegate(GameObject go);

/// <summary>
/// Calls onDown and onUp with its own GameObject when the pointer goes down or up on it.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// Returns the listener already on go, adding one only if there is none.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        return go.GetOrCreateComponent<EventTriggerListener>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen steering wheel: dragging turns it by the pointer's horizontal movement in degrees,
/// up to maximumSteeringAngle either way; letting go returns it to the centre at once.
/// </summary>
public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maximumSteeringAngle = 200f;
    private float wheelAngle;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        wheelAngle = Mathf.Clamp(wheelAngle + eventData.delta.x, -maximumSteeringAngle, maximumSteeringAngle);
        transform.rotation = Quaternion.Euler(0f, 0f, -wheelAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        wheelAngle = 0;
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    /// <summary>
    /// The wheel's turn in -1 (full left) .. 1 (full right).
    /// </summary>
    public float GetClampedValue()
    {
        return wheelAngle / maximumSteeringAngle;
    }
}

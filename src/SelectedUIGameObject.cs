/*
 * Empty component with no state or behaviour of its own.
 */
using UnityEngine;

public class SelectedUIGameObject : MonoBehaviour
{
}

/*
 * Abstract component: subclasses must implement both parameterless hook methods it declares.
 */
using UnityEngine;

public abstract class ReuseableObject : MonoBehaviour
{
    public abstract void BeforeGetObject();
    public abstract void BeforeHideObject();
}

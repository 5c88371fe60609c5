/*
 * Extension returning the GameObject's component of type T, adding one first when none exists.
 */
using UnityEngine;
public static class Help  {
    public static T GetOrCreateComponent<T>(this GameObject go) where T :MonoBehaviour
    {
        T component = go.GetComponent<T>();
        if(component==null)
        {
            component= go.AddComponent<T>();
        }
        return component;
    }
}

/*
 * Keeps the first instance across scene loads and destroys later copies, tracked separately from
 * the other class.
 */
using UnityEngine;

public class LoadLevelUnDestroyLc : MonoBehaviour
{
    public static GameObject Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = gameObject;
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}   

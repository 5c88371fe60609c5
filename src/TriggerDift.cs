/*
 * Shows the drift hint once, on the first trigger entry by a collider whose root is the player
 * car; the flag blocks repeats.
 */
using UnityEngine;

public class TriggerDift : MonoBehaviour
{
    private bool triggered;
    void OnTriggerEnter(Collider col)
    {
        if (!triggered)
        {          
            if (col.transform.root.gameObject == GameMgr.Instance.gameControll.playerCarControll.gameObject)
            {
                 triggered = true;
                PanelBase<GuideView>.Instance.ShowHintForDrift();
            }
        }
    }
}

/*
 * Shows the brake hint once, when a collider whose root object is the player car first enters this
 * trigger.
 */
using UnityEngine;

public class TriggerBrake : MonoBehaviour
{
    private bool triggered;
    void OnTriggerEnter(Collider col)
    {
        if (!triggered && col.transform.root.gameObject == GameMgr.Instance.gameControll.playerCarControll.gameObject)
        {
            triggered = true;
            PanelBase<GuideView>.Instance.ShowHintForBtnBrake();
        }
    }
}

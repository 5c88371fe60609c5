using UnityEngine;

/// <summary>
/// A nitro pickup (tagged NOS1 or NOS2): the player's car passing it gives full to the nitro gauge,
/// once per pickup.
/// </summary>
public class TriggerNos : MonoBehaviour
{
    public int full = 20;
    private bool triggered;
    void OnTriggerEnter(Collider col)
    {
        if (!triggered && (gameObject.tag == Tag.NOS1 || gameObject.tag == Tag.NOS2)
            && col.transform.root.gameObject == GameMgr.Instance.gameControll.playerCarControll.gameObject)
        {
            triggered = true;
            GameMgr.Instance.gameControll.AddFull(full);
        }
    }
}

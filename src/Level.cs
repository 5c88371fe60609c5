/*
 * Holds per-level numbers and scene references in public fields that Unity serializes for
 * Inspector editing, with no behaviour of its own.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public int lapOutStart;
    public int startRank;
    public int endRank;
    public int currentRankWayPoint;
	
    public Transform[] aiSpawnPoint;
    public Transform playerSpawnPoint;
	public GameObject fireStartPos;
	public GameObject fireEndPos;
	public Transform pos0start;
	public Transform pos0end;
	public Transform pos1start;
	public Transform pos1end;
	public Transform pos2start;
	public Transform pos2end;
	public Transform camera;
    /// <summary>
    /// Defaults to true; a value saved in the scene overrides it.
    /// </summary>
    public bool isForward = true;
    public GameObject[] fonts;

}

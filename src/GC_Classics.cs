/*
 * Converts a finishing rank into stars, where rank 1 gives 3, 2 gives 2 and 3 gives 1, stores that
 * on the current map and then calls StarChange.
 */
using UnityEngine;

public class GC_Classics : GameControll
{
    protected override void CalculateStar(int rank)
    {
        switch (rank)
        {
            case 1:
                star = 3;
                MapManager.Instance.currentMap.StarNum = 3;
                break;
            case 2:
                star = 2;
                MapManager.Instance.currentMap.StarNum = 2;
                break;
            case 3:
                star = 1;
                MapManager.Instance.currentMap.StarNum = 1;
                break;
            // For any other rank, star and StarNum keep their old values, but StarChange still
            // runs.
            default:
                break;
        }
        StarChange();
    }
}

/*
 * One-on-one race mode whose only override is star scoring. First place earns three stars and
 * second earns none, stored on the controller and the current map.
 */
using UnityEngine;

public class GC_OneVsOne : GameControll {

    public GC_OneVsOne()
    {


    }

    /// <summary>
    /// 计算得星
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        switch(playerAICarControll.rank)
        {
            case 1:
                star = 3;
                MapManager.Instance.currentMap.StarNum = 3;
                break;
            case 2:
                star = 0;
                MapManager.Instance.currentMap.StarNum = 0;
                break;
        }
        StarChange();
    }

}

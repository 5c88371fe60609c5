/*
 * Time-limit race mode: the constructor loads the current map's allowed time and displays it, and
 * star scoring rates the time left under that limit.
 */
using UnityEngine;

public class GC_LimitTime : GameControll
{
    float passTime;

    public GC_LimitTime()
    {
        passTime = MapManager.Instance.currentMap.PassTime;
        PanelBase<GameInfoView>.Instance.ShowLimitTime(passTime);
    }

    protected override void CalculateStar(int rank)
    {
        float total = minute * 60 + second + millisecond;
        float surplustime = passTime - total;
        // With a 90 limit and 75.5 used, 14.5 remains, giving 2 stars; a negative remainder sets
        // no star here.
        if(surplustime>=20)
        {
            star = 3;
            MapManager.Instance.currentMap.StarNum = 3;
        }
        else if(surplustime>=10)
        {
            star = 2;
            MapManager.Instance.currentMap.StarNum = 2;

        }
        else if (surplustime >= 0)
        {
            star = 1;
            MapManager.Instance.currentMap.StarNum = 1;

        }

        StarChange();
    }


}

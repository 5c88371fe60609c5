/*
 * Elimination race mode: it hides the lap display and shows an elimination countdown, then every
 * 20 whole seconds of race time removes the worst-ranked car. Stars follow finishing rank. The
 * race ends when the car picked for removal is playerAICarControll or only one car remains.
 */
using UnityEngine;

public class GC_WeedOut :GameControll
{
    
    public GC_WeedOut()
    {
        PanelBase<GameInfoView>.Instance.txtLap.gameObject.SetActive(false);
        PanelBase<GameInfoView>.Instance.txtNexteltminationTime.transform.parent.gameObject.SetActive(true);
    }

    protected override void CalculateStar(int rank)
    {
        //星级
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
        }
        StarChange();
    }


    public override void CalculateAndUpdateTime()
    {
        // No timer or display advances until start is set.
        if (!start) return;

        millisecond += Time.deltaTime;
        // millisecond holds the fraction of the current second; each whole second carried out also
        // advances the elimination counter.
        if (millisecond >= 1)
        {
            millisecond--;
            second++;
            weedOutTimer++;
            // Shows seconds left before the next elimination, e.g. weedOutTimer 7 shows 13.
            PanelBase<GameInfoView>.Instance.txtNexteltminationTime.text = (20 - weedOutTimer).ToString();
            if (weedOutTimer == 20)
            {
                WeedOut();
                // Resetting after the elimination restarts the countdown at 20.
                weedOutTimer = 0;
            }
            if (second >= 60)
            {
                minute++;
                second = 0;
                PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
                if (mapFirst)
                {
                    PanelBase<GameInfoView>.Instance.txtBestMinute.text = minute.ToString(mm) + m;
                }
            }
            PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
            if (mapFirst)
            {
                PanelBase<GameInfoView>.Instance.txtBestSecond.text = second.ToString(mm) + m;
            }
        }

        txtUpdateTimer += Time.deltaTime;
        // Speed and the sub-second digits refresh about every 0.05 seconds rather than every
        // frame.
        if (txtUpdateTimer > 0.05f)
        {
            txtUpdateTimer = 0;
            PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = playerCarControll.CurrentSpeed.ToString("000");
            // The fraction is scaled to hundredths, e.g. 0.374 becomes 37.4 before formatting.
            PanelBase<GameInfoView>.Instance.txtMilliSecond.text = (millisecond * 100).ToString(mm);
            if (mapFirst)
            {
                PanelBase<GameInfoView>.Instance.txtBestMilliSecond.text = (millisecond * 100).ToString(mm);
            }
        }
    }

    /// <summary>
    /// 淘汰机制
    /// </summary>
    public void WeedOut()
    {
        int index = 0;
        // Finds the car with the largest rank value; on ties the earliest index is kept.
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].rank > cars[index].rank)
            {
                index = i;
            }
        }
        if(cars[index]!= playerAICarControll)
        {
            

            GameObject.Destroy(cars[index].gameObject);
            // Removing it from cars as well as destroying it keeps the count shown and later scans
            // in step.
            cars.RemoveAt(index);
            
            PanelBase<GameInfoView>.Instance.txtCarsNum.text = "/" + cars.Count;
            if(cars.Count == 1)
            {
                GameOver();
            }
        }
        else
        {
            GameOver();
        }
    }
}

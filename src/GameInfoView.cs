/*
 * A race heads-up panel that writes the best-lap time and the lap and car counters, formats three
 * star time limits, blinks a warning image and drains a fill image. ShowNiXing and HideNiXing
 * share the show flag that the Nixing loop checks on each pass. The animating flag keeps
 * full2Animation from running two FullAni loops at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoView : PanelBase<GameInfoView>
{
    public Image imgFuel;
    public Image imgNixing;
    public Image imgfull2;

    public Text txtNos;
    public Text txtCurrentSpeed;
    public Text txtCarsNum;
    public Text txtRank;
    public Text txtLap;
    public Text txtNexteltminationTime;

    public Text txtMinute;
    public Text txtSecond;
    public Text txtMilliSecond;

    public Text txtBestMinute;
    public Text txtBestSecond;
    public Text txtBestMilliSecond;

    public Text txtFlyTime;
    public Text txtSafeTime;
    public Text txtFullTime;

    public Text txtLapNum;

    public Text txtThreeStar;
    public Text txtTwoStar;
    public Text txtOneStar;

    public Button btnUseFull;

    private Vector3 propPos;
    private Vector3 propScale;

    public void Show(float min, float second, float millisecond, int lap, int carNum, int lapNum)
    {
        // Only the best-time texts are written here; the current-time texts are not touched. Float
        // "00" formatting rounds, so a seconds value of 59.6 prints as "60".
        this.txtBestMinute.text = min.ToString("00") + ":";
        this.txtBestSecond.text = second.ToString("00") + ":";
        this.txtBestMilliSecond.text = millisecond.ToString("00");

        this.txtCarsNum.text = "/" + carNum;
        this.txtLapNum.text = "/" + lapNum;
        this.txtLap.text = lap.ToString();
    }

    public void ShowLimitTime(float time)
    {
        // The time given is the one-star limit; two-star is 10 seconds less and three-star 20
        // seconds less. For 95.4 the three-star text is 75.4, which prints "01:15:40".
        ShowLimitTime(time - 20f, 3);
        ShowLimitTime(time - 10f, 2);
        ShowLimitTime(time, 1);
    }

    private void ShowLimitTime(float time, int index)
    {
        // The cast binds before the division, so minutes use integer division: 95.4 gives min 1,
        // floatSec 35.4, second 35, floatMilSec 40.
        int min = (int)time / 60;
        float floatSec = time - (min * 60f);
        int second = (int)floatSec;
        // The fraction of a second in hundredths, as the race clock shows it.
        float floatMilSec = (floatSec - second) * 100;

        // An index other than 1, 2 or 3 matches no case and changes nothing. Each star text is
        // made visible only when its value is written.
        switch (index)
        {
            case 3:
                this.txtThreeStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + floatMilSec.ToString("00");
                this.txtThreeStar.gameObject.SetActive(true);
                break;
            case 2:
                this.txtTwoStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + floatMilSec.ToString("00");
                this.txtTwoStar.gameObject.SetActive(true);
                break;
            case 1:
                this.txtOneStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + floatMilSec.ToString("00");
                this.txtOneStar.gameObject.SetActive(true);
                break;
        }


    }

    public void ShowNiXing()
    {
        show = true;
        // Stopping by name before starting means repeated ShowNiXing calls leave one blink loop,
        // not several overlapping ones.
        StopCoroutine("Nixing");
        StartCoroutine("Nixing");
    }
    public void HideNiXing()
    {
        // Only the flag is cleared. The loop sees it after its current cycle ends, up to one
        // second later, and then the image is already inactive.
        show = false;
    }
    private bool show;
    /// <summary>
    /// Blinks the image with half a second on and half a second off for as long as show stays true.
    /// </summary>
    IEnumerator Nixing()
    {
        while (show)
        {
            imgNixing.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            imgNixing.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    private bool animating = false;
    public void full2Animation()
    {

        // Calls made while a run is in progress are ignored rather than restarting it.
        if (!animating)
        {
            StartCoroutine(FullAni());
    
        }
    }

    /// <summary>
    /// Drains fillAmount from 1 toward 0 over about one second of scaled time, then sets it back to
    /// full. Yielding a plain number waits a single frame.
    /// </summary>
    IEnumerator FullAni()
    {      
        animating = true;
        float t = 1f;
        while (t > 0f)
        {
            yield return 1f;
            t -= Time.deltaTime;
            imgfull2.fillAmount = t;
        }
        imgfull2.fillAmount = 1f;
        animating = false;
    }



}

/*
 * Seven-step daily sign-in reward panel. Init must run first: it loads the count of claimed
 * rewards and the last claim time from PlayerPrefs, with a fixed default time when none is saved.
 * It then wires the buttons and hides the panel. ShowSign marks the claimed steps and starts a
 * coroutine that reveals the next claim button once a day has passed since the last claim.
 * Claiming grants that step's tickets and coins, saves the new count and time, and closes the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;



public class Sign : MonoBehaviour
{
    /// <summary>
    /// Number of rewards claimed so far, which is also the index of the next claim button to
    /// reveal.
    /// </summary>
    private int signNum;
    private DateTime lastSign;
    /// <summary>
    /// PlayerPrefs keys; the last claim time is stored as six separate ints, one per date and time
    /// field.
    /// </summary>
    private string SIGNNUM = "SIGNNUM";
    private string Year = "Year_STR";
    private string Month = "Month_STR";
    private string Day = "Day_STR";
    private string Hour = "Hour_STR";
    private string Minute = "Minute_STR";
    private string Second = "Second_STR";
    public Button btnClose;
    public Button[] btnSigns;
    public Image[] Geteds;

    public void Init()
    {
        lastSign = new DateTime(PlayerPrefs.GetInt(Year, 2017), PlayerPrefs.GetInt(Month, 12), PlayerPrefs.GetInt(Day, 2), PlayerPrefs.GetInt(Hour, 10), PlayerPrefs.GetInt(Minute, 30), PlayerPrefs.GetInt(Second, 5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);
        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);
        foreach (var btnSign in btnSigns)
        {
            // Every sign button claims the next reward in order, so which button is pressed makes
            // no difference.
            btnSign.onClick.AddListener(OnBtnSignClick);
        }
    }

    private void OnBtnSignClick()
    {
        GetAwardAndUpdateLastSign();
    }
    private void OnBtnCloseClick()
    {
        // Stopping by name matches the coroutine started with the same string in ShowSign.
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }

    public void ShowSign()
    {
        gameObject.SetActive(true);
        StopCoroutine("UpdateTime");
        // The loop runs over Geteds and also indexes btnSigns, so btnSigns needs at least as many
        // entries. All claim buttons start hidden, and only UpdateTime reveals one.
        for (int i = 0; i < Geteds.Length; i++)
        {
            btnSigns[i].gameObject.SetActive(false);
            if (i < signNum)
            {
                Geteds[i].gameObject.SetActive(true);
            }
            else
            {
                Geteds[i].gameObject.SetActive(false);
            }
        }
        // Once all seven rewards are claimed no timer starts.
        if (signNum < btnSigns.Length)
        {
            StartCoroutine("UpdateTime");
        }
    }

    /// <summary>
    /// Polls once per second until at least one whole day has passed since lastSign, then shows the
    /// button at signNum. A claim at 10:00 makes the next button appear at 10:00 the next day.
    /// </summary>
    IEnumerator UpdateTime()
    {
        while ((DateTime.Now - lastSign).Days < 1)
        {
            yield return new WaitForSeconds(1);
        }
        btnSigns[signNum].gameObject.SetActive(true);
    }



    /// <summary>
    /// Grants the reward for step 0 to 6, rising each step; step 2 adds 3 tickets and 5000 coins.
    /// It then records now as the claim time, advances and saves the count, and redraws the panel.
    /// ShowSign restarts the wait, which is stopped again because the panel closes.
    /// </summary>
    private void GetAwardAndUpdateLastSign()
    {
        switch (signNum)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                MessageWindow.Instance.ShowMessage("获得1钻石");
                break;
            case 1:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(2000);
                MessageWindow.Instance.ShowMessage("获得2000金币和2钻石");
                break;
            case 2:
                PlayerManager.Instance.AddTickets(3);
                PlayerManager.Instance.AddCoins(5000);
                MessageWindow.Instance.ShowMessage("获得5000金币和3钻石");
                break;
            case 3:
                PlayerManager.Instance.AddTickets(4);
                PlayerManager.Instance.AddCoins(7000);
                MessageWindow.Instance.ShowMessage("获得7000金币和4钻石");
                break;
            case 4:
                PlayerManager.Instance.AddTickets(5);
                PlayerManager.Instance.AddCoins(10000);
                MessageWindow.Instance.ShowMessage("获得10000金币和5钻石");
                break;
            case 5:
                PlayerManager.Instance.AddTickets(6);
                PlayerManager.Instance.AddCoins(12000);
                MessageWindow.Instance.ShowMessage("获得12000金币和6钻石");
                break;
            case 6:
                PlayerManager.Instance.AddTickets(7);
                PlayerManager.Instance.AddCoins(15000);
                MessageWindow.Instance.ShowMessage("获得15000金币和7钻石");
                break;
        }
        // The cars view texts are written directly so the new balances show at once.
        CarsView.Instance.txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        CarsView.Instance.txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        lastSign = DateTime.Now;
        signNum++;
        PlayerPrefs.SetInt(SIGNNUM, signNum);
        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);
        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);
        ShowSign();
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }

}

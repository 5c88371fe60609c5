/*
 * Serves one panel in two layouts: a quit prompt whose Yes button exits the app, and a "more
 * games" list whose two buttons open download pages for fixed package ids.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareView : PanelBase<ShareView>
{
    public Button btnGame1;
    public Button btnGame2;
    public Button btnClose;

    public Button btnYes;
    public Button btnNo;
    public Text txtTitle;

    public override void Awake()
    {
        base.Awake();

        // The third argument is passed to OnBtnGameClick, so 1 and 2 choose which package id
        // opens.
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnNo, HidePanel);
        RegisterBtn(btnYes, Application.Quit);
    }

    private void OnBtnGameClick(int i)
    {
        // Any value other than 1 or 2 does nothing.
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.in.bar.c");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.traffic.moto.d");
                break;
        }
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // Opening always restores the quit-prompt layout and its title.
        ShowYesNo();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowPanelAndMore() {
        ShowPanel();
        // Must run after ShowPanel, which turns the Yes/No pair back on.
        HideYesNo();
    }

    public void ShowYesNo()
    {
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
        txtTitle.text = "QUIT";
    }

    public void HideYesNo() {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
        txtTitle.text = "MORE";
    }
}

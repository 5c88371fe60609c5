using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Title menu of the Garage scene. It sets up the scene's message window and sign-in panel, and at
/// scene start opens the screen GameMgr.bp names.
/// </summary>
public class MenuView : PanelBase<MenuView>
{
    public Sign sign;
    public MessageWindow messageWindow;
    public Button btnStart;
    public Button btnQuit;
    public Button btnMore;

    public override void Awake()
    {
        base.Awake();
        messageWindow.Init();
        sign.Init();
        RegisterBtn(btnStart, OnBtnStartClick);
        RegisterBtn(btnQuit, () => GameManager.ExitGame(ShareView.Instance.ShowPanel));
        RegisterBtn(btnMore, () => GameManager.MoreGame(ShareView.Instance.ShowPanelAndMore));
    }

    void Start()
    {
        StartCoroutine(ShowBackPanel());
    }

    /// <summary>
    /// Waits one frame so that CarsView has run Start, which caches its layout, before ShowPanel.
    /// </summary>
    IEnumerator ShowBackPanel()
    {
        yield return null;
        switch (GameMgr.bp)
        {
            case BackPanel.Cars:
                ShowGarage();
                break;
            case BackPanel.Gift:
                ShowGarage();
                ShopView.Instance.ShowShopimgSpecialPanel();
                break;
            default:
                ShowPanel();
                break;
        }
    }

    /// <summary>
    /// The guide runs first, until it has been finished once.
    /// </summary>
    void OnBtnStartClick()
    {
        SoundManager.Instance.PlayAudio("click");
        if (!PlayerManager.Instance.GuideEd)
        {
            SceneManager.LoadScene("Guide");
        }
        else
        {
            ShowGarage();
        }
    }

    void ShowGarage()
    {
        UIGameObject.SetActive(false);
        PanelBase<CarsView>.Instance.ShowPanel();
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        GameManager.GameStart();
    }
}

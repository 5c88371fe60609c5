/*
 * Runs the in-race pause panel, which holds a pause screen, a settings screen and a nitro shop
 * screen as image children of the panel root. Awake swaps both dropdown events for fresh ones
 * before adding listeners, then wires the buttons through PanelBase. ShowPanel and ShowGetNos open
 * the panel and call GameMgr.Instance.GamePause(false). The resume path calls HidePanel and then
 * GamePause(true), and HidePanel re-enables every audio source. Settings live in
 * SetManager.Instance: the dropdowns write the camera and control type there, then apply them
 * through RCC_Camera and InputSystem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseView : PanelBase<PauseView> { 
    public Image imgSound, imgBlur;  
    public Button btnResume, btnMenu, btnShowSet, btnRestart, btnSound,btnCloseSet, btnGame1, btnGame2,
        btnGetFreeNos, btnNosResume,btnNos0, btnNos1, btnNos2, btnGetFreeCoins,btnGetFreeNosP,btnBlur; 
    public Image imgSet,imgNos, imgPause; 
    public Text txtSound,txtBlur;
    public GameObject Load;
    public Dropdown dropCamera, dropControl;
    public Slider musicSlider, soundSlider;
    public override void Awake()
    {
        base.Awake();
        // Assigning a new DropdownEvent discards any listeners on the old event, including
        // inspector ones, so only the handlers added here run.
        Dropdown.DropdownEvent dpe = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = dpe;
        dpe.AddListener(DropCameraChange);

        Dropdown.DropdownEvent dcs= new Dropdown.DropdownEvent();
        dropControl.onValueChanged = dcs;
        dcs.AddListener(DropControlChange);

        RegisterBtn(btnResume, OnBtnResumeClick);
        // The bool picks the destination: true loads the Garage, false reloads the current scene.
        RegisterBtn(btnMenu, OnBtnLoadScene,true);
        RegisterBtn(btnRestart, OnBtnLoadScene,false);
        RegisterBtn(btnShowSet, OnBtnShowSetClick);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnCloseSet, OnBtnCloseSet);
        RegisterBtn(btnGame1, OnBtnOpenGame,1);
        RegisterBtn(btnGame2, OnBtnOpenGame,2);
        RegisterBtn(btnBlur, OnBtnBlurClick);
        // Both free-nitro buttons share one handler.
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
        RegisterBtn(btnGetFreeNosP, OnBtnGetFreeNosClick);
        RegisterBtn(btnNos0, OnBtnNosClick, 0);
        RegisterBtn(btnNos1, OnBtnNosClick, 1);
        RegisterBtn(btnNos2, OnBtnNosClick, 2);
        RegisterBtn(btnNosResume, OnBtnResumeClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
    }
    void OnBtnGetFreeCoinsClick()
    {
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds("AdGetType.Coins");
    }
    void OnBtnGetFreeNosClick()
    {
        GameMgr.gt = AdGetType.Nos;
        AdsManager.ShowRewardAds("AdGetType.Nos");
    }
    /// <summary>
    /// Opens the purchase for one of three nitro pack IDs; other values do nothing.
    /// </summary>
    void OnBtnNosClick(int i)
    {
        switch (i)
        {
            case 0:
                GameManager.OpenPay("30.nos",null,true);
                break;
            case 1:
                GameManager.OpenPay("75.nos", null, true);
                break;
            case 2:
                GameManager.OpenPay("150.nos", null, true);
                break;
        }
    }
    /// <summary>
    /// Slider values reach SetManager only here, so volume changes are saved when the settings
    /// screen closes.
    /// </summary>
    void OnBtnCloseSet()
    {
        imgSet.gameObject.SetActive(false);
        imgPause.gameObject.SetActive(true);
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
    }
    /// <summary>
    /// Hides the panel and banner, shows the in-game view, then calls GamePause(true), the
    /// counterpart of the GamePause(false) made when the panel opens.
    /// </summary>
    void OnBtnResumeClick()
    {
        HidePanel();
        AdsManager.HideBanner();
        GameView.Instance.ShowPanel();
        GameMgr.Instance.GamePause(true);
    }
    void OnBtnLoadScene(bool b)
    {
        // Time.timeScale persists across scene loads, so it is reset to 1 here, and every audio
        // source is re-enabled before leaving.
        Time.timeScale = 1;
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
        }
        // Runs after the loop, so the player's engine sound stays off even though the loop enabled
        // every source.
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = false;
        if (b)
        {
            SceneManager.LoadScene("Garage");
            AdsManager.HideBanner();
        }
        else
        {
            // Shows the loading object before the current scene reloads.
            Load.SetActive(true);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            AdsManager.ShowBanner();
        }
    }
    void OnBtnShowSetClick()
    {
        ShowSet(SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);
    }
    void OnBtnSoundClick()
    {
        // Toggles mute and updates the label; the icon is optional and is skipped when not
        // assigned.
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        txtSound.text = !SetManager.Instance.SoundMute ? "On" : "Off";
        if (imgSound)
        {
            imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        }
    }
    void OnBtnBlurClick()
    {
        // The label reads On while blur is enabled, and the optional blur icon is visible only
        // then.
        SetManager.Instance.Blur = !SetManager.Instance.Blur;
        txtBlur.text =  !SetManager.Instance.Blur ?"Off":"On";
        if (imgBlur)
        {
            imgBlur.gameObject.SetActive(SetManager.Instance.Blur);
        }
    }
    /// <summary>
    /// Same two-game mapping as the results panel; numbers other than 1 or 2 do nothing.
    /// </summary>
    void OnBtnOpenGame(int i)
    {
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

    /// <summary>
    /// Opens on the pause screen with the settings and nitro screens hidden, shows a banner, and
    /// syncs the optional sound and blur icons with SetManager.
    /// </summary>
    public void ShowPanel()
    {
        AdsManager.ShowBanner();
        UIGameObject.SetActive(true);
        imgPause.gameObject.SetActive(true);
        imgSet.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        GameMgr.Instance.GamePause(false);
        if (imgSound)
        {
            imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        }
        if (imgBlur)
        {
            imgBlur.gameObject.SetActive(SetManager.Instance.Blur);
        }
    }
    /// <summary>
    /// Opens straight on the nitro screen and disables every AudioSource in the scene; HidePanel
    /// turns them back on.
    /// </summary>
    public void ShowGetNos()
    {
        UIGameObject.SetActive(true);
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }
        imgPause.gameObject.SetActive(false);
        imgSet.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);
        GameMgr.Instance.GamePause(false);
    }
    /// <summary>
    /// Restores music volume from settings and re-enables the engine sound and every AudioSource.
    /// Looping sources are restarted with Play, because disabling an AudioSource stops it.
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = true;
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
            if (audios[i].loop)
            {
                audios[i].Play();
            }
        }
    }
    /// <summary>
    /// Stores the chosen index, then applies it at once through SetController.
    /// </summary>
    void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
        SetController();
    }
    void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
        SetCamera();
    }
    void ShowSet(float mv, float sv)
    {

        imgSet.gameObject.SetActive(true);
        imgPause.gameObject.SetActive(false);
        musicSlider.value = mv;
        soundSlider.value = sv;
        txtSound.text = !SetManager.Instance.SoundMute ? "On" : "Off";
        txtBlur.text = !SetManager.Instance.Blur ? "Off" : "On";
    }

    /// <summary>
    /// Setting dropCamera.value fires onValueChanged when the value differs, which calls
    /// DropCameraChange and re-enters here once; that pass finds the value equal and stops. Types
    /// 0, 1 and 2 map to TPS, FPS and WHEEL, and other values leave the mode unchanged.
    /// </summary>
    public void SetCamera()
    {
        dropCamera.value = SetManager.Instance.CameraType;
        switch (SetManager.Instance.CameraType)
        {
            case 0:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                break;
            case 1:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.FPS;
                break;
            case 2:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.WHEEL;
                break;
        }
    }
    /// <summary>
    /// Same pattern for controls: indices 0 to 2 go to InputSystem.SwitchController, and other
    /// values do nothing.
    /// </summary>
    public void SetController()
    {
        dropControl.value = SetManager.Instance.ControlType;
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                InputSystem.Instance.SwitchController(0);
                break;
            case 1:
                InputSystem.Instance.SwitchController(1);
                break;
            case 2:
                InputSystem.Instance.SwitchController(2);
                break;
        }
    }
}

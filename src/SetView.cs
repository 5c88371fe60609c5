/*
 * Settings panel that loads its widgets from SetManager and writes user changes back. ShowSetting
 * opens the panel and fills every control from SetManager. Dropdown changes are stored at once.
 * Slider changes only set the live audio source volumes until the close button runs CloseApply,
 * which copies both slider values into SetManager. The mute and blur buttons flip their flag, then
 * refresh a text label and an indicator image from the new value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SetView : PanelBase<SetView>
{
    public Button btnSound;
    public Button btnBlur;
    public Button btnClose;

    public Text txtSound;
    public Text txtBlur;

    public Image imgSet;
    public Image imgSound;
    public Image imgBlur;

    public Dropdown dropCamera;
    public Dropdown dropControl;

    public Slider musicSlider;
    public Slider soundSlider;

    public override void Awake()
    {
        base.Awake();

        // Assigning a fresh event drops any listeners wired in the Inspector, so only the handler
        // added here runs; the same holds for the other dropdown and both sliders.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);

        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);

        musicSlider.onValueChanged = new Slider.SliderEvent();
        musicSlider.onValueChanged.AddListener(MusicSliderValueChange);

        soundSlider.onValueChanged = new Slider.SliderEvent();
        soundSlider.onValueChanged.AddListener(SoundSliderValueChange);

        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnBlur, OnBtnBlurClick);
        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    void OnBtnSoundClick()
    {
        // The label and indicator are derived after the toggle, so they show the new state, and
        // PlayBGM runs with the flag already updated.
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        UpdateSound(!SetManager.Instance.SoundMute ? "On" : "Off");
        UpdateSound(!SetManager.Instance.SoundMute);
        SoundManager.Instance.PlayBGM();
    }

    void OnBtnBlurClick()
    {
        SetManager.Instance.Blur = !SetManager.Instance.Blur;
        UpdateBlur(!SetManager.Instance.Blur ? "Off" : "On");
        UpdateBlur(SetManager.Instance.Blur);
    }

    void OnBtnCloseClick()
    {
        UIGameObject.SetActive(false);
        CloseApply();
    }

    public void ShowSetting()
    {
        ShowSetWindow();
        UpdateSound(!SetManager.Instance.SoundMute ? "On" : "Off");
        UpdateBlur(!SetManager.Instance.Blur ? "Off" : "On");
        UpdateSound(!SetManager.Instance.SoundMute);
        UpdateBlur(SetManager.Instance.Blur);

        // Setting value raises onValueChanged when it differs, so the dropdowns write the same
        // values back through their handlers and the sliders push the stored volumes to the audio
        // sources.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
        musicSlider.value = SetManager.Instance.MusicVolume;
        soundSlider.value = SetManager.Instance.SoundVolume;
    }

    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }

    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }

    public void CloseApply()
    {
        // Slider volumes reach SetManager only here, so they are kept only when the panel is
        // closed through btnClose.
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
    }

    public void UpdateSound(string str)
    {
        txtSound.text = str;
    }

    public void UpdateSound(bool b)
    {
        // The indicator image is optional; when it is unassigned only the text label changes.
        if (imgSound)
            imgSound.gameObject.SetActive(b);
    }

    public void UpdateBlur(string str)
    {
        txtBlur.text = str;
    }

    public void UpdateBlur(bool b)
    {
        if (imgBlur)
            imgBlur.gameObject.SetActive(b);
    }

    public void ShowSetWindow()
    {
        UIGameObject.SetActive(true);
        imgSet.gameObject.SetActive(true);
    }

    void MusicSliderValueChange(float f)
    {
        SoundManager.Instance.musicAudioCSource.volume = f;
    }

    void SoundSliderValueChange(float f)
    {
        SoundManager.Instance.btnAudioSource.volume = f;
    }

}

/*
 * Runs a step-by-step tutorial in the Guide scene that pauses the game, shows a text prompt and
 * pointing hand images, and unlocks only the GameView buttons the current step teaches. The player
 * first picks tilt or arrow steering, and later steps check which InputSystem control panel is
 * active to choose which buttons to touch. Each step pauses with Time.timeScale = 0 and resumes
 * with 1, setting both interactable and image.raycastTarget on the buttons it locks or unlocks.
 * Steps that wait for analog steering rather than a tap install a check in guideAction, which
 * Update runs every frame until the check clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System; using UnityEngine.SceneManagement;

public class GuideView : PanelBase<GuideView>
{
    /// <summary>
    /// Per-frame check run by Update while not null; each check sets it back to null once its
    /// condition is met.
    /// </summary>
    public Action guideAction;
    public Button btnG;
    public Button btnA;
    public Image imgSelectControll;
    public Image imgHandRight;
    public Image imgHandLeft;
    public Text txtDes;
    /// <summary>
    /// Latches the first qualifying frame in CheckInputSteerDrift; nothing here clears it, so that
    /// setup runs once per instance.
    /// </summary>
    private bool isSet;

    /// <summary>
    /// Seconds of held steering accumulated from TimeWJ.DeltaTime; both steering checks compare it
    /// against 0.5.
    /// </summary>
    private float t;
    public override void Awake()
    {
        base.Awake();
        // Outside the scene named Guide the panel removes itself and returns before any button is
        // registered.
        if (SceneManager.GetActiveScene().name != "Guide")
        {
            Destroy(UIGameObject);
            return;
        }
        RegisterBtn(btnG, OnBtnGClick);
        RegisterBtn(btnA, OnBtnAClick);
    }

    public void ShowSelectControll()
    {
        UIGameObject.SetActive(true);
        imgSelectControll.gameObject.SetActive(true);
        // Pauses the game while the player chooses a control scheme.
        Time.timeScale = 0;
    }

    private void OnBtnGClick()
    {
        // Tilt choice: ControlType 0 and controller 0 activate gControll in InputSystem, which
        // every later step tests to pick its tilt branch.
        SetManager.Instance.ControlType = 0;
        //传感器控制
        InputSystem.Instance.SwitchController(0);
        imgSelectControll.gameObject.SetActive(false);
        PanelBase<GameView>.Instance.ShowPanel();
        StartCoroutine(ShowGControll());
    }

    private void OnBtnAClick()
    {
        // Arrow choice: index 1 activates aControll, sending every later step into its arrow
        // branches.
        SetManager.Instance.ControlType = 1;
        InputSystem.Instance.SwitchController(1);
        imgSelectControll.gameObject.SetActive(false);
        PanelBase<GameView>.Instance.ShowPanel();
        StartCoroutine(ShowAControl());
    }

    private IEnumerator ShowGControll() {
        // All GameView controls stay locked during the delay; WaitForSeconds counts scaled time,
        // so the 2 seconds only elapse while Time.timeScale is above zero.
        ForbiddenBtn();
        yield return new WaitForSeconds(2);
        // Pauses again and hands over to CheckInputSteer, which resumes play once the tilt has
        // been held long enough.
        Time.timeScale = 0;
        ShowMessage("控制方向的倾斜装置");
        guideAction = CheckInputSteer;
    }

    private IEnumerator ShowAControl()
    {
        ForbiddenBtn();
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
        ShowMessage("顶部控制方向");
        // Hands point at both steer buttons, which become the only unlocked controls; GameView
        // then wires its own steering events for the guide.
        SetImgHandRight(true, PanelBase<GameView>.Instance.btnSteerRight.transform);
        SetImgHandLeft(true, PanelBase<GameView>.Instance.btnSteerLeft.transform);
        PanelBase<GameView>.Instance.btnSteerRight.interactable = true;
        PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
        PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
        PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = true;
        PanelBase<GameView>.Instance.AddEventForSteerFirstInGuideScene();

    }

    
    private void ShowMessage(string str)
    {
        txtDes.text = str;
        txtDes.transform.parent.gameObject.SetActive(true);
    }

    private void SetImgHandRight(bool state, Transform tran=null)
    {
        // tran is read only when state is true, so the default null is only valid when hiding the
        // hand.
        if (state)
        {
            imgHandRight.gameObject.SetActive(true);
            imgHandRight.transform.position = tran.position;
        }
        else
        {
            imgHandRight.gameObject.SetActive(false);
        }
    }
    private void SetImgHandLeft(bool state, Transform tran = null)
    {
        if (state)
        {
            imgHandLeft.gameObject.SetActive(true);
            imgHandLeft.transform.position = tran.position;
        }
        else
        {
            imgHandLeft.gameObject.SetActive(false);
        }
    }

    public void ShowHintForBtnFull()
    {
        Time.timeScale = 0;
        ShowMessage("Tap to use Nitro sprint");
        
        // The mode is read from which InputSystem panel is active; with neither active only the
        // prompt shows and nothing is unlocked.
        if (InputSystem.Instance.gControll.activeSelf== true)
        {
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnFullG.transform);
        }
        else if (InputSystem.Instance.aControll.gameObject.activeSelf== true)
        {
            
            // Steering is locked so the tap lands on a nitro button, and both arrow-mode nitro
            // buttons are marked by hands.
            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = false;
            PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = false;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = false;
            PanelBase<GameView>.Instance.btnSteerRight.interactable = false;

            PanelBase<GameView>.Instance.btnFullA1.interactable = true;
            PanelBase<GameView>.Instance.btnFullA2.interactable = true;
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnFullA1.transform);
            SetImgHandLeft(true, PanelBase<GameView>.Instance.btnFullA2.transform);
        }
    }
    public void OnFullClickOnce()
    {
        // Resumes play and locks every nitro button, so the follow-up prompt from FullClick can't
        // be skipped by tapping again right away.
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        
        SetImgHandLeft(false);
        SetImgHandRight(false);
        PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullA1.interactable = false;
        PanelBase<GameView>.Instance.btnFullA2.interactable = false;
        PanelBase<GameView>.Instance.btnFullG.interactable = false;
        StartCoroutine(FullClick());
    }

    private IEnumerator FullClick()
    {
        // Waits 0.8 seconds of game time, which passes because OnFullClickOnce restored timeScale
        // to 1 before starting this coroutine.
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 0;
        ShowMessage("再次点击使用");
        // Unlocks the active mode's nitro buttons again while arrow steering stays locked, leaving
        // the second tap as the only input.
        if (InputSystem.Instance.gControll.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnFullG.transform);
            PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
        }
        else if (InputSystem.Instance.aControll.gameObject.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA1.interactable = true;
            PanelBase<GameView>.Instance.btnFullA2.interactable = true;

            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = false;
            PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = false;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = false;
            PanelBase<GameView>.Instance.btnSteerRight.interactable = false;
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnFullA1.transform);
            SetImgHandLeft(true, PanelBase<GameView>.Instance.btnFullA2.transform);
        }
    }

    public void OnFullClickTwice()
    {
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandLeft(false);
        SetImgHandRight(false);
        // Locks everything, then re-enables steering and nitro for the active mode; brakes stay
        // locked until ShowHintForBtnBrake.
        ForbiddenBtn();
        if (InputSystem.Instance.aControll.activeSelf== true)
        {
            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
            PanelBase<GameView>.Instance.btnSteerRight.interactable = true;

            PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA1.interactable = true;
            PanelBase<GameView>.Instance.btnFullA2.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf== true)
        {
            PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
        }
    }




    public void ShowHintForBtnBrake()
    {
        // Only the brake buttons of the active mode come back after this lock, so the prompt can
        // only be answered by braking.
        ForbiddenBtn();
        ShowMessage("轻按以制动或重新制动");
        Time.timeScale = 0;
        if (InputSystem.Instance.aControll.activeSelf == true)
        {
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnBrakeA1.transform);
            SetImgHandLeft(true, PanelBase<GameView>.Instance.btnBrakeA2.transform);
            PanelBase<GameView>.Instance.btnBrakeA1.interactable = true;
            PanelBase<GameView>.Instance.btnBrakeA2.interactable = true;
            PanelBase<GameView>.Instance.btnBrakeA1.image.raycastTarget = true; 
            PanelBase<GameView>.Instance.btnBrakeA2.image.raycastTarget = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf == true)
        {
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnBrakeG.transform);
            PanelBase<GameView>.Instance.btnBrakeG.interactable = true;
            PanelBase<GameView>.Instance.btnBrakeG.image.raycastTarget = true;
        }
    }

    public void OnBtnBrakeClick()
    {
        // Resumes and restores steering and nitro while the brake buttons are locked again, ready
        // for the drift step.
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandRight(false);
        SetImgHandLeft(false);
        if (InputSystem.Instance.aControll.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
            PanelBase<GameView>.Instance.btnSteerRight.interactable = true;

            PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA1.interactable = true;
            PanelBase<GameView>.Instance.btnFullA2.interactable = true;

            PanelBase<GameView>.Instance.btnBrakeA1.interactable = false;
            PanelBase<GameView>.Instance.btnBrakeA2.interactable = false;
            PanelBase<GameView>.Instance.btnBrakeA1.image.raycastTarget = false;
            PanelBase<GameView>.Instance.btnBrakeA2.image.raycastTarget = false;
        }
        else if (InputSystem.Instance.gControll.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
            PanelBase<GameView>.Instance.btnBrakeG.interactable = false;
            PanelBase<GameView>.Instance.btnBrakeG.image.raycastTarget = false;
        }
    }

    /// <summary>
    /// Arrow mode unlocks only the left steer button and btnBrakeA1, the pair to be held together.
    /// Tilt mode unlocks the brake and lets CheckInputSteerDrift watch the tilt.
    /// </summary>
    public void ShowHintForDrift()
    {
        // Pauses without calling ForbiddenBtn, so buttons that OnBtnBrakeClick re-enabled keep
        // their state.
        Time.timeScale = 0;
        if (InputSystem.Instance.aControll.activeSelf == true)
        {
            ShowMessage("轻轻握住方向盘和制动器以完成漂移");
            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
            PanelBase<GameView>.Instance.btnBrakeA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnBrakeA1.interactable = true;
            SetImgHandRight(true, PanelBase<GameView>.Instance.btnSteerLeft.transform);
            SetImgHandLeft(true, PanelBase<GameView>.Instance.btnBrakeA1.transform);
        }
        else if (InputSystem.Instance.gControll.activeSelf == true)
        {
            ShowMessage("倾斜装置并轻轻制动以完成漂移");
            PanelBase<GameView>.Instance.btnBrakeG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnBrakeG.interactable = true;
            SetImgHandLeft(true, PanelBase<GameView>.Instance.btnBrakeG.transform);
            // Tilt mode finishes through CheckInputSteerDrift rather than a button callback.
            guideAction = CheckInputSteerDrift;
        }
        // Called after the branch for both modes, so GameView attaches its second set of guide
        // steering events either way.
        PanelBase<GameView>.Instance.AddEventForSteerSecondInGuideScene();
    }

    public void HintOver()
    {
        // Closes the tutorial: resumes, hides this panel and unlocks every steer, nitro and brake
        // button of the active mode; the W buttons are left as they are.
        Time.timeScale = 1;
        UIGameObject.SetActive(false);
        if (InputSystem.Instance.aControll.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnBrakeA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnBrakeA2.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnBrakeA1.interactable = true; 
            PanelBase<GameView>.Instance.btnBrakeA2.interactable = true;
            PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
            PanelBase<GameView>.Instance.btnSteerRight.interactable = true;
            PanelBase<GameView>.Instance.btnFullA1.interactable = true;
            PanelBase<GameView>.Instance.btnFullA2.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf == true)
        {
            PanelBase<GameView>.Instance.btnBrakeG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = true;
            PanelBase<GameView>.Instance.btnBrakeG.interactable = true;
            PanelBase<GameView>.Instance.btnFullG.interactable = true;
        }
    }


    private void Update()
    {
        // Nothing runs here unless a step has installed a check.
        if (guideAction != null)
        {
            guideAction();
        }
    }

    private void CheckInputSteerDrift( )
    {
        // 0.05 is the steering dead zone: a steerInput of 0.03 is ignored, while 0.2 or -0.2
        // counts.
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            // isSet makes the canDrift setup happen on the first qualifying frame only.
            if (isSet == false)
            {
                PanelBase<GameView>.Instance.canDrift = true;
                Time.timeScale = 0;
                isSet = true;
            }
            // While the tilt brake is held the game stays paused and t grows; once the summed
            // TimeWJ.DeltaTime exceeds 0.5, play resumes and the check removes itself. If
            // CheckInputSteer completed earlier, t starts from 0 because that check resets it.
            if (PanelBase<GameView>.Instance.btnBrakeGDown)
            {
                Time.timeScale = 0;
                t +=TimeWJ.DeltaTime;
                if (t > 0.5f)
                {
                    Time.timeScale = 1;
                    guideAction = null;
                }
            }
        }
       
    }

    private void CheckInputSteer()
    {
        // t only grows on frames beyond the dead zone and is not reset when steering drops back,
        // so short tilts add up; ten frames at a TimeWJ.DeltaTime of 0.06 give 0.6, which resumes
        // play and hides the prompt.
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            t += TimeWJ.DeltaTime;
            if (t > 0.5f)
            {
                Time.timeScale = 1;
                txtDes.transform.parent.gameObject.SetActive(false);
                guideAction = null;
                t = 0;
            }
        }
    }

    public void OnBtnSteerClick()
    {
        // Locks all controls, then gives back only the two steer buttons, ending the arrow
        // steering step.
        ForbiddenBtn();
        Time.timeScale = 1;
        PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = true;
        PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = true;
        PanelBase<GameView>.Instance.btnSteerLeft.interactable = true;
        PanelBase<GameView>.Instance.btnSteerRight.interactable = true;
        SetImgHandLeft(false);
        SetImgHandRight(false);
        txtDes.transform.parent.gameObject.SetActive(false);
    }

    private void ForbiddenBtn()
    {
        // Covers every GameView control of the W, G and A variants; raycastTarget false stops the
        // image from receiving pointer events and interactable false disables the button, so steps
        // that re-enable a button set both.
        PanelBase<GameView>.Instance.btnBrakeW.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnBrakeG.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnBrakeA1.image.raycastTarget = false;  PanelBase<GameView>.Instance.btnBrakeA2.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnSteerLeft.image.raycastTarget = false;  PanelBase<GameView>.Instance.btnSteerRight.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullG.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullA1.image.raycastTarget = false;  PanelBase<GameView>.Instance.btnFullA2.image.raycastTarget = false;
        PanelBase<GameView>.Instance.btnFullW.image.raycastTarget = false;

        PanelBase<GameView>.Instance.btnBrakeW.interactable = false;
        PanelBase<GameView>.Instance.btnBrakeG.interactable = false;
        PanelBase<GameView>.Instance.btnBrakeA1.interactable = false; PanelBase<GameView>.Instance.btnBrakeA2.interactable = false;
        PanelBase<GameView>.Instance.btnSteerLeft.interactable = false; PanelBase<GameView>.Instance.btnSteerRight.interactable = false;
        PanelBase<GameView>.Instance.btnFullG.interactable = false;
        PanelBase<GameView>.Instance.btnFullA1.interactable = false; PanelBase<GameView>.Instance.btnFullA2.interactable = false;
        PanelBase<GameView>.Instance.btnFullW.interactable = false;
    }
}

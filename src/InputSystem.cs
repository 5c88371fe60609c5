/*
 * Turns tilt, arrow buttons, an on-screen wheel or the keyboard into steer, gas and brake values
 * on the RCC car controller each frame. SwitchController picks one mobile steering mode by setting
 * one of three flags and showing the matching control panel, and Update reads that flag. Brake
 * presses and releases switch the car between drift, braking and racing.
 */
using UnityEngine;

public class InputSystem : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the last InputSystem to wake becomes the shared instance.
    /// </summary>
    public static InputSystem Instance;

    public InputType controllType;
    public RCC_CarControllerV3 carController;

    [Header("Accelerometer")] //Gyro
    public float accelSensibility = 5f;
    private float accelSmooth = 1.5f;

    public Transform CameraTransform;
    [HideInInspector]
    public bool left, right;
    float motorInput, steerInput;
    int handBrake;
    bool gas, brake, reversing;
    public SteeringWheel steeringWheel;
    public GameObject wControll;
    public GameObject aControll;
    public GameObject gControll;
    Vector3 curAc;
    float GetAxisH;
    public bool accelInput;
    public bool arrowInput;
    public bool sWheelControl;
    Quaternion target;
    public AnimationCurve ani;
    void Awake()
    {
        Instance = this;
    }

    public void SwitchController(int i)
    {
        // All flags are cleared first, so values other than 0, 1 or 2 leave no steering mode
        // active.
        sWheelControl = false;  arrowInput = false; accelInput = false;
        if (i == 0)
        {

            wControll.SetActive(false);
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        if (i == 1)
        {
            wControll.SetActive(false);
            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }
        if (i == 2)
        {
            wControll.SetActive(true);
            aControll.SetActive(false);
            gControll.SetActive(false);
            sWheelControl = true;
        }
    }
    void Start()
    {
        // Start overrides any inspector value, so the keyboard branch of Update only runs if
        // controllType is changed after this.
        controllType = InputType.Mobile;
    }

    void Update()
    {
        if (controllType != InputType.Keyboard)
        {
            if (accelInput)
            {
                // Tilt steering is not clamped here: an acceleration x of 0.4 gives 0.6 normally
                // and 1.0 while drifting, when Brake raises accelSmooth to 2.5.
                carController.steerInput = Input.acceleration.x * accelSmooth;
            }
            else if (arrowInput)
            {
                if (left)
                {
                    carController.steerInput -= Time.deltaTime * 1.2f;
                    // Clamping to one side makes a direction change snap through zero: steer -0.5
                    // with right held becomes about -0.48, is clamped to 0, then climbs at 1.2 per
                    // second.
                    carController.steerInput = Mathf.Clamp(carController.steerInput, -1, 0);
                }
                if (right)
                {
                    carController.steerInput += Time.deltaTime * 1.2f;
                    carController.steerInput = Mathf.Clamp(carController.steerInput, 0, 1);
                }
                if (!left && !right)
                {
                    // With no arrow held, steering eases back toward center at a rate of 5 times
                    // deltaTime per frame.
                    carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * 5f);
                }
            }
            else if(sWheelControl)
            {
                carController.steerInput = steeringWheel.GetClampedValue(); 
            }
            if (gas)
            {
                carController.gasInput += Time.deltaTime * 3f;
            }

            if (brake)
            {
                // The brake only ramps up while moving in direction 1 below speed 30, and it cuts
                // gas.
                if (carController.direction == 1 && carController.CurrentSpeed < 30)
                {
                    carController.brakeInput += Time.deltaTime * 5f;

                    gas = false;
                    carController.gasInput = 0;
                }
            }

            // Keeps gas and brake within 0 to 1 after the ramps above.
            carController.gasInput = Mathf.Clamp01(carController.gasInput);
            carController.brakeInput = Mathf.Clamp01(carController.brakeInput);
        }
        else
        {
            carController.gasInput = Input.GetAxis("Vertical");
            carController.steerInput = Input.GetAxis("Horizontal");
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Brake(true);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                Brake(false);
            }
        }
    }

    public void Brake(bool state)
    {
        if (state)
        {
            brake = true;
            // A press while steering at least 0.05 above speed 40 starts a drift instead of
            // braking.
            if (Mathf.Abs(carController.steerInput) >= 0.05f && carController.CurrentSpeed > 40)
            {
                carController.SetDrift();
                accelSmooth = 2.5f;
            }
            else
            {
                carController.brakeInput = 1f;
            }
        }
        else
        {
            // Release restores racing mode, turns gas back on so Update ramps it at 3 per second,
            // and resets tilt sensitivity to 1.5.
            carController.brakeInput = 0;
            carController.SetRacing();
            brake = false;
            gas = true;
            carController.handbrakeInput = 0;
            accelSmooth = 1.5f;
        }
    }

    /// <summary>
    /// Same as Brake(bool), except that the caller's guideCanDrift flag, not steering and speed,
    /// decides between drift and full brake.
    /// </summary>
    public void Brake(bool state, bool guideCanDrift)
    {
        if (state)
        {
            brake = true;
            if (guideCanDrift)
            {
                carController.SetDrift();
                accelSmooth = 2.5f;
            }
            else
            {
                carController.brakeInput = 1f;
            }
        }
        else
        {
            carController.brakeInput = 0;
            carController.SetRacing();
            brake = false;
            gas = true;
            carController.handbrakeInput = 0;
            accelSmooth = 1.5f;
        }
    }
}

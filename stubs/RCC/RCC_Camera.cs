// Stand-in for Realistic Car Controller's RCC_Camera: keeps the camera at the player's car, by camera mode.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL }

    public static RCC_Camera Instance;
    public Camera cam;
    public Transform playerCar;
    public RCC_CarControllerV3 playerCarController;
    public CameraMode cameraMode;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void GetPlayerCar()
    {
        playerCarController = playerCar != null ? playerCar.GetComponent<RCC_CarControllerV3>() : null;
    }

    public void ChangeCamera()
    {
        cameraMode = cameraMode == CameraMode.TPS ? CameraMode.FPS : cameraMode == CameraMode.FPS ? CameraMode.WHEEL : CameraMode.TPS;
    }

    void LateUpdate()
    {
        if (cam == null || playerCar == null)
        {
            return;
        }
        Vector3 offset = cameraMode == CameraMode.TPS ? new Vector3(0f, 2.5f, -6f)
            : cameraMode == CameraMode.FPS ? new Vector3(0f, 1.2f, 0.2f) : new Vector3(0f, 0.4f, -1.5f);
        // In this stub the camera jumps to a fixed offset and takes the car's rotation each frame
        // with no smoothing, unlike RCC's camera, which follows the car with damping.
        cam.transform.position = playerCar.position + playerCar.rotation * offset;
        cam.transform.rotation = playerCar.rotation;
    }
}

/// <summary>
/// InputSystem.controllType: on-screen controls (tilt, arrows, wheel) or the keyboard axes.
/// </summary>
public enum InputType
{
    Mobile,
    Keyboard
}

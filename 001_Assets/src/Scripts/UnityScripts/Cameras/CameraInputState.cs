/// <summary>
/// Three input modes: mobile, gamepad and desktop.
/// </summary>
public enum CameraInputState
{
    MOBILE,
    GAMEPAD,
    DESKTOP
}

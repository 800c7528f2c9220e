using UnityEngine;

public class CameraViewHandler : MonoBehaviour
{
    /// <summary>
    /// Every access resolves through Singleton&lt;CameraViewHandler&gt;.Instance.
    /// </summary>
    public static CameraViewHandler get
    {
        get
        {
            return Singleton<CameraViewHandler>.Instance;
        }
    }

    // 2 cameras

    // Main camera tool(render buildings, terrein)
    public Camera main_camera;

    // Ui camera tool(render ui)
    public Camera ui_camera;

    // Current camera tool
    public Camera current_camera;

    public void MainCamera_MoveTouchDelta(Vector3 move_touch_delta)
    {
        // Vector2 conversion drops z, then x and y are negated: (3, -2, 5) gives (-3, 2, 0).
        Vector3 v = Vector2.Scale(move_touch_delta, -Vector2.one);
    }
}

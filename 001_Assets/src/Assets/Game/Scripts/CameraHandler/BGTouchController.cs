using System;

/// <summary>
/// Per-pointer state. Every vector starts at zero and every object reference at null until set.
/// </summary>
public class TouchData
{
    /// <summary>
    /// Current touch position.
    /// </summary>
    public UnityEngine.Vector2 pos = UnityEngine.Vector2.zero;
    /// <summary>
    /// Last touch position.
    /// </summary>
    public UnityEngine.Vector2 lastPos = UnityEngine.Vector2.zero;
    /// <summary>
    /// Movement delta since the last update.
    /// </summary>
    public UnityEngine.Vector2 delta = UnityEngine.Vector2.zero;
    /// <summary>
    /// Total movement delta since the touch operation began.
    /// </summary>
    public UnityEngine.Vector2 totalDelta = UnityEngine.Vector2.zero;
    /// <summary>
    /// Camera that finally ended a press event.
    /// </summary>
    public UnityEngine.Camera pressedCam;
    /// <summary>
    /// Last game object under the touch or mouse.
    /// </summary>
    public UnityEngine.GameObject last;
    /// <summary>
    /// Game object under the touch or mouse.
    /// </summary>
    public UnityEngine.GameObject current;
    /// <summary>
    /// Game object that was pressed during the last touch.
    /// </summary>
    public UnityEngine.GameObject pressed;
    /// <summary>
    /// Game object that is being dragged.
    /// </summary>
    public UnityEngine.GameObject dragged;
    /// <summary>
    /// Time of the last click.
    /// </summary>
    public float clickTime = 0f;
    /// <summary>
    /// Whether the touch event will be used.
    /// </summary>
    public Boolean touchBegan = true;
    /// <summary>
    /// Unlike touchBegan, which starts true, the press and drag flags both start false.
    /// </summary>
    public Boolean pressStarted = false;
    public Boolean dragStarted = false;
}

/// <summary>
/// A swipe's direction: none, left or right.
/// </summary>
public enum TouchSwipeState
{
    NONE,
    LEFT,
    RIGHT
}

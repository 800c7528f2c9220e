/*
 * ITouchProvider whose Process does nothing and whose currentTouchData exposes the private field
 * read-only.
 */
using UnityEngine;

public class TouchMobile : ITouchProvider
{
    private TouchData _currentTouchData;

    public TouchData currentTouchData
    {
        get
        {
            return _currentTouchData;
        }
    }

    public void Process()
    {
    }
}

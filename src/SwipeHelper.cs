/*
 * Classifies a drag as None, Up, Down, Left or Right from its normalized direction, testing the
 * vertical component first.
 */
using UnityEngine;

public class SwipeHelper
{
    public static Swipe GetSwipeDirection(Vector2 startPosition, Vector2 endPosition, float deadZone = 0)
    {
        Vector2 diff = endPosition - startPosition;
        float magnitude = diff.magnitude;
        // A drag no longer than deadZone counts as no swipe; with deadZone 0, only a zero-length
        // drag is rejected.
        if (magnitude <= deadZone)
        {
            return Swipe.None;
        }
        diff.Normalize();
        if (diff.y > 0.5f)
        {
            return Swipe.Up;
        }
        else if (diff.y < -0.5f)
        {
            return Swipe.Down;
        }
        else if (diff.x > 0.5f)
        {
            return Swipe.Right;
        }
        else if (diff.x < 0.5f)
        {
            return Swipe.Left;
        }
        return Swipe.None;
    }
}

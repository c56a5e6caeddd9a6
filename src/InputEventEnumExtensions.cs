/*
 * Reports whether an input event type is one of the three touch types: down, up or double tap.
 */
using UnityEngine;
public static class InputEventEnumExtensions
{
    public static bool IsTouchEvent(this InputEventType _event)
    {
        switch(_event)
        {
            case InputEventType.TouchDown:
            case InputEventType.TouchUp:
            case InputEventType.TouchDoubleTap:
                return true;
            default:
                return false;
        }
    }
}

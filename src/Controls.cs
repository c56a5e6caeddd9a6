/// <summary>
/// Static input settings where MouseMode and TouchMode share one flag, so they are always
/// opposites.
/// </summary>
public static class Controls
{
    static bool swipeToMove;
    /// <summary>
    /// Defaults to touch, so MouseMode starts false.
    /// </summary>
    static bool touchMode = true;
    public static bool MouseMode
    {
        get => !touchMode;
        set => touchMode = !value;
    }

    public static bool TouchMode
    {
        get => touchMode;
        set => touchMode = value;
    }

    public static bool SwipeToMove
    {
        get => swipeToMove;
        set => swipeToMove = value;
    }
}

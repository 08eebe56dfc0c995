namespace Global.UI
{
    /// <summary>
    /// Sound a ButtonEvent plays on a tap; None plays nothing.
    /// </summary>
    public enum ButtonSound
    {
        None,
        TapNext,
        TapBack,
    }
}

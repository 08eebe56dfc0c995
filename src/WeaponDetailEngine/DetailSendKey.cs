namespace WeaponDetailEngine
{
    /// <summary>
    /// 武器詳細のイベントキー: the member name is sent to the detail state machine.
    /// </summary>
    public enum DetailSendKey
    {
        Spec,
        Profile,
        Ridy,
        Zoom,
    }
}

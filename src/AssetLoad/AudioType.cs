namespace AssetLoad
{
    /// <summary>
    /// Kind of audio package; it picks the package and clip names in AudioLoader.
    /// </summary>
    public enum AudioType
    {
        BGM,
        SE,
        Voice,
    }
}

namespace TitleEngine
{
    using UnityEngine;

    /// <summary>
    /// The title scene's pending scene load, shared by the title steps.
    /// </summary>
    public interface ITitleState
    {
        AsyncOperation AsyncLoad { get; set; }
    }
}

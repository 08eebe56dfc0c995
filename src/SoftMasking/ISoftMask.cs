using UnityEngine;

namespace SoftMasking {
/// <summary>
/// Represents soft mask.
/// </summary>
public interface ISoftMask {
    /// <summary>
    /// Is mask valid and can be used for masking.
    /// </summary>
    bool isAlive { get; }
    /// <summary>
    /// Is mask enabled at the moment.
    /// </summary>
    bool isMaskingEnabled { get; }
    /// <summary>
    /// Return replacement for original material.
    /// </summary>
    Material GetReplacement(Material original);
    /// <summary>
    /// Release replacement acquired earlier from GetReplacement.
    /// </summary>
    void ReleaseReplacement(Material replacement);
    /// <summary>
    /// Walks the children of the given transform so that newly added graphics also get the mask
    /// applied; its exact behavior is not shown.
    /// </summary>
    void UpdateTransformChildren(Transform transform);
}
}

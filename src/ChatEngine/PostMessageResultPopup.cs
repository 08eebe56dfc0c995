/*
 * Adds nothing to PopupWrapper, so it shows only a title and its contents.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class PostMessageResultPopup : PopupWrapper
    {
        
    }
}

/*
 * On destruction, passes the texture shown by the attached RawImage to Unloader.Texture.
 */
using UnityEngine;
using UnityEngine.UI;
using AssetLoad;

namespace Menu 
{
    public class DisposeRawImageTexture : MonoBehaviour
    {
        void OnDestroy()
        {
            Unloader.Texture(this.GetComponent<RawImage>().texture);
        }
    }
}

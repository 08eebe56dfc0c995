/*
 * On destruction, hands the sibling UITexture's main texture to the asset unloader.
 */
using UnityEngine;

public class TextureDispose : MonoBehaviour {

	void OnDestroy()
	{
		AssetLoad.Unloader.Texture(GetComponent<UITexture>().mainTexture);
	}
}

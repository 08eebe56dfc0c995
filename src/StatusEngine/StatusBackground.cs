/*
 * Shows a background texture loaded from a bundle while active, and releases its material when
 * hidden.
 */
using UnityEngine;
using System.Collections;
using AssetLoad;
using Nordatro;

namespace StatusEngine
{
	/// <summary>
	/// ステータスシーンのみ表示する背景
	/// </summary>
	public class StatusBackground : MonoBehaviour 
	{
		[SerializeField] UITexture texture;
		IEnumerator setup;

		public void SetActive(bool value)
		{
			// Work happens only on a real change, so repeated calls with the same value don't
			// restart the load.
			if(gameObject.activeSelf!=value)
			{
				if(setup!=null)
				{
					// Disposing the stopped enumerator runs the using block's dispose, so an
					// unfinished load still releases its asset.
					StopCoroutine(setup);
					((System.IDisposable)setup).Dispose();
					setup=null;
				}
				gameObject.SetActive(value);
				if(value)
				{
					// The coroutine starts after activation because an inactive object can't run
					// coroutines.
					setup=Setup();
					StartCoroutine(setup);
				}
				else
				{
					 Unloader.Material(texture.material);
					texture.material=null;
					texture.mainTexture=null;
				}
			}
		}

		IEnumerator Setup()
		{
			using(var asset= new BackgroundParts(0))
			{
				var load=asset.LoadBundle();
				// The bundle load is stepped by hand, one frame per MoveNext, instead of yielding
				// the nested coroutine.
				while(load.MoveNext())
				{
					yield return null;
				}
				var name="detail_weapon";
				texture.material=asset.LoadYCgACo(name);
				texture.mainTexture=texture.material.GetLuminanceTex();
			}
		}
	}
}

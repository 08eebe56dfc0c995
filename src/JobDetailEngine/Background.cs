/*
 * Loads a background texture from an asset bundle in a coroutine, shows it on a UI texture and
 * fades its alpha with LeanTween. Load starts loading, Unload stops it and releases the texture,
 * and FadeAlpha cancels any running fade first.
 */
namespace JobDetailEngine {
	using System;
	using System.Collections;
	
	using UnityEngine;
	
	public class Background : MonoBehaviour {
		[SerializeField]
		private UITexture uiTexture;
		
		
		
		IEnumerator setup;
		
		LTDescr fadeAlpha;
		
		public void SetActive(bool value){
			gameObject.SetActive(value);
		}
		
		public void Load(){
			setup=Setup();
			StartCoroutine(setup);
		}
		
		IEnumerator Setup(){
			using(var asset=new AssetLoad.BackgroundParts(0)){
				var load=asset.LoadBundle();
				while(load.MoveNext()){ yield return null; }

				var name="detail_weapon";
				uiTexture.mainTexture=(Texture)asset.LoadTexture(name);
			}
		}
		
		public void Unload(){
			// Disposing the stopped iterator runs the using block's Dispose on the asset loader if
			// loading was still under way.
			if(setup!=null){
				StopCoroutine(setup);
				((IDisposable)setup).Dispose();
				setup=null;
			}
			
			if(uiTexture.mainTexture!=null){
				AssetLoad.Unloader.Texture(uiTexture.mainTexture);
				uiTexture.mainTexture=null;
			}
		}
		
		public void FadeAlpha(float alpha,float time,Action onComplete=null){
			if(fadeAlpha!=null){
				fadeAlpha.cancel();
				fadeAlpha=null;
			}

			// A zero or negative time sets alpha at once and calls onComplete synchronously.
			if(0f<time){
				fadeAlpha=LeanTween.alpha(uiTexture,alpha,time);
				fadeAlpha.setOnComplete( ()=>{
					fadeAlpha=null;
					if(onComplete!=null){ onComplete(); }
				});
			}
			else{
				uiTexture.alpha=alpha;
				if(onComplete!=null){ onComplete(); }
			}
		}
	}
}

/*
 * Cross-fades two textures in a loop. Start shows the first texture and hides the second, then
 * plays a DOTween sequence that Update starts again every 2.1 seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace ViralCampaignEngine{
	public class LoginBonusNPCs : MonoBehaviour {
	
		[SerializeField]private UITexture firstTexture;
		[SerializeField]private UITexture secondTexture;
		//----------------------------------------------
		private float timer;
		//-----------------------------------------------------
		private void Start()
		{
			firstTexture.alpha = 1f;
			secondTexture.alpha = 0f;
			Alpha ();
		}
		private void Update()
		{
			timer += Time.deltaTime;

			// One sequence lasts 2.0 s, so a restart at 2.1 s leaves a short pause between runs.
			// Resetting to 0 drops any time past 2.1.
			if (timer >= 2.1f) {
				Alpha ();
				timer = 0;
			}
		}
		private void Alpha()
		{
			Sequence sequence = DOTween.Sequence();
			// The getters return constants, so each tween starts from a fixed 1 or 0, not from the
			// texture's current alpha.
			Tweener alfa = DOTween.To( () => 1f,                             
			                          (float v) => firstTexture.alpha = v,
			                          0f,                                
			                          0.5f );
			Tweener bravo = DOTween.To( () => 0f,           
			                           (float v) => firstTexture.alpha = v,
			                           1f,   
			                           0.5f );
			Tweener charlie = DOTween.To( () => 1f,                             
			                           (float v) => secondTexture.alpha = v,
			                           0f,                                
			                           0.5f );
			Tweener delta = DOTween.To( () => 0f,           
			                            (float v) => secondTexture.alpha = v,
			                            1f,   
			                            0.5f );
			// Appended tweens play one after another, each taking 0.5 s: the first texture fades
			// out and back in, then the second does the same.
			sequence
				.Append(alfa)
				.Append(bravo)
				.Append(charlie)
				.Append(delta);
			sequence.Play();
		}
	}
}

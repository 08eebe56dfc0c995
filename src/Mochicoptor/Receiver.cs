/*
 * Each tap reverses the player's horizontal direction by tweening Accelerator over 1.15 s. The
 * target is -0.01 when Accelerator is zero or positive, else 0.01, and the value is mirrored into
 * Mochi.Coef.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mochicoptor
{
	public class Receiver : MonoBehaviour
	{
		private void OnClick(){
			float time = 1.15f;
			float coef = 1f;
			// This stops every active LeanTween tween, not just an earlier turn.
			LeanTween.cancelAll();
			if(player.Accelerator >= 0){
				LeanTween.value(player.gameObject, (float v) => {
					player.Accelerator = v;
					mochi.Coef = v * coef;
				}, player.Accelerator, -0.01f, time);
			}else{
				LeanTween.value(player.gameObject, (float v) => {
					player.Accelerator = v;
					mochi.Coef = v * coef;
				}, player.Accelerator, 0.01f, time);
			}
		}
		[SerializeField]
		private Player player;
		[SerializeField]
		private Mochi mochi;

	}

}

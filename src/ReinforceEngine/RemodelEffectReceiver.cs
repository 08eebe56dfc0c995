/*
 * On click, skips the generic UI effect first, then the remodel cut-in.
 */
using UnityEngine;
using DG.Tweening;

namespace ReinforceEngine
{
	public class RemodelEffectReceiver : MonoBehaviour
	{
		[SerializeField]
		private RemodelCutinEffect effect;
		[SerializeField]
		private Menu.UIEffect uiEffect;

		private void OnClick()
		{
			uiEffect.SkipEffect();
			effect.SkipEffect();
		}
	}
}

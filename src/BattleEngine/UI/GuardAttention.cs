using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	/// <summary>
	/// ガード表示: SetAttention(guard, attention) shows the held guard, and with attention the mark
	/// that the guard has no effect (the weapon is empty or mezzed, see CanvasRoot.GuardEnable).
	/// </summary>
	public class GuardAttention : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] GameObject guardOn;
		[SerializeField] GameObject attention;
		[SerializeField] RectTransform effectParent;
		[SerializeField] GameObject effectPrefab;

		private GameObject effect;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Builds the guard glow under effectParent once, drawn on the UI sorting layer like the
		/// blaze drive's glow, and starts hidden.
		/// </summary>
		public void SetupEffect()
		{
			if (effect == null && effectPrefab != null)
			{
				effect = Instantiate(effectPrefab) as GameObject;
				effect.layer = this.gameObject.layer;
				Transform t_effect = effect.transform;
				t_effect.SetParent(effectParent);
				t_effect.localPosition = Vector3.zero;
				t_effect.localScale = Vector3.one;
				t_effect.rotation = Quaternion.identity;

				Renderer mr = effect.GetComponent<Renderer>();
				if (mr != null)
				{
					mr.sortingLayerName = "UI";
					mr.sortingOrder = 2;
				}
			}
			SetAttention(false, false);
		}

		public void SetAttention(bool guard, bool isAttention)
		{
			guardOn.SetActive(guard);
			attention.SetActive(guard && isAttention);
			if (effect != null)
			{
				// The glow shows only while the guard really takes effect.
				effect.SetActive(guard && !isAttention);
			}
			if (animator != null && animator.isActiveAndEnabled)
			{
				animator.SetBool("IsGuard", guard);
				animator.SetBool("IsAttention", guard && isAttention);
			}
		}
	}
}

/*
 * Animates the change from the area list to a chosen area. SetArea places the chosen card at the
 * tapped position, and SetEffect prepares a hidden particle effect. PlayMove slides the list away,
 * flies the card off, shows the effect and fades in a white mask. PlayOpen fades the mask out, and
 * Reset restores the list. Component references are looked up lazily and cached.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;

	public class AreaTween : MonoBehaviour 
	{
		[SerializeField] AreaSelect areaSelect;
		[SerializeField] RectTransform listFade;
		[SerializeField] RectTransform particle;
		[SerializeField] Image whiteMask;

		RectTransform selectItem;
		Canvas parentCanvas;
		CanvasGroup listGroup;
		Animator effectAnimator;


		void Update()
		{
			// Hides the effect after its current animator state has played once.
			if(effectAnimator != null && effectAnimator.isActiveAndEnabled)
			{
				AnimatorStateInfo info = effectAnimator.GetCurrentAnimatorStateInfo(0);
				if(1.0f < info.normalizedTime) effectAnimator.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Caches components on first use; each public method except PlayOpen calls this first.
		/// </summary>
		void Init()
		{
			if(selectItem == null) selectItem = areaSelect.GetComponent<RectTransform>();
			if(listGroup == null) listGroup = listFade.GetComponent<CanvasGroup>();
			if(parentCanvas == null) parentCanvas = GetComponentInParent<Canvas>();
		}

		public void SetArea(Model.UserArea uArea, Vector3 pos)
		{
			Init();

			selectItem.position = pos;
			// Clears the scale and rotation that an earlier PlayMove left on the card.
			selectItem.localScale = Vector3.one;
			selectItem.localRotation = Quaternion.identity;
			selectItem.gameObject.SetActive(true);

			areaSelect.Setup(uArea);
		}

		public void SetEffect(GameObject obj)
		{
			Init();

			// Only one effect exists at a time, so any previous one is destroyed first.
			DestroyEffect();

			GameObject effect	= GameObject.Instantiate(obj);
			Transform trans		= effect.transform;
			trans.SetParent(particle);
			trans.localPosition = Vector3.zero;
			trans.localScale	= Vector3.one * 2;

			Renderer renderer	= effect.GetComponent<Renderer>();
			renderer.sortingLayerID	= parentCanvas.sortingLayerID;
			// Sorted one step above the parent canvas, so the effect draws in front of the UI.
			renderer.sortingOrder	= parentCanvas.sortingOrder + 1;

			// Starts hidden; PlayMove shows it midway through the sequence.
			effect.SetActive(false);
			effectAnimator = effect.GetComponent<Animator>();
		}

		public void DestroyEffect()
		{
			if(effectAnimator != null)
			{
				Destroy(effectAnimator.gameObject);
				effectAnimator = null;
			}
		}

		/// <summary>
		/// Needs SetEffect to have run first, because the callback uses effectAnimator. Timing:
		/// about 0.67 s of list exit and card tilt, 0.83 s of card flight, the effect shown at
		/// about 1.5 s, 0.83 s of waiting, then a 0.53 s fade to white, about 2.87 s in total.
		/// </summary>
		public Tween PlayMove()
		{
			Init();

			whiteMask.gameObject.SetActive(true);
			whiteMask.color = new Color(1,1,1,0);

			var a1 = listFade.DOAnchorPos(new Vector2(-500,0), 0.5f).SetEase(Ease.InQuad);
			var a2 = listGroup.DOFade(0, 0.5f).SetEase(Ease.InQuad);
			var a3 = selectItem.DOScale(Vector3.one*1.3f, 0.6666667f).SetEase(Ease.OutQuad);
			var a4 = selectItem.DORotate(new Vector3(0,0,10), 0.6666667f).SetEase(Ease.OutQuad);
			var b1 = selectItem.DOAnchorPos(new Vector2(0,420), 0.8333333f).SetEase(Ease.InQuad);
			var b2 = selectItem.DOScale(Vector3.zero, 0.8333333f).SetEase(Ease.InQuad);
			var b3 = selectItem.DORotate(new Vector3(0,0,-40), 0.8333333f).SetEase(Ease.InQuad);
			var c1 = whiteMask.DOFade(1, 3.2f/6);

			var move = DOTween.Sequence();
			// Append starts a new phase after the previous one; Join runs a tween alongside the
			// last appended one.
			move.Append(a1);
			move.Join(a2);
			move.Join(a3);
			move.Join(a4);
			move.Append(b1);
			move.Join(b2);
			move.Join(b3);
			move.AppendCallback(()=>
				{
					effectAnimator.gameObject.SetActive(true);
				});
			move.AppendInterval(5f/6);
			move.Append(c1);
			move.Play();

			return move;
		}

		public Tween PlayOpen()
		{
			var t1 = whiteMask.DOFade(0, 0.4f);
			return t1;
		}

		/// <summary>
		/// Leaves the white mask and the chosen card hidden, and puts the list back in place at
		/// full opacity.
		/// </summary>
		public void Reset()
		{
			Init();

			listGroup.alpha			= 1;
			listFade.anchoredPosition	= Vector2.zero;
			whiteMask.gameObject.SetActive(false);
			selectItem.gameObject.SetActive(false);
		}
	}
}

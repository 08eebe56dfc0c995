/*
 * Enemy view in the battle UI. It wraps an EnemyBone's wait, damage and dead animations, fits a
 * GraphicCast hit area to the enemy's rendered bounds, and forwards taps to TopPriorityAction.
 * SetScale rescales the bone and then re-fits the hit area. KillFade plays a squash, shake and
 * fade, then calls back. Clear drops the tap action before destroying the object.
 */
namespace BattleEngine.UI
{
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using DG.Tweening;
	using DG.Tweening.Core;
	using DG.Tweening.Plugins.Options;
	
	public class Adversarial : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		private const string WaitAnimationName = "wait";
		private const string DamageAnimationName = "damage";
		private const string DeadAnimationName = "dead";
		
		[SerializeField] EnemyBone enemyBone = null;
		[SerializeField] GraphicCast graphicCast = null;
		
		private RectTransform _transform = null;
		private RectTransform _graphicRect = null;
		
		public RectTransform Transform { get { return _transform == null ? _transform = GetComponent<RectTransform>() : _transform; }}
		public RectTransform GraphicRect { get { return _graphicRect == null ? _graphicRect = graphicCast.GetComponent<RectTransform>() : _graphicRect; }}
		public EnemyBone Bone { get { return this.enemyBone; }}
		// 最優先実行処理
		public System.Action TopPriorityAction { get; set; }
		// 中心位置
		public Vector3 CenterPosition { get { return Bone.Renderer.bounds.center; }}
		// ドロップ位置
		public Vector3 DropPosition { get { return enemyBone.DropTransform != null ? enemyBone.DropTransform.position : CenterPosition; }}

		/// <summary>
		/// Centres the hit area on the renderer bounds and converts world size to local size, e.g.
		/// bounds.x 200, lossyScale.x 2, localScale.x 0.5 gives width 50. An axis whose lossy scale
		/// is zero or negative keeps its old size. Nothing changes when there is no renderer.
		/// </summary>
		public void SetBoundsSize()
		{
			if(Bone.Renderer != null)
			{
				Vector3 bounds = Bone.Renderer.bounds.size;
				Vector3 scale = Bone.BoneTransform.lossyScale;
				
				// 配置
				GraphicRect.position = Bone.Renderer.bounds.center;
				// サイズ
				Vector2 sizeDelta = GraphicRect.sizeDelta;
				if(0f < scale.x) { sizeDelta.x = (bounds.x / scale.x) * Bone.BoneTransform.localScale.x; }
				if(0f < scale.y) { sizeDelta.y = (bounds.y / scale.y) * Bone.BoneTransform.localScale.y; }
				GraphicRect.sizeDelta = sizeDelta;
			}
		}

		#region IPointerHandler

		public void OnPointerDown(PointerEventData eventData) { /* NOP */ }
		public void OnPointerUp(PointerEventData eventData) { /* NOP */ }
		/// <summary>
		/// Only a click acts. The down and up handlers are empty.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if(this.TopPriorityAction != null) { this.TopPriorityAction(); }
		}

		#endregion

		public void SetScale(float value) { enemyBone.SetScale(value); SetBoundsSize(); }
		public void SelectEnable(bool flag) { graphicCast.enabled = flag; }

		public void PlayWaitRandom()
		{
			// Starts the wait loop at a random point from 0 to 8 so enemies set up together are
			// not in step.
			Bone.SetTime(WaitAnimationName, Random.Range(0f, 8f));
			PlayWait();
		}

		public void ForceWait()
		{
			Bone.Resume();
			Bone.Play(WaitAnimationName);
		}

		public void PlayWait()
		{
			this.Bone.CrossFade(WaitAnimationName);
		}

		public void PlayDamage()
		{
			// Damage only interrupts the wait loop, and only while the bone is not paused. A hit
			// during the dead or damage animation plays nothing. Wait is queued to fade back in
			// afterwards.
			if(IsPlayingWait() && !Bone.IsPause)
			{
				Bone.Play(DamageAnimationName);
				Bone.CrossFadeQueued(WaitAnimationName);
			}
		}

		public void PlayDead()
		{
			Bone.Play(DeadAnimationName);
		}

		public bool IsPlayingWait()
		{
			return Bone.IsPlaying(WaitAnimationName);
		}

		public bool IsPlayingDamage()
		{
			return Bone.IsPlaying(DamageAnimationName);
		}

		/// <summary>
		/// First squashes to (1.2, 0.7) in 0.1s, then stretches to (0, 2) over 1.5s. A 2s shake
		/// runs alongside. At 0.5s the material's alpha begins fading from 1 to 0 over 1s. The
		/// sequence lasts 2s, the length of the shake, and then calls onComplete with no null
		/// check.
		/// </summary>
		public void KillFade(System.Action onComplete)
		{
			Transform t = transform;
			DG.Tweening.Sequence innerSequence = DOTween.Sequence()
				.Append(t.DOScale(new Vector3(1.2f, 0.7f, 1f), 0.1f))
				.Append(t.DOScale(new Vector3(0f, 2f, 1f), 1.5f));
			TweenerCore<Color, Color, ColorOptions> colorTween = DOTween.To(
				() => new Color(0.5f, 0.5f, 0.5f, 1f), 
				(Color color) => { Bone.SetMaterialColor(color); }, 
				new Color(0.5f, 0.5f, 0.5f, 0f), 
				1.0f);
			
			DG.Tweening.Sequence sequence = DOTween.Sequence();
			sequence.Append(innerSequence);
			sequence.Join(t.DOShakePosition(2f, 20f, 300, 90f));
			sequence.Insert(0.5f, colorTween);
			sequence.OnComplete(
				() => { onComplete(); }
			);
		}
		public void Inactive() { gameObject.SetActive(false); }
		public void Clear()
		{
			TopPriorityAction = null;
			Destroy(gameObject);
		}
	}
}

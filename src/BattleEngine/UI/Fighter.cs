using UnityEngine;
using DG.Tweening;
using Nordatro;

namespace BattleEngine.UI
{
	/// <summary>
	/// プレイヤーの戦闘モーション (the player's counterpart of Adversarial): sits on the motion prefab
	/// beside its FighterBone and plays the named clips. A Play method's flag queues the clip after
	/// the one that is playing instead of starting it at once.
	/// </summary>
	public class Fighter : MonoBehaviour
	{
		private const string SetupAnimationName = "setup";
		private const string WaitAnimationName = "wait";
		private const string AttackAnimationName = "attack";
		private const string GuardAnimationName = "guard";
		private const string BlazeAnimationName = "blaze";
		private const string VictoryAnimationName = "victory";
		private const int AttackCount = 3;

		[SerializeField] FighterBone fighterBone = null;

		private Transform _transform = null;
		private Bounds localBounds;
		private Color color = Color.white;

		public Transform Transform { get { return _transform == null ? _transform = transform : _transform; } }
		public FighterBone Bone { get { return fighterBone == null ? fighterBone = GetComponent<FighterBone>() : fighterBone; } }

		/// <summary>
		/// A random point on the body as it was measured by SetBoundsSize, in world space (where
		/// damage numbers and hit effects appear).
		/// </summary>
		public Vector3 RandomPosition
		{
			get
			{
				Vector3 local = new Vector3(
					Random.Range(localBounds.min.x, localBounds.max.x),
					Random.Range(localBounds.min.y, localBounds.max.y),
					0f);
				return Transform.TransformPoint(local);
			}
		}

		public void SetActive(bool value) { gameObject.SetActive(value); }

		/// <summary>
		/// Measures the renderer bounds in this object's local space; RandomPosition picks from them.
		/// </summary>
		public void SetBoundsSize()
		{
			if (Bone.Renderer == null) { return; }
			Bounds bounds = Bone.Renderer.bounds;
			Vector3 min = Transform.InverseTransformPoint(bounds.min);
			Vector3 max = Transform.InverseTransformPoint(bounds.max);
			localBounds = new Bounds((min + max) * 0.5f, Vector3.zero);
			localBounds.Encapsulate(min);
			localBounds.Encapsulate(max);
		}

		/// <summary>
		/// The weapon's motion speeds for the first, second and third attack.
		/// </summary>
		public void SetAttackSpeed(float speed1, float speed2, float speed3)
		{
			float[] speeds = { speed1, speed2, speed3 };
			for (int i = 0; i < AttackCount; i++)
			{
				// A speed of zero or less keeps the clip's own speed.
				if (0f < speeds[i]) { Bone.Speed(AttackName(i + 1), speeds[i]); }
			}
		}

		/// <summary>
		/// The bounds are measured again after scaling, because the renderer bounds change with it.
		/// </summary>
		public void SetScale(float value) { Bone.SetScale(value); SetBoundsSize(); }

		public void SetColor(Color value)
		{
			color = value;
			if (Bone.Renderer != null) { Bone.Renderer.material.color = value; }
		}

		public Tween HideAlphaTween()
		{
			Color to = color;
			to.a = 0f;
			return DOTween.To(() => color, SetColor, to, 0.3f);
		}

		public void Stop() { Bone.Stop(); }

		public void ForceWait()
		{
			Bone.Resume();
			Bone.Play(WaitAnimationName);
		}

		public void PlaySetup() { Bone.Play(SetupAnimationName); }

		public void PlayWait(bool queued)
		{
			if (queued) { Bone.CrossFadeQueued(WaitAnimationName); }
			else { Bone.CrossFade(WaitAnimationName); }
		}

		public void PlayAttack(int count, bool queued) { Play(AttackName(count), queued); }
		public void PlayGuard(bool queued) { Play(GuardAnimationName, queued); }
		public void PlayBlaze(bool queued) { Play(BlazeAnimationName, queued); }
		public void PlayVictory(bool queued) { Play(VictoryAnimationName, queued); }

		public bool IsPlayingWait() { return Bone.IsPlaying(WaitAnimationName); }
		public bool IsPlayingAttack(int count) { return Bone.IsPlaying(AttackName(count)); }
		public bool IsPlayingBlaze() { return Bone.IsPlaying(BlazeAnimationName); }
		public bool IsPlayingVictory() { return Bone.IsPlaying(VictoryAnimationName); }

		private void Play(string clip, bool queued)
		{
			if (queued) { Bone.PlayQueued(clip); }
			else { Bone.Play(clip); }
		}

		/// <summary>
		/// Chains longer than three start again from the first attack.
		/// </summary>
		private static string AttackName(int count)
		{
			int number = ((Mathf.Max(1, count) - 1) % AttackCount) + 1;
			return AttackAnimationName + number;
		}
	}
}

// Replacement for the SmoothMoves plug-in: BoneAnimation, which plays named clips for their length, queues them and fires their user triggers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public bool playAutomatically = true;
		public TextureAtlas[] textureAtlases = new TextureAtlas[0];
		public AnimationClipSM_Lite[] mAnimationClips = new AnimationClipSM_Lite[0];
		public BoneSource[] mBoneSource = new BoneSource[0];
		public Material[] mMaterialSource = new Material[0];

		sealed class Playing
		{
			public AnimationClipSM_Lite clip;
			public AnimationState state;
			public float t, lastSpeed;
		}

		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		UserTriggerDelegate triggers;
		Playing current;

		public bool isPlaying { get { return current != null; } }

		void Start()
		{
			if (playAutomatically && mAnimationClips.Length > 0) Play(mAnimationClips[0].animationName);
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate del) { triggers += del; }

		public int GetClipCount() { return mAnimationClips.Length; }
		public string GetAnimationClipName(int index) { return mAnimationClips[index].animationName; }

		AnimationClipSM_Lite Clip(string name)
		{
			foreach (AnimationClipSM_Lite c in mAnimationClips) if (c.animationName == name) return c;
			return null;
		}

		// The state of a clip; a name with no clip data gets a one-second clip so it still plays and ends.
		public AnimationState this[string name]
		{
			get
			{
				if (states.TryGetValue(name, out AnimationState s)) return s;
				AnimationClipSM_Lite c = Clip(name);
				if (c == null)
				{
					c = new AnimationClipSM_Lite { animationName = name };
					var list = new List<AnimationClipSM_Lite>(mAnimationClips) { c };
					mAnimationClips = list.ToArray();
				}
				s = new AnimationState { name = name, clip = new AnimationClip { name = name, length = c.length, wrapMode = c.wrapMode }, wrapMode = c.wrapMode };
				states[name] = s;
				return s;
			}
		}

		public bool Play(string name)
		{
			if (string.IsNullOrEmpty(name)) return false;
			queued.Clear();
			Begin(name);
			return true;
		}
		public AnimationState PlayQueued(string name)
		{
			if (current == null) Begin(name);
			else queued.Enqueue(name);
			return this[name];
		}
		/// <summary>
		/// Switches to the clip at once with no blending, unlike SmoothMoves, which crossfades as
		/// Unity's Animation does.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }

		public void Stop()
		{
			queued.Clear();
			if (current != null) current.state.enabled = false;
			current = null;
		}
		public bool IsPlaying(string name) { return current != null && current.clip.animationName == name; }

		void Begin(string name)
		{
			if (current != null) current.state.enabled = false;
			AnimationState s = this[name];
			s.enabled = true;
			s.time = 0f;
			current = new Playing { clip = Clip(name), state = s, t = 0f, lastSpeed = s.speed };
		}

		void Update()
		{
			if (current == null) return;
			Playing p = current;
			AnimationState s = p.state;
			// The time moves at the state's speed; a speed of 0 holds it (the game pauses clips that way).
			float before = p.t;
			if (s.speed != p.lastSpeed) { p.lastSpeed = s.speed; if (s.speed != 0f) s.time = p.t; }
			if (s.speed != 0f) p.t = s.time;
			float len = Math.Max(0.0001f, p.clip.length);
			bool loops = p.clip.wrapMode == WrapMode.Loop || p.clip.wrapMode == WrapMode.PingPong;
			FireTriggers(p.clip, before / len, p.t / len, loops);
			if (loops || p.clip.wrapMode == WrapMode.ClampForever || p.t < len) return;
			s.enabled = false;
			current = null;
			if (queued.Count > 0) Begin(queued.Dequeue());
		}

		void FireTriggers(AnimationClipSM_Lite clip, float from, float to, bool loops)
		{
			if (triggers == null || clip.userTriggers.Count == 0 || to <= from) return;
			foreach (UserTriggerEvent e in clip.userTriggers.ToArray())
			{
				float n = e.normalizedTime;
				bool hit = false;
				for (float k = Mathf.Floor(from); k <= to && !hit; k += 1f)
				{
					if (!loops && k > 0f) break;
					hit = n + k > from && n + k <= to || (from == 0f && n == 0f && k == 0f);
				}
				if (!hit) continue;
				e.animationName = clip.animationName;
				try { triggers(e); }
				catch (Exception ex) { Debug.LogException(ex); }
			}
		}

		public void HideBone(string boneName, bool hide)
		{
			foreach (BoneSource b in mBoneSource)
				if (b.boneName == boneName && b.boneTransform != null) b.boneTransform.gameObject.SetActive(!hide);
		}

		// Swapping textures only changes which atlas image a bone draws; nothing is drawn here, so there is nothing to do.
		public void SwapBoneTexture(string boneName, string originalAtlasGUID, string originalTextureGUID, string newAtlasGUID, string newTextureGUID) { }
		public void SwapAnimationBoneTexture(string clipName, string boneName, string originalAtlasGUID, string originalTextureGUID, string newAtlasGUID, string newTextureGUID) { }
		/// <summary>
		/// Builds nothing here, unlike SmoothMoves, which builds the bone mesh.
		/// </summary>
		public void GenerateMesh() { }
	}
}

// Replacement for the SmoothMoves plug-in: AnimationClipSM_Lite and BoneSource, the clip and bone records held by a BoneAnimation.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	[System.Serializable]
	public class AnimationClipSM_Lite
	{
		public string animationName;
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Once;
		// The clip's user triggers, each at its normalized time.
		public List<UserTriggerEvent> userTriggers = new List<UserTriggerEvent>();
	}

	[System.Serializable]
	public class BoneSource
	{
		public string boneName;
		public Transform boneTransform;
	}
}

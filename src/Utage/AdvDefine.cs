/*
 * Shared definitions for the adventure engine: sound channels, languages, when a voice stops, and
 * tween animation kinds. SoundType.Max is 4 and iTweenType.Max is 21, each equal to the number of
 * members before it, so they can size arrays or bound loops.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// 音声の種類
	/// </summary>
	public enum SoundType
	{
		Bgm,
		Se,
		Ambience,
		Voice,
		Max,
	}

	/// <summary>
	///言語名
	/// </summary>
	/// <remarks>enumの添字は、TextsManagerのリストの添字と対応しています</remarks>
	public enum LanguageName
	{
		English,
		Japanese,
	}

	public enum VoiceStopType
	{
		OnNextVoice,
		OnClick,
	}

	/// <summary>
	/// Tweenアニメの種類
	/// </summary>
	public enum iTweenType
	{
		ColorFrom,
		ColorTo,
		MoveAdd,
		MoveBy,
		MoveFrom,
		MoveTo,
		PunchPosition,
		PunchRotation,
		PunchScale,
		RotateAdd,
		RotateBy,
		RotateFrom,
		RotateTo,
		ScaleAdd,
		ScaleBy,
		ScaleFrom,
		ScaleTo,
		ShakePosition,
		ShakeRotation,
		ShakeScale,
		Stop,
		Max,
	}
}

/*
 * Builds a fighter's animated body from a motion prefab and drives its animation. Setup
 * instantiates the prefab under this object, finds its BoneAnimation, renderer and front shadow
 * and body parts, merges the given character and weapon atlases into the animation's atlas list,
 * and swaps bone textures from the prefab's own figure and weapon atlases to the given ones,
 * optionally only in named clips. The playback methods pass through to BoneAnimation, while Pause,
 * Resume and Speed share a saved-speed table so speeds set during a pause are applied on resume.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SmoothMoves;

namespace Nordatro {
public partial class FighterBone : MonoBehaviour
{
	const string FigureAtlasName = "figure";
	const string WeaponAtlasPrefix = "weapon_motion";

	public Transform BoneTransform {
		get;
		private set;
	}

	public Transform ShadowParts {
		get;
		private set;
	}

	public Transform BodyParts {
		get;
		private set;
	}

	public float BoneScale {
		get;
		private set;
	}

	TextureAtlas characterAtlas;
	TextureAtlas weaponAtlas;
	BoneAnimation boneAnimation;
	SkinnedMeshRenderer meshRenderer;

	Dictionary<string, float> tmpPauseSpeed = new Dictionary<string, float> ();

	public BoneAnimation Animation {
		get {
			return boneAnimation;
		}
	}

	public Renderer Renderer {
		get {
			return meshRenderer;
		}
	}

	string[] swapClips = null;

	/// <summary>
	/// Setup must run before any other member, since every method here uses the BoneAnimation it
	/// creates; atlases must be merged before the swap, which looks atlases up by name in that
	/// list.
	/// </summary>
	public void Setup (GameObject motion, TextureAtlas characterAtlas, TextureAtlas weaponAtlas, UserTriggerDelegate trigger, string[] clips) {
		swapClips = clips;

		this.characterAtlas = characterAtlas;
		this.weaponAtlas = weaponAtlas;

		InstantiateBoneAnimation (motion);

		SwapBoneTexture ();

		boneAnimation.playAutomatically = false;

		if (trigger != null) {
			boneAnimation.RegisterUserTriggerDelegate (trigger);
			trigger = null;
		}
	}

	public void SetScale (float value)
	{
		BoneScale = value;
		BoneTransform.localScale = Vector3.one * value;
	}

	void InstantiateBoneAnimation (GameObject motion) {
		// The copy is parented to this object at zero local offset, so SetScale acts on the body
		// alone.
		GameObject ins = Instantiate (motion, transform.position, Quaternion.identity) as GameObject;
		BoneTransform = ins.transform;
		BoneTransform.parent = transform;
		BoneTransform.localPosition = Vector3.zero;

		// AnimationComponent の取得
		boneAnimation = ins.GetComponent<BoneAnimation>();
		meshRenderer = boneAnimation.GetComponent<SkinnedMeshRenderer> ();

		// シャドウ & ボディ用前面パーツの取得
		Transform[] transforms = ins.GetComponentsInChildren<Transform>(true);
		// Inactive children are included; the first transforms named front and front_body are kept
		// and the search stops once both are found, leaving either null if absent.
		foreach (Transform t in transforms) {
			if (ShadowParts != null && BodyParts != null) break;		// 取得済みなら終了

			// 取得していなければ取得
			if (ShadowParts == null && t.name == "front") ShadowParts = t;
			if (BodyParts == null && t.name == "front_body") BodyParts = t;
		}
	}

	// テクスチャの差し替え: the given atlases join the motion's own first, then the character and the
	// weapon textures are swapped (as EnemyBone does).
	void SwapBoneTexture () {
		AddTextureAtlases ();
		SwapCharacterTexture ();
		SwapWeaponTexture ();
	}

	/// <summary>
	/// ビルドを行わない状況下でテクスチャの割り当てを行う
	/// </summary>
	void AddTextureAtlases() {
		List<TextureAtlas> atlases = new List<TextureAtlas>();
		atlases.AddRange ( boneAnimation.textureAtlases );

		// An atlas is added only if none of the same name is already listed, so a same-named atlas
		// in the prefab is kept instead.
		if( characterAtlas!=null && !atlases.Exists( (atlas)=> { return atlas.name==characterAtlas.name; } ) ) {
			atlases.Add (characterAtlas);
		}
		if( weaponAtlas!=null && !atlases.Exists( (atlas)=> { return atlas.name==weaponAtlas.name; } ) ) {
			atlases.Add (weaponAtlas);
		}
		boneAnimation.textureAtlases = atlases.ToArray ();
	}

	TextureAtlas GetTextureAtlas(string name) {
		foreach( TextureAtlas atlas in boneAnimation.textureAtlases ) {
			if( atlas.name==name ) return atlas;
		}
		return null;
	}

	/// <summary>
	/// 武器用のteextureAtlas のを一つ取得する
	/// テクスチャの名前を取得したいだけであればどのIndexでもかまわない
	/// </summary>
	string GetWeaponTextureAtlasName() {
		foreach( TextureAtlas atlas in boneAnimation.textureAtlases ) {
			// Returns the first atlas whose name starts with weapon_motion, or null.
			if( atlas.name.StartsWith(WeaponAtlasPrefix) ) return atlas.name;
		}
		return null;
	}

	// ボーンの差し替え
	void SwapTexture (string baseName, string replaceName) {
		TextureAtlas baseAtlas = GetTextureAtlas (baseName);
		TextureAtlas replaceAtlas = GetTextureAtlas (replaceName);

		Debug.Log("SwapTexture : "+baseName+" -> "+replaceName);

		// 指定されているクリップを取得
		bool isClip = (swapClips != null && 0 < swapClips.Length);
		HashSet<string> animationClipNames = new HashSet<string> ();
		if( isClip ) {
			foreach( var c in boneAnimation.mAnimationClips ) {
				animationClipNames.Add (c.animationName);
			}
		}

		// ボーン名
		HashSet<string> boneNames = new HashSet<string> ();
		foreach ( var bone in boneAnimation.mBoneSource ) {
			boneNames.Add (bone.boneName);
		}

		HashSet<string> replaceTextureNames = new HashSet<string>(replaceAtlas.textureNames);
		foreach (var textureName in baseAtlas.textureNames) {
			// Only texture names that are also bone names are considered: bones whose texture the
			// replacement atlas lacks are hidden, the rest are shown and re-pointed to the
			// replacement texture of the same name.
			if (!boneNames.Contains (textureName))	continue;		// ボーンが保持されていない場合は次へ

			// 差し替え対象テクスチャが存在するのか確認する
			if (!replaceTextureNames.Contains (textureName)) {
				boneAnimation.HideBone (textureName, true);		// 差し替え対象テクスチャが存在しない場合は非表示にする
				continue;
			}

			// テクスチャの差し替え
			boneAnimation.HideBone(textureName, false);		// 表示していなければ表示する
			if( isClip ) {
				// クリップが指定されていれば、差し替え対照となるクリップは読み込まれたものでかつ指定されたものであることを調べてから差し替え処理へ
				foreach( var clip in swapClips ) {
					if( !animationClipNames.Contains (clip) ) {
						Debug.LogError("Not Animation "+clip);
						continue;
					}

					// テクスチャの差し替え
					boneAnimation.SwapAnimationBoneTexture(clip, textureName, baseAtlas.name, textureName, replaceAtlas.name, textureName);
				}

			} else {
				// クリップ指定されていない場合、すべてのクリップに対してテクスチャの差し替えを行う
				boneAnimation.SwapBoneTexture(textureName, baseAtlas.name, textureName, replaceAtlas.name, textureName);
			}
		}
	}

	// キャラクタのテクスチャ変更
	void SwapCharacterTexture () {
		// 変更対象のキャラクタテクスチャが割り当てられていない場合
		if (characterAtlas == null)	return;

		// Nothing to swap when the given atlas is the figure atlas itself.
		if (FigureAtlasName == characterAtlas.name)	return;

		// ソース側のボーン変更
		SwapTexture(FigureAtlasName, characterAtlas.name);
	}

	// 武器のテクスチャ変更
	void SwapWeaponTexture () {
		string weaponAtlasName = GetWeaponTextureAtlasName ();

		// 変更対象の武器のテクスチャが割り当てられていない場合
		if (weaponAtlasName == null || weaponAtlas==null)	return;

		// 割り当てると自身の名前を同じであれば処理しない
		if (weaponAtlasName == weaponAtlas.name)	return;

		// ソース側のボーン変更
		SwapTexture(weaponAtlasName, weaponAtlas.name);
	}

	/// Play auto
	public bool Play (string clip) {
		return boneAnimation.Play (clip);
	}

	/// Play queued
	public AnimationState PlayQueued (string clip) {
		return boneAnimation.PlayQueued (clip);
	}

	/// CrossFade auto
	public void CrossFade (string clip) {
		boneAnimation.CrossFade (clip);
	}

	/// CrossFade Queued
	public AnimationState CrossFadeQueued (string clip) {
		return boneAnimation.CrossFadeQueued (clip);
	}

	/// <summary>
	/// Saves each clip's speed and sets it to zero; a second Pause while paused returns early so
	/// the saved speeds are not overwritten with zeros.
	/// </summary>
	public void Pause() {
		if (0 < tmpPauseSpeed.Count)	return;

		int length = boneAnimation.GetClipCount();
		for (int i=0; i<length; ++i) {
			string clip = boneAnimation.GetAnimationClipName (i);
			tmpPauseSpeed [clip] = boneAnimation [clip].speed;
			boneAnimation [clip].speed = 0;
		}
	}

	public void Resume() {
		// Restores the saved speeds; for example, a clip at 1.5 that is paused and then given
		// Speed 2 resumes at 2.
		if (0 < tmpPauseSpeed.Count) {
			int length = boneAnimation.GetClipCount();
			for (int i=0; i<length; ++i) {
				string clip = boneAnimation.GetAnimationClipName (i);
				boneAnimation [clip].speed = tmpPauseSpeed [clip];
			}

			tmpPauseSpeed.Clear ();
		}
	}

	public void Speed (string name, float speed) {
		// While paused the new speed goes to the saved table, so the clip stays stopped until
		// Resume.
		if (tmpPauseSpeed.ContainsKey (name)) {
			tmpPauseSpeed [name] = speed;
		} else {
			boneAnimation [name].speed = speed;
		}
	}

	/// Stop
	public void Stop () {
		boneAnimation.Stop ();
	}

	/// check playing
	public bool IsPlaying () {
		return boneAnimation.isPlaying;
	}

	public bool IsPlaying (string clip) {
		return boneAnimation.IsPlaying (clip);
	}
}
}

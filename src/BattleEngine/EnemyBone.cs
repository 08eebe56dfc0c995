/*
 * Drives one enemy's bone-animation rig. Setup instantiates the motion prefab under this object
 * and appends the given character and weapon atlases to the rig's atlas list. It then retargets
 * bone textures from the rig's figure atlas and its weapon atlas onto them, hiding bones the new
 * atlas has no texture for. Setup must come first, since it is the only place boneAnimation is
 * set. After it, callers can rebuild the materials with a shader, tint them, swap the girl texture
 * and drive playback. Pause and Resume share tmpPauseSpeed, and a non-empty dictionary is the
 * pause flag.
 */
using Nordatro;
using SmoothMoves;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleEngine
{
    public partial class EnemyBone : MonoBehaviour
    {
        public Transform BoneTransform { get; private set; }
        public Transform DropTransform { get; private set; }
        public float BoneScale { get; private set; }

        public Renderer Renderer
        {
            get { return meshRenderer; }
        }
        /// <summary>
        /// True only while Pause has saved speeds, so a rig with no clips never reports being
        /// paused.
        /// </summary>
        public bool IsPause { get { return 0 < tmpPauseSpeed.Count; } }

        const string FigureAtlasName = "enemy_figure";
        const string GirlTextureName = "enemy_girl";
        const string WeaponAtlasPrefix = "weapon_motion";
        BoneAnimation boneAnimation;
        SkinnedMeshRenderer meshRenderer;
        TextureAtlas characterAtlas;
        TextureAtlas weaponAtlas;
        string[] swapClips;
        /// <summary>
        /// Maps each clip name to its speed from before Pause; Resume empties it.
        /// </summary>
        Dictionary<string, float> tmpPauseSpeed = new Dictionary<string, float>();
        
        public void Setup(GameObject motion, TextureAtlas characterAtlas, TextureAtlas weaponAtlas, UserTriggerDelegate trigger)
        {
            this.characterAtlas = characterAtlas;
            this.weaponAtlas = weaponAtlas;

            /*
            表情ごとにアトラス分けた関係で別アトラスを登録する必要がある
            キャラクターと武器はアトラスが変わるので登録されているアトラスと入れ替える
            その際に登録済みのアトラスを削除する必要がある
            */
            this.swapClips = null;
            // Must come before the swap, because the swap works on the boneAnimation that this
            // call assigns.
            InstantiateBoneAnimation(motion);
            SwapBoneTexture();
            
            // Nothing plays until a caller starts a clip with Play or CrossFade.
            boneAnimation.playAutomatically = false;
            if (trigger != null)
            {
                boneAnimation.RegisterUserTriggerDelegate(trigger);
                trigger = null;
            }
        }

        public void SetScale(float value)
        {
            BoneScale = value;
            // Scales uniformly on all three axes; for example, a value of 0.5 gives a localScale
            // of (0.5, 0.5, 0.5).
            BoneTransform.localScale = Vector3.one * value;
        }

        private void InstantiateBoneAnimation(GameObject motion)
        {
            // The clone is parented here and its local position is zeroed, so it sits at this
            // object's origin whatever the parent's rotation or scale.
            var go = Instantiate(motion, transform.position, Quaternion.identity) as GameObject;
            BoneTransform = go.transform;
            BoneTransform.parent = transform;
            BoneTransform.localPosition = Vector3.zero;
            // Transform.Find returns null when the motion has no Root/drop child, so DropTransform
            // can be null.
            DropTransform = BoneTransform.Find("Root/drop");
            boneAnimation = go.GetComponent<BoneAnimation>();
            meshRenderer = boneAnimation.GetComponent<SkinnedMeshRenderer>();
        }

        /// <summary>
        /// The given atlases join the motion's own first, because the swap looks both atlases up
        /// by name; then the character and the weapon textures are swapped.
        /// </summary>
        private void SwapBoneTexture()
        {
            AddTextureAtlases();
            SwapCharacterTexture();
            SwapWeaponTexture();
        }

        //元々のモーションに使用してるアトラスは入れ替えないが一緒に入れる必要がある
        private void AddTextureAtlases()
        {
            // The rig's own atlases keep their order, and a given atlas is appended only if no
            // atlas of that name is already present. For example, with a rig of [enemy_figure,
            // weapon_motion_a] and a character atlas named enemy_figure, nothing is added and the
            // rig's copy is kept.
            var list = new List<TextureAtlas>();
            list.AddRange(boneAnimation.textureAtlases);
            if (characterAtlas != null && !list.Exists(atlas => atlas.name == characterAtlas.name)) list.Add(characterAtlas);
            if (weaponAtlas != null && !list.Exists(atlas => atlas.name == weaponAtlas.name)) list.Add(weaponAtlas);
            boneAnimation.textureAtlases = list.ToArray();
        }

        private TextureAtlas GetTextureAtlas(string name)
        {
            // Returns the first atlas with an exact name match, or null when none matches.
            foreach (var atlas in boneAnimation.textureAtlases)
            {
                if (atlas.name == name) return atlas;
            }
            return null;
        }

        /// <summary>
        /// The rig's own atlases sit ahead of the appended ones, so this finds the rig's weapon
        /// atlas before a passed-in atlas that shares the prefix.
        /// </summary>
        private string GetWeaponTextureAtlasName()
        {
            foreach (var atlas in boneAnimation.textureAtlases)
            {
                if (atlas.name.StartsWith(WeaponAtlasPrefix)) return atlas.name;
            }
            return null;
        }

        private void SwapCharacterTexture()
        {
            // Skips when no atlas was given, or when the given atlas already is the figure atlas
            // and there is nothing to retarget.
            if (characterAtlas == null || FigureAtlasName == characterAtlas.name) return;
            SwapTexture(FigureAtlasName, characterAtlas.name);
        }

        private void SwapWeaponTexture()
        {
            var weaponAtlasName = GetWeaponTextureAtlasName();
            // Skips when the rig has no prefixed atlas, when no weapon atlas was given, or when
            // both are the same atlas.
            if (weaponAtlasName == null || weaponAtlas == null || weaponAtlasName == weaponAtlas.name) return;
            SwapTexture(weaponAtlasName, weaponAtlas.name);
        }

        /// <param name="baseName">元のアトラス</param>
        /// <param name="replaceName">置き換えるアトラス</param>
        private void SwapTexture(string baseName, string replaceName)
        {
            // Both names must resolve: the base is one of the rig's own atlases, and the
            // replacement was appended by AddTextureAtlases.
            var baseAtlas = GetTextureAtlas(baseName);
            var replaceAtlas = GetTextureAtlas(replaceName);

            Debug.Log("Enemy SwapTexture : " + baseName + " -> " + replaceName);

            // The per-clip path is used only when swapClips holds at least one name; otherwise the
            // bone texture is swapped for the whole rig.
            var exists = (swapClips != null && 0 < swapClips.Length);
            var existsClips = new HashSet<string>();
            if (exists)
            {
                foreach (var clip in boneAnimation.mAnimationClips)
                {
                    existsClips.Add(clip.animationName);
                }
            }

            var baseBones = new HashSet<string>();
            foreach (var bone in boneAnimation.mBoneSource)
            {
                baseBones.Add(bone.boneName);
            }

            var replaceBones = new HashSet<string>(replaceAtlas.textureNames);
            // Each base-atlas texture that names a bone of the rig is either hidden or retargeted
            // to the texture of the same name in the replacement atlas. For example, if the base
            // holds arm and leg and the replacement only arm, leg is hidden and arm is swapped.
            foreach(var name in baseAtlas.textureNames)
            {
                //元のアトラスに含まれていないボーンに対しては何もしない
                if(!baseBones.Contains(name))
                {

                }
                else if (!replaceBones.Contains(name))
                {
                    // The replacement has no texture for this bone, so the bone is hidden instead
                    // of keeping the old atlas's art.
                    boneAnimation.HideBone(name, true);
                }
                else
                {
                    // The bone is un-hidden in case an earlier swap hid it.
                    boneAnimation.HideBone(name, false);
                    if (exists)
                    {
                        foreach (var clip in swapClips)
                        {
                            if (!existsClips.Contains(clip))
                            {
                                // A requested clip that the rig lacks is logged and skipped, and
                                // the remaining clips are still swapped.
                                Debug.LogError("Not Animation " + clip);
                            }
                            else
                            {
                                boneAnimation.SwapAnimationBoneTexture(clip, name, baseAtlas.name, name, replaceAtlas.name, name);
                            }
                        }
                    }
                    else
                    {
                        boneAnimation.SwapBoneTexture(name, baseAtlas.name, name, replaceAtlas.name, name);
                    }
                }
            }
        }

        //Spriteとしてテクスチャ登録してるとシェーダが使えないのでマテリアル毎作り直す
        public void MakeMaterialShader(Shader shader)
        {
            // Each material slot gets a new material with the given shader, copying the old name
            // and main texture. Keeping the name lets SetGirlTexture still find its material. The
            // result is then tinted mid-grey.
            var materialLength = boneAnimation.mMaterialSource.Length;
            for (int i = 0; i < materialLength; i++)
            {
                var material = new Material(shader);
                var source = boneAnimation.mMaterialSource[i];
                material.name = source.name;
                material.mainTexture = source.mainTexture;
                boneAnimation.mMaterialSource[i] = material;
            }
            SetMaterialColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        }

        /// <summary>
        /// Sets one color on every material in the rig. MakeMaterialShader uses this for its 0.5
        /// grey tint.
        /// </summary>
        public void SetMaterialColor(Color color)
        {
            foreach (var material in boneAnimation.mMaterialSource)
            {
                material.color = color;
            }
        }

        /// <summary>
        /// A null texture does nothing. Otherwise only the first material named enemy_girl gets the
        /// texture, and the mesh is regenerated even when no material matched.
        /// </summary>
        public void SetGirlTexture(Texture2D texture)
        {
            if (texture == null) return;
            foreach (var material in boneAnimation.mMaterialSource)
            {
                if (material.name == GirlTextureName)
                {
                    Debug.LogFormat("SwapMaterialTexture: {0}", material.name);
                    material.mainTexture = texture;
                    break;
                }
            }
            boneAnimation.GenerateMesh();
        }

        public bool Play(string clip)
        {
            return boneAnimation.Play(clip);
        }

        public AnimationState PlayQueued(string clip)
        {
            return boneAnimation.PlayQueued(clip);
        }

        public void CrossFade(string clip)
        {
            boneAnimation.CrossFade(clip);
        }
        
        public AnimationState CrossFadeQueued(string clip)
        {
            return boneAnimation.CrossFadeQueued(clip);
        }

        /// <summary>
        /// The guard keeps a second Pause from overwriting the saved speeds with zeros, which would
        /// make Resume restore speed 0.
        /// </summary>
        public void Pause()
        {
            if (IsPause) return;
            var count = boneAnimation.GetClipCount();
            for (int i = 0; i < count; ++i)
            {
                var clip = boneAnimation.GetAnimationClipName(i);
                tmpPauseSpeed[clip] = boneAnimation[clip].speed;
                boneAnimation[clip].speed = 0;
            }
        }

        /// <summary>
        /// Restores each clip's saved speed by name. Clearing the dictionary afterwards is what
        /// turns IsPause off.
        /// </summary>
        public void Resume()
        {
            if (!IsPause) return;
            var count = boneAnimation.GetClipCount();
            for (int i = 0; i < count; ++i)
            {
                var clip = boneAnimation.GetAnimationClipName(i);
                boneAnimation[clip].speed = tmpPauseSpeed[clip];
            }
            tmpPauseSpeed.Clear();
        }

        public void Stop()
        {
            boneAnimation.Stop();
        }

        public bool IsPlaying()
        {
            return boneAnimation.isPlaying;
        }

        public bool IsPlaying(string clip)
        {
            return boneAnimation.IsPlaying(clip);
        }

        public void SetTime(string clip, float time)
        {
            boneAnimation[clip].time = time;
        }

        public float ClipLength(string clip)
        {
            return boneAnimation[clip].length;
        }

        private void OnDestroy()
        {
            // Destroys the materials held in the rig at destruction time, including any that
            // MakeMaterialShader created.
            foreach (var mat in boneAnimation.mMaterialSource)
            {
                Destroy(mat);
            }
        }
    }
}

/*
 * Drives the guild emblem screen. Create fills the platinum header, spawns one EmblemParts object
 * per guild emblem under the shared grid, and prepares three hidden sparkle effects. Animator bool
 * parameters, set through the enable methods, run the mascot, enhance, success and no-change
 * animations. Effects are stored by slot in effectObjects and shown through KiraEffect.
 * SuccessFinish tears them down, restores the scroll camera depth after a delay, re-enables
 * dragging and hides the receiver. MochiEnhanceAnimationFinish and ReceiverAction both end in
 * SuccessFinish, the latter after forcing the EmblemStay state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Model;
using ConnectSender;

namespace GuildEngine
{
	public class GuildEmblemUI  : MonoBehaviour
	{
		private const int EFFECT_KIRA_2 = 27;

		private const int EFFECT_KIRA_3 = 28;

		[SerializeField]
		private GameObject rootObject;

		[SerializeField]
		private GameObject emblemPartsPrefab;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private GameObject receiver;

		[SerializeField]
		private GameObject effectRoot;

		[SerializeField]
		[Space(5)]
		private RawImage mochiMama;

		[SerializeField]
		private RawImage emblemBg;

		[SerializeField]
		private RawImage cardImage;

		[Space(5)]
		[SerializeField]
		private Sprite[] emblemIcons;


		private Emblem selectedEmblem;

		/// <summary>
		/// Uniform scale applied to every spawned effect, so each one is drawn at twice its prefab
		/// size.
		/// </summary>
		private int effectMagnification = 2;


		/// <summary>
		/// MakeEffect indexes this map directly, so it must hold an entry under EFFECT_KIRA_3
		/// before Create runs, or the lookup throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int,GameObject> effectPrefabs = new Dictionary<int, GameObject>();

		/// <summary>
		/// Live effect instances keyed by slot number, 1 to 3 after Create; PlayEffect needs the
		/// slot present, so it throws once DestroyEffectObjects has cleared the map.
		/// </summary>
		private Dictionary<int,GameObject> effectObjects = new Dictionary<int, GameObject>();


		public Dictionary<int,GameObject> EffectPrefabs
		{
			get
			{
				return effectPrefabs;
			}
		}

		public Emblem SelectedEmblem
		{
			get{ return selectedEmblem;}
			set{ selectedEmblem = value;}
		}

		public void RootActive(bool value)
		{
			rootObject.SetActive(value);
		}

		public void ReceiverEnable(bool value)
		{
			receiver.SetActive(value);
		}

		public void MochiMamaAnimationEnable(bool value)
		{
			animator.SetBool("MochiMamaEnable" , value);
		}

		public void MochiEnhanceAnimationEnable(bool value)
		{
			animator.SetBool("IsEnhance" , value);
		}

		public void SuccessAnimationEnable(bool value)
		{
			animator.SetBool("IsSuccess" , value);
		}

		public void NoChangeAnimationEnable(bool value)
		{
			animator.SetBool("NoChange" , value);
		}

		public void LoadParts()
		{
			mochiMama.texture = GuildSceneManager.Instance.GetParts("mochi_mama_emblem");
			emblemBg.texture = GuildSceneManager.Instance.GetParts("bg_emblem_top");
			// Example: guild rank 3 loads the texture named card_guild_3_small.
			string cardName = "card_guild_" + Menu.UserManager.Guild.rank + "_small";
			cardImage.texture = GuildSceneManager.Instance.GetParts(cardName);

			mochiMama.SetNativeSize();
			emblemBg.SetNativeSize();
			cardImage.SetNativeSize();
		}
			
		private void CreateEmblems()
		{
			foreach(GuildEmblem data in GuildSceneManager.Instance.MyGuild.guild_detail.guild_emblems)
			{
				InstantiateEmblem(data);
			}
		}

		public void Create()
		{
			GuildSceneManager.Instance.GeneralUI.SetPlatinum(Menu.UserManager.platinum);
			GuildSceneManager.Instance.GeneralUI.PlatinumHeaderEnable(true);

			CreateEmblems();
			// The mascot intro animation is turned on only when the scene arrived from the Top
			// state.
			bool isActive = GuildSceneManager.Instance.LastStateName =="Top";
			if(isActive)
			{
				GuildSceneManager.Instance.EmblemUI.MochiMamaAnimationEnable(true);
			}

			MakeEffect(EFFECT_KIRA_3 , 1 , Vector2.zero);
			MakeEffect(EFFECT_KIRA_3 , 2 , new Vector3(-140 , 100 , 0));
			MakeEffect(EFFECT_KIRA_3 , 3 , new Vector3(170 , 200 , 0));

			if(animator.GetBool("NoChange"))
			{
			}

		}

		public void MochiSpriteGba()
		{
			mochiMama.texture = GuildSceneManager.Instance.GetParts("mochi_mama_emblem_gba");
			mochiMama.SetNativeSize();
		}

		public void MochiSpriteDefault()
		{
			mochiMama.texture = GuildSceneManager.Instance.GetParts("mochi_mama_emblem");
			mochiMama.SetNativeSize();
		}
	
		public void MochiEnhanceAnimationFinish()
		{
			GuildSceneManager.Instance.EmblemUI.MochiEnhanceAnimationEnable(false);
			// With a level-up pending, the effects and receiver are left in place; only the
			// non-level-up path cleans up here.
			if(GuildSceneManager.Instance.EmblemDetailUI.Levelup == false)
			{
				SuccessFinish();
			}
		}

		public void KiraEffect(int count)
		{
			// count picks the effect slot (1 to 3 after Create), and the sparkle sound plays on
			// every call.
			PlayEffect(count);
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.Kiran);
		}

		public void ReceiverAction()
		{
			// Jumps straight to EmblemStay, cutting off the running emblem animation, and then
			// cleans up as a normal finish would.
			animator.Play("EmblemStay");
			SuccessFinish();
		}

		/// <summary>
		/// Polls once per frame until the first layer's state reaches normalizedTime 1 or the
		/// animator is destroyed, then deactivates and destroys the animator's GameObject and runs
		/// onComplete; target is captured first because the animator reference can turn null while
		/// waiting.
		/// </summary>
		protected IEnumerator EffectFinish(Animator animator , System.Action onComplete)
		{
			var target = animator.gameObject;

			AnimatorStateInfo info;
			do
			{
				yield return null;

				if(animator == null)
				{
					break;
				}
				info = animator.GetCurrentAnimatorStateInfo(0);
			}
			while(info.normalizedTime < 1f);
				
			// Skips objects that were already destroyed elsewhere, for example by
			// DestroyEffectObjects.
			if (target != null)
			{
				target.SetActive(false);
				Destroy (target);
			}
		

			// terminate
			onComplete();
	
		}

		public void DestroyEffectObjects()
		{
			foreach(GameObject obj in effectObjects.Values)
			{
				Destroy(obj);
			}

			effectObjects.Clear();
		}

		public void SuccessFinish()
		{
			// The depth reset runs as a coroutine on this component and takes effect about 1.3
			// seconds later, after the rest of this method has run.
			StartCoroutine(GuildSceneManager.Instance.GeneralUI.SetScrollCameraDefaultDepth());
			GuildSceneManager.Instance.GeneralUI.DragCanvasEnable(true);
			GuildSceneManager.Instance.EmblemUI.ReceiverEnable(false);
			DestroyEffectObjects();
		}

		private void PlayEffect(int num)
		{
			effectObjects[num].SetActive(true);
		}

		private void MakeEffect(int effectId , int count , Vector3 position)
		{
			// The effect spawns at this transform's position and is then placed locally, scaled
			// and moved under effectRoot; SetParent keeps the world position, so the offset is
			// measured from this transform, e.g. (-140, 100, 0) for slot 2.
			GameObject prefab = Instantiate(effectPrefabs[effectId], transform.position, Quaternion.identity) as GameObject;
			
			prefab.transform.parent = transform;
			prefab.transform.localPosition = position;
			prefab.transform.localScale = Vector3.one * effectMagnification;
			prefab.transform.SetParent(effectRoot.transform);
			prefab.GetComponent<SpriteRenderer>().sortingOrder = 2;
			// Hidden until PlayEffect activates it, while the cleanup coroutine starts now rather
			// than when the effect is shown.
			prefab.SetActive(false);
			
			StartCoroutine(EffectFinish(prefab.GetComponent<Animator>(), () => { }));
			// Reusing a slot number overwrites the entry without destroying the instance that was
			// stored before.
			effectObjects[count] = prefab;
		}


		private void InstantiateEmblem(GuildEmblem emblem)
		{
			var obj      = GameObject.Instantiate(emblemPartsPrefab);
			obj.transform.SetParent(GuildSceneManager.Instance.GeneralUI.Grid.transform);
			// Position and scale are reset after parenting because SetParent keeps the world
			// position and scale.
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			var parts = obj.GetComponent<EmblemParts>();
			parts.Setup(emblem);
			parts.SetupCamera(GuildSceneManager.Instance.GeneralUI.DraggableCamera);
		}
	}
}

/*
 * Holds the guild scene's shared chrome: header, footer, platinum display, background, and a
 * character cut-in with voice. It also owns the scroll area, a grid of list items viewed through a
 * draggable camera with its scrollbar. Screens reach it through
 * GuildSceneManager.Instance.GeneralUI to fill the grid, then call CreateFinishAction to lay it
 * out and reset the scrollbar; CameraScrollActionStop hides the scroll camera and destroys the
 * grid's children. Weapon and character textures stay referenced until TextureUnload releases
 * them. OnBack maps each scene state to the state a back press returns to, gated by
 * colliderEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using Nordatro;
using Model;
using SmoothMoves;
using ConnectSender;
using AssetLoad;

namespace GuildEngine
{
	public class GuildGeneralUI : MonoBehaviour
	{
		[SerializeField]
		private GameObject headerObject;

		[SerializeField]
		private GameObject footerObject;

		[SerializeField]
		private GameObject platinumObject;

		[SerializeField]
		private Text platinumValue;

		[SerializeField]
		private Text headerText;

		[SerializeField]
		private Image sortButton;

		[SerializeField]
		private GameObject cameraRoot;

		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private GameObject scrollbarRoot;

		[SerializeField]
		private GameObject dragCanvasRoot;

		[SerializeField]
		private UIDraggableCamera draggableCamera;

		[SerializeField]
		private GuildWeaponScrollBar scrollbar;

		/// <summary>
		/// Gate for OnBack: while false, back presses are ignored; it is set through
		/// ColliderActive.
		/// </summary>
		[SerializeField]
		private bool colliderEnable = true;

		[SerializeField]
		private RawImage guildBgImage;

		[SerializeField]
		private UIWidget cameraWidget;

		[SerializeField]
		private SelectParts selectParts;

		[SerializeField]
		private RoleConfirm roleConfirm;

		[SerializeField]
		private GameObject receiverObject;

		[SerializeField]
		private GuildDetailParts detailParts;

		[Space(5)]

		private int voiceId;

		/// <summary>
		/// voiceId and characterId are remembered from PlayVoice so that StopVoice stops the same
		/// clip; both stay 0 until PlayVoice picks a character.
		/// </summary>
		private int characterId;

		[SerializeField]
		private RawImage character;

		/// <summary>
		/// Last character texture loaded by PlayVoice; TextureUnload releases it.
		/// </summary>
		private Texture2D characterTexture;

		[SerializeField]
		private CharacterCutinUI cutinUI;

		[SerializeField]
		private Camera cutinCamera;

		private bool animationEnable;

		private Dictionary<int , Texture2D> weaponTextures = new Dictionary<int, Texture2D>();

		/// <summary>
		/// Depth restored by SetScrollCameraDefaultDepth after ScrollCameraDepth has changed the
		/// camera in between.
		/// </summary>
		private float defaultScrollCameraDepth = 52.0f;

		/// <summary>
		/// Effect assets closed by UnlaodAsset; the list itself is not emptied there.
		/// </summary>
		private List<EffectAnimation> assetList = new List<EffectAnimation>();
	
		public SelectParts SelectParts
		{
			get{ return selectParts;}
		}

		public RoleConfirm RoleConfirm
		{
			get{ return roleConfirm;}
		}


		public GuildWeaponScrollBar Scrollbar
		{
			get{ return scrollbar;}
		}


		public UIGrid Grid
		{
			get{ return grid;}
		}

		public UIDraggableCamera DraggableCamera
		{
			get{ return draggableCamera;}
		}

		public GuildDetailParts DetailParts
		{
			get{ return detailParts;}
		}


		public Dictionary<int , Texture2D> WeaponTextures
		{
			get{ return weaponTextures;}
			set{ weaponTextures = value;}
		}


		public CharacterCutinUI CutinUI
		{
			get{ return cutinUI;}
		}


		public bool AnimationEnable
		{
			get{ return animationEnable;}
			set{ animationEnable = value;}
		}

		public List<EffectAnimation> AssetList
		{
			get{ return assetList;}
			set{ assetList = value;}
		}

		public void ObjectRootEnable(bool value)
		{
			grid.gameObject.SetActive(value);
		}

		public void PlatinumHeaderEnable(bool value)
		{
			platinumObject.SetActive(value);
		}

		public void SetPlatinum(int platinum)
		{
			// N0 groups thousands with no decimals, e.g. 1234567 shows as 1,234,567 under a
			// culture that uses commas.
			platinumValue.text = platinum.ToString("N0");
		}

		public void CharacterAnimationEnable(bool value)
		{
			// The cut-in camera follows the AnimationEnable property, which is set separately,
			// while value only drives the cut-in UI.
			CutinCameraEnable(animationEnable);
			cutinUI.AnimationEnable(value);
		}

		public float ScrollCameraDepth
		{
			get
			{
				// Reads and writes the depth of the Camera on the draggable camera's object,
				// looking the component up on each access.
				return draggableCamera.GetComponent<Camera>().depth;
			}
			set
			{
				draggableCamera.GetComponent<Camera>().depth = value;
			}
		}

		/// <summary>
		/// Waits 1.3 seconds, then sets the default depth while the camera object is inactive and
		/// reactivates it, so the camera ends up active even if it was off before.
		/// </summary>
		public IEnumerator SetScrollCameraDefaultDepth()
		{
			yield return new WaitForSeconds(1.3f);
			draggableCamera.gameObject.SetActive(false);
			draggableCamera.GetComponent<Camera>().depth = defaultScrollCameraDepth;
			draggableCamera.gameObject.SetActive(true);
		}

		public void CharacterFadeoutEnable(bool value)
		{
			cutinUI.FadeoutEnable(value);
		}

		public void CutinCameraEnable(bool value)
		{
			cutinCamera.gameObject.SetActive(value);
		}

		public void DragCanvasEnable(bool value)
		{
			dragCanvasRoot.SetActive(value);
		}

		public void PlayVoice()
		{
			// The voice and cut-in image are set only when the scene came from Top; the current
			// state then picks the character entry.
			if(GuildSceneManager.Instance.LastStateName == "Top")
			{
				GuildCharacter character = null;

				switch (GuildSceneManager.Instance.CurrentStateName)
				{
				case "Emblem":
					character = GuildSceneManager.Instance.GetCharacter("EmblemInvest");
					voiceId = character.voice_id;
					characterId = character.character_id;
					break;

				case "MemberSearch":
					character = GuildSceneManager.Instance.GetCharacter("SearchMember");
					voiceId = character.voice_id;
					characterId = character.character_id;
					break;

				case "WaitingMemberList":
					character = GuildSceneManager.Instance.GetCharacter("JoinRequest");
					voiceId = character.voice_id;
					characterId = character.character_id;
					break;


				}
					
				// A current state other than the three cases leaves character null here, so
				// callers must be in Emblem, MemberSearch or WaitingMemberList.
				characterTexture = GuildSceneManager.Instance.GetParts(character.texture_name);
				this.character.texture = characterTexture;
				this.character.SetNativeSize();
				Nordatro.SoundController.PlayVoice(characterId, voiceId, false);
			}
		}

		public void StopVoice()
		{
			Nordatro.SoundController.StopVoice(characterId , voiceId , 0.0f);
		}

		public void RootEnable(bool value)
		{
			headerObject.SetActive(value);
			footerObject.SetActive(value);
		}

		public void BgEnable(bool value)
		{
			guildBgImage.gameObject.SetActive(value);
		}

		public void SelectPartsEnable(bool value)
		{
			selectParts.gameObject.SetActive(value);
		}

		public void ReceiverEnable(bool value)
		{
			receiverObject.SetActive(value);
		}


		public void SetHeader(string headerText)
		{
			this.headerText.text = headerText;
		}

		public void HeaderEnable(bool value)
		{
			headerObject.SetActive(value);
		}
			

		public void ColliderActive(bool value)
		{
			colliderEnable = value;
		}

		public void CameraWidgetEnable(bool value)
		{
			StartCoroutine(CameraLoad(value));
		}

		public void CameraRootEnable(bool value)
		{
			cameraRoot.SetActive(value);
		}

		/// <summary>
		/// Runs synchronously up to the first yield, so the drag objects and the scroll camera are
		/// switched before CameraWidgetEnable returns; the widget is then off for one frame and
		/// back on, ending with alpha 1 to show it or 0 to hide it.
		/// </summary>
		private IEnumerator CameraLoad(bool value)
		{
			GuildSceneManager.Instance.DragCanvasUI.EnableDragObjects(value);
			// The scroll camera is activated for either value, including when the widget is being
			// hidden.
			ScrollCameraActive(true);
			yield return new WaitForEndOfFrame();
			cameraWidget.enabled = false;
			yield return new WaitForEndOfFrame();
			cameraWidget.enabled = true;
			cameraWidget.alpha = value ? 1 : 0;
		}

		public void ScrollCameraActive(bool value)
		{
			draggableCamera.gameObject.SetActive(value);
			draggableCamera.GetComponent<Camera>().enabled = value;
		}

		public void ScrollBarActive(bool value)
		{
			scrollbarRoot.SetActive(value);
		}

		public void ResetCamera()
		{
			draggableCamera.transform.localPosition = Vector3.zero;
		}



		public void GridReposition(float height)
		{
			grid.cellHeight = height;
			// The flag asks the NGUI grid to lay its children out again with the new cell height
			// on its next update.
			grid.repositionNow = true;
		}

		public void Destroy()
		{
			// GameObject.Destroy takes effect only at the end of the frame, so the children stay
			// in the hierarchy and the enumeration over grid.transform is unaffected.
			foreach(Transform child in grid.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}

		public void SortButtonEnable(bool value)
		{
			sortButton.gameObject.SetActive(value);
		}

		public void CameraScrollActionStop()
		{
			// Order matters: this disables the drag objects and activates the scroll camera before
			// its first yield, the next call turns the camera off, and the grid children are
			// destroyed; the widget alpha drops to 0 two frames later.
			CameraWidgetEnable(false);
			ScrollCameraActive(false);
			Destroy();
		}

		public void CreateFinishAction(float gridHeight)
		{
			// The new cell height is set before the scrollbar resets, so the reset starts from the
			// relaid grid.
			GridReposition(gridHeight);
			Scrollbar.ResetPosition();
		}

		public void UnlaodAsset()
		{
			foreach(var asset in GuildSceneManager.Instance.GeneralUI.AssetList)
			{
				// Each loaded effect asset is closed with a null callback.
				asset.Close(null);
			}
		}

		public void OnSortButton()
		{
			GuildSceneManager.Instance.SendEvent(GuildSceneManager.SceneSendKey.WeaponSort);
		}

		public void TextureUnload()
		{
			// Releases each weapon texture and empties the map, so WeaponTextures is empty
			// afterwards; characterTexture is released too, but the field keeps its reference.
			foreach(Texture2D texture in weaponTextures.Values)
			{
				AssetLoad.Unloader.Texture(texture);
			}

			weaponTextures.Clear();
			AssetLoad.Unloader.Texture(characterTexture);
		}

		public void SetObjectRootPosition(float positionY)
		{
			// Moves the grid vertically only: x is kept and z is forced to 0.
			grid.transform.localPosition = new Vector3(grid.transform.localPosition.x , positionY , 0);
		}

		public void OnBack()
		{
			// While colliderEnable is false, the press is ignored entirely, including the hiding
			// of SelectParts.
			if(colliderEnable)
			{
				GuildSceneManager.Instance.GeneralUI.SelectPartsEnable(false);
				// The lambda receives the scene manager from TryAction. Most states return to Top,
				// and sub-screens return to their parent state, e.g. EmblemDetail to Emblem,
				// WeaponList to LendWeapon and Ranking to HeadQuater.
				GuildSceneManager.TryAction(manager => {
					switch (manager.CurrentStateName)
					{
					case "Launch":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "Search":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "WaitingInvite":
					manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "LaunchTypeSelect":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Launch);
						break;

					case "WaitingTypeSelect":
						manager.SendEvent(GuildSceneManager.SceneSendKey.WaitingInvite);
						break;

					case "SearchTypeSelect":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Search);
						break;

					case "MasterCommand":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "HeadQuater":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "Emblem":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "EmblemDetail":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Emblem);
						break;

					case "LendWeapon":
						// The lend-weapon root is hidden before leaving, in addition to the state
						// change.
						GuildSceneManager.Instance.LendWeaponUI.RootActive(false);
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "WeaponList":
						manager.SendEvent(GuildSceneManager.SceneSendKey.LendWeapon);
						break;

					case "MemberList":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "Champion":
						manager.SendEvent(GuildSceneManager.SceneSendKey.HeadQuater);
						break;

					case "ChampionRanking":
						manager.SendEvent(GuildSceneManager.SceneSendKey.HeadQuater);
						break;

					case "Ranking":
						manager.SendEvent(GuildSceneManager.SceneSendKey.HeadQuater);
						break;

					case "ChampionHistory":
						manager.SendEvent(GuildSceneManager.SceneSendKey.HeadQuater);
						break;

					case "GuildTypeSelect":
						manager.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
						break;

					case "RubyBank":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "Shop":
					manager.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
						break;

					case "ChangeRole":
					manager.SendEvent(GuildSceneManager.SceneSendKey.MemberList);
						break;

					case "MemberSearch":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "WaitingMemberList":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "DefenseWeapon":
						manager.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
						break;

					case "DefenseWeaponSelect":
						manager.SendEvent(GuildSceneManager.SceneSendKey.DefenseWeapon);
						break;

					case "Battle":
						manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						break;

					case "SearchList":
						// A SearchList opened for an invite returns to Top; otherwise it goes back
						// to Search.
						if(manager.SearchUI.IsInvite)
						{
							manager.SendEvent(GuildSceneManager.SceneSendKey.Top);
						}
						else
						{
							manager.SendEvent(GuildSceneManager.SceneSendKey.Search);
						}
						break;
					case "Top":
						// On Top, an open menu (receiver active) is closed instead of leaving;
						// with no menu open, the global scene manager goes Home.
						if(manager.TopUI.ReceiverActive)
						{
							manager.TopUI.MenuClose();
						}
						else
						{
							Nordatro.SceneManager.TrySendEvent(SceneSendKey.Home);
						}
						break;

					case "SearchResult":
						manager.SendEvent(GuildSceneManager.SceneSendKey.SearchList);
						break;

					// Any state not listed leaves the guild scene for Home, the same as Top with
					// no menu open.
					default:
						Nordatro.SceneManager.TrySendEvent(SceneSendKey.Home);
						break;
					}
				});				
			}
		}
	}
}

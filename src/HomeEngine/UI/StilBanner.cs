/*
 * Shows one server banner and follows its link when clicked. Setup stores the banner's image URL
 * and link and creates the SetBanner iterator, which Update advances one step per frame until the
 * image is loaded. LinkEvent and SendEvent turn a link string into a scene event, a special action
 * or an opened URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Nordatro;

namespace HomeEngine.UI
{
	public class StilBanner : MonoBehaviour
	{
		[SerializeField]
		protected RawImage	image		= null;
		[SerializeField]
		protected UIWidget	widget	= null;
		[SerializeField]
		protected GameObject loadIcon	= null;

		protected string imageUrl;
		protected string linkTo;

		/// <summary>
		/// This iterator is advanced by hand in Update rather than by StartCoroutine, and it is
		/// null when no load is pending. Setup replaces it, abandoning any earlier load.
		/// </summary>
		IEnumerator setBanner = null;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(Model.Banner banner)
		{
			imageUrl = banner.image_url;
			linkTo = banner.link_to;
			loadIcon.SetActive(false);
			image.enabled = false;
			image.texture = null;
			setBanner = SetBanner();
		}

		void Update()
		{
			if (setBanner != null && !setBanner.MoveNext())
			{
				setBanner = null;
			}
		}

		IEnumerator SetBanner()
		{
			// Setup has just cleared the texture, so in practice this stops on an empty URL and
			// leaves the image disabled.
			if (image.texture != null || string.IsNullOrEmpty(imageUrl))
			{
				yield break;
			}
			loadIcon.SetActive(true);
			var banner = HomeScene.State.Asset.GetBannerImage(imageUrl);
			if (banner == null)
			{
				yield break;
			}
			// Polls once per frame until the asset holder's image is filled.
			while (banner.Image == null)
			{
				yield return null;
			}
			loadIcon.SetActive(false);
			image.enabled = true;
			image.texture = banner.Image;
			image.SetNativeSize();
		}

		void OnClick()
		{
			LinkEvent(linkTo);
		}

		public static void LinkEvent(string linkTo)
		{
			if (string.IsNullOrEmpty(linkTo)) return;

			// Links beginning with "Scene," are commands, such as "Scene,Gacha,Spell"; anything
			// else is opened as a URL.
			if(linkTo.StartsWith("Scene,"))
			{
				SendEvent(linkTo);
			}
			else
			{
				Application.OpenURL(linkTo);
			}
		}

		static void SendEvent(string linkTo)
		{
			// Field 1 picks the action and later fields are its arguments. A bare "Scene," still
			// splits into two fields, the second one empty.
			string[] eventComands = linkTo.Split(',');
			if(eventComands.Length < 2) return;

			SceneSendKey key = SceneSendKey.None; 
			if("MedalShop" == eventComands[1])
			{
				key = SceneSendKey.Gacha;
				GachaEngine.GachaScene.ForceMedalShopOpen = true;
			}
			else if("ItemShop" == eventComands[1])
			{
				key = SceneSendKey.Gacha;
				GachaEngine.GachaScene.ForceItemShowOpen = true;
			}
			else if("Status" == eventComands[1])
			{
				Nordatro.SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.TryAction((manager) => 
				{
					manager.StartStatus();
				});
			}
			else if("Leaflet" == eventComands[1])
			{
				int assetId = System.Int32.Parse(eventComands[2]);
				// Title and read check are optional; for example, "Scene,Leaflet,5,News,true"
				// gives asset 5, title News and readCheck true.
				string title = 3 < eventComands.Length ? eventComands[3] : null;
				bool readCheck = 4 < eventComands.Length? bool.Parse(eventComands[4]) : false;

				Nordatro.SingletonMonoBehaviour<Nordatro.SceneFront>.TryAction(
				(front) =>
				{
					front.Leaflet.Show(assetId, title, readCheck, null);
				});
			}
			else if(EnumCommon.TryParse<SceneSendKey>(eventComands[1], out key))
			{
				if(key == SceneSendKey.Gacha)
				{
					if(2 < eventComands.Length && "Spell" == eventComands[2])
					{
						GachaEngine.GachaScene.ForceSpellSelect = true;
					}
				}
				else if(key == SceneSendKey.Information)
				{
					int infoId = 0;
					// Without an id field, the topic id stays 0.
					if(2 < eventComands.Length)
					{
						infoId = System.Int32.Parse(eventComands[2]);
					}

					ApiCall.GetTopicUrl(infoId , (result) =>
                    {
                    	Application.OpenURL(result.url);
                    });
                    key = SceneSendKey.None;
				}
			}

			// Status, Leaflet and Information leave key as None, so only the shop names and other
			// parsed keys reach this send. For example, "Scene,Gacha,Spell" sets ForceSpellSelect
			// and then sends Gacha.
			if(key != SceneSendKey.None)
			{
				Nordatro.SceneManager.TrySendEvent(key);
			}
		}
	}
}

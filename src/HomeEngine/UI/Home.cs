/*
 * Drives the home top screen from a player data snapshot. Setup picks button sprites and attention
 * badges from the data's flags and remembers the lottery topic id. The On handlers turn button
 * presses into scene or home-state events. EnablePresentAttention and SetDecoration let callers
 * change the gift badge and the decoration image after Setup. The Animator, Girl, StilBanner and
 * DragBanner properties hand serialized children to other code, such as the canvas that animates
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HomeEngine.UI
{
	public class Home : MonoBehaviour
	{
		[SerializeField]
		AssistantGirl		assistantGirl	= null;
		[SerializeField]
		StilBanner			stilBanner		= null;
		[SerializeField]
		BannerDragView		dragBanner		= null;
		[SerializeField]
		GameObject			cafeAttention	= null;
		[SerializeField]
		GameObject			presentAttention= null;
		[SerializeField]
		GameObject			miniMissionAttention= null;
		[SerializeField]
		GameObject			lotteryButton	= null;
		[SerializeField]
		Animator			animator		= null;
		[SerializeField]
		Image				presentButton	= null;
		[SerializeField]
		Image				cafeButton		= null;
		[SerializeField]
		Image				missionButton	= null;
		[SerializeField]
		Image				questButton		= null;
		[SerializeField]
		Image				underShopButton	= null;
		[SerializeField]
		RawImage			decoration		= null;
		[SerializeField]
		Sprite				cafeOnSprite	= null;
		[SerializeField]
		Sprite				cafeOffSprite	= null;
		[SerializeField]
		Sprite				presentOnSprite	= null;
		[SerializeField]
		Sprite				presentOffSprite= null;

		/// <summary>
		/// Topic id from the last Setup. A value of 0 or less keeps the lottery button hidden, and
		/// OnLottery sends whatever value is stored here.
		/// </summary>
		int lotteryTopicId = 0;

		public Animator Animator
		{
			get{return animator;}
		}

		public AssistantGirl Girl
		{
			get{return assistantGirl;}
		}

		public StilBanner StilBanner
		{
			get{return stilBanner;}
		}

		public BannerDragView DragBanner
		{
			get{return dragBanner;}
		}

		public void Setup(Model.MyData data)
		{
			// SetNativeSize follows every sprite swap because the on and off sprites may differ in
			// size. The cafe sprite is inverted: it shows the off sprite once the login bonus has
			// been received.
			presentButton.sprite = data.has_gift ? presentOnSprite : presentOffSprite;
			presentButton.SetNativeSize();
			cafeButton.sprite = data.login_bonus_received ? cafeOffSprite : cafeOnSprite;
			cafeButton.SetNativeSize();
			underShopButton.gameObject.SetActive(data.show_secret_shop);

			cafeAttention.SetActive(!data.login_bonus_received);
			presentAttention.SetActive(data.has_gift);
			miniMissionAttention.SetActive(data.has_cleared_mini_mission);

			lotteryTopicId = data.lottery_topic_id;
			// Only a positive id shows the button; for example, 12 shows it and 0 hides it.
			lotteryButton.SetActive(0 < data.lottery_topic_id);
		}

		/// <summary>
		/// Turns the present badge on or off after a gift arrives (login bonus campaigns).
		/// </summary>
		public void EnablePresentAttention(bool value)
		{
			presentButton.sprite = value ? presentOnSprite : presentOffSprite;
			presentButton.SetNativeSize();
			presentAttention.SetActive(value);
		}

		public void SetDecoration(Texture2D texture)
		{
			// A null texture only disables the RawImage; the earlier texture stays assigned but is
			// not drawn.
			if(texture != null)
			{
				decoration.enabled = true;
				decoration.texture = texture;
				decoration.SetNativeSize();
			}
			else
			{
				decoration.enabled = false;
			}
		}

		public void OnCafe()
		{
			// The campaign manager is put in standby with LoginBonus selected before the scene
			// event at the end is sent, so that selection is already set when the scene change is
			// handled.
			Nordatro.SingletonMonoBehaviour<ViralCampaignEngine.ViralCampaignSceneManager>.TryAction((viral) => 
            {
                viral.SendEvent(ViralCampaignEngine.ViralCampaignSceneManager.SceneSendKey.Standby);
                viral.selectedSceneType = ViralCampaignEngine.ViralCampaignSceneManager.SelectSceneType.LoginBonus;
            });

            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) =>
            {
                manager.GameMenu.FadeOut();
            });

            Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.ViralCampaign);
		}

		public void OnPresent()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Present);
		}

		public void OnMiniMission()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.MiniMission);
		}

		public void OnQuest()
		{
			// The page type is stored before the Redirect event is sent, so it is already in place
			// when that event is handled.
			HomeScene.PageType = HomeScene.Type.QuestMenu;
			HomeScene.State.SendEvent(Task.HomeSendKey.Redirect);
		}

		public void OnReinforce()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Reinforce);
		}

		public void OnUnderShop()
		{
			ShopEngine.ShopManager.SetType(ShopEngine.Task.ShopType.Secret);
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Shop);
		}

		public void OnLottery()
		{
			// The URL arrives asynchronously and is opened inside the callback.
			ApiCall.GetTopicUrl(lotteryTopicId, (result) =>
			{
				Application.OpenURL(result.url);
			});
		}
	}
}

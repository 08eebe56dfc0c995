/*
 * Shows the reward popup for one completed mini mission. SelectedMission must be set before Setup,
 * which requests the reward from the server. ReceiveReward then merges newly unlocked missions
 * into the list's missionList, updates the currency totals, fills in the text and icon and scales
 * the popup in, and finally removes the claimed mission from missionList. OnClose scales the popup
 * out and, once that tween ends, hides the popup camera and sends the Make event.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace MiniMissionEngine
{

public class RewardUI : MonoBehaviour
{
	[SerializeField]
	GameObject receiver;
	[SerializeField] 
	[FormerlySerializedAs("camera")]
	Camera uiCamera;
	/// <summary> 報酬テキスト </summary>
	[SerializeField]
	UILabel title;
	[SerializeField]
	UILabel message;
	[SerializeField]
	UIButton button;
	[SerializeField]
	UI2DSprite itemIcon;

	[SerializeField]
	GameObject popupParent;
	/// <summary>
	/// ポップアップSEのアニメーションカーブ格納用
	/// </summary>
	[SerializeField]
	AnimationCurve pupupCurve;
	[SerializeField]
	UI2DSprite flare;

	/// <summary>
	/// Read by Setup for the request id and by ReceiveReward for the title, message and icon.
	/// </summary>
	Model.UserMiniMission selectedMission;

	public Model.UserMiniMission SelectedMission {
		get {
			return this.selectedMission;
		}
		set {
			this.selectedMission = value;
		}
	}

	public void Init()
	{
		// Keeps the popup camera hidden until a reward arrives.
		CameraEnable (false);
	}

	public void Setup()
	{
		flare.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite ("effect_flare");
		// Handling continues in the ReceiveReward callback when the server answers.
		ApiCall.ReceiveMiniMissionReward (selectedMission.id, ReceiveReward);
	}

	private void ReceiveReward (Model.ReceiveMiniMissionRewardResult result)
	{
		// Missions unlocked by this reward are stored by id, overwriting any entry with the same
		// id.
		AddMission (result.new_user_mini_missions);
		UpdateUserData (result);
		this.title.text = selectedMission.mini_mission.name;
		// Quantity is joined in as text; for example, a content name X with quantity 3 gives 「X」を,
		// a line break, then 3個手に入れました.
		this.message.text = "「" + selectedMission.mini_mission.reward.content_name + "」を\n"
			+ selectedMission.mini_mission.reward.quantity + "個手に入れました";
		
		// Weapon and Job icons load from asset bundles in coroutines, so the popup can open before
		// the icon is set. Item icons come straight from the icon table. Any other type leaves
		// itemIcon unchanged.
		switch (selectedMission.mini_mission.reward.content_type) {
		case ("Weapon"):
			StartCoroutine (LoadWeaponTexture (selectedMission.mini_mission.reward.content_texture_id));
			break;
		case ("Job"):
			StartCoroutine (LoadJobTexture (selectedMission.mini_mission.reward.content_texture_id));
			break;
		case ("Item"):
			itemIcon.sprite2D = AssetLoad.ItemIcon.GetIcon (selectedMission.mini_mission.reward.content_texture_id);
			itemIcon.MakePixelPerfect ();
			break;
		default:
			break;
		}
		CameraEnable (true);
		// The popup starts at zero scale and grows to full size over 0.3 s after a 0.1 s delay,
		// shaped by pupupCurve.
		popupParent.transform.localScale = new Vector3 (0f, 0f, 0f);
		var scaleVec = new Vector3 (1f, 1f, 1f);
		var popupTime = 0.3f;
		var seTweenObj = LeanTween.scale (this.popupParent, scaleVec, popupTime);
		seTweenObj.delay = 0.1f;
		seTweenObj.animationCurve = pupupCurve;
		// ミッションリストからは消しておく
		Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.missionList.Remove (selectedMission.id);
	}

	/// <summary>
	/// リストにミッションを追加
	/// </summary>
	void AddMission(Model.UserMiniMission[] missions)
	{
		if (missions != null) {
			foreach (Model.UserMiniMission mission in missions) {
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.missionList [mission.id] = mission;
			}
		}
	}

	/// <summary>
	/// ユーザーの保持個数を更新
	/// </summary>
	void UpdateUserData(Model.ReceiveMiniMissionRewardResult result)
	{
		// Overwrites the local totals with the amounts the server returns instead of adding to
		// them.
		Menu.UserManager.diamond = result.diamond_amount;
		Menu.UserManager.ruby = result.ruby_amount;
		Menu.UserManager.emerald = result.emerald_amount;
		Menu.UserManager.medal = result.medal_amount;
		Menu.UserManager.platinum = result.platinum_amount;
	}

	public void OnClose()
	{
		var scaleVec = new Vector3 (0f, 0f, 0f);
		var popupTime = 0.3f;
		var seTweenObj = LeanTween.scale (popupParent, scaleVec, popupTime);
		seTweenObj.animationCurve = pupupCurve;
		// The camera is hidden and the Make event is sent only after the shrink tween finishes.
		seTweenObj.onComplete = () => {
			CameraEnable (false);
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent (MiniMissionSceneManager.SceneSendKey.Make);
		};
	}

	/// <summary>
	/// 報酬の武器を読み込み
	/// </summary>
	private IEnumerator LoadWeaponTexture(int textureId)
	{
		var asset = new AssetLoad.WeaponParts(textureId);
		var load = asset.LoadBundle();
		// The bundle enumerator is stepped by hand once per frame, and the texture is read only
		// after it has run to the end.
		while (load.MoveNext()) {
			yield return null;
		}
		var sprite = asset.LoadTexture("stand_s1").ToSprite(true);
		// Kept in ListUI's sprite list so that ListUI.UnloadTexture can release it later.
		Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.Sprites.Add (sprite);
		itemIcon.sprite2D = sprite;
		itemIcon.MakePixelPerfect ();
	}

	private IEnumerator LoadJobTexture(int textureId)
	{
		var asset = new AssetLoad.PartnerParts(textureId);
		var load = asset.LoadBundle();
		while (load.MoveNext()) {
			yield return null;
		}
		// Same flow as LoadWeaponTexture, using the partner bundle and its "stand" texture.
		var sprite = asset.LoadTexture("stand").ToSprite(true);
		Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.Sprites.Add (sprite);
		itemIcon.sprite2D = sprite;
		itemIcon.MakePixelPerfect ();
	}
	
	private void CameraEnable(bool value)
	{
		this.uiCamera.gameObject.SetActive (value);
	}
}

}

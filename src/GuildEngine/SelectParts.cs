/*
 * A picker for either the guild plan type or the join type, chosen by Setup. The scene's current
 * state decides which "none" options appear and what a pick does. In MasterCommand the pick is
 * sent to the server, and the returned guild replaces the user's guild before the master command
 * UI refreshes. In other states a pick only updates labels on the launch and search screens, plus
 * the waiting-invite screen for plans. Either way the panel hides itself and switches off the
 * receiver that Setup switched on.
 */
using Global;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace GuildEngine
{
    public class SelectParts : MonoBehaviour
    {
    	public enum Type
    	{
    		PlanType,
    		JoinType
    	}
    	
		[SerializeField]
		private GameObject planTypeOjbect;
		
		[SerializeField]
		private GameObject joinTypeOjbect;
		
		[SerializeField]
		private GameObject nonTypePlanObject;
		
		[SerializeField]
		private GameObject noneJoinPlanObject;
		
		[SerializeField]
		private GameObject receiverObject;
		
		[SerializeField]
		private Text headerText;
		
		[SerializeField]
		private UIGrid planTypeGrid;
		
		[SerializeField]
		private UIGrid joinTypeGrid;

		/// <summary>
		/// Join type ids 0 to 2 map to display labels. Any other id throws on lookup in
		/// OnJoinTypeButton.
		/// </summary>
		private Dictionary<int, string> joinTypes = new Dictionary<int, string>
		{
			{0, "指定なし"},
			{1, "自動承認"},
			{2, "手動承認"},
		};

		private string planMessage = "好みのギルド方針を選択してください。";
		private string joinMessage = "加入制度を選択してください。";
		/// <summary>
		/// Holds the last picked label, which is passed to the other screens.
		/// </summary>
		private string typeLabel;
		private ApiCall.GuildPlanType selectedPlanType;

		public ApiCall.GuildPlanType SelectedPlanType
		{
			get
			{
		        return selectedPlanType;
			}
			set
			{
				selectedPlanType = value;
			}
		}
		
		public void ReceiverActive(bool value)
		{
			receiverObject.SetActive(value);
		}

		public void Setup(Type type)
		{
			SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(true);
			
			// A value outside both cases leaves the header and groups unchanged, but the "none"
			// options are still set below.
			switch (type)
			{
				case Type.PlanType:
					headerText.text = planMessage;
					planTypeOjbect.SetActive(true);
					joinTypeOjbect.SetActive(false);
					planTypeGrid.repositionNow = true;
					break;
				case Type.JoinType:
					headerText.text = joinMessage;
					planTypeOjbect.SetActive(false);
					joinTypeOjbect.SetActive(true);
					joinTypeGrid.repositionNow = true;
					break;
			}
			
			SetupHeaderText();
		}
		
		private void SetupHeaderText()
		{
			var scene = SingletonMonoBehaviour<GuildSceneManager>.Instance;
			// MasterCommand, Launch and WaitingInvite hide both "none" options. Every other state
			// shows them.
			switch (scene.CurrentStateName)
			{
				case "MasterCommand":
				{
					nonTypePlanObject.SetActive(false);
					noneJoinPlanObject.SetActive(false);
					break;
				}
				case "Launch":
				{
					nonTypePlanObject.SetActive(false);
					noneJoinPlanObject.SetActive(false);
					break;
				}
				case "WaitingInvite":
				{
					nonTypePlanObject.SetActive(false);
					noneJoinPlanObject.SetActive(false);
					break;
				}
				default:
				{
					nonTypePlanObject.SetActive(true);
					noneJoinPlanObject.SetActive(true);
					break;
				}
			}
		}
		
		public void OnPlanTypeButton(int planTypeId)
		{
			SingletonMonoBehaviour<GuildSceneManager>.TryAction((manager) =>
       		{
       			// Id 0 gives the literal "none" label. An id n above 0 reads guild_plan_types[n -
       			// 1], so id 2 uses the second entry.
       			typeLabel = planTypeId > 0 ? manager.MyGuild.guild_plan_types[planTypeId - 1].name : "指定なし" ;
       			
				switch (SingletonMonoBehaviour<GuildSceneManager>.Instance.CurrentStateName)
				{
					case "MasterCommand":
					{
						ApiCall.UpdateGuildPlanType(Menu.UserManager.Guild.id, planTypeId, result =>
						{
							// The returned guild is stored before MasterCommandUI.Setup runs.
							Menu.UserManager.Guild = result.guild;
							manager.MasterCommandUI.Setup();
							
							gameObject.SetActive(false);
							
							// Here selectedPlanType changes only after the server responds. In
							// other states it changes at once. The cast takes the id as the enum
							// value.
							selectedPlanType = (ApiCall.GuildPlanType)planTypeId;
							Debug.Log(selectedPlanType.ToString());
						
							Nordatro.SceneFront.TryShowLoading(false, true);
							SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(false);
						});
						
						break;
					}
					default:
					{
						selectedPlanType = (ApiCall.GuildPlanType)planTypeId;
						Debug.Log(selectedPlanType.ToString());
						
						manager.LaunchUI.SetTypeLabel(typeLabel);
						manager.SearchUI.SetTypeLabel(typeLabel);
						manager.WaitingInviteUI.SetTypeLabel(typeLabel);
						
						gameObject.SetActive(false);
						SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(false);
						break;
					}
				}
       		});
		}
		
		public void OnJoinTypeButton(int joinTypeId)
		{
			SingletonMonoBehaviour<GuildSceneManager>.TryAction((manager) =>
       		{
				typeLabel = joinTypes[joinTypeId];
				
				switch (SingletonMonoBehaviour<GuildSceneManager>.Instance.CurrentStateName)
				{
					case "MasterCommand":
	       				// The loading overlay is shown before the request and hidden in its
	       				// callback.
	       				Nordatro.SceneFront.TryShowLoading(true, true);
						ApiCall.UpdateGuildJoinType(Menu.UserManager.Guild.id, joinTypeId, result =>
						{
							Menu.UserManager.Guild = result.guild;
							manager.MasterCommandUI.Setup();
							
							gameObject.SetActive(false);
							
							Nordatro.SceneFront.TryShowLoading(false, true);
							SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(false);
						});
						
						break;
					default:
						// Outside MasterCommand, only the launch and search screens get the join
						// label.
						manager.LaunchUI.SetJoinSystemLabel(typeLabel);
						manager.SearchUI.SetJoinSystemLabel(typeLabel);
						
						gameObject.SetActive(false);
						SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(false);
						break;
				}       			
       		});
		}
    }
}

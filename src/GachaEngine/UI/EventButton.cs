/*
 * Button for an event gacha group that starts its sequential multi draw and opens its leaflet.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using Nordatro;

namespace GachaEngine.UI
{
	public class EventButton : MonoBehaviour
	{
		[SerializeField]
		RawImage buttonImage;
		[SerializeField]
		ButtonEvent buttonEvent;

		GachaGroupData gachaGroupData = null;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(GachaGroupData data)
		{
			gachaGroupData = data;
			buttonImage.texture = GachaScene.Asset.SpecialButton(data.ID);
			buttonImage.SetNativeSize();
			// Enabled and white only when the multi gacha price fits the group's points; price 300
			// against 250 points leaves it disabled and gray.
			if (data.MultiGacha.Price <= data.Point) {
				buttonEvent.SetTaboo(false);
				buttonImage.color = Color.white;
			} else {
				buttonEvent.SetTaboo(true);
				buttonImage.color = Color.gray;
			}
		}

		public void ShutOut()
		{
			buttonEvent.SetTaboo(true);
			buttonImage.color = Color.gray;
		}

		public void OnEventAction()
		{
			Debug.Log("OnEventAction ; " + gachaGroupData.Name);
			// Selects the group's multi draw, then the sequential plan.
			DrawGacha.Instance.SelectGacha(gachaGroupData, GachaDrawType.Multi);
			DrawGacha.Instance.SelectPlan(GachaPlanType.Sequential);
		}

		public void OpenLeaflet()
		{
			// Shown through the front scene singleton via TryAction with a fixed title.
			SingletonMonoBehaviour<SceneFront>.TryAction((front) => {
				front.Leaflet.Show(gachaGroupData.Leaflet, "ブキダス説明", false, null);
			});
		}
	}
}

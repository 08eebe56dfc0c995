/*
 * Builds a reward popup with one row per currency in the received login bonus. Setup checks ruby,
 * emerald, medal and diamond in that order and instantiates bonusPrefab under the grid for each
 * positive amount, then repositions the grid; DestroyBonus removes the rows.
 */
using UnityEngine;
using Nordatro;

namespace ViralCampaignEngine
{
	public class Popup : MonoBehaviour 
	{
		private const string rubyLabel= "label_present_ruby";
		private const string diamondLabel= "label_present_diamond";
		private const string emeraldLabel= "label_present_emerald";
		private const string medalLabel= "label_present_medal";

		[SerializeField]
		private UIGrid bonusParent;
		[SerializeField]
		private GameObject bonusPrefab;

		public void Setup()
		{
			// With no received bonus, no rows are added, but the grid still repositions.
			if(ViralCampaignMaker.Instance.ReceivedLoginBonus != null)
			{
				var bonus = ViralCampaignMaker.Instance.ReceivedLoginBonus;
				if(bonus.ruby > 0)
				{
					CreateBonus(rubyLabel, bonus.ruby);
				}
				if(bonus.emerald > 0)
				{
					CreateBonus(emeraldLabel, bonus.emerald);
				}
				if(bonus.medal > 0)
				{
					CreateBonus(medalLabel, bonus.medal);
				}
				if(bonus.diamond > 0)
				{
					CreateBonus(diamondLabel, bonus.diamond);
				}
			}
			this.bonusParent.Reposition();
		}

		private void CreateBonus(string label, int amount)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(bonusPrefab);
			// Parented to the grid with zero position and unit scale, so the grid's Reposition
			// alone decides the layout.
			obj.transform.parent = bonusParent.gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			var bonus = obj.GetComponent<Bonus>();
			bonus.Setup(label, amount);
		}

		public void DestroyBonus()
		{
			// Setup never clears old rows, so calling it again without this adds duplicates.
			foreach(Transform child in bonusParent.gameObject.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
	}
}

/*
 * Fills the battle record panel from a user detail. It adds one prefab pair per PvP record,
 * labelled with the class sprite at the same index, and sets the daily and total attack win and
 * lose counts. Setup only adds pairs, so DestroyObjects clears the earlier ones before a refill.
 */
using UnityEngine;
using System.Linq;

namespace StatusEngine 
{
	public class BattleRecordUI : MonoBehaviour {
		[SerializeField] GameObject rootObject;
		[SerializeField] UILabel playerName;
		[SerializeField] UILabel winValue;
		[SerializeField] UILabel loseValue;
		[SerializeField] UILabel totalWinValue;
		[SerializeField] UILabel totalLoseValue;

		[Space(5f)][SerializeField] UITable winTable;
		[SerializeField] UITable loseTable;
		[SerializeField] UITable totalWinTable;
		[SerializeField] UITable totalLoseTable;

		[Space(5f)][SerializeField] Sprite[] classLabels;
		[Space(5f)][SerializeField] GameObject pairPrefab;
		[SerializeField] UIGrid pairParent;

		public void RootActive(bool value)
		{
			rootObject.SetActive(value);
		}

		public void Setup(Model.UserDetail detail)
		{
			// Select pairs each record with its index, so record i uses classLabels[i].
			// classLabels therefore needs at least as many sprites as there are records.
			foreach(var pair in detail.pvp_records.Select((v,i) => new{ v,i }))
			{
				InstantiateParts(pair.v.count, classLabels[pair.i]);
			}

			// name
			playerName.text = detail.user.name;

			// daily
			winValue.text = detail.daily_attack_win_count.ToString();
			loseValue.text = detail.daily_attack_lose_count.ToString();

			// total
			totalWinValue.text = detail.attack_win_count.ToString();
			totalLoseValue.text = detail.attack_lose_count.ToString();

			// style update
			pairParent.repositionNow = true;
			winTable.repositionNow = true;
			loseTable.repositionNow = true;
			totalWinTable.repositionNow = true;
			totalLoseTable.repositionNow = true;
		}

		public void DestroyObjects()
		{
			foreach(Transform trans in pairParent.transform)
			{
				Object.Destroy(trans.gameObject);
			}
		}

		void InstantiateParts(int count, Sprite sprite)
		{
			var obj = GameObject.Instantiate (pairPrefab) as GameObject;
			obj.transform.SetParent (pairParent.transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			var pair = obj.GetComponent<ClassPair> ();
			pair.Setup (count, sprite);
		}
	}
}

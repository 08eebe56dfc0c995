/*
 * Shows one record row per event score, reusing rows from its list and cloning the first row when
 * there are more scores than rows. Rows beyond the current score count stay hidden.
 */
namespace EventVenue.UI
{
    using Model;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// イベントの進捗を表記.
    /// </summary>
    public class EventResult : MonoBehaviour
    {
        [SerializeField]
        private List<EventRecord> records;

        /// <summary>
        /// 活性化。
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="data"></param>
        public void Setup(EventTop data)
        {
            // 表示をリフレッシュ.
            foreach (var record in records)
            {
                // All rows are hidden first so rows left over from a longer previous list do not
                // show.
                record.SetActive(false);
            }

            int count = data.event_scores.Length;
            for (int i = 0; i < count; i++)
            {
                EventRecord record = null;
                if (records.Count <= i)
                {
                    // Cloning needs at least one row in the list; for example, with 2 rows and 3
                    // scores, index 2 clones row 0 and appends it.
                    record = Instantiate(records[0]);
                    records.Add(record);

                    // 親に配置.
                    var trans = record.transform;
                    // New rows go under this object with unit scale and zero local position.
                    trans.SetParent(transform);
                    trans.localScale = Vector3.one;
                    trans.localPosition = Vector3.zero;
                }
                else
                {
                    record = records[i];
                }
                record.SetActive(true);
                record.Setup(data.event_scores[i]);
            }
        }
    }
}

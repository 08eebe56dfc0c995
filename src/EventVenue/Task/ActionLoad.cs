/*
 * Task that loads everything the venue needs for the current event id. It requests the event data,
 * loads the item icon bundle and venue atlas while waiting, stores the data, then loads the BGM
 * and the event's assets side by side. When all of that finishes it marks the scene ready. The
 * task itself ends only once the scene also reports enabled.
 */
using Nordatro;

namespace EventVenue.Task
{
    using AssetLoad;
    using Model;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// ロード処理.
    /// </summary>
    public class ActionLoad : EventVenueActionTask
    {
        private IEnumerator enumerator;

        protected override string info { get { return "Load"; } }

        protected override void OnExecute()
        {
            base.OnExecute();
            // The enumerator is only created here; its first step runs in the next OnUpdate.
            enumerator = Load();
        }

        protected override void OnUpdate()
        {
            // A finished enumerator is dropped so it is not stepped again.
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            if (enumerator == null && EventVenueManager.Scene.IsEnable)
            {
                EndAction();
            }
        }

        private IEnumerator Load()
        {
            // 現在のイベント番号.
            var eventId = EventVenueManager.State.EventId;
            EventTop data = null;
            // The request goes out first and its result is awaited only after the bundle and atlas
            // loads, so those loads overlap with it.
            ApiCall.GetEvent(eventId, res => data = res);

            // アイテムアイコン.
            var itemIcon = new ItemIcon();
            var iconLoad = itemIcon.LoadBundle();
            while (iconLoad.MoveNext())
            {
                yield return null;
            }

            // アトラス.
            var venueLoad = EventVenueManager.Asset.LoadVenueAsset();
            while (venueLoad.MoveNext())
            {
                yield return null;
            }

            // EventTopを待機.
            while (data == null)
            {
                yield return null;
            }

            // データ記録.
            EventVenueManager.Data.SetEventData(data);

            // BGM.
            bool loadBGM = true;
            // The BGM load runs alongside the event asset loads; its callback clears the flag,
            // which is awaited afterwards.
            SoundController.LoadBGM(() => loadBGM = false, data.bgm_id);

            // アセットの読み込み.
            var eventLoad = EventVenueManager.Asset.LoadEventAsset(data);
            while (eventLoad.MoveNext())
            {
                yield return null;
            }

            while (loadBGM)
            {
                yield return null;
            }

            // 移動準備完了を通知.
            EventVenueManager.Scene.LoadFinish();
        }
    }
}

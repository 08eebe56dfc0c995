/*
 * One chat row: shows a message's name, body, time and link time plus partner and weapon textures,
 * and copies the plain body to the clipboard on a long press. SetMessage fills the labels and, for
 * ids other than -1, creates texture iterators that queue loads in the chat scene's ChatAsset.
 * Update steps those iterators by hand each frame until the textures arrive, then runs the
 * long-press check. Press handling and the drag and tap state come from the inherited
 * OpenWeaponDetail.
 */
namespace ChatEngine
{
    using System.Collections;
    using UnityEngine;

    public class Message : FormationEngine.OpenWeaponDetail
    {
        [SerializeField]
        private UILabel nameLabel;
        [SerializeField]
        private UILabel bodyLabel;
        [SerializeField]
        private UILabel timeLabel;

        [SerializeField]
        private UILabel linkTimeLabel;
        [SerializeField]
        private UITexture jobTexture;
        [SerializeField]
        private UITexture weaponTexture;
        [SerializeField]
        private GameObject linkStatus;

        [SerializeField]
        private UIDragCamera dragCamera;

        /// <summary>
        /// The plain body kept for the clipboard copy; the label shows colored_body instead.
        /// </summary>
        private string simpleBody;

        public Model.Message MessageData { get; private set; }

        /// <summary>
        /// Names must match the message_type strings that are parsed into this enum, and each value
        /// needs a prefab in ChatScene.Prefabs.
        /// </summary>
        public enum Type
        {
            Normal,
            WithWeapon,
            Mine,
            Mochi,
            Info,
            CheeredNoLink
        }

        private string linkRestTimeFormat = "祈リンク中\nあと{0}分";
        private string linkChanceTimeFormat = "祈リンク可能\nあと{0}分";
        /// <summary>
        /// NGUI color tags show the title in brackets in one color and the name in a second color.
        /// </summary>
        private string nameFormat = "[f24e32][{0}][-][683211]{1}[-]";

        public void SetMessage(Model.Message message)
        {
            MessageData = message;
            if (nameLabel != null)
            {
                // A null or empty title_name shows only the name.
                if (message.title_name != null && message.title_name != string.Empty)
                {
                    nameLabel.text = string.Format(nameFormat, message.title_name, message.name);
                } else {
                    nameLabel.text = message.name;
                }
            }
            simpleBody = message.body;
            bodyLabel.text = message.colored_body;
            timeLabel.text = ToLocalTime(message.created_time).ToString("MM/dd HH:mm");

            if (linkTimeLabel != null)
            {
                // A link_expire_time of 0 or less clears the label. Otherwise the remaining
                // seconds, floored at 0, are shown in whole minutes.
                if (message.link_expire_time > 0)
                {
                    var restTime = message.link_expire_time - DateTimeExtensions.UnixTime(System.DateTime.Now);
                    if (restTime < 0)
                    {
                        restTime = 0;
                    }
                    linkTimeLabel.text = string.Format(linkRestTimeFormat, restTime / 60);
                }
                else
                {
                    linkTimeLabel.text = string.Empty;
                }
            }

            if (jobTexture != null)
            {
                if (message.job_texture_id != -1)
                {
                    // Only the iterator is created here. Update steps it, and its first step
                    // queues the partner load.
                    setJobTexture = SetJobTexture(message.job_texture_id);
                }

                // 本文がテクスチャより高い場合はテクスチャ位置をずらす
                if (bodyLabel.height > jobTexture.height)
                {
                    jobTexture.transform.localPosition += new Vector3(0f, -50f, 0f);
                }
            }

            if (weaponTexture != null && message.weapon_id != -1)
            {
                setWeaponTexture = SetWeaponTexture(message.weapon_id);
            }

            if (linkStatus != null)
            {
                linkStatus.SetActive(message.linked);
            }
        }

        public void SetDraggableCamera(UIDraggableCamera draggableCamera)
        {
            if (draggableCamera != null && dragCamera != null)
            {
                dragCamera.draggableCamera = draggableCamera;
            }
        }

        private System.DateTime ToLocalTime(int time)
        {
            // Unix seconds are added to the epoch and converted to local time for the MM/dd HH:mm
            // label.
            return (DateTimeExtensions.unixEpoch.AddSeconds(time)).ToLocalTime();
        }

        private int ElapsedTime(int time)
        {
            return DateTimeExtensions.UnixTime(System.DateTime.Now) - time;
        }

        /// <summary>
        /// Relative age: minutes, hours and days are shown below 14 days (1209600 seconds), one
        /// fixed text below 30 days (2592000 seconds) and another beyond that. For example, 7200
        /// seconds gives 2 hours.
        /// </summary>
        private string TimeFormat(int time)
        {
            int elapsed = ElapsedTime(time);

            if (elapsed < 60)
            {
                return "たった今";
            }
            else if (elapsed < 3600)
            {
                return (elapsed / 60).ToString() + "分前";
            }
            else if (elapsed < 86400)
            {
                return (elapsed / 3600).ToString() + "時間前";
            }
            else if (elapsed < 1209600)
            {
                return (elapsed / 86400).ToString() + "日前";
            }
            else if (elapsed < 2592000)
            {
                return "ちょっと前";
            }

            return "かなり前";
        }

        #region load texture
        private IEnumerator setJobTexture = null;
        private IEnumerator setWeaponTexture = null;

        private IEnumerator SetJobTexture(int textureId)
        {
            var asset = Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.Asset;
            asset.AddLoadPartner(textureId);

            Texture2D texture = null;
            // Polls the shared cache once per frame. The texture appears only after ChatAsset,
            // which loads only while the chat screen is enabled, reaches this id in its queue.
            while (texture == null)
            {
                yield return null;
                texture = asset.GetPartner(textureId);
            }

            jobTexture.mainTexture = texture;
        }

        private IEnumerator SetWeaponTexture(int weaponId)
        {
            var asset = Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.Asset;
            asset.AddLoadWeapon(weaponId);

            Texture2D texture = null;
            while (texture == null)
            {
                yield return null;
                texture = asset.GetWeapon(weaponId);
            }

            weaponTexture.mainTexture = texture;
        }
        #endregion

        void OnPress(bool isPress)
        {
            Press(isPress);
        }

        void Update()
        {
            // The iterators are advanced here rather than with StartCoroutine, and each is dropped
            // once it finishes.
            if (setJobTexture != null && !setJobTexture.MoveNext()) setJobTexture = null;
            if (setWeaponTexture != null && !setWeaponTexture.MoveNext()) setWeaponTexture = null;

            LongTap();
        }

        private void LongTap()
        {
            // ドラッグ中は長押しにしない
            if (delta.y != 0f)
            {
                // tapFlg is cleared, so the long-press check below cannot pass until tapFlg is set
                // again.
                tapFlg = false;
                return;
            }

            // A long press is a held tap older than longTapDuration in real time, with no drag
            // movement at all.
            var isPress = tapFlg && Time.realtimeSinceStartup - lastTap > longTapDuration;
            if (isPress && delta.Equals(Vector2.zero))
            {
                // Copies simpleBody, the plain body rather than colored_body, and shows a
                // confirmation whose close action does nothing.
                Nordatro.ClipBoard.Copy(simpleBody);
                Nordatro.SceneFront.TryShowConfirm(simpleBody + "\nをクリップボードにコピーしました", () => { });
            }
        }
    }
}

/*
 * Shows the outcome of a spell entry. SetReward resets the panels and stores the error reason and
 * rewards. ExecuteRewardAction then shows a failure message chosen by reason or, on an empty
 * reason, starts RewardPopup, which shows the first reward by type, scales the success panel in
 * and removes that reward from the list. Each OK tap in OnConfirmEnter unloads the shown texture
 * and either pops the next reward or sends the state machine back to spell input.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Model;
using Nordatro;
using GachaEngine.Task;
using AssetLoad;

namespace GachaEngine.UI
{
    public class SpellResult : MonoBehaviour
    {
        [SerializeField] private GameObject tiledFilter;
        [SerializeField] private GameObject successRoot;
        [SerializeField] private GameObject failureRoot;
        [SerializeField] private Text resultText;
        [SerializeField] private RawImage itemTexture;
        [SerializeField] private Image itemSprite;
        [SerializeField] private Text rewardItemText;
        [Space(5), SerializeField] private Texture defaultReward;  // 装備・手伝い・アイテム以外の報酬が来た場合の代替画像
        [Space(5), SerializeField] private AnimationCurve pupupCurve;  // 報酬API送信成功時演出

        /// <summary>
        /// Consumed from the front: each popup shows the first entry and then removes it.
        /// </summary>
        private List<ReceivedSerialReward> rewards;  // 報酬一覧
        private string errorReason;

        public GameObject SuccessRoot {get {return successRoot;}}
        public GameObject FailureRoot {get {return failureRoot;}}
        
        // 報酬取得をセット
        public void SetReward(ReceivedSerialReward[] rewards, string errorReason)
        {
            InitResult();
            
            this.errorReason = errorReason;
            // A null array leaves the field as it was rather than clearing it.
            if(rewards != null)
                this.rewards = rewards.ToList();
        }
        
        // 報酬アクション実行
        public void ExecuteRewardAction()
        {
            // The reason is matched exactly; an empty string means success, and a null reason
            // matches no case and falls to default.
            switch(errorReason)
            {
                case "InvalidSerial":  // 存在しない呪文を入力した場合
                    Debug.Log("InvalidSerial");
                    FailurePopup();
                    resultText.text = "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【こんな呪文は知らないシリ】</color>\n\nなんということだろうか。\n呪文を間違えてしまったらしい。\nだが間違いは誰にでもある。\n繰り返さないことが重要なのだ。\n";
                    break;
                case "Expired":  // 有効期限切れ
                    Debug.Log("Expired");
                    FailurePopup();
                    resultText.text = "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【この呪文は有効期限切れシリ】</color>\n\nなんということだろうか。\nこの呪文は使えないらしい。\n今度から呪文の有効期限は\nしっかりと確認することにしよう。";
                    break;
                case "Unknown":  // 不正な呪文を入力した場合
                    Debug.Log("Unknown");
                    FailurePopup();
                    resultText.text = "呪文ブキダスはぴくりともしない…\nどうやら呪文が違うようだ。\n\n仲間から呪文を教えてもらって\nもう一度呪文を唱えてみよう！\n";
                    break;
                case "UsedGroup":  // 使用済みグループ
                    Debug.Log("UsedGroup");
                    FailurePopup();
                    resultText.text = "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【よくばりさんはダメだシリ】</color>\n\nなんということだろうか。\n同系呪文は一度しか詠唱できないらしい。\n「使用できる呪文」を参考に\n詠唱できる呪文を探すとしよう。";
                    break;
                case "AlreadyUsed":  // 使用済み
                    Debug.Log("UsedGroup");
                    FailurePopup();
                    resultText.text = "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【この呪文は既に使ったシリ】</color>\n\nなんということだろうか。\nこの呪文は使用済みだった。\n詠唱成功した呪文は一度しか\n効果を発揮しないのだ。";
                    break;
                case "":  // 成功
                    // On success the reward panel is turned on and the first reward is shown by
                    // the coroutine.
                    rewards = rewards.ToList();
                    successRoot.SetActive(true);
                    StartCoroutine(RewardPopup());
                    break;
                // Any other reason shows the failure panel but leaves resultText as it was.
                default:
                    Debug.Log("Unknow Error");
                    FailurePopup();
                    break;
            }
        }

        // 結果初期化
        private void InitResult()
        {
            failureRoot.SetActive(false);
            successRoot.SetActive(false);
            itemTexture.gameObject.SetActive(false);
            itemSprite.gameObject.SetActive(false);
        }

        // 報酬獲得アニメーション
        IEnumerator RewardPopup()
        {
            // Needs at least one reward, since First throws on an empty list; OnConfirmEnter
            // checks Count before starting another popup.
            ReceivedSerialReward reward = rewards.First();
            switch(reward.type)
            {
                case "Weapon":  // 装備が報酬
                    // Weapon and Job rewards wait for their bundles before the caption is set.
                    // Item rewards take their icon at once and also request fresh user data, which
                    // is stored when the call returns.
                    yield return StartCoroutine(LoadWeaponTexture(reward.texture_id));
                    break;
                case "Job":  // 手伝いが報酬
                    yield return StartCoroutine(LoadJobTexture(reward.texture_id));
                    break;
                case "Item":  // アイテムが報酬
                    LoadItemTexture(reward.texture_id);
                    ApiCall.GetMyData(v => {
                        Menu.UserManager.SetMyData(v);
                    });
                    break;
                default:  // シリコインなど
                    DefaultReward();
                    break;
            }
            rewardItemText.text = "「" + reward.name + "」を\n手に入れました";

            SceneFront.TryShowLoading(false, true);
            // The panel grows from zero to full size over 0.3 seconds, shaped by pupupCurve.
            successRoot.transform.localScale = Vector3.zero;
            float time = 0.3f;

            Vector3 scaleTo = Vector3.one;
            LTDescr tween = LeanTween.scale(successRoot, scaleTo, time);
            tween.animationCurve = pupupCurve;

            failureRoot.SetActive(false);

            // Removing the shown reward advances the sequence. With three rewards, the first shows
            // at once, OK taps show the second and third, and the next OK returns to spell input.
            rewards.Remove(rewards.First());
        }

        // 報酬表示演出(装備画像)
        IEnumerator LoadWeaponTexture(int textureId)
        {
            itemTexture.gameObject.SetActive(false);  // 一度画像を消して重なった時の画像読み込み演出を回避

            var asset = new WeaponParts(textureId);
            var load = asset.LoadBundle();
            // The bundle loader is stepped one MoveNext per frame inside this coroutine, so the
            // texture is read only after loading ends.
            while(load.MoveNext())
                yield return null;

            itemSprite.gameObject.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            // Weapons use the "stand_s1" image, while partner rewards use "stand".
            itemTexture.texture = asset.LoadTexture("stand_s1");
            itemTexture.SetNativeSize();
            rewardItemText.gameObject.SetActive(true);
        }

        // 報酬表示演出(手伝い画像)
        IEnumerator LoadJobTexture(int textureId)
        {
            itemTexture.gameObject.SetActive(false);  // 一度画像を消して重なった時の画像読み込み演出を回避

            var asset = new PartnerParts(textureId);
            var load = asset.LoadBundle();
            while(load.MoveNext())
                yield return null;

            itemSprite.gameObject.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemTexture.texture = asset.LoadTexture("stand");
            itemTexture.SetNativeSize();
            rewardItemText.gameObject.SetActive(true);
        }

        // 報酬表示演出(アイテム画像)
        void LoadItemTexture(int textureId)
        {
            itemTexture.gameObject.SetActive(false);  // 一度画像を消して重なった時の画像読み込み演出を回避

            // Item rewards show a sprite in the Image and hide the RawImage, while the other
            // reward types do the reverse.
            itemSprite.gameObject.SetActive(true);
            itemSprite.sprite = ItemIcon.GetIcon(textureId);
            rewardItemText.gameObject.SetActive(true);
        }

        // 表示演出(失敗)
        void FailurePopup()
        {
            SceneFront.TryShowLoading(false, true);
            successRoot.SetActive(false);
            failureRoot.SetActive(true);
        }

        // 報酬表示演出(デフォルト画像)装備・手伝い・アイテム以外が報酬の場合表示
        void DefaultReward()
        {
            itemSprite.gameObject.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemTexture.texture = defaultReward;
            itemTexture.SetNativeSize();
            rewardItemText.gameObject.SetActive(true);
        }

        // 呪文結果画面のオンオフ
        public void SetActive(bool value)
        {
            tiledFilter.SetActive(value);
            gameObject.SetActive(value);
        }

        // 呪文結果-OKボタンタップ
        public void OnConfirmEnter()
        {
            // Unloads whatever texture the last popup showed before the next one replaces it.
            if (itemTexture.texture != null)
                Unloader.Texture(itemTexture.texture);

            if(rewards != null && rewards.Count > 0)  // 報酬が複数件あった場合、報酬演出を呼び出してループさせる
                StartCoroutine(RewardPopup());
            else
                GachaScene.State.SendEvent(GachaSendKey.SpellInput);
        }
    }
}

/*
 * An invisible marker placed in the page's scroll content that plays music, a sound effect or a
 * voice when the page layout triggers it. Setup takes the ids from the item parameters or from the
 * item text. Execute plays the sound for its type and raises counter, so a sound effect or voice
 * plays at most once per Setup, while music plays on every call. ViewportPoint gives the marker's
 * screen position, which decides when it fires.
 */
using UnityEngine;
using Nordatro;

namespace Story.UI
{
    public class ItemSound : MonoBehaviour
    {
        [SerializeField] private RectTransform uiRect;

        public Vector3 ViewportPoint => StoryManager.UI.ViewportPoint(this.uiRect);

        public Type type = global::Story.UI.ItemSound.Type.BGM;
        public int counter = 0;
        public int assetId = 0;
        public int audioId = 0;
        public bool raise = false;

        public void Init(RectTransform parent)
        {
            this.uiRect.SetParent(parent);
            this.uiRect.localScale = Vector3.one;
            this.uiRect.anchoredPosition3D = Vector3.zero;
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(StoryItem item, Type type)
        {
            this.type = type;
            this.counter = 0;
            this.raise = false;
            this.uiRect.SetAsLastSibling();
            // A positive audio_id takes the asset id, audio id and raise flag from the parameters.
            // Otherwise the text is parsed as the audio id, so "12" gives 12 and "abc" gives 0,
            // and assetId keeps its previous value.
            if (0 < item.param.audio_id)
            {
                this.assetId = item.param.asset_id;
                this.audioId = item.param.audio_id;
                this.raise = item.param.voice_raise;
            }
            else if (!int.TryParse(item.text, out this.audioId))
            {
                this.audioId = 0;
            }
        }

        public void Execute()
        {
            if (this.type == Type.BGM)
            {
                // An id of 0 or less stops the music at once instead of playing anything.
                if (0 < this.audioId)
                {
                    SoundController.PlayBGM(this.audioId);
                    this.counter++;
                }
                else
                {
                    SoundController.StopBGM(0f);
                }
            }

            if (this.type == Type.SE && this.counter == 0 && 0 < this.audioId)
            {
                SoundController.PlaySE(this.audioId, null, null);
                this.counter++;
            }
            if (this.type == Type.Voice && this.counter == 0 && 0 < this.assetId && 0 < this.audioId)
            {
                SoundController.StopVoice(this.assetId, -1, 0f);
                SoundController.PlayVoice(this.assetId, this.audioId, this.raise, null, null);
                this.counter++;
            }
        }

        public enum Type
        {
            BGM,
            SE,
            Voice
        }
    }
}

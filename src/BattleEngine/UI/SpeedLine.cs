using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// スピードライン
    /// </summary>
    public class SpeedLine : MonoBehaviour
    {
        [SerializeField] Image image; //! 素材
        [SerializeField] bool reverse; //! 逆回転
        [SerializeField] float speed; //! 回転速度

        [SerializeField] Sprite[] sprites;

        private float counter;

        void Start()
        {
            counter = 0;
        }

        void Update()
        {
            // An empty or unset sprite list leaves the image as it is.
            if (sprites == null || sprites.Length == 0) { return; }

            // The sprite is picked before the counter moves, so the frame index is always within
            // range from the wrap of the previous frame.
            image.sprite = sprites[Mathf.FloorToInt(counter)];
            counter += (reverse ? -1 : 1) * (Time.deltaTime * speed);

            // Wraps the counter both ways with loops, so a large deltaTime times speed still ends
            // inside [0, Length).
            while (sprites.Length <= counter) { counter -= sprites.Length; }
            while (counter < 0) { counter += sprites.Length; }
        }

        public void SetSprites(Sprite[] sprites)
        {
            // The counter is kept as is unless it is beyond the new array's length, in which case
            // it restarts from the first frame.
            this.sprites = sprites;
            if (sprites != null && sprites.Length <= counter) { counter = 0; }
        }
    }
}

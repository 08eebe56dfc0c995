/*
 * Pulses an image's grey level every frame: the counter grows by 0.1 per second, PingPong folds it
 * into 0 to 0.3, so brightness swings between 0.35 and 0.65 and one full swing takes six seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine
{
    /// <summary>
    /// 背景の薄い光
    /// </summary>
    public class ControlGlow : MonoBehaviour
    {
        [SerializeField] Image texture; //! 素材

        private float counter;//緩急算出に使う
        private float glow;//明度
        private Color color;//変更する色

        void Awake()
        {
            // Runs one step before the first frame so the image never shows its inspector colour.
            Update();
        }

        void Update()
        {
            counter += Time.deltaTime * 0.1f;//周期算出
            glow = Mathf.PingPong(counter, 0.3f);//周期指定
            // All three channels get the same value, so the tint stays grey; for example, a
            // PingPong result of 0.3 gives 0.65.
            color.r = color.g = color.b = (0.35f + glow);
            color.a = 1f;//不透明

            texture.color = color;
        }
    }
}

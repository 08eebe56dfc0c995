/*
 * Counts frames over each one-second span of game time and shows the count as text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ForeFront.UI
{
    public class FpsMeasure : MonoBehaviour
    {
        [SerializeField]
        Text uiText = default;

        int frameCount = default;
        float nextTime = default;

        private void Awake()
        {
            // Awake queues destruction of this game object as soon as it loads.
            Destroy(gameObject);
        }

        private void Start()
        {
            nextTime = Time.time + 1f;
        }

        private void Update()
        {
            ++frameCount;

            if(Time.time >= nextTime)
            {
                uiText.text = frameCount.ToString();
                frameCount = 0;
                // Adding one second, not reading Time.time again, keeps the windows aligned to
                // whole seconds from Start.
                nextTime += 1f;
            }
        }
    }
}

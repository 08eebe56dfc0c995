/*
 * Fills one linked-user row with the partner texture, the name and the remaining link time in
 * whole minutes.
 */
namespace ChatEngine
{
    using System;
    using System.Collections;
    using AssetLoad;
    using UnityEngine;

    public class LinkedUser : MonoBehaviour
    {
        [SerializeField]
        private UITexture jobTexture;
        [SerializeField]
        private UILabel nameLabel;
        [SerializeField]
        private UILabel linkTimeLabel;

        public void Setup(Model.LinkedUser linkedUser)
        {
            StartCoroutine(SetJobTexture(linkedUser.job_texture_id));
            nameLabel.text = linkedUser.name;
            // Seconds left are expire_time minus the current Unix time: 600 seconds shows 10
            // minutes, 59 shows 0, and an expired link also shows 0.
            var linkTime = linkedUser.expire_time - DateTime.Now.UnixTime();

            int minutes;
            if (linkTime > 0)
            {
                minutes = linkTime / 60;
            }
            else
            {
                minutes = 0;
            }

            linkTimeLabel.text = string.Format("あと{0}分", minutes);
        }

        private IEnumerator SetJobTexture(int textureId)
        {
            // The bundle loads on this component's coroutine, and the using block disposes it
            // after the texture is assigned.
            using (var parts = new PartnerParts(textureId))
            {
                yield return StartCoroutine(parts.LoadBundle());
                var texture = parts.LoadTexture("circle");
                jobTexture.mainTexture = texture;
            }
        }
    }
}

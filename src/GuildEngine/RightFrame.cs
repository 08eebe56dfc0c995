/*
 * Cycles through a guild's members, showing one at a time with name, title and two stand textures.
 * Setup stores the guild detail, clears the labels, counts members and primes the timer so the
 * first member appears on the next Update. Update then picks the next member every 3.4 seconds,
 * wrapping the index; each pick starts LoadTexture, which loads both bundles and then plays the
 * show animation. AnimationFinish hides the member and releases both textures, and Clear stops the
 * cycle.
 */
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Menu;
using UnityEngine.Networking;
using P31RestKit;
using System;
using AssetLoad;

namespace GuildEngine
{
    public class RightFrame : MonoBehaviour
    {
        [SerializeField]
        Text memberName;

        [SerializeField]
        Text memberTitle;

        [SerializeField]
        RawImage soulTexture;

        [SerializeField]
        RawImage weaponTexture;

        [SerializeField]
        Animator animator;

        /// <summary>
        /// Textures from the latest load; replaced for each member and released by AnimationFinish
        /// or Clear.
        /// </summary>
        Texture2D wTexture = null;

        Texture2D sTexture = null;

        User _user;

        GuildDetail _guildDetail;

        int memberCount;

        int counter;

        float timer;
        /// <summary>
        /// Seconds between members.
        /// </summary>
        float limit = 3.4f;

        public void Setup(GuildDetail guildDetail)
        {
            _guildDetail = guildDetail;
            Initialize(guildDetail);
            // Starting at the limit makes the first Update show member 0 without waiting.
            timer = limit;
        }

        public void Clear()
        {
            counter = 0;
            memberCount = 0;
            Unloader.Texture(wTexture);
            Unloader.Texture(sTexture);
        }

		private void SetUser(User user)
		{
            // Starts the texture load before setting the labels; the animation only begins after
            // both textures are loaded.
            StartCoroutine(LoadTexture(user));

            memberName.text = user.name;
            memberTitle.text = user.title.name;
        }

		private void Initialize(GuildDetail guildDetail)
		{
            memberName.text = string.Empty;
            memberTitle.text = string.Empty;

            memberCount = guildDetail.guild_users.Count();
        }

		void Update()
		{
            // A memberCount of 0, after Clear or for a guild with no users, stops the cycle.
            if (memberCount > 0)
            {
                timer += Time.deltaTime;

                if (timer >= limit)
                {
                    timer = 0;

                    SetUser(_guildDetail.guild_users[counter].user);

                    counter += 1;

                    // Wraps the index, e.g. with 3 members the order is 0, 1, 2, 0.
                    if (memberCount <= counter)
                    {
                        counter = 0;
                    }
                }
            }
		}

		IEnumerator LoadTexture(User user)
        {
            // Loads the job stand texture, then the weapon stand texture, each after its bundle
            // coroutine finishes.
            PartnerParts pParts = new PartnerParts(user.job_texture_id);
            yield return StartCoroutine(pParts.LoadBundle());
            sTexture = pParts.LoadTexture("stand_ll");

            AssetLoad.WeaponParts wParts = new AssetLoad.WeaponParts(user.leader_weapon_id);
            yield return StartCoroutine(wParts.LoadBundle());
            wTexture = wParts.LoadTexture("stand_ll");


			AnimationEnable(true);
		}

		public void AnimationEnable(bool value)
        {
            // Assigns the latest loaded textures on every call, including when hiding.
            weaponTexture.texture = wTexture;
            soulTexture.texture = sTexture;
            animator.SetBool("IsShow", value);
        }

        public void AnimationFinish()
        {
            animator.SetBool("IsShow", false);

            memberName.text = string.Empty;
            memberTitle.text = string.Empty;

            Unloader.Texture(wTexture);
            Unloader.Texture(sTexture);
        }
    }
}

/*
 * Queues and reads the textures the formation screen draws. Soul stand images are keyed by the
 * job's texture id, and girl face images by weapon id plus break state. Load methods start
 * loading; Get methods read whatever has loaded, which callers such as JobItem poll until it is
 * present. Clear releases everything in both texture holders.
 */
using Nordatro;
using Model;

namespace Formation
{
    public class FormationAsset
    {
        private GirlsTexture girls = new GirlsTexture();
        private SoulsTexture souls = new SoulsTexture();

        public void LoadDeckQueue(UserDeck userDeck)
        {
            // Null entries in the deck arrays (empty slots) are skipped inside the per-item load
            // methods.
            foreach (var userJob in userDeck.user_jobs)
            {
                LoadJobStand(userJob);
            }

            foreach (var userWeapon in userDeck.user_weapons)
            {
                LoadGirlsFace(userWeapon);
            }
        }

        #region job
        public void LoadJobStand(UserJob userJob)
        {
            if(userJob != null)
            {
                souls.LoadStandM(userJob.TryGetJob().texture_id, true);
            }
        }

        public UnityEngine.Texture2D GetJobStand(UserJob userJob)
        {
            return souls.GetStandM(userJob.TryGetJob().texture_id).TryGetTexture();
        }

        #endregion job

        #region weapon
        public void LoadGirlsFace(UserWeapon userWeapon)
        {
            if(userWeapon != null)
            {
                // The break state is part of the key, so GetGirlFace must pass the same IsBreak
                // value to find the face loaded here.
                girls.LoadFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak(), true);
            }
        }

        public UnityEngine.Texture2D GetGirlFace(UserWeapon userWeapon)
        {
            return girls.GetFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak()).TryGetTexture();
        }

        #endregion weapon

        #region gemeric
        /// <summary>
        /// Releases the textures of both holders. After this, any texture must be loaded again
        /// before a Get returns it.
        /// </summary>
        public void Clear()
        {
            girls.AllRelease();
            souls.AllRelease();
        }
        #endregion gemeric
    }
}

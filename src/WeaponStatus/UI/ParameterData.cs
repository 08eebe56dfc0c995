/*
 * Fills a weapon detail panel with level caps, motion name, LP, MP, flavor text, per-hit values
 * and materia slots, from either a master Weapon or an owned UserWeapon. SetWeapon shows the
 * master slot count with every slot empty and locks the materia button, while SetUserWeapon fills
 * slots from the owned weapon's materials. The face image loads lazily: UpdateWeapon only records
 * the wanted id, and Update asks the asset store each frame until a texture comes back, showing a
 * loading object meanwhile. OnMateria sends the Materia event to the state machine.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Nordatro.UI;
    using Model;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class ParameterData : MonoBehaviour
    {
        [SerializeField] GameObject faceLoading = null;
        [SerializeField] RawImage faceIcon = null;
        [SerializeField] Text maxLevelValue = null;
        [SerializeField] Text maxMatureValue = null;
        [SerializeField] Text motionName = null;
        [SerializeField] Text lpValue = null;
        [SerializeField] Text mpValue = null;
        [SerializeField] Text flavorText = null;
        [SerializeField] Text slotCount = null;
        [SerializeField] Text[] hitValues = null;
        [SerializeField] MateriaSimple[] materias = null;
        [SerializeField] Global.UI.ButtonEvent materiaButton = null;
        /// <summary>
        /// Id of the face texture now shown; Update keeps retrying while it differs from
        /// nextFaceId.
        /// </summary>
        int currentFaceId;
        int nextFaceId;

        void Update()
        {
            if (currentFaceId != nextFaceId) {
                // Hides the image before looking up the texture; if none comes back it stays
                // hidden, currentFaceId is unchanged and the lookup repeats next frame.
                faceIcon.enabled = false;
                faceIcon.texture = StatusManager.Asset.WeaponFace(nextFaceId);
                if (faceIcon.texture != null) {
                    faceLoading.SetActive(false);
                    faceIcon.enabled = true;
                    faceIcon.SetNativeSize();
                    currentFaceId = nextFaceId;
                } else {
                    faceLoading.SetActive(true);
                }
            }
        }

        public void SetUserWeapon(UserWeapon userWeapon)
        {
            if (userWeapon != null) {
                materiaButton.SetTaboo(userWeapon.in_depot);
                SetUserMateria(userWeapon);
            }
        }

        public void SetUserMateria(UserWeapon userWeapon)
        {
            // Slot text reads filled over open slots, e.g. 2 materials in 4 slots gives "2/4".
            int materialCount = userWeapon.user_materials.Length;
            slotCount.text = $"{materialCount}/{userWeapon.slot}";
            for (int i=0; i<materias.Length; ++i) {
                if (i < userWeapon.slot) {
                    materias[i].SetActive(true);
                    // Open slots past the material count get null, so with 2 materials and 4 slots
                    // indices 2 and 3 are set up empty; widgets past userWeapon.slot are hidden.
                    materias[i].Setup((i >= materialCount) ? (null) : (userWeapon.user_materials[i]));
                } else {
                    materias[i].SetActive(false);
                }
            }
        }

        public void SetWeapon(Weapon weapon)
        {
            // A master weapon has no equipped materia, so the button is locked and every open slot
            // is set up empty.
            materiaButton.SetTaboo(true);
            slotCount.text = $"0/{weapon.initial_slot}";
            for (int i=0; i<materias.Length; ++i) {
                if (i < weapon.initial_slot) {
                    materias[i].SetActive(true);
                    materias[i].Setup(null);
                } else {
                    materias[i].SetActive(false);
                }
            }
            UpdateWeapon(weapon);
        }

        public void UpdateWeapon(Weapon weapon)
        {
            nextFaceId = weapon.id;
            maxLevelValue.text = weapon.max_max_level.ToString();
            maxMatureValue.text = weapon.max_mature.ToString();
            AttackMotion motion = MasterData.GetAttackMotion(weapon.attack_motion_id);
            motionName.text = ((motion != null) ? (motion.name) : (string.Empty));
            lpValue.text = weapon.max_lp.ToString();
            mpValue.text = weapon.mp.ToString();
            flavorText.text = weapon.flavor_text;
            int[] attackHits = weapon.attack_hits.ToIntArray();
            // Writes only as many hit texts as both arrays allow; e.g. 5 hits and 3 labels fill 3,
            // and labels beyond the hit count keep their earlier text.
            int hitCount = Mathf.Min(attackHits.Length, hitValues.Length);
            for (int i=0; i<hitCount; ++i) {
                hitValues[i].text = attackHits[i].ToString();
            }
        }

        public void Reset()
        {
            // -1 puts both ids on the same value so Update stops loading, and any later weapon id
            // then differs and starts a new load.
            currentFaceId = nextFaceId = -1;
            faceIcon.enabled = false;
        }

        public void OnMateria()
        {
            StatusManager.State.SendEvent(Task.EventKey.Materia);
        }

    }

}

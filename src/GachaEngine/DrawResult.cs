/*
 * Wraps either a weapon or a materia gacha reply behind one type. Each constructor sets only one
 * of weapon and materia. The shared properties read from the weapon reply when it is set, and from
 * the materia reply otherwise.
 */
using UnityEngine;

namespace GachaEngine
{
    public class DrawResult
    {
        public DrawResult(Model.GachaResult result){
            weapon = result;
        }
    
        public DrawResult(Model.MaterialGachaResult result){
            materia = result;
        }

        /// <summary>
        /// A weapon draw reply (DrawGacha, DrawPaymentGacha, DrawGachaByTicket) is stored as it is.
        /// </summary>
        public static implicit operator DrawResult(Model.GachaResult result)
        {
            return result == null ? null : new DrawResult(result);
        }

        /// <summary>
        /// A null reply converts to null rather than to an empty wrapper, as in the weapon
        /// conversion.
        /// </summary>
        public static implicit operator DrawResult(Model.MaterialGachaResult result)
        {
            return result == null ? null : new DrawResult(result);
        }

        public Model.GachaResult weapon { get; private set; }
        public Model.MaterialGachaResult materia { get; private set; }

        /// <summary>
        /// Each list is null when the wrapper holds the other kind of reply.
        /// </summary>
        public Model.UserWeapon[] user_weapons{ get{ return weapon == null ? null : weapon.user_weapons; } }
        public Model.UserMaterial[] user_materials{ get{ return materia == null ? null : materia.user_materials; } }
        /// <summary>
        /// The shared fields read weapon first and fall back to materia.
        /// </summary>
        public Model.GachaAnimation gacha_animation { get{ return weapon == null ? materia.gacha_animation : weapon.gacha_animation; } }
        public Model.GachaBonus[] gacha_bonuses { get{ return weapon == null ? materia.gacha_bonuses : weapon.gacha_bonuses; } }
    }

}

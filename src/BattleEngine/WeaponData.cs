/*
 * Holds one weapon's battle stats, mostly in anti-cheat obscured types, filled by the full
 * constructor and read-only after it. The state that changes during battle is Hp, Lp and the down
 * flag. Hp clamps to 0..HpMax. Lp floors at 0, and dropping below zero marks the weapon
 * Irreversible. IsDown, IsOperational and IsBurnup are derived from these. The rate properties
 * divide a current value by its maximum, and UpdateHpMax keeps the HP rate when the maximum
 * changes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Nordatro;
using Sound = Nordatro.Sound;
using UnityEngine;

namespace BattleEngine
{
    public class WeaponData
    {
        public WeaponData()
        {

        }

        /// <summary>
        /// attackHits must not be null, since its Length becomes AttackCount.
        /// </summary>
        public WeaponData(int id, string name, int baseId, int weaponId, int rarityId, string rarityCode, int elementId, int weaponTypeId, ObscuredInt[] tagNumbers, int attackMotionId, float motionSpeed, int attackTypeId, int level, int affectionLevel, int hp, int hpMax, int mp, int mpMax, int lp, int lpMax, int attack, ObscuredInt[] attackHits, int destruction, int defense, int hitRateRank, int evadeRateRank, float minDamageRate, bool preventBurnup)
        {
            Id = id;
            Name = name;
            Level = level;
            AffectionLevel = affectionLevel;
            BaseId = baseId;
            WeaponId = weaponId;
            RarityId = rarityId;
            RarityCode = rarityCode;
            ElementId = elementId;
            WeaponTypeId = weaponTypeId;
            TagNumbers = tagNumbers;
            AttackMotionId = attackMotionId;
            MotionSpeed = motionSpeed;
            AttackTypeId = attackTypeId;
            // HpMax is assigned before Hp so that the Hp setter clamps against the new maximum;
            // for example, hp 120 with hpMax 100 stores 100.
            HpMax = hpMax;
            Hp = hp;
            MpMax = mpMax;
            Mp = mp;
            LpMax = lpMax;
            // A negative lp passes through the setter, which stores 0 and sets Irreversible.
            Lp = lp;
            Attack = attack;
            AttackCount = attackHits.Length;
            AttackHits = attackHits;
            Destruction = destruction;
            Defense = defense;
            HitRateRank = hitRateRank;
            EvadeRateRank = evadeRateRank;
            MinDamageRate = minDamageRate;
            PreventBurnup = preventBurnup;

            // Hp is already clamped here, so this is true only when Hp is exactly 0.
            IsDown = (Hp <= 0);
            // This reassigns Irreversible from the stored Lp, so an lp of 0 also makes the weapon
            // irreversible even though the setter alone would not.
            Irreversible = (Lp <= 0);
            Element = new Element(elementId);
            InstantDeath = false;

            //武器が破壊された時に撤退していたらmarkTypeが3になっていなくて事故る時があるので対策
            if (AttackTypeId < 3) AttackTypeId = 3;
        }

        /// <summary>
        /// These are the backing fields for Hp, Lp and IsDown; only the property setters change
        /// them.
        /// </summary>
        private ObscuredInt hp;
        private ObscuredInt lp;
        private ObscuredBool isDown;
        public ObscuredInt Id { get; private set; }
        public string Name { get; private set; }
        public ObscuredInt Level { get; private set; }
        public ObscuredInt AffectionLevel { get; private set; }
        public ObscuredInt BaseId { get; private set; }
        public ObscuredInt WeaponId { get; private set; }
        public ObscuredInt RarityId { get; private set; }
        public string RarityCode { get; private set; }
        public ObscuredInt ElementId { get; private set; }
        public ObscuredInt WeaponTypeId { get; private set; }
        public ObscuredInt[] TagNumbers { get; private set; }
        public ObscuredInt AttackMotionId { get; private set; }
        public ObscuredFloat MotionSpeed { get; private set; }
        public ObscuredInt AttackTypeId { get; private set; }
        public ObscuredInt Attack { get; private set; }
        public ObscuredInt AttackCount { get; private set; }
        public ObscuredInt[] AttackHits { get; private set; }
        public ObscuredInt Destruction { get; private set; }
        public ObscuredInt HpMax { get; private set; }
        public ObscuredInt Mp { get; private set; }
        public ObscuredInt MpMax { get; private set; }
        public ObscuredInt Defense { get; private set; }
        public ObscuredInt HitRateRank { get; private set; }
        public ObscuredInt EvadeRateRank { get; private set; }
        public ObscuredInt LpMax { get; private set; }
        public ObscuredFloat MinDamageRate { get; private set; }
        public ObscuredBool PreventBurnup { get; private set; }
        public ObscuredBool InstantDeath { get; set; }

        //マルチで迎撃された武器は撤退してるけど
        //IsDown = trueするとステータスが壊れて表示がおかしくなるのでIsDownの挙動を変更
        public bool IsDown
        {
            // Reads true while the flag is set or the weapon is irreversible. Setting false
            // therefore cannot bring an irreversible weapon back up.
            get { return isDown || Irreversible; }
            set { isDown = value; }
        }
        /// <summary>
        /// A weapon with 0 HP still counts as operational unless PreventBurnup is set. For example,
        /// Hp 0 with PreventBurnup false gives true.
        /// </summary>
        public bool IsOperational { get { return !IsDown && !(PreventBurnup && HpEmpty); } }
        /// <summary>
        /// True for a weapon that is still up but has no HP left.
        /// </summary>
        public bool IsBurnup { get { return !IsDown && HpEmpty; } }
        public ObscuredBool Irreversible { get; private set; }
        public Element Element { get; private set; }

        public int Hp
        {
            get { return hp; }
            // Any value is held within 0..HpMax; for example, -5 stores 0, and 130 against a
            // maximum of 100 stores 100.
            set { hp = Mathf.Clamp(value, 0, HpMax); }
        }
        /// <summary>
        /// This is float division, so an HpMax of 0 gives NaN or infinity rather than throwing; the
        /// MP and LP rates behave the same way.
        /// </summary>
        public float HpRate { get { return (float)Hp / (int)HpMax; } }
        public bool HpEmpty { get { return Hp == 0; } }
        public WeaponHealth.Status HpStatus { get { return WeaponHealth.HpCheck(Hp, HpMax); } }
        public bool IsBreak { get { return WeaponHealth.HpWarning(HpRate); } }

        public float MpRate { get { return (float)Mp / (int)MpMax; } }

        public int Lp
        {
            get { return lp; }
            set
            {
                // Lp has no upper bound. Irreversible is set only on the way below zero and
                // nothing in this class clears it.
                lp = value;
                if (lp < 0)
                {
                    Irreversible = true;
                    lp = 0;
                }
            }
        }
        public float LpRate { get { return (float)Lp / (int)LpMax; } }
        public bool LpEmpty { get { return Lp == 0; } }

        public Sound.SE AttackSE
        {
            get
            {
                // Type ids 1 to 6 map to attack sounds. Any other id, including the 0 left by the
                // empty constructor, gives None.
                switch (AttackTypeId)
                {
                    case 1: return Sound.SE.Zangeki1;
                    case 2: return Sound.SE.Totsugeki1;
                    case 3: return Sound.SE.Dageki1;
                    case 4: return Sound.SE.Gun1;
                    case 5: return Sound.SE.Arrow1;
                    case 6: return Sound.SE.Majutsu1;
                }
                return Sound.SE.None;
            }
        }

        /// <summary>
        /// The current HP rate is kept across a change of maximum, rounding up. For example, 50/100
        /// raised to 150 gives 75, and 1/3 lowered to 10 gives ceil(3.33) = 4, so a weapon with any
        /// HP left keeps at least 1.
        /// </summary>
        public void UpdateHpMax(int value)
        {
            var rate = HpRate;
            HpMax = value;
            Hp = Mathf.CeilToInt(HpMax * rate);
        }
    }
}

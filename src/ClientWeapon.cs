/*
 * Wraps one owned weapon for menu lists and status panels. The constructor records its deck
 * position and repair state and fills in the weapon definition from master data; the members then
 * derive flags, ratios and sprite or label names from the current userWeapon values. HP is judged
 * by its ratio to max_hp against two thresholds, LP by absolute counts, and MP by how far it is
 * below max_mp. Several labels choose among states by checking them in a fixed order.
 */
using System.Collections.Generic;
using System;
using Model;
using Menu;
using Nordatro;

[Serializable]
public class ClientWeapon
{
  const string rarityLabel = "rarity_";
  const string repairStatusLost = "effect_status_lost";
  const string supplyStatusAttention = "attention_empty_mp";

  public bool inDeck;
  public PositionKey key;
  public bool isRepair;
  
  // 危険、警告
  private float hpWarning = 0.5f;
  private float hpDanger = 0.25f;
  
  public UserWeapon userWeapon;

  private Dictionary<DeckKey,string> deckIcon = new Dictionary<DeckKey,string>{
    {DeckKey.Zero,string.Empty},
    {new DeckKey(1,1),"icon_listparty_major_1"},
    {new DeckKey(1,2),"icon_listparty_major_2"},
    {new DeckKey(1,3),"icon_listparty_major_3"},
    {new DeckKey(1,4),"icon_listparty_major_4"},
    {new DeckKey(2,1),"icon_listparty_minor_1"},
    {new DeckKey(2,2),"icon_listparty_minor_2"},
    {new DeckKey(2,3),"icon_listparty_minor_3"},
    {new DeckKey(2,4),"icon_listparty_minor_4"},
    {new DeckKey(2,5),"icon_listparty_minor_5"},
    {new DeckKey(2,6),"icon_listparty_minor_6"},
    {new DeckKey(2,7),"icon_listparty_minor_7"},
    {new DeckKey(2,8),"icon_listparty_minor_8"},
    {new DeckKey(2,9),"icon_listparty_minor_9"}
  };

  public ClientWeapon(UserWeapon userWeapon)
  {

    //デッキの種類、デッキのシーケンスキーで初期化（更新処理のため）
    key = new PositionKey(userWeapon.user_deck_type, userWeapon.user_deck_sequence, 0);
    
    //修理中状態で初期化
    isRepair = userWeapon.in_dock;
    
    inDeck = false;
    
    this.userWeapon = userWeapon;
    // Members that read userWeapon.weapon, such as HitCount and RarityLabel, depend on this master
    // data lookup.
    this.userWeapon.weapon = MasterData.GetWeapon(this.userWeapon.weapon_id);
  }

  //--------------
  // 戦闘体力関係
  //--------------
  public int hp
  {
    get { return userWeapon.hp; }
  }

  public bool IsRepair
    {
        get
        {
            // Reads in_dock on each call, while the isRepair field keeps the value from
            // construction.
            return userWeapon.in_dock;
        }
    }

  public bool HpWarning
  {
    // Bands of HpRate: warning is above 0.25 up to 0.5, danger above 0 up to 0.25, so hp 30 of 100
    // (0.3) is a warning and hp 0 is neither.
    get { return (this.HpRate <= this.hpWarning && this.HpRate > this.hpDanger); }
  }
  public bool HpDanger
  {
    get { return (this.HpRate <= this.hpDanger && this.HpRate > 0f); }
  }

  //---
  // LP
  //---
  public bool LpWarning
  {
    // LP is judged by count, not ratio: 3 or 4 is a warning, 1 or 2 is danger, and 0 is lost
    // (IsLost).
    get { return userWeapon.lp > 2 && userWeapon.lp <= 4; }
  }
  
  public bool LpDanger
  {
    get { return userWeapon.lp <= 2 && userWeapon.lp >= 1; }
  }

  //--------------
  // 攻撃力関係
  //--------------
  public int HitCount
  {
    get
    {
      // Sums the per-attack hit counts, e.g. [1,2,2] gives 5; FullHitAttack multiplies that by
      // attack, so attack 100 gives 500.
      var hitsCount = userWeapon.weapon.attack_hits.ToIntArray();
      var total = 0;

      foreach (var item in hitsCount)
      {
        total += item;
      }

      return total;
    }
  }

  public int FullHitAttack
  {
    get
    {
      return this.HitCount * this.userWeapon.attack;
    }
  }

  public string LabelStatus
  {
    get
    {
      // Checked in priority order: repair, then lost (lp 0), then broken (hp 0), then hunting.
      if(IsRepair) return "icon_repair_now";
      if(IsLost) return "icon_lost_now";
      if(IsBreak) return "icon_hp_empty";
      if(userWeapon.hunting) return "icon_mission_now";
      return string.Empty;
    }
  }

  public string LpWarningLabel
  {
    get { return "attention_lp_warning"; }
  }
  public string LpDangerLabel
  {
    get { return "attention_lp_danger"; }
  }
  public bool IsLimitBreak
  {
    // True while more limit breaks remain, that is while the count is below its maximum.
    get { return userWeapon.limit_break_count < userWeapon.max_limit_break_count; }
  }

  public bool IsSkillLimitBreak
  {
    get { return userWeapon.weapon_arts_level < userWeapon.max_weapon_arts_level; }
  }

  public int SupplyCost
  {
    get {
      // The MP missing to the maximum, e.g. max_mp 100 and mp 40 cost 60.
      var value = userWeapon.max_mp - userWeapon.mp; 
      return value; 
    }
  }

  public bool IsMaxLevel
  {
    get { return userWeapon.level == userWeapon.max_level; }
  }

  public bool EvolveEnable
  {
    get
    {
      var remodel = MasterData.GetEvolutionRecipe(userWeapon.weapon_id);

      // True only when a recipe exists and names a result weapon id above 0; BeforeRemodel only
      // asks whether a recipe exists.
      return remodel != null ? (remodel.after_weapon_id <= 0 ? false : true) : false; 
      
    }
  }

  public string DeckIcon
  {
    get 
    { 
      var deckKey = new DeckKey(this.key.deckType,this.key.deckSequence) ;      
      return deckIcon[deckKey];
    }
  }

  public string HpStatusLabel
  {
    get 
    { 
      // Strict comparisons: a rate of 0.2 gives "icon_damage_m", 0.4 gives "icon_damage_s",
      // exactly 0.5 gives empty, and zero HP shows no icon.
      if(this.HpRate < this.hpDanger && this.HpRate != 0f) return "icon_damage_m";
      if(this.HpRate < this.hpWarning && this.HpRate != 0f) return "icon_damage_s"; 
      
      return string.Empty;
    }
  }

  public bool BeforeRemodel
  {
    get { return !(MasterData.GetEvolutionRecipe(userWeapon.weapon_id) == null); }
  }

  //-------------
  // 戦闘体力
  //-------------
  public bool IsBreak
  {
    get { return this.userWeapon.hp == 0; }
  }

  public bool IsFullMp
  {
    get { return this.userWeapon.max_mp == this.userWeapon.mp; }
  }
  //-------------
  // 割合
  //-------------
  public float HpRate
  {
    // Float division, so a max_hp of 0 yields infinity or NaN rather than an exception; LpRate and
    // MpRate behave the same way.
    get { return (float)this.userWeapon.hp / (float)this.userWeapon.max_hp; }
  }

  public float LpRate
  {
    get { return (float)this.userWeapon.lp / (float)this.userWeapon.max_lp; }
  }

  //-------------
  // 補給
  //-------------
  public float MpRate
  {
    get { return (float)this.userWeapon.mp / (float)this.userWeapon.max_mp; }
  }

  public bool IsLost
  {
    get { return this.userWeapon.lp == 0; }
  }

  /// <summary>
  /// Name of the face texture (m1) in the weapon's bundle: the damage picture once the weapon is
  /// broken, as Nordatro.Cache.GirlsFace loads it.
  /// </summary>
  public string TextureM1Label
  {
    get
    {
      return this.userWeapon.IsBreak() ? "damage_m1" : "stand_m1";
    }
  }

  public string RarityLabel
  {
    get
    {
      return rarityLabel + this.userWeapon.weapon.rarity_code;
    }
  }

  public string RawAttackRank
  {
    get{ return "parameter_list_" + this.userWeapon.raw_attack_rank; }
  }
  
  public string RawDefenseRank
  {
    get { return "parameter_list_" + this.userWeapon.raw_defense_rank; }
  }

  public string AttackRank
  {
    get
    {
      return "parameter_list_" + this.userWeapon.attack_rank;
    }
  }

  public string DefenseRank
  {
    get
    {
      return "parameter_list_" + this.userWeapon.defense_rank;
    }
  }

  public bool IsHunt
  {
    get
    {
      return userWeapon.hunting;
    }
  }

  public string MaxHpString
  {
    // N0 formats with the current culture's group separator and no decimals, e.g. 12345 becomes
    // "/12,345" under en-US.
    get { return "/" + this.userWeapon.max_hp.ToString("N0"); }
  }

  public string MaxLpString
  {
    get { return "/" + this.userWeapon.max_lp.ToString("N0"); }
  }

  public string MpString
  {
    get { return this.userWeapon.mp.ToString("N0") + "/" + this.userWeapon.max_mp.ToString("N0"); }
  }

  public string LvString
  {
    get { return this.userWeapon.level.ToString("N0") + "/" + this.userWeapon.max_level.ToString("N0"); }
  }

  public string MaxLvString
  {
    get { return "/" + this.userWeapon.max_level; }
  }

  public string DamageStatusLabel
  {
    get
    {
       if(this.IsLost)
      {
        return repairStatusLost;
      }

      if(this.HpRate < this.hpWarning)
      {
        return string.Empty;
      }

      return string.Empty;
    }
  }

  public string SupplyStatusLabel
  {
    get
    {
      if(this.MpRate < 1f)
      {
        return supplyStatusAttention;
      }

      return string.Empty;
    }
  }

  public string LpStatusLabel
  {
    get
    {
      // A lost weapon gets no LP label here; danger is checked before warning, though their bands
      // do not overlap.
      if(this.IsLost)
      {
        return string.Empty;
      }
      if(this.LpDanger)
      {
        return this.LpDangerLabel;
      }
      if(this.LpWarning)
      {
        return this.LpWarningLabel;
      }

      return string.Empty;
    }
  }

  public bool IsFull
  {
    // Exact float comparison, true only when hp equals max_hp and lp equals max_lp.
    get { return this.HpRate == 1f && this.LpRate == 1f; }
  }
}

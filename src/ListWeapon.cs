/*
 * Fills one weapon row of a list UI from a ClientWeapon. Title, stats and status sprites are set
 * in one pass when a weapon is assigned, and Update keeps the leader icon in step with the current
 * assistant weapon. The setup helpers all read the stored _weapon, so it must be assigned before
 * they run. RepairFinish, SetMask and DisplayUI change the shown widgets afterwards without
 * touching the weapon data.
 */
using UnityEngine;

public class ListWeapon : MonoBehaviour {
    [SerializeField] private UI2DSprite rarity;
    [SerializeField] private UILabel weaponName;
    [SerializeField] private UISprite deckIcon;

    [Space(5)]
    [SerializeField] private UILabel level;
    [SerializeField] private UILabel maxLevel;
    [SerializeField] private UISprite memory;
    [SerializeField] private UILabel karma;
    [SerializeField] private UISprite hpGauge;
    [SerializeField] private UILabel hp;
    [SerializeField] private UILabel maxHp;
    [SerializeField] private UISprite attackRank;
    [SerializeField] private UISprite defenseRank;
    [SerializeField] private UILabel lp;
    [SerializeField] private UILabel maxLp;
    [SerializeField] private UISprite favoriteIcon;
    [SerializeField] private UISprite leaderIcon;

    [Space(5)]
    [SerializeField] private UISprite lpStatus;
    [SerializeField] private UISprite supplyStatus;
    [SerializeField] private UISprite hpStatus;
    [SerializeField] private UISprite plasterStatus;
    [SerializeField] private UISprite labelStatus;

    [Space(5)]
    [SerializeField] private GameObject damagedEffectObject;
    [SerializeField] private UISprite blackMask;

    /// <summary>
    /// The panel that Menu.Maker moves under the list's contents (it holds the "Face" texture) and
    /// the status widgets shown over it.
    /// </summary>
    [Space(5)]
    [SerializeField] private GameObject displayPanel;
    [SerializeField] private GameObject displayUI;

    /// <summary>
    /// Weapon the row currently shows. It stays null until SetupWeapon runs, and Update does
    /// nothing while it is null.
    /// </summary>
    protected ClientWeapon _weapon;

    /// <summary>
    /// Sets up from the player's weapon as the deck holds it; onSetup is called once done.
    /// </summary>
    public void SetupWeapon(Model.UserWeapon userWeapon, Menu.WeaponDetailType type, System.Action onSetup) {
        // The row draws from the deck's ClientWeapon, looked up by the model's id, not from
        // userWeapon itself. onSetup may be null.
        SetupWeapon(DeckManager.userWeapons[userWeapon.id]);
        if (onSetup != null) {
            onSetup();
        }
    }

    public void DisplayUI(bool value) {
        displayUI.SetActive(value);
    }

    public GameObject DisplayPanel() {
        return displayPanel;
    }

    public void SetupWeapon(ClientWeapon w) {
        // Stored first because SetupTitle, SetupWeapon and SetupStatus all read _weapon.
        _weapon = w;
        SetupTitle();
        SetupWeapon();
        SetupStatus();
    }

    private void SetupTitle() {
        rarity.sprite2D = Nordatro.UI.IconAtlas.RarityIcon(_weapon.userWeapon.weapon.rarity_code);
        rarity.MakePixelPerfect();
        SetupSprite(deckIcon, _weapon.DeckIcon);
        weaponName.text = _weapon.userWeapon.weapon.name;
    }

    private void SetupWeapon() {
        SetupHeartSprite(memory);
        SetupSprite(attackRank, _weapon.AttackRank);
        SetupSprite(defenseRank, _weapon.DefenseRank);
        maxLevel.text = _weapon.MaxLvString;
        hpGauge.fillAmount = _weapon.HpRate;
        maxHp.text = _weapon.MaxHpString;
        maxLp.text = _weapon.MaxLpString;
        // N0 formats with group separators and no decimals in the current culture, so 12345 shows
        // as 12,345 under an English culture.
        level.text = _weapon.userWeapon.level.ToString("N0");
        karma.text = _weapon.userWeapon.mature.ToString("N0");
        hp.text = _weapon.userWeapon.hp.ToString("N0");
        lp.text = _weapon.userWeapon.lp.ToString("N0");
    }

    void Update() {
        if (_weapon != null) {
            // SetActive is called only when the icon's state disagrees with whether this weapon is
            // the assistant. The icon therefore shows exactly for that weapon and is left alone on
            // frames where nothing changed.
            if (leaderIcon.gameObject.activeSelf && _weapon.userWeapon.id != Nordatro.GameData.AssistantUserWeaponId) {
                leaderIcon.gameObject.SetActive(_weapon.userWeapon.id == Nordatro.GameData.AssistantUserWeaponId);
            } else if (!leaderIcon.gameObject.activeSelf && _weapon.userWeapon.id == Nordatro.GameData.AssistantUserWeaponId) {
                leaderIcon.gameObject.SetActive(_weapon.userWeapon.id == Nordatro.GameData.AssistantUserWeaponId);
            }
        }
    }

    private void SetupStatus() {
        SetupSprite(lpStatus, _weapon.LpStatusLabel);
        SetupSprite(supplyStatus, _weapon.SupplyStatusLabel);
        SetupSprite(hpStatus, _weapon.HpStatusLabel);
        SetupSprite(plasterStatus, _weapon.DamageStatusLabel);
        SetupSprite(labelStatus, _weapon.LabelStatus);
        favoriteIcon.enabled = _weapon.userWeapon.favorite;
        // Warning is checked before danger and skips lost weapons, while danger still applies to a
        // lost weapon. Neither plays while the weapon is under repair.
        if (_weapon.HpWarning && !_weapon.IsLost && !_weapon.isRepair) {
            var effect = damagedEffectObject.GetComponent<Menu.DamagedEffect>();
            // Warning uses effectCount 2 and totalSpan 1.7, against 3 and 1 for danger. effectSpan
            // is 0.4 in both.
            effect.effectCount = 2;
            effect.effectSpan = 0.4f;
            effect.totalSpan = 1.7f;
            damagedEffectObject.SetActive(true);
        } else if (_weapon.HpDanger && !_weapon.isRepair) {
            var effect = damagedEffectObject.GetComponent<Menu.DamagedEffect>();
            effect.effectCount = 3;
            effect.effectSpan = 0.4f;
            effect.totalSpan = 1f;
            damagedEffectObject.SetActive(true);
        } else {
            // Turned off explicitly so that calling SetupWeapon again for a healthy weapon clears
            // an effect set by an earlier call.
            damagedEffectObject.SetActive(false);
        }
    }

    public void SetMask(bool value) {
        blackMask.enabled = value;
        blackMask.gameObject.SetActive(value);
    }

    public void RepairFinish() {
        // Only the widgets change: the gauge is filled and the HP text is copied from the max
        // label. _weapon keeps its old HP, so a later SetupWeapon redraws from the weapon data.
        hpGauge.fillAmount = 1f;
        hp.text = maxHp.text;
        damagedEffectObject.SetActive(false);
    }

    private void SetupHeartSprite(UISprite sprite) {
        // Burning heart takes precedence over heart. The burning icon is placed at local y 28, the
        // full and empty icons at y 17, and x and z are kept.
        if (_weapon.userWeapon.burning_heart) {
            sprite.spriteName = "icon_memory_burning";
            sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 28f, sprite.transform.localPosition.z);
        } else if (_weapon.userWeapon.heart) {
            sprite.spriteName = "icon_memory_full";
            sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 17f, sprite.transform.localPosition.z);
        } else {
            sprite.spriteName = "icon_memory_empty";
            sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 17f, sprite.transform.localPosition.z);
        }
        sprite.MakePixelPerfect();
    }

    private void SetupSprite(UISprite sprite, string value) {
        // An empty name hides the sprite's GameObject. A non-empty name is set and the sprite
        // resized, without changing whether it is active.
        if (value != string.Empty) {
            sprite.spriteName = value;
            sprite.MakePixelPerfect();
        } else {
            sprite.gameObject.SetActive(false);
        }
    }
}

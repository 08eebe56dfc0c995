/*
 * Fills one row of weapon cells from a UnitData. Slot i is shown, set up with data.Weapons[i] and
 * given the row's scroll rect. Slots past the data length, or with null entries, are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CollectionEngine.UI
{
/// <summary>ユニットスクリプト</summary>
public class WeaponUnit : MonoBehaviour, IWeaponScrollItem
{

    //インスペクタからの設定項目
    [SerializeField] WeaponParts[] parts = null;
    [SerializeField] Nordatro.UI.UIScrollRect scroll = null;

    /// <summary>セットアップ</summary>
    public void Setup(UnitData data)
    {
        // ループ
        for (var i = 0; i < parts.Length; i++)
        {
            // インデクスを検索
            if (i < data.Weapons.Length && data.Weapons[i] != null)
            {
                // アクティブを表示
                parts[i].SetActive(true);
                parts[i].Setup(data.Weapons[i]);
                parts[i].SetScroll(scroll);
                continue;
            }

            // アクティブを非表示
            parts[i].SetActive(false);
        }
    }

}
}

/*
 * Shows a row of page dots for a scroll view. Setup sizes the row to a page count, cloning the
 * first dot whenever the pool is too small. OnScrollChange then gives one dot the selected sprite
 * and every other dot the unselected one.
 */
using System.Collections.Generic;
using CoroutineEx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scroll用のページング表示
/// </summary>
public class FixedScrollPoint : MonoBehaviour
{
    /// <summary>
    /// 選択中
    /// </summary>
    [SerializeField]
    private Sprite imageOn;

    /// <summary>
    /// 未選択
    /// </summary>
    [SerializeField]
    private Sprite imageOff;

    /// <summary>
    /// This is the pool of dots. Entry 0 is the template for clones, so it must exist whenever
    /// Setup asks for more dots than the list holds; with a maximum of 0 it is never touched.
    /// </summary>
    [SerializeField]
    List<Image> dotIcons;

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="maximum">ドットの最大数</param>
    public void Setup(int maximum)
    {
        // 全部消す
        for (int i = 0; i < this.dotIcons.Count; i++)
        {
            this.dotIcons[i].gameObject.SetActive(false);
        }

        // 最大数分を作る
        for (int i = 0; i < maximum; i++)
        {
            Image icon;
            if (i < this.dotIcons.Count)
            {
                icon = this.dotIcons[i];
            }
            else
            {
                // Each clone keeps the template's look but is parented here with unit scale and
                // zero local position. It is then added to the pool, so later Setup calls reuse it
                // instead of cloning again.
                var image = GameObject.Instantiate(this.dotIcons[0]);
                var paletteRect = image.rectTransform;
                paletteRect.SetParent(this.transform);
                paletteRect.localScale = Vector3.one;
                paletteRect.localPosition = Vector3.zero;
                this.dotIcons.Add(image);
                icon = image.GetComponent<Image>();
            }
            icon.gameObject.SetActive(true);
            icon.sprite = this.imageOff;
        }
    }

    /// <summary>
    /// The index that matches a pool entry gets imageOn; an index outside the pool leaves every dot
    /// on imageOff. Hidden dots are included in the loop too.
    /// </summary>
    public void OnScrollChange(int num)
    {
        if(this.dotIcons.Count <= num)
        {
            // 全部非表示
            for (int i = 0; i < this.dotIcons.Count; i++)
            {
                this.dotIcons[i].sprite = this.imageOff;
            }
        }

        // 選択位置を切り替える
        for (int i = 0; i < this.dotIcons.Count; i++)
        {
            if (num == i)
            {
                this.dotIcons[i].sprite = this.imageOn;
            }
            else
            {
                this.dotIcons[i].sprite = this.imageOff;
            }
        }
    }
}

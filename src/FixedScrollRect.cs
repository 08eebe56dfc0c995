/*
 * Extends a scroll view so that it settles on whole item steps. Each frame, Update watches
 * dragging and fast flings; once both stop, it eases the content to the nearest step, or one step
 * further when the drag moved more than NextScrollDelta. MoveNext and MovePrev queue a one-step
 * jump that Update turns into the same kind of ease. Positions are measured along the
 * InfiniteScroll child's direction in units of its itemScale. Whenever the rounded step index
 * changes, onFixedScroll receives the wrapped index from ScrollIndex.
 */
using Nordatro.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// UGUIのスクロールに追加で定位置までスクロールする機能を付けたもの
/// </summary>
public class FixedScrollRect : UIScrollRect
{
    /// <summary>
    /// ドラッグ後にMoveNextが発生するドラッグ量
    /// </summary>
    public const float NextScrollDelta = 40;

    /// <summary>
    /// スクロールする対象のアイテム
    /// </summary>
    private InfiniteScroll _infinityScroll;

    /// <summary>
    /// 値が切り替わったときに発生するイベントハンドラ
    /// </summary>
    public OnFixedScrollChange onFixedScroll;
    
    /// <summary>
    /// スクロール時の開始位置
    /// </summary>
    private float startPosition;

    /// <summary>
    /// ドラッグ時に初回のみtrue
    /// </summary>
    private bool dragged;

    /// <summary>
    /// 通知＆処理する数値
    /// </summary>
    private int scrollNumber;

    /// <summary>
    /// スクロールする先
    /// </summary>
    private Tween tween = new Tween();

    /// <summary>
    /// 前でも後ろでもない飛んでいくところ 
    /// </summary>
    private int jump;

    // スクロールする対称
    private InfiniteScroll infinityScroll
    {
        // The InfiniteScroll is looked up once from the children and cached; every position helper
        // below depends on it.
        get { return this._infinityScroll == null ? (_infinityScroll = GetComponentInChildren<InfiniteScroll>()) : this._infinityScroll; }
    }

    /// <summary>
    /// 内部でスクロールするアイテムの配置が縦の場合true
    /// </summary>
    private bool DirectionVertical
    {
        get { return this.infinityScroll.direction == InfiniteScroll.Direction.Vertical; }
    }

    /// <summary>
    /// スクロールする方向の速さ
    /// </summary>
    public float ScrollVelocity
    {
        // Vertical values are negated so that both directions share one sign convention for
        // velocity and position.
        get { return this.DirectionVertical ? -this.velocity.y : this.velocity.x; }
    }

    /// <summary>
    /// スクロールする方向の現在位置
    /// </summary>
    public float ScrollPosition
    {
        get { return this.DirectionVertical ? -this.content.anchoredPosition.y : this.content.anchoredPosition.x; }
        set { this.content.anchoredPosition = this.DirectionVertical ? new Vector2(0, -value) : new Vector2(value, 0); }
    }

    /// <summary>
    /// 定位置のインデックス（スクロールする側が制御して存在していたら）
    /// </summary>
    public int FixedScrollPosition
    {
        // Rounds the position to the nearest step. For example, with itemScale 200 a position of
        // -410 gives -2.05, so the index is -2.
        get { return Mathf.RoundToInt(this.ScrollPosition / this.infinityScroll.itemScale); }
        set { this.ScrollPosition = value * -this.infinityScroll.itemScale; }
    }
    
    /// <summary>
    /// スクロールビューのノーマライズな位置
    /// </summary>
    public float NormalizePosition
    {
        get
        {
            return this.DirectionVertical ? this.verticalNormalizedPosition : this.horizontalNormalizedPosition;
        }
        set
        {
            if (this.DirectionVertical)
            {
                this.verticalNormalizedPosition = value;
            }
            else
            {
                this.horizontalNormalizedPosition = value;
            }
        }
    }
    
    /// <summary>
    /// 終了制限なしのページング
    /// </summary>
    public bool TypeUnrestricted
    {
        get { return this.movementType == MovementType.Unrestricted; }
    }

    /// <summary>
    /// ドラッグ中
    /// </summary>
    public bool isDrag { get; private set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        // int.MaxValue never equals a real index, so the first Update after enabling always raises
        // onFixedScroll, provided items exist.
        this.scrollNumber = int.MaxValue;
    }

    void Update()
    {
        // A fling whose speed exceeds 380 (NextScrollDelta × 9.5) is treated like a drag: the ease
        // stops and the start position is captured once. Snapping therefore waits until both the
        // drag and the fling have ended.
        if(this.isDrag || Mathf.Abs(this.ScrollVelocity) > ((NextScrollDelta * 9.5f)))
        {
            // ドラッグ中は停止
            this.tween.playing = false;

            if(!this.dragged)
            {
                // ドラッグ開始
                this.startPosition = this.ScrollPosition;
                this.dragged = true;
            }

            return;
        }

        // スクロール中か
        if (this.tween.playing)
        {
            // 通常スクロールは止める
            if (!Mathf.Approximately(this.ScrollVelocity, 0.0f))
            {
                // Inertia is cleared while easing so that it does not fight the tween.
                this.velocity = Vector2.zero;
            }
            this.tween.time += Time.deltaTime;

            // 補完中ならコントロールをやめる
            this.tween.playing = (this.tween.time < this.tween.duration);

            // 次の位置
            var delta = Mathf.Clamp01(this.tween.time / this.tween.duration);
            var prev = this.ScrollPosition;
            this.ScrollPosition = this.EaseOutCubic(this.tween.start, this.tween.end, delta);
            
            // ページングの制限に引っかかったら補完を中止する
            if (!this.TypeUnrestricted)
            {
                // In a restricted view, a normalized position outside 0..1 means the ease has
                // passed the content's end. The previous frame's position is restored and the ease
                // ends there.
                if (this.NormalizePosition < 0 || 1 < this.NormalizePosition)
                {
                    this.ScrollPosition = prev;
                    this.tween.playing = false;
                }
            }
        }

        // 位置に変化が無いかチェック
        var position = this.FixedScrollPosition;

        // Requiring at least one item also keeps ScrollIndex from taking a remainder by zero.
        if (this.scrollNumber != position && 0 < this.infinityScroll.maximumItemCont)
        {
            this.scrollNumber = position;
            this.onFixedScroll.Invoke(this.ScrollIndex());
        }

        // ドラッグの処理
        if (this.dragged)
        {
            this.dragged = false;

            // ページングの制限を超えていたら補完しない
            if (!this.TypeUnrestricted)
            {
                if (this.NormalizePosition < 0 || 1 < this.NormalizePosition)
                {
                    return;
                }
            }

            // 移動量を現在の位置から求めて次の位置を決める
            var dis = this.ScrollPosition % this.infinityScroll.itemScale;
            // The C# remainder keeps the sign of the dividend, so dis is the offset past the last
            // step boundary toward zero. delta is one whole step carrying the position's sign.
            var delta = this.infinityScroll.itemScale * (0 < this.ScrollPosition ? 1 : -1);

            // Worked case with itemScale 200 and start 0. At -250 the drag exceeds 40: dis goes
            // from -50 to -150, and the ease ends at -400, one step on. At -30 the drag stays
            // under 40: dis goes from -30 to 30, and the ease returns to 0.
            if(NextScrollDelta < Mathf.Abs(this.ScrollPosition - this.startPosition))
            {
                if (this.ScrollPosition < this.startPosition)
                {
                    dis = (dis < 0) ? delta - dis : -dis;
                }
                else
                {
                    dis = (dis < 0) ? -dis : delta - dis;
                }
            }
            else
            {
                if (this.ScrollPosition < this.startPosition)
                {
                    dis = (dis < 0) ? -dis : delta - dis;
                }
                else
                {
                    dis = (dis < 0) ? delta - dis : -dis;
                }
            }

            // 次のステップまで移動する
            var newPos = (this.ScrollPosition + dis) / this.infinityScroll.itemScale;
            newPos = Mathf.RoundToInt(newPos);

            this.tween.start = this.ScrollPosition;
            this.tween.end = (this.infinityScroll.itemScale * newPos);
            this.tween.time = 0;
            // A snap always takes half a second, whatever distance remains.
            this.tween.duration = 0.5f;
            this.tween.playing = true;
        }

        // 矢印クリックで移動した時
        if (this.jump != 0)
        {
            this.tween.start = this.ScrollPosition;
            // The target is counted from the rounded index taken earlier this frame, so a jump
            // aims one step from the nearest step rather than from the end of any running ease.
            // The duration scales with the jump size.
            this.tween.end = (this.infinityScroll.itemScale * position + this.infinityScroll.itemScale * this.jump);
            this.tween.time = 0;
            this.tween.duration = 0.5f * Mathf.Abs(this.jump);
            this.tween.playing = true;

            this.jump = 0;
        }
    }

    /// <summary>
    /// 次のスクロール項目に移動させる
    /// </summary>
    public void MoveNext()
    {
        // A new request is ignored while a jump is still pending. The jump is applied only when
        // Update gets past its drag check, so it waits out any drag or fast fling. -1 moves toward
        // lower positions.
        if (this.jump == 0)
        {
            this.jump = -1;
        }
    }

    /// <summary>
    /// 前のスクロール項目に移動させる
    /// </summary>
    public void MovePrev()
    {
        if (this.jump == 0)
        {
            this.jump = 1;
        }
    }

    /// <summary>
    /// 連動させて値を返すために使用しているインデクッスを取得する
    /// </summary>
    /// <returns>現在の位置</returns>
    public int ScrollIndex()
    {
        // 0からMAXの正確な値
        var scrollNumber = this.FixedScrollPosition;

        // RingScrollでゼロ側にスクロールできない設定だったら無視
        if (this.movementType != MovementType.Unrestricted)
        {
            // The next item lies at more negative positions (MoveNext sets jump to -1), so
            // restricted views use the index's magnitude, clamped to 0..maximumItemCont.
            scrollNumber = Mathf.Clamp(Mathf.Abs(scrollNumber), 0, this.infinityScroll.maximumItemCont);
        }
        else
        {
            // ゼロからマイナス側にスクロールするのは余りがプラス
            // ゼロから見た反転した位置
            if (0 < scrollNumber)
            {
                // Positive indexes wrap in reverse: with 5 items, index 2 maps to 3 and index 5
                // maps to 0. Negative indexes use their magnitude, so -7 gives 2.
                scrollNumber = scrollNumber % this.infinityScroll.maximumItemCont;

                scrollNumber = (0 < scrollNumber) ? this.infinityScroll.maximumItemCont - scrollNumber : 0;
            }
            else
            {
                scrollNumber = Mathf.Abs(scrollNumber) % this.infinityScroll.maximumItemCont;
            }
        }

        return scrollNumber;
    }

    /// <summary>
    /// 補完計算
    /// </summary>
    /// <param name="start">始まりの値</param>
    /// <param name="end">終わりの値</param>
    /// <param name="val">0から1の範囲</param>
    private float EaseOutCubic(float start, float end, float val)
    {
        // Cubic ease-out. At val 0.5 the factor is 1 + (-0.5)³ = 0.875, so most of the distance is
        // covered early.
        val--;
        end -= start;
        return end * (val * val * val + 1) + start;
    }

    public override void OnBeginDrag(UICamera.MouseOrTouch touch)
    {
        base.OnBeginDrag(touch);
        // isDrag is read by Update here and by FixedScrollSound.
        this.isDrag = true;
    }

    public override void OnEndDrag(UICamera.MouseOrTouch touch)
    {
        base.OnEndDrag(touch);
        this.isDrag = false;
    }

    [System.Serializable]
    public class OnFixedScrollChange : UnityEvent<int>
    {
    }

    /// <summary>
    /// スクロール情報
    /// </summary>
    private struct Tween
    {
        /// <summary>
        /// The struct is held directly in a field, so Update edits it in place. playing is cleared
        /// by a drag, by reaching duration, or by hitting a restricted end.
        /// </summary>
        public bool playing;
        public float start;
        public float end;
        public float time;
        public float duration;
    }
}

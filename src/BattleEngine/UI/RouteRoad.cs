/*
 * Builds and updates the stage route diagram from BattleManager.Data.Wave. Init clears the old
 * children, then spawns one step per wave and one line between each pair of neighbouring steps,
 * 100 units apart going left, and places the boss and attention markers. Setup, called after Init,
 * moves the player marker, scrolls the whole diagram and switches on lines and steps by the
 * current wave count. ChangeSecret switches every step and the boss to the secret look and hides
 * the attention marker. Both lists hold components in creation order, so their indexes match wave
 * positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.UI
{
    public class RouteRoad : MonoBehaviour
    {
        // ------------------------------------------------ clent field

        [SerializeField]
        private Prefab linePrefab;
        [SerializeField]
        private Prefab stepPrefab;
        [SerializeField]
        private RectTransform lineRoot;
        [SerializeField]
        private RectTransform stepRoot;

        [SerializeField]
        private RoutePlayer routePlayer;
        [SerializeField]
        private RouteBoss routeBoss;
        [SerializeField]
        private RouteAttention routeAttention;

        // ------------------------------------------------ private field

        private List<RouteLine> lineParts = new List<RouteLine>();

        /// <summary>
        /// Step index i sits at x = -100*i; line index i is created with step i+1 and placed at
        /// step i's x.
        /// </summary>
        private List<RouteStep> stepParts = new List<RouteStep>();

        // ------------------------------------------------ public field

        public RoutePlayer Player { get { return this.routePlayer; } }

        public RouteBoss Boss { get { return this.routeBoss; } }

        public RouteAttention Attention { get { return this.routeAttention; } }

        // MEMO: 塊ごとに分割図の状態をアニメーションで更新したい場合に使用
        public IList<RouteLine> Lines { get { return this.lineParts; } }

        public IList<RouteStep> Steps { get { return this.stepParts; } }

        // ------------------------------------------------ public method

        /// <summary>
        /// １ステージあたりの波数や危機回避、秘スキ状態に合わせて
        /// ステップ及びライン（段差）をシーンに生成する
        /// </summary>
        public void Init()
        {
            // Clear runs first so a repeated Init does not add steps and lines on top of the old
            // ones or leave stale list entries.
            Clear();

            BattleWave wave = BattleManager.Data.Wave;
            for ( int step=0 ; step < wave.Data.MaxCount ; step++ )
            {
                GameObject stepObj = stepPrefab.CloneAsChildren(
                    stepRoot , CloneMode.FollowParent );
                RectTransform stepRect = stepObj.transform as RectTransform;
                stepRect.localScale = Vector3.one;

                Vector2 stepPos = Vector2.zero;
                stepPos.x = -100 * step;
                stepRect.anchoredPosition = stepPos;

                stepParts.Add( stepObj.GetComponent<RouteStep>() );

                // Lines start at the second step, so MaxCount steps give MaxCount-1 lines, and
                // none when MaxCount is 1 or less.
                if ( 0 < step )
                {
                    GameObject lineObj = linePrefab.CloneAsChildren(
                        lineRoot , CloneMode.FollowParent );
                    RectTransform lineRect = lineObj.transform as RectTransform;
                    lineRect.localScale = Vector3.one;

                    // Adding 100 puts the line at the previous step's x; for example, step 2 at
                    // -200 gets its line at -100.
                    stepPos.x += 100.0f;
                    lineRect.anchoredPosition = stepPos;

                    lineParts.Add( lineObj.GetComponent<RouteLine>() );
                }
            }

            int attenSeq = wave.Divergence.Sequence;
            // A sequence of 0 or below means there is no attention point this stage, so the marker
            // is hidden.
            if ( 0 < attenSeq )
            {
                this.routeAttention.SetActive( true );
                this.routeAttention.SetPosition( attenSeq );
            }
            else
            {
                this.routeAttention.SetActive( false );
            }

            this.routeBoss.SetPosition( wave.Data.MaxCount );
        }

        /// <summary>
        /// 現在の波数と秘スキ発動の有無、危機回避発動の有無に応じて、
        /// 最終的な図の状態にセットアップする。
        /// </summary>
        public void Setup()
        {
            BattleWave wave = BattleManager.Data.Wave;

            this.routePlayer.SetPosition( wave.Data.WaveCount );

            RectTransform rectTransform = transform as RectTransform;
            // Routes of up to five lines are centred by shifting half their length; for example, 4
            // lines give x = 200. Longer routes scroll with the wave instead.
            if ( lineParts.Count <= 5 )
            {
                float posX = lineParts.Count * 100.0f * 0.5f;
                rectTransform.anchoredPosition = new Vector2( posX , 80.0f );
            }
            else
            {
                Vector2 rootPos = new Vector2( 250.0f , 80.0f );
                if ( 3 <= wave.Data.WaveCount )
                {
                    // From wave 3 on, the view moves 100 per wave past wave 2, so wave 5 gives 250
                    // + 300 = 550. limitX then caps it at lines*100 - 250, so with 8 lines wave
                    // 7's 750 becomes 550.
                    rootPos.x += (wave.Data.WaveCount-2) * 100.0f;
                }

                float limitX = lineParts.Count * 100.0f - 250.0f;
                rootPos.x = Mathf.Min( rootPos.x , limitX );
                rectTransform.anchoredPosition = rootPos;
            }

            // すでに踏破済みはラインを有効化する
            for ( int linePart=0 ; linePart < lineParts.Count ; linePart++ )
            {
                RouteLine line = lineParts[linePart];
                if ( wave.Data.WaveCount <= linePart + 1 )
                {
                    line.LineActive( true );
                }
            }

            // すでに踏破済みはステップを有効化する
            for ( int stepCount=0 ; stepCount < stepParts.Count ; stepCount++ )
            {
                RouteStep step = stepParts[stepCount];
                // The same rule applies to steps, and the stage's secret flag is passed to each
                // step that is turned on.
                if ( wave.Data.WaveCount <= stepCount + 1 )
                {
                    step.StepActive( true , wave.Data.IsSecret );
                }
            }

            int attenSeq = wave.Divergence.Sequence;
            // The attention marker is shown only while the current wave has not passed its
            // sequence.
            if ( 0 < attenSeq && wave.Data.WaveCount <= attenSeq )
            {
                this.routeAttention.SetShow( true );
            }

            if ( wave.Data.IsSecret )
            {
                this.routeBoss.ChangeSecret();
            }
        }

        /// <summary>
        /// 秘すスキル発動時の演出を再生する
        /// </summary>
        public void ChangeSecret()
        {
            foreach ( RouteStep step in stepParts )
            {
                step.ChangeSecret();
            }

            this.routeBoss.ChangeSecret();
            this.routeAttention.SetActive( false );
        }

        /// <summary>
        /// ルートのゲームオブジェクト群を初期状態に戻す
        /// </summary>
        public void Clear()
        {
            // Every child under the roots is destroyed, not only the listed parts, and then the
            // lists are emptied.
            foreach ( Transform child in lineRoot )
            {
                Destroy( child.gameObject );
            }
            lineParts.Clear();

            foreach ( Transform child in stepRoot )
            {
                Destroy( child.gameObject );
            }
            stepParts.Clear();
        }
    }
}

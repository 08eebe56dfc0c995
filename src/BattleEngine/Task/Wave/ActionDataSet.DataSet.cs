namespace BattleEngine.Task.Wave
{
    using System.Collections;
    using System.Collections.Generic;
    using BattleEngine.UI;

    /// <summary>
    /// The rest of ActionDataSet: moves the battle on to the next wave while the curtain is
    /// closed. The finished troop leaves the field, the wave steps on (taking the secret route when
    /// its divergence holds), the new troop's background, enemies, effects and music are loaded
    /// five at a time, and the new troop is made on the field.
    /// </summary>
    public partial class ActionDataSet
    {
        IEnumerator DataSet()
        {
            BattleData data = BattleManager.Data;
            BattleWave wave = data.Wave;
            BattleAsset asset = BattleManager.Asset;
            CanvasRoot root = BattleManager.UI.Root;

            // 前のウェーブの敵を片付ける
            EnemyTroop previous = wave.StrikeTroop;
            int previousBackground = (int)previous.Data.Background;
            previous.Clear();

            // 次のウェーブへ
            wave.NextUp();
            EnemyTroop troop = wave.StrikeTroop;
            int background = (int)troop.Data.Background;

            // アセット読み込み
            var effects = new HashSet<int>();
            this.loadQueue.Enqueue(asset.LoadBackground(background));
            foreach (Enemy enemy in troop.Enemies)
            {
                EnemyData enemyData = enemy.Data;
                if (enemyData.IsEnemyNPC)
                {
                    this.loadQueue.Enqueue(asset.LoadEnemyMotion((int)enemyData.MotionId));
                    this.loadQueue.Enqueue(asset.LoadEnemyNPC((int)enemyData.NpcId));
                }
                else
                {
                    this.loadQueue.Enqueue(asset.LoadEnemy((int)enemyData.ImageId));
                }
                if (0 < (int)enemyData.WeaponId) this.loadQueue.Enqueue(asset.LoadEnemyWeapon((int)enemyData.WeaponId));

                foreach (var condition in enemyData.Behavior.Conditions)
                {
                    foreach (var action in condition.Actions)
                    {
                        effects.Add((int)action.EffectId);
                        if (0 <= (int)action.BuffNumber) effects.Add((int)data.BuffSkill[(int)action.BuffNumber].EffectID);
                    }
                }
            }
            foreach (int id in effects) this.loadQueue.Enqueue(root.Battle.Effect.Pool.Load(id));
            if (0 < (int)troop.Data.Music) this.loadQueue.Enqueue(LoadBGM((int)troop.Data.Music));

            while (IsLoadAsset) yield return null;

            // 背景
            if (background != previousBackground) root.Battle.CanvasBG.ChangeBG(background);
            root.Battle.CanvasBG.SetSecretFilter((bool)wave.Data.IsSecret);

            // ヘッダー
            root.Header.SetWaveCount((int)wave.Data.WaveCount, (int)wave.Data.MaxCount);
            root.Header.SetEnemyCount(troop.SurvivorCount);

            // 敵の召喚
            troop.Make();
            data.Players.SetFighterScale(troop.Data.FighterScale);
        }

        IEnumerator LoadBGM(int id)
        {
            bool isLoad = true;
            Nordatro.SoundController.LoadBGM(() => isLoad = false, new int[] { id });

            while (isLoad)
                yield return null;
        }
    }
}

namespace BattleEngine
{
    /// <summary>
    /// 戦闘データ
    /// </summary>
    public class BattleData
    {
        public BattleData()
        {
        }

        /// <summary>
        /// 戦闘基本情報
        /// </summary>
        public BasicData Basic { get; set; }

        /// <summary>
        /// プレイヤーの一覧
        /// </summary>
        public PlayerList Players { get; set; }

        /// <summary>
        /// 戦闘ブースト設定
        /// </summary>
        public BattleBoost Boost { get; set; }

        /// <summary>
        /// WAVE情報の一覧
        /// </summary>
        public BattleWave Wave { get; set; }

        /// <summary>
        /// 戦闘結果
        /// </summary>
        public ResultBattle Result { get; set; }

        /// <summary>
        /// ブレイズポイント
        /// </summary>
        public BlazePoint Blaze { get; set; }

        /// <summary>
        /// 戦闘ログ
        /// </summary>
        public BattleLogger Logger { get; set; }

        /// <summary>
        /// フレンドパーティー情報
        /// </summary>
        public FriendList Friend { get; set; }

        /// <summary>
        /// 応援してくれたプレイヤーの一覧
        /// </summary>
        public CheerList Cheer { get; set; }

        /// <summary>
        /// バフリストデータ
        /// </summary>
        public BuffSkill BuffSkill { get; set; }

        /// <summary>
        /// バトルで使用するアイテムマスタ
        /// </summary>
        public BattleItem Item { get; set; }

        /// <summary>
        /// 保持データ
        /// </summary>
        public KeepData KeepData { get; set; }
    }
}

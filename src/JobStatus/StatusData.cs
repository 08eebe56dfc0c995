namespace JobStatus
{
    using Model;
    using Nordatro;

    /// <summary>
    /// ステータス表示データ.
    /// </summary>
    public class StatusData
    {
        /// <summary>
        /// 所持ジョブ情報.
        /// </summary>
        public UserJob UserJob { get; private set; }
        /// <summary>
        /// ジョブ情報.
        /// </summary>
        public Job Job { get; private set; }

        /// <summary>
        /// ジョブをセットする.
        /// </summary>
        /// <param name="data">所持ジョブ情報</param>
        public void SetUserjob(UserJob data)
        {
            // Job is looked up from master data here, so every UI part reads the same Job until
            // the next SetUserjob.
            this.UserJob = data;
            this.Job = MasterData.GetJob(data.job_id);
        }

        /// <summary>
        /// データをクリアする.
        /// </summary>
        public void Clear()
        {
            // Only UserJob is reset here; Job keeps its last value.
            this.UserJob = null;
        }
    }
}

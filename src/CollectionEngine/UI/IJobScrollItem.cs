namespace CollectionEngine.UI
{
	/// <summary>
	/// A row of the soul book's scroll: shown with one slice of the jobs (CollectionData.SliceJobs).
	/// </summary>
	public interface IJobScrollItem
	{
		void Setup(Model.Job[] data);
	}
}

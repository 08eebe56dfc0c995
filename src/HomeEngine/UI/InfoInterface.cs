namespace HomeEngine.UI {
	/// <summary>
	/// One row of the news list (InfoBanner, InfoMessage); Information finds it on each row it
	/// fills.
	/// </summary>
	public interface InfoInterface {
		void Setup(Model.Information data);

		void LinkTo();
	}
}

/*
 * Extension that turns a Message's created_time into a Japanese relative-time label. It subtracts
 * that value from the current Unix time, then checks second, minute, hour and day thresholds in
 * order, taking the first that fits.
 */
using Model;

namespace ModelExtension
{
	public static class MessageExtension
	{
		//１分未満：「たった今」
		//１時間未満：「X分前」
		//１日未満：「X時間前」
		//２週間未満：「X日前」
		//１カ月未満：「ちょっと前」
		//１カ月以上：「かなり前」

		const int SecondPerMinute = 60;
		/// <summary>
		/// Derived: 3,600 seconds per hour and 86,400 per day.
		/// </summary>
		const int SecondPerHour = 60 * SecondPerMinute;
		const int SecondPerDay = 24 * SecondPerHour;

		public static string TimeInWords(this Message message)
		{
			// diff is elapsed seconds; a created_time later than now makes diff negative, so it
			// falls into the first branch.
			int diff = DateTimeExtensions.UnixTime(System.DateTime.Now) - message.created_time;
			if (diff < SecondPerMinute) {
				return "たった今";
			} else if (diff < SecondPerHour) {
				// Integer division rounds down, so a diff of 150 gives 2 minutes.
				return (diff / SecondPerMinute).ToString() + "分前";
			} else if (diff < SecondPerDay) {
				// Example: a diff of 7,500 passes the one-hour check and gives 7500 / 3600 = 2
				// hours.
				return (diff / SecondPerHour).ToString() + "時間前";
			} else if (diff < SecondPerDay * 14) {
				// The 14-day limit is 1,209,600 seconds, and the 30-day one below is 2,592,000.
				return (diff / SecondPerDay).ToString() + "日前";
			} else if (diff < SecondPerDay * 30) {
				return "ちょっと前";
			} else {
				return "かなり前";
			}
		}
	}
}

/*
 * Keeps the login bonus result; BonusReceived is true only when a result is stored and its
 * received contents count above zero.
 */
namespace Present
{
	public class PresentData
	{
		public Model.ReceiveRandomLoginBonusResult Bonus { get; private set; }
		public bool BonusReceived
		{
			get
			{
				if (Bonus == null) return false;
				return 0 < Bonus.received_contents.TryCount();
			}
		}

		public void SetLoginBonusResult(Model.ReceiveRandomLoginBonusResult result)
		{
			Bonus = result;
		}

		public void Clear()
		{
			Bonus = null;
		}
	}
}

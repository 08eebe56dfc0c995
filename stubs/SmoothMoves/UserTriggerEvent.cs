// Replacement for the SmoothMoves plug-in: UserTriggerEvent, a tagged moment of an animation clip, and the delegate that receives it.
namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent userTriggerEvent);

	[System.Serializable]
	public class UserTriggerEvent
	{
		public string animationName;
		public string tag;
		public float normalizedTime;

		public UserTriggerEvent() { }
		public UserTriggerEvent(float normalizedTime, string tag) { this.normalizedTime = normalizedTime; this.tag = tag; }
	}
}

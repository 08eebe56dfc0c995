using System;

namespace Model
{
	/// <summary>
	/// Account response that only reports whether it is resettable.
	/// </summary>
	[Serializable]
	public class MyAccount : ApiResponse
	{
		public bool resettable;
	}
}

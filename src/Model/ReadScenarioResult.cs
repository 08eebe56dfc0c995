/*
 * Serializable ApiResponse subclass with a header image name, a message and the received contents.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ReadScenarioResult : ApiResponse
	{
		public string header_image_name;

		public string message;

		public Content[] received_contents;
	}
}

/*
 * Serializable ApiResponse subclass with two unread flags, one for topics and one for comics.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MyTopics : ApiResponse
	{
		public bool has_unread_topics;

		public bool has_unread_comics;
	}
}

/*
 * Keeps per-story reading state, per-story bookmark page and per-comic reading state in a save
 * file under the persistent data path, through the shared SaveData instance.
 */
using UnityEngine;
using System.IO;

namespace Nordatro
{
	public class StoryData : SaveData<StoryData>
	{
		public enum State : int
		{
			Unread,
			Reading,
			Finished,
		};

		public const string FileName = "bookshelf.dat";
		public static string filePath = Path.Combine( MakenUtil.persistentDataPath, FileName );
		protected override string FilePath { get { return filePath; } }
		
		public static State GetStoryState( int storyId )
		{
			// Keys are a prefix plus the id, so story 12 uses state_12, and a story never saved
			// reads as Unread. Comic keys use their own prefix, so a story and a comic with the
			// same id do not collide.
			return Instance.Load<State>("state_" + storyId, State.Unread);
		}

		public static void SaveStoryState( int storyId, State state )
		{
			Instance.Save<State>("state_" + storyId, state);
		}

		public static int GetStoryPage( int storyId )
		{
			return Instance.Load<int>("bookmark_" + storyId);
		}

		public static void SaveStoryPage( int storyId, int page)
		{
			Instance.Save<int>("bookmark_" + storyId, page);
		}

		public static State GetComicState( int comicId )
		{
			return Instance.Load<State>("comic_state_" + comicId, State.Unread);
		}

		public static void SaveComicState( int comicId, State state )
		{
			Instance.Save<State>("comic_state_" + comicId, state);
		}
	}
}

/*
 * Describes a dungeon map that cannot change after construction: which image to load, the icon
 * scales, and the player's previous, current and next positions.
 */
using UnityEngine;

namespace EventQuestEngine
{
	public class MapData
	{
		public MapData(int mapImageId, float playerIconScale, float nextIconScale, Vector2 previousPosition, Vector2 currentPosition, Vector2[] nextPositions)
		{
			MapImageId = mapImageId;
			PlayerIconScale = playerIconScale;
			NextIconScale = nextIconScale;
			PreviousPosition = previousPosition;
			CurrentPosition = currentPosition;
			NextPositions =  nextPositions;
		}

		public int MapImageId { get; private set; }
		public float PlayerIconScale { get; private set; }
		public float NextIconScale { get; private set; }
		public Vector2 PreviousPosition { get; private set; }
		public Vector2 CurrentPosition { get; private set; }
		/// <summary>
		/// Holds the same array that was passed to the constructor, not a copy.
		/// </summary>
		public Vector2[] NextPositions { get; private set; }
	}
}

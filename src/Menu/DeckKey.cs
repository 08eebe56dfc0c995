/*
 * Gives decks a key with value semantics: Equals and GetHashCode look only at Type and Sequence,
 * so separate instances with the same pair find the same dictionary entry.
 */
using System;

namespace Menu {

	/// <summary>
	/// A deck by its type and sequence: the PositionKey without the position.
	/// </summary>
	public class DeckKey :IEquatable<DeckKey> {

		public static readonly DeckKey Zero = new DeckKey(0, 0);

		public int Type { get; private set; }
		public int Sequence { get; private set; }

		public DeckKey (int type, int sequence) {
			Type = type;
			Sequence = sequence;
		}

		public DeckKey (PositionKey key) : this(key.deckType, key.deckSequence) {
		}

		public override string ToString() {
			return " " + Type + ":" + Sequence + " ";
		}

		public override int GetHashCode () {
			// Type 1 with Sequence 2 hashes to 1 ^ (2 << 8) = 513; equal keys always give equal
			// hashes.
			return Type.GetHashCode () ^ (Sequence.GetHashCode () << 8);
		}

		#region IEquatable implementation
		public bool Equals (DeckKey other) {
			if (other == null) 
				return false; 
			return Type == other.Type && Sequence == other.Sequence;
		}

		public override bool Equals (object obj) {
			return Equals (obj as DeckKey); 
		}
		#endregion
	}

}

/*
 * Names a deck slot by deck type, deck sequence and position, and compares by value so it works as
 * a key in hashed collections.
 */
using System;

namespace Menu {

	public class PositionKey :IEquatable<PositionKey> {

		public int deckType;
		public int deckSequence;
		public int position;

		public PositionKey() {
			deckSequence = 0;
			deckType = 0;
			position = 0;
		}

		public  PositionKey (int deckType, int deckSequence, int position) {
			this.deckType = deckType;
			this.deckSequence = deckSequence;
			this.position = position;
		}

		public PositionKey(PositionKey key) {
			position = key.position;
			deckType = key.deckType;
			deckSequence = key.deckSequence;
		}

		public bool IsJobPosition {
			get {
				// A job slot is position 1 in deck type 1 with any sequence; the leader must also
				// be sequence 1.
				return deckType == 1 && position == 1;
			}
		}

		public override string ToString() {
			return " " + deckType + ":" + deckSequence + ":" + position + " ";
		}

		public bool IsBlank{
			get {
				// True when the three numbers add up to zero, as for a key from the parameterless
				// constructor.
				return deckSequence + deckType + position == 0;
			}
		}

		public override int GetHashCode () {
			// XOR keeps equal keys hashing the same; different keys can collide, e.g. 1:1:1 and
			// 1:0:0 both hash to 1.
			return deckType.GetHashCode () ^ deckSequence.GetHashCode () ^ position.GetHashCode ();
		}

		public bool IsLeader {
			get {
				return deckType == 1 && deckSequence == 1 && position == 1;
			}
		}

		#region IEquatable implementation
		public bool Equals (PositionKey other) {
			if (other == null) 
				return false; 
			return ((deckType == other.deckType) && (deckSequence == other.deckSequence) && (position == other.position));
		}

		public override bool Equals (object obj) {
			PositionKey o = obj as PositionKey;
			if (o == null) 
				return false; 
			return Equals (o); 
		}
		#endregion
	}

}

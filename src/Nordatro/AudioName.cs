/*
 * Holds a pair of bundle and audio names, and a value key of three integers for equality and hash
 * lookups.
 */
using System;

namespace Nordatro
{
	public class AudioName
	{
		public string bundleKey;
		public string audioKey;
	}

    public struct AudioNameKey : IEquatable<AudioNameKey>
    {
		public int type;
		public int bundle;
		public int audio;


		public AudioNameKey(int type, int bundle, int audio)
		{
			this.type = type;
			this.bundle = bundle;
			this.audio = audio;
		}
		
		#region Equals and GetHashCode implementation
		public bool Equals(AudioNameKey other)
		{
			return type == other.type && bundle == other.bundle && audio == other.audio;
		}
		
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType()) {
				return false;
			}
			return Equals((AudioNameKey)obj);
		}
		
		public override int GetHashCode()
		{
			// XOR of the three fields, so keys holding the same values in other fields, such as
			// (1,2,3) and (2,1,3), hash alike and only Equals tells them apart.
			return type.GetHashCode() ^ bundle.GetHashCode() ^ audio.GetHashCode();
		}
		#endregion
    }
}

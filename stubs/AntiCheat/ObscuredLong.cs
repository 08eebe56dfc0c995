// Stands in for Anti-Cheat Toolkit's ObscuredLong: holds the plain value, so what is put in comes back out.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable, IFormattable
	{
		long value;

		ObscuredLong(long value) { this.value = value; }

		/// <summary>There is no encryption here, so a new key changes nothing.</summary>
		public static void SetNewCryptoKey(long newKey) { }

		public long GetDecrypted() { return value; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.value; }
		public static ObscuredLong operator ++(ObscuredLong v) { return new ObscuredLong(v.value + 1); }
		public static ObscuredLong operator --(ObscuredLong v) { return new ObscuredLong(v.value - 1); }

		public bool Equals(ObscuredLong other) { return value.Equals(other.value); }
		/// <summary>
		/// A plain long of the same value also counts as equal here, while the toolkit's
		/// Equals(object) returns false for anything but an ObscuredLong.
		/// </summary>
		public override bool Equals(object obj) { return obj is ObscuredLong o ? Equals(o) : obj is long v && value.Equals(v); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public int CompareTo(ObscuredLong other) { return value.CompareTo(other.value); }
		public int CompareTo(object obj) { return obj is ObscuredLong o ? CompareTo(o) : value.CompareTo(obj); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public string ToString(IFormatProvider provider) { return value.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}

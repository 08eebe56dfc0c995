// Stands in for Anti-Cheat Toolkit's ObscuredInt: holds the plain value, so what is put in comes back out.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable, IFormattable
	{
		int value;

		ObscuredInt(int value) { this.value = value; }

		/// <summary>There is no encryption here, so a new key changes nothing.</summary>
		public static void SetNewCryptoKey(int newKey) { }

		public int GetDecrypted() { return value; }

		public int Decrypt() { return value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.value + 1); }
		public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.value - 1); }

		public bool Equals(ObscuredInt other) { return value.Equals(other.value); }
		/// <summary>
		/// A plain int of the same value also counts as equal here, while the toolkit's
		/// Equals(object) returns false for anything but an ObscuredInt.
		/// </summary>
		public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : obj is int v && value.Equals(v); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }
		public int CompareTo(object obj) { return obj is ObscuredInt o ? CompareTo(o) : value.CompareTo(obj); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public string ToString(IFormatProvider provider) { return value.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}

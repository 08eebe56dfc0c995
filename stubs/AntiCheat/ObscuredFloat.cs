// Stands in for Anti-Cheat Toolkit's ObscuredFloat: holds the plain value, so what is put in comes back out.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		float value;

		ObscuredFloat(float value) { this.value = value; }

		/// <summary>There is no encryption here, so a new key changes nothing.</summary>
		public static void SetNewCryptoKey(int newKey) { }

		public float GetDecrypted() { return value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.value; }
		public static ObscuredFloat operator ++(ObscuredFloat v) { return new ObscuredFloat(v.value + 1); }
		public static ObscuredFloat operator --(ObscuredFloat v) { return new ObscuredFloat(v.value - 1); }

		public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
		/// <summary>
		/// A plain float of the same value also counts as equal here, while the toolkit's
		/// Equals(object) returns false for anything but an ObscuredFloat.
		/// </summary>
		public override bool Equals(object obj) { return obj is ObscuredFloat o ? Equals(o) : obj is float v && value.Equals(v); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return value.CompareTo(other.value); }
		public int CompareTo(object obj) { return obj is ObscuredFloat o ? CompareTo(o) : value.CompareTo(obj); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public string ToString(IFormatProvider provider) { return value.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}
}

// Stands in for Anti-Cheat Toolkit's ObscuredBool: holds the plain value, so what is put in comes back out.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IComparable<ObscuredBool>, IComparable
	{
		bool value;

		ObscuredBool(bool value) { this.value = value; }

		/// <summary>There is no encryption here, so a new key changes nothing.</summary>
		public static void SetNewCryptoKey(byte newKey) { }

		public bool GetDecrypted() { return value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.value; }

		public bool Equals(ObscuredBool other) { return value.Equals(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : obj is bool v && value.Equals(v); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public int CompareTo(ObscuredBool other) { return value.CompareTo(other.value); }
		public int CompareTo(object obj) { return obj is ObscuredBool o ? CompareTo(o) : value.CompareTo(obj); }
		public override string ToString() { return value.ToString(); }
	}
}

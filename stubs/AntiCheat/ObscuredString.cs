// Stands in for Anti-Cheat Toolkit's ObscuredString: holds the plain string, so what is put in comes back out.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>, IComparable<ObscuredString>
	{
		readonly string value;

		ObscuredString(string value) { this.value = value; }

		/// <summary>There is no encryption here, so a new key changes nothing.</summary>
		public static void SetNewCryptoKey(string newKey) { }

		public string GetDecrypted() { return value; }

		public int Length { get { return value.Length; } }

		/// <summary>A null string stays null either way.</summary>
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.value; }

		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

		public bool Equals(ObscuredString other) { return !ReferenceEquals(other, null) && value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && value == s; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public int CompareTo(ObscuredString other) { return string.CompareOrdinal(value, (string)other); }
		public override string ToString() { return value; }
	}
}

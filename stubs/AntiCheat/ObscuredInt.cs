// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredInt (an int kept XOR-obscured under a key).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		static int cryptoKey = 444444;
		int currentCryptoKey;
		int hiddenValue;

		ObscuredInt(int value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = value ^ cryptoKey;
		}

		public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

		int Decrypt() { return hiddenValue ^ currentCryptoKey; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		/// <summary>
		/// Unlike the toolkit's type, this stub keeps no decoy value and never alerts a cheating
		/// detector; it only XORs back.
		/// </summary>
		public static implicit operator int(ObscuredInt value) { return value.Decrypt(); }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.Decrypt() + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.Decrypt() - 1); }

		public override string ToString() { return Decrypt().ToString(); }
		public string ToString(string format) { return Decrypt().ToString(format); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public bool Equals(ObscuredInt obj) { return Decrypt() == obj.Decrypt(); }
		public override int GetHashCode() { return Decrypt().GetHashCode(); }
		public int CompareTo(ObscuredInt other) { return Decrypt().CompareTo(other.Decrypt()); }
	}
}

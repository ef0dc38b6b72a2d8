// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredFloat (a float whose bits are kept XOR-obscured under a key).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>
	{
		static int cryptoKey = 230887;
		int currentCryptoKey;
		int hiddenValue;

		ObscuredFloat(float value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
		}

		public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

		float Decrypt() { return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey); }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		/// <summary>
		/// Unlike the toolkit's type, this stub keeps no decoy value and never alerts a cheating
		/// detector; it only XORs back.
		/// </summary>
		public static implicit operator float(ObscuredFloat value) { return value.Decrypt(); }
		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.Decrypt() + 1); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.Decrypt() - 1); }

		public override string ToString() { return Decrypt().ToString(); }
		public string ToString(string format) { return Decrypt().ToString(format); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public bool Equals(ObscuredFloat obj) { return Decrypt().Equals(obj.Decrypt()); }
		public override int GetHashCode() { return Decrypt().GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return Decrypt().CompareTo(other.Decrypt()); }
	}
}

// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredByte (a byte kept XOR-obscured under a key).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredByte : IEquatable<ObscuredByte>
	{
		static byte cryptoKey = 244;
		byte currentCryptoKey;
		byte hiddenValue;

		ObscuredByte(byte value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (byte)(value ^ cryptoKey);
		}

		public static void SetNewCryptoKey(byte newKey) { cryptoKey = newKey; }

		byte Decrypt() { return (byte)(hiddenValue ^ currentCryptoKey); }

		public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }
		/// <summary>
		/// Unlike the toolkit's type, this stub keeps no decoy value and never alerts a cheating
		/// detector.
		/// </summary>
		public static implicit operator byte(ObscuredByte value) { return value.Decrypt(); }
		public static ObscuredByte operator ++(ObscuredByte input) { return new ObscuredByte((byte)(input.Decrypt() + 1)); }
		public static ObscuredByte operator --(ObscuredByte input) { return new ObscuredByte((byte)(input.Decrypt() - 1)); }

		public override string ToString() { return Decrypt().ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredByte && Equals((ObscuredByte)obj); }
		public bool Equals(ObscuredByte obj) { return Decrypt() == obj.Decrypt(); }
		public override int GetHashCode() { return Decrypt().GetHashCode(); }
	}
}

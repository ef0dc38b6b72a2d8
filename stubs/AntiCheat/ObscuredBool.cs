// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredBool (a bool kept XOR-obscured under a key).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		static byte cryptoKey = 215;
		byte currentCryptoKey;
		int hiddenValue;

		ObscuredBool(bool value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (value ? 1 : 0) ^ cryptoKey;
		}

		public static void SetNewCryptoKey(byte newKey) { cryptoKey = newKey; }

		bool Decrypt() { return (hiddenValue ^ currentCryptoKey) != 0; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		/// <summary>
		/// Unlike the toolkit's type, this stub keeps no decoy value and never alerts a cheating
		/// detector.
		/// </summary>
		public static implicit operator bool(ObscuredBool value) { return value.Decrypt(); }

		public override string ToString() { return Decrypt().ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public bool Equals(ObscuredBool obj) { return Decrypt() == obj.Decrypt(); }
		public override int GetHashCode() { return Decrypt().GetHashCode(); }
	}
}

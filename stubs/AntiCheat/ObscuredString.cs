// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredString (a string kept XOR-obscured under a key).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		static string cryptoKey = "4441";
		string currentCryptoKey;
		string hiddenValue;

		ObscuredString(string value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = Xor(value, cryptoKey);
		}

		public static void SetNewCryptoKey(string newKey) { cryptoKey = newKey; }

		static string Xor(string value, string key)
		{
			if (string.IsNullOrEmpty(key)) return value;
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ key[i % key.Length]);
			return new string(chars);
		}

		string Decrypt() { return Xor(hiddenValue, currentCryptoKey); }

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		/// <summary>
		/// Unlike the toolkit's type, this stub keeps no decoy value and never alerts a cheating
		/// detector; it only XORs back.
		/// </summary>
		public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.Decrypt(); }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

		public override string ToString() { return Decrypt(); }
		public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
		public bool Equals(ObscuredString obj) { return !ReferenceEquals(obj, null) && Decrypt() == obj.Decrypt(); }
		public override int GetHashCode() { return Decrypt().GetHashCode(); }
	}
}

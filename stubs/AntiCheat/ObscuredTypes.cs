// Stand-in for Anti-Cheat Toolkit's obscured types: each value is kept xor-ed with a random
// per-instance key, and both are serialized fields so JsonUtility round-trips them.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        /// <summary>
        /// Only the key and the xor-ed value are kept, with no decoy copy, so a changed value goes
        /// unnoticed. Anti-Cheat Toolkit can report such a change through ObscuredCheatingDetector.
        /// </summary>
        [SerializeField] private int currentCryptoKey;
        [SerializeField] private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = System.Random.Shared.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        private int Value => hiddenValue ^ currentCryptoKey;

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);

        public static implicit operator int(ObscuredInt value) => value.Value;

        public override bool Equals(object obj) => obj is ObscuredInt other && other.Value == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    [Serializable]
    public struct ObscuredFloat
    {
        [SerializeField] private int currentCryptoKey;
        [SerializeField] private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = System.Random.Shared.Next(1, int.MaxValue);
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        private float Value => BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);

        public static implicit operator float(ObscuredFloat value) => value.Value;

        public override bool Equals(object obj) => obj is ObscuredFloat other && other.Value.Equals(Value);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    [Serializable]
    public struct ObscuredBool
    {
        [SerializeField] private int currentCryptoKey;
        [SerializeField] private int hiddenValue;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = System.Random.Shared.Next(1, int.MaxValue);
            hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
        }

        private bool Value => (hiddenValue ^ currentCryptoKey) != 0;

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);

        public static implicit operator bool(ObscuredBool value) => value.Value;

        public override bool Equals(object obj) => obj is ObscuredBool other && other.Value == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    // A class, as in the product: a null string converts to a null reference.
    [Serializable]
    public sealed class ObscuredString
    {
        [SerializeField] private int currentCryptoKey;
        // Base64 of the UTF-8 bytes xor-ed with the key.
        [SerializeField] private string hiddenValue = string.Empty;

        // For JsonUtility, which fills the fields.
        private ObscuredString()
        {
        }

        private ObscuredString(string value)
        {
            currentCryptoKey = System.Random.Shared.Next(1, int.MaxValue);
            hiddenValue = Convert.ToBase64String(Crypt(Encoding.UTF8.GetBytes(value), currentCryptoKey));
        }

        private string Value => Encoding.UTF8.GetString(Crypt(Convert.FromBase64String(hiddenValue), currentCryptoKey));

        private static byte[] Crypt(byte[] bytes, int key)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= (byte)(key >> (8 * (i % 4)));
            }
            return bytes;
        }

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);

        public static implicit operator string(ObscuredString value) => value?.Value;

        public static bool operator ==(ObscuredString a, ObscuredString b) => (string)a == (string)b;

        public static bool operator !=(ObscuredString a, ObscuredString b) => (string)a != (string)b;

        public override bool Equals(object obj) => obj is ObscuredString other && other.Value == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value;
    }
}

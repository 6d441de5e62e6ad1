// Stand-in for the Unity engine: Hash128.
using System;
using System.Text;

namespace UnityEngine
{
    // A 128-bit hash; its text form is 32 hex digits, one byte after another.
    [Serializable]
    public struct Hash128 : IEquatable<Hash128>, IComparable<Hash128>
    {
        ulong u64_0;
        ulong u64_1;

        public Hash128(ulong u64_0, ulong u64_1) { this.u64_0 = u64_0; this.u64_1 = u64_1; }

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            u64_0 = ((ulong)u32_1 << 32) | u32_0;
            u64_1 = ((ulong)u32_3 << 32) | u32_2;
        }

        public bool isValid { get { return u64_0 != 0 || u64_1 != 0; } }

        // Reads up to 32 hex digits; missing or non-hex digits count as 0.
        public static Hash128 Parse(string hashString)
        {
            ulong a = 0, b = 0;
            if (hashString != null)
            {
                int len = Math.Min(hashString.Length, 32);
                for (int i = 0; i < len; i++)
                {
                    ulong nibble = (ulong)HexValue(hashString[i]);
                    int byteIndex = i / 2;
                    int shift = (byteIndex % 8) * 8 + (i % 2 == 0 ? 4 : 0);
                    if (byteIndex < 8) a |= nibble << shift;
                    else b |= nibble << shift;
                }
            }
            return new Hash128(a, b);
        }

        static int HexValue(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            return 0;
        }

        public override string ToString()
        {
            const string hex = "0123456789abcdef";
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < 16; i++)
            {
                ulong word = i < 8 ? u64_0 : u64_1;
                int by = (int)((word >> ((i % 8) * 8)) & 0xFF);
                sb.Append(hex[by >> 4]).Append(hex[by & 0xF]);
            }
            return sb.ToString();
        }

        public static bool operator ==(Hash128 hash1, Hash128 hash2) { return hash1.u64_0 == hash2.u64_0 && hash1.u64_1 == hash2.u64_1; }
        public static bool operator !=(Hash128 hash1, Hash128 hash2) { return !(hash1 == hash2); }

        public int CompareTo(Hash128 rhs)
        {
            int c = u64_0.CompareTo(rhs.u64_0);
            return c != 0 ? c : u64_1.CompareTo(rhs.u64_1);
        }

        public override bool Equals(object obj) { return obj is Hash128 && this == (Hash128)obj; }
        public bool Equals(Hash128 obj) { return this == obj; }
        public override int GetHashCode() { return u64_0.GetHashCode() ^ u64_1.GetHashCode(); }
    }
}

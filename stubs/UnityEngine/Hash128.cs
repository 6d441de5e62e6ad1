// Stand-in for the Unity engine: Hash128.
using System;

namespace UnityEngine
{
    // A 128-bit hash; its text form is 32 hex digits, one byte after another.
    [Serializable]
    public struct Hash128
    {
        ulong u64_0;
        ulong u64_1;

        public Hash128(ulong u64_0, ulong u64_1) { this.u64_0 = u64_0; this.u64_1 = u64_1; }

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
    }
}

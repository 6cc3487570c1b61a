/*
 * Converts a hex string to bytes two characters at a time, so "0aFF" gives 0x0A and then 0xFF.
 */
namespace Encoding
{
    using System;
    using System.Collections.Generic;

    internal static class HexConverter
    {
        public static byte[] FromHex(string s)
        {
            // Null input is treated as empty and yields an empty array.
            if (s == null)
            {
                s = string.Empty;
            }
            List<byte> list = new List<byte>();
            for (int i = 0; i < s.Length; i += 2)
            {
                byte item = System.Convert.ToByte(s.Substring(i, 2), 0x10);
                list.Add(item);
            }
            return list.ToArray();
        }
    }
}

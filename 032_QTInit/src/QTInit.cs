/*
 * Builds an ASCII login message in XML form that carries the given version and an authentication
 * token derived from the server time, ending in a 0xFF byte. Init assembles the text and calls
 * MD5, which hashes a fixed prefix joined to the formatted time and returns lowercase hex that
 * Init uppercases.
 */
using System;
using System.Text;

namespace QTInit
{
    public class QTInit
    {
        public static byte[] Init(String VERSION, DateTime serverDT)
        {
            Encoding ascii = System.Text.Encoding.ASCII;

            // The time is formatted only to the minute, so the token changes once per minute.
            byte[] data = ascii.GetBytes(
                @"<LOGIN>" +
                @"<AppName>QT and DrameTix provider by valraVel.com</AppName>" +
                @"<AppVer>" + VERSION + "</AppVer>" +
                @"<AppID>YOUR_APP_ID</AppID>" +
                @"<AppAuth>" + MD5(serverDT.ToString("MMddyyyy HHmm")).ToUpper() + @"</AppAuth>" +
                @"</LOGIN>" +
                "\0");

            // Overwrites the trailing NUL added above, so the message ends in byte 255 instead.
            data[data.Length - 1] = 255;

            return data;
        }

        private static string MD5(string password)
        {
            System.Text.Encoding enc = System.Text.Encoding.Default;
            // The fixed prefix goes before the time string ahead of hashing.
            byte[] pwd = enc.GetBytes("YOUR_AUTH_SALT" + password);
            byte[] result;
            System.Security.Cryptography.MD5CryptoServiceProvider md5;

            try
            {
                md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                result = md5.ComputeHash(pwd);

                string tmp = "";
                foreach (byte b in result)
                {
                    // Bytes below 0x10 get a leading zero, e.g. 0x0a gives "0a", so the 16-byte
                    // hash always yields 32 hex characters.
                    if (b < 0x10)
                    {
                        tmp += "0" + b.ToString("x");
                    }
                    else
                    {
                        tmp += (b.ToString("x"));
                    }
                }

                return tmp;
            }
            catch
            {
                throw;
            }
        }
    }
}

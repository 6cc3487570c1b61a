/*
 * Maps code strings to display text and to the FIX PutOrCall enum by comparing them with
 * StringTable entries looked up by number. MapCodeToText tests groups of entries in fixed order
 * and returns the text for the first group that contains the code. ParsePutOrCall accepts exactly
 * two entries, the same pair that forms one group in MapCodeToText.
 */
using System;
using ResourceStrings;
using DrameTix.FIX;

namespace FixMapping
{
    internal static class FixValueMapper
    {
        public static string MapCodeToText(string code)
        {
            string result;
            if (code == null)
            {
                result = null;
            }
            else if (IsOneOf(code, 970, 1030))
            {
                result = string.Empty;
            }
            else if (IsOneOf(code, 898, 980))
            {
                result = StringTable.GetResource(1058);
            }
            else if (IsOneOf(code, 986, 886))
            {
                result = StringTable.GetResource(1066);
            }
            else if (IsOneOf(code, 992))
            {
                result = StringTable.GetResource(1076);
            }
            else if (IsOneOf(code, 998, 1006))
            {
                result = StringTable.GetResource(1086);
            }
            else if (IsOneOf(code, 1014, 1022))
            {
                result = StringTable.GetResource(1100);
            }
            else if (IsOneOf(code, 1036, 1042, 1050))
            {
                result = StringTable.GetResource(1110);
            }
            else
            {
                result = null;
            }
            return result;
        }

        public static PutOrCall ParsePutOrCall(string put_call)
        {
            if (put_call == StringTable.GetResource(1014))
            {
                return PutOrCall.Call;
            }
            if (put_call == StringTable.GetResource(1022))
            {
                return PutOrCall.Put;
            }
            // Any other value, null included, throws ArgumentException with the value formatted
            // into the message.
            throw new ArgumentException(string.Format(StringTable.GetResource(1120), put_call));
        }

        /// <summary>
        /// Matching uses string ==, which is ordinal and case-sensitive, and resources are fetched
        /// again on every call.
        /// </summary>
        private static bool IsOneOf(string code, params int[] keys)
        {
            foreach (int key in keys)
            {
                if (code == StringTable.GetResource(key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

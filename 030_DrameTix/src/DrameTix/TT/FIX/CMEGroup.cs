/*
 * Typed accessors for CME execution options, each property reading or writing one FIX tag through
 * the base group's string and char helpers; the fields match the CBOT group one for one.
 */
using DrameTix.FIX;
using FIXTags = DrameTix.FIX.FIXFields;

using DrameTix.TT.Common;

namespace DrameTix.TT.FIX
{
    class CMEGroup : ExecutionOptionsGroup
    {
        /// <summary>
        /// Same text as the key this group is registered under in ExecutionOptions.
        /// </summary>
        public const string NAME = "CME";

        public string SenderSubID
        {
            get { return GetStringValue(FIXTags.SenderSubID); }
            set { SetStringValue(FIXTags.SenderSubID, value); }
        }

        public char? ManualOrderIndicator
        {
            get { return GetCharValue(11028); }
            set { SetCharValue(11028, value); }
        }

        public string OrderOriginationID
        {
            get { return GetStringValue(16142); }
            set { SetStringValue(16142, value); }
        }
    }
}

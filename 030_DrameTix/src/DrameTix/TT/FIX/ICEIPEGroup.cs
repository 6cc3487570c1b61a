/*
 * Exposes ICE_IPE execution options as typed properties, each reading or writing one FIX tag in
 * the base group's field storage. Standard tags come through the FIXFields alias and custom tags
 * as raw numbers. Values go through string, char or integer helpers according to the property
 * type.
 */
using DrameTix.FIX;
using FIXTags = DrameTix.FIX.FIXFields;

using DrameTix.TT.Common;

namespace DrameTix.TT.FIX
{
    class ICEIPEGroup : ExecutionOptionsGroup
    {
        /// <summary>
        /// Same text as the key this group is registered under in ExecutionOptions.
        /// </summary>
        public const string NAME = "ICE_IPE";

        public string SenderSubID
        {
            get { return GetStringValue(FIXTags.SenderSubID); }
            set { SetStringValue(FIXTags.SenderSubID, value); }
        }

        public string OnBehalfOfSubID
        {
            get { return GetStringValue(FIXTags.OnBehalfOfSubID); }
            set { SetStringValue(FIXTags.OnBehalfOfSubID, value); }
        }

        public string TTAccountType
        {
            get { return GetStringValue(18205); }
            set { SetStringValue(18205, value); }
        }

        public char? Rule80A
        {
            get { return GetCharValue(FIXTags.Rule80A); }
            set { SetCharValue(FIXTags.Rule80A, value); }
        }

        /// <summary>
        /// Uses the integer helpers, unlike the string and char properties around it.
        /// </summary>
        public int? CustomerOrFirm
        {
            get { return GetIntValue(FIXTags.CustomerOrFirm); }
            set { SetIntValue(FIXTags.CustomerOrFirm, value); }
        }

        public string ClearingAccount
        {
            get { return GetStringValue(FIXTags.ClearingAccount); }
            set { SetStringValue(FIXTags.ClearingAccount, value); }
        }

        public string FFT2
        {
            get { return GetStringValue(16102); }
            set { SetStringValue(16102, value); }
        }
    }
}

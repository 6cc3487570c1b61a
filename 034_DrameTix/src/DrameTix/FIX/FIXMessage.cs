using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// A FIX message: the fields and groups of its body, kept as in FIXGroup.
    /// </summary>
    [Serializable]
    public class FIXMessage : FIXGroup
    {
        public string SenderSubID
        {
            get { return GetStringValue(FIXFields.SenderSubID); }
            set { SetStringValue(FIXFields.SenderSubID, value); }
        }

        public string DeliverToCompID
        {
            get { return GetStringValue(FIXFields.DeliverToCompID); }
            set { SetStringValue(FIXFields.DeliverToCompID, value); }
        }

        public int BodyLength
        {
            get { return GetIntValue(FIXFields.BodyLength); }
            set { SetIntValue(FIXFields.BodyLength, value); }
        }
    }
}

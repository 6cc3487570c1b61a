using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// A FIX message: the fields and groups of its body, kept as in FIXGroup.
    /// </summary>
    [Serializable]
    public class FIXMessage : FIXGroup
    {
        public int BodyLength
        {
            get { return GetIntValue(FIXFields.BodyLength); }
            set { SetIntValue(FIXFields.BodyLength, value); }
        }
    }
}

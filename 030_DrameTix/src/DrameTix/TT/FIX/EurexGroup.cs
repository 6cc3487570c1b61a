/*
 * Eurex option group exposing a single string property stored under one FIX tag.
 */
using DrameTix.FIX;

using DrameTix.TT.Common;

namespace DrameTix.TT.FIX
{
    class EurexGroup : ExecutionOptionsGroup
    {
        public const string NAME = "Eurex";

        public string FFT3
        {
            get { return GetStringValue(16103); }
            set { SetStringValue(16103, value); }
        }
    }
}

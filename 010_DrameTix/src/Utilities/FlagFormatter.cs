/*
 * Maps a boolean to one character: 'Y' when true, 'N' when false.
 */
namespace Utilities {
    using DrameTix;
    using DrameTix.Data;
    using DrameTix.FIX;
    using DrameTix.Instruments;
    using DrameTix.Providers;

    internal class FlagFormatter {
        public static char ToYesNoChar(bool o) {
            if (!o) {
                return 'N';
            }
            return 'Y';
        }
    }
}

/*
 * An empty public class whose only member is a parameterless constructor.
 */
namespace FeedOSAPI
{
    public class PolymorphicInstrumentCode
    {
        public PolymorphicInstrumentCode()
        {
        }
    }
}

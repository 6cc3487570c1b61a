using System.Reflection;

namespace DrameTix.Tests
{
    /// <summary>
    /// Calls and reads a provider's own members, as the COM callbacks that can't arrive here would.
    /// </summary>
    internal static class Internals
    {
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}

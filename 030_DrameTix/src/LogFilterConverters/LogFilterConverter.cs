/*
 * Lets a property grid expand a LogType value into one boolean row per flag. When the edited
 * object is available and the value is a LogType, it builds a LogFilterDescriptor for each LogType
 * value except None, bound to the edited object cast to TTAPI. In every other case it defers to
 * the default expandable behaviour.
 */
using LogFilterDescriptors;
using DrameTix.TT;
using DrameTix.TT.TT_API.Logging;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LogFilterConverters
{
    class LogFilterConverter : ExpandableObjectConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            if (context != null && context.Instance != null && value is LogType)
            {
                TTAPI provider = (TTAPI)context.Instance;
                PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
                foreach (LogType logType in Enum.GetValues(typeof(LogType)))
                {
                    if (logType != LogType.None)
                    {
                        properties.Add(new LogFilterDescriptor(provider, logType));
                    }
                }
                return properties;
            }
            return base.GetProperties(context, value, attributes);
        }
    }
}

/*
 * Presents one LogType flag of a TTAPI object's LogFilter as a read-write boolean property named
 * after the flag. Reading tests the flag, and writing sets or clears just that flag. The component
 * argument is ignored throughout, so every read and write goes to the provider given at
 * construction.
 */
using DrameTix.TT;
using DrameTix.TT.TT_API.Logging;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LogFilterDescriptors
{
    partial class LogFilterDescriptor : PropertyDescriptor
    {
        private TTAPI provider;

        private LogType logType;

        public LogFilterDescriptor(TTAPI provider, LogType logType)
            : base(logType.ToString(), null)
        {
            this.provider = provider;
            this.logType = logType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object o)
        {
            return false;
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(LogType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object o)
        {
            return provider.LogFilter.HasFlag(logType);
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(bool);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object o, object aa)
        {
            // The new value must be a boolean, or the cast throws. Setting ORs the flag in and
            // clearing ANDs with its complement, leaving all other flags untouched.
            if ((bool)aa)
            {
                TTAPI target = provider;
                target.LogFilter |= logType;
            }
            else
            {
                TTAPI target = provider;
                target.LogFilter &= ~logType;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object o)
        {
            // Serializes only when the flag differs from its default, which is on for System,
            // Instruments and Execution and off for the rest; e.g. Instruments cleared gives true
            // XOR false = true.
            return (LogType.System | LogType.Instruments | LogType.Execution).HasFlag(logType) ^ provider.LogFilter.HasFlag(logType);
        }
    }
}

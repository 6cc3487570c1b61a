/*
 * Writes reply messages as text, built by reflection, to the console and to an hourly log file.
 * WriteEntry formats once and sends the same string to each chosen target. FormatMessage picks a
 * base type and header pair by record kind and lists the message's own value and string
 * properties. It expands properties tagged with LogFieldAttribute either as arrays through
 * FormatArray or as single objects through FormatProperties. Only the QryActive and QryAccount
 * kinds can be formatted; any other kind throws.
 */
namespace Logging
{
    using Commands;
    using RecordKinds;
    using TableReplies;
    using OutgoingMessages;
    using DrameTix;
    using DrameTix.AD.API;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal static class TraceLog
    {
        /// <summary>
        /// Shared by every caller; created once in the static constructor with an hourly schedule.
        /// </summary>
        private static LogFile logFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TraceLog()
        {
            logFile = new LogFile(ResourceStrings.StringTable.GetResource(0x12f0), NewLogSchedule.Hourly);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteEntry(ReplyBase message, bool console, bool file)
        {
            // Formatting happens before either flag is checked, so an unsupported kind throws even
            // when console and file are both false.
            string str = FormatMessage(message);
            if (console)
            {
                System.Console.WriteLine(str);
            }
            if (file)
            {
                logFile.WriteLine(str, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatProperties(object obj)
        {
            StringBuilder builder = new StringBuilder();
            if (obj != null)
            {
                foreach (PropertyInfo info in obj.GetType().GetProperties())
                {
                    // Only value types and strings are printed; nested objects and arrays on the
                    // object are skipped, so expansion goes one level deep.
                    if (info.PropertyType.IsValueType || (info.PropertyType == typeof(string)))
                    {
                        builder.AppendFormat(ResourceStrings.StringTable.GetResource(0x137e), info.Name, info.GetValue(obj, null));
                    }
                }
            }
            // A null object yields an empty string rather than an exception.
            return builder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatMessage(ReplyBase message)
        {
            Type declaringType;
            string str2;
            string str4;
            List<string> list = new List<string>();
            RecordKind header = message.GetKind();
            // The kind selects which base type's properties to leave out and the two header
            // strings; each branch must set all three before the loop below uses them.
            switch (header)
            {
                case RecordKind.QryActive:
                    declaringType = typeof(TableReply);
                    str2 = ResourceStrings.StringTable.GetResource(0x12f8);
                    str4 = ResourceStrings.StringTable.GetResource(0x130e);
                    break;

                case RecordKind.QryAccount:
                    declaringType = typeof(Command);
                    str2 = ResourceStrings.StringTable.GetResource(0x131a);
                    str4 = ResourceStrings.StringTable.GetResource(0x132c);
                    break;

                // Any other kind throws ArgumentException naming the kind, so a new reply kind
                // needs its own case here before it can be traced.
                default:
                    throw new ArgumentException(string.Format(ResourceStrings.StringTable.GetResource(0x133c), message.GetKind()));
            }
            PropertyInfo[] properties = message.GetType().GetProperties();
            foreach (PropertyInfo info in properties)
            {
                // Skips properties declared on the chosen base type or on ReplyBase, so only
                // members added by the concrete reply are logged; with kind QryActive, for
                // example, properties declared on TableReply are dropped while Actives on
                // ActiveListContent is kept.
                if ((info.DeclaringType != declaringType) && (info.DeclaringType != typeof(ReplyBase)))
                {
                    if (info.PropertyType.IsValueType || (info.PropertyType == typeof(string)))
                    {
                        list.Add(string.Format(ResourceStrings.StringTable.GetResource(0x137e), info.Name, info.GetValue(message, null)));
                    }
                    else
                    {
                        // A non-simple property is logged only if it carries exactly one
                        // LogFieldAttribute; otherwise it is left out entirely.
                        object[] customAttributes = info.GetCustomAttributes(typeof(LogFieldAttribute), false);
                        if (customAttributes.Length == 1)
                        {
                            if (((LogFieldAttribute) customAttributes[0]).IsArray)
                            {
                                // The property must hold a non-null array of a reference element
                                // type, such as Active[], for this cast and the loop in
                                // FormatArray to succeed.
                                object[] values = (object[]) info.GetValue(message, null);
                                list.Add(string.Format(ResourceStrings.StringTable.GetResource(0x137e), info.Name, FormatArray(values)));
                            }
                            else
                            {
                                list.Add(string.Format(ResourceStrings.StringTable.GetResource(0x137e), info.Name, FormatProperties(info.GetValue(message, null))));
                            }
                        }
                    }
                }
            }
            // Property entries are joined with no separator, so any spacing must come from the
            // per-property format resource.
            return string.Format(ResourceStrings.StringTable.GetResource(0x139e), new object[] { str2, str4, message.GetLabel(), string.Join("", list.ToArray()) });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatArray(object[] obj)
        {
            StringBuilder builder = new StringBuilder();
            foreach (object obj2 in obj)
            {
                // Each element is labelled with its runtime type name followed by its simple
                // properties; a null element throws on GetType.
                builder.AppendFormat(ResourceStrings.StringTable.GetResource(0x137e), obj2.GetType().Name, FormatProperties(obj2));
            }
            return builder.ToString();
        }
    }
}

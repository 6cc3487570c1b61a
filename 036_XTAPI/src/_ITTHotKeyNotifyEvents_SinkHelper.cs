/*
 * Forwards a hot-key notification, which carries one string argument, to a public delegate; if no
 * delegate is set, the call returns without doing anything.
 */
namespace XTAPI
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ITTHotKeyNotifyEvents_SinkHelper : _ITTHotKeyNotifyEvents
    {
        public _ITTHotKeyNotifyEvents_OnHotKeyEventHandler m_OnHotKeyDelegate;
        public int m_dwCookie;

        public void OnHotKey(string e__MiddleCaptitalizedBecauseLowercaseaWouldBeTooConfusingToRead)
        {
            if (this.m_OnHotKeyDelegate != null)
            {
                this.m_OnHotKeyDelegate(e__MiddleCaptitalizedBecauseLowercaseaWouldBeTooConfusingToRead);
            }
        }

        /// <summary>
        /// Starts with no subscriber and a zero cookie; both fields are public, so only outside
        /// code can change them.
        /// </summary>
        internal _ITTHotKeyNotifyEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnHotKeyDelegate = null;
        }
    }
}

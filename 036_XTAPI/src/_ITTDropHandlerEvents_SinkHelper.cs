/*
 * Receives a no-argument drop notification through the implemented event interface and relays it
 * to one public delegate, doing nothing while that delegate is null.
 */
namespace XTAPI
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ITTDropHandlerEvents_SinkHelper : _ITTDropHandlerEvents
    {
        public _ITTDropHandlerEvents_OnNotifyDropEventHandler m_OnNotifyDropDelegate;
        public int m_dwCookie;

        public void OnNotifyDrop()
        {
            // With no subscriber, the notification is ignored instead of throwing a
            // NullReferenceException.
            if (this.m_OnNotifyDropDelegate != null)
            {
                this.m_OnNotifyDropDelegate();
            }
        }

        internal _ITTDropHandlerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnNotifyDropDelegate = null;
        }
    }
}

namespace XTAPI
{
#pragma warning disable 1591

    /// <summary>
    /// Interface ITTHotKeyNotify
    /// </summary>
    /// <guid>{A614CEC5-9275-11D6-A29E-00B0D0F3CCA6}</guid>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("A614CEC5-9275-11D6-A29E-00B0D0F3CCA6")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ITTHotKeyNotify
    {
        /// <dispid>1</dispid>
        [System.Runtime.InteropServices.DispId(1)]
        void AddHotKey([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sKey, [System.Runtime.InteropServices.In] int iMode);
        /// <dispid>2</dispid>
        [System.Runtime.InteropServices.DispId(2)]
        void DelHotKey([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
    }
}

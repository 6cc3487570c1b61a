namespace XTAPI
{
#pragma warning disable 1591

    /// <summary>
    /// Interface ITTInstrNotify
    /// </summary>
    /// <guid>{57CAD265-5076-11D6-A27F-00B0D0F3CCA6}</guid>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("57CAD265-5076-11D6-A27F-00B0D0F3CCA6")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ITTInstrNotify
    {
        /// <dispid>5</dispid>
        [System.Runtime.InteropServices.DispId(5)]
        void AttachInstrument([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TTInstrObj pInstrObj);
        /// <dispid>6</dispid>
        [System.Runtime.InteropServices.DispId(6)]
        void DetachInstrument([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TTInstrObj pInstrObj);
        /// <dispid>9</dispid>
        [System.Runtime.InteropServices.DispId(9)]
        void AttachOrderSet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TTOrderSet pOrderSet);
        /// <dispid>10</dispid>
        [System.Runtime.InteropServices.DispId(10)]
        void DetachOrderSet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TTOrderSet pOrderSet);
        /// <dispid>102</dispid>
        [System.Runtime.InteropServices.DispId(102)]
        int get_InstrEnableUpdates([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pInstrOrOS);
        /// <dispid>102</dispid>
        [System.Runtime.InteropServices.DispId(102)]
        void set_InstrEnableUpdates([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pInstrOrOS, [System.Runtime.InteropServices.In] int pVal);
        /// <dispid>103</dispid>
        [System.Runtime.InteropServices.DispId(103)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_IsValidUpdateFilter([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vKey);
    }
}

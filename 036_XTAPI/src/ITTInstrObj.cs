namespace XTAPI
{
#pragma warning disable 1591

    /// <summary>
    /// Interface ITTInstrObj
    /// </summary>
    /// <guid>{98B8AE24-466F-11D6-A27B-00B0D0F3CCA6}</guid>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("98B8AE24-466F-11D6-A27B-00B0D0F3CCA6")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ITTInstrObj
    {
        /// <dispid>7</dispid>
        [System.Runtime.InteropServices.DispId(7)]
        void Open([System.Runtime.InteropServices.In] int bDepth = 0);
        /// <dispid>10</dispid>
        [System.Runtime.InteropServices.DispId(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ReadProperties([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sKey);
        /// <dispid>13</dispid>
        [System.Runtime.InteropServices.DispId(13)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_TickPrice([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vValue, int lTickOffset, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOutType);
        /// <dispid>15</dispid>
        [System.Runtime.InteropServices.DispId(15)]
        void Retrieve();
        /// <dispid>101</dispid>
        [System.Runtime.InteropServices.DispId(101)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_IsValidGet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vKey);
        /// <dispid>102</dispid>
        [System.Runtime.InteropServices.DispId(102)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_IsValidUpdateFilter([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vKey);
        /// <dispid>103</dispid>
        [System.Runtime.InteropServices.DispId(103)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_IsVolatile([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vKey);
        /// <dispid>104</dispid>
        [System.Runtime.InteropServices.DispId(104)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_RoundPrice([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vValue, enumRoundPriceType roundPriceType, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOutType);
        /// <dispid>107</dispid>
        [System.Runtime.InteropServices.DispId(107)]
        int get_IsTradablePrice([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vPrice);
        /// <dispid>108</dispid>
        [System.Runtime.InteropServices.DispId(108)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_TickPriceEx([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vValue, enumRoundPriceType roundPriceType, int lTickOffset, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOutType);
        /// <summary>
        /// The members the XTAPI provider calls beyond the ones above. The type library is not in the
        /// repository, so they follow the declared members and carry no DispId.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Get([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vKey);
        string SeriesKey { get; }
        string Exchange { get; set; }
        string Product { get; set; }
        string ProdType { get; set; }
        string Contract { get; set; }
    }
}

/*
 * Declares COM interop types for order allocation: a dispatch collection interface enumerated
 * through a custom marshaler, a sink class that forwards allocation-message callbacks to a
 * delegate, sentinel constants, an allocation interface and option enums. The sink's delegate and
 * cookie are public fields that other code fills in after construction.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [ComImport]
    [Guid("63BA2AC0-481C-11D6-A27C-00B0D0F3CCA6")]
    public interface IInstrCollection : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator id, and the marshaler turns the returned
        /// IEnumVARIANT into a .NET IEnumerator, so foreach works on the collection.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
    }

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IOrderAllocEvents_SinkHelper : _IOrderAllocEvents
    {
        public _IOrderAllocEvents_OnOrderAllocMessageEventHandler m_OnOrderAllocMessageDelegate;
        /// <summary>
        /// Starts at zero; nothing in this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;

        internal _IOrderAllocEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnOrderAllocMessageDelegate = null;
        }

        public void OnOrderAllocMessage(string a)
        {
            // With no delegate assigned, the incoming message is silently discarded rather than
            // raising an error.
            if (m_OnOrderAllocMessageDelegate != null)
            {
                m_OnOrderAllocMessageDelegate(a);
                return;
            }
        }
    }

    [Guid("1882536E-244E-4077-AC43-A781B84AAD1D")]
    public abstract class Constants{
        /// <summary>
        /// Price and quantity use the same sentinel value, so a check must know which field it is
        /// testing.
        /// </summary>
        public const int TT_INVALID_PRICE = -268435456;
        public const int TT_INVALID_QTY = -268435456;
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("E87A4F0F-9129-4173-9A22-209E0AB269D8")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExtOrderAlloc
    {
        /// <summary>
        /// aDestQtys is marked in and out so the callee can write the allocated quantities back
        /// into the caller's array, while aRatios is only read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AllocateQty([In] int lOrderQty, [In] ref int[] aRatios, [In][Out] ref int[] aDestQtys);
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum EAllocFormat
    {
        /// <summary>
        /// Members number from zero in order, so ALLOC_RATIO is 0; reordering any of these enums
        /// changes the integers passed across COM.
        /// </summary>
        ALLOC_RATIO,
        ALLOC_PERC_SHORT,
        ALLOC_PERC_LONG
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum EAllocTriggerField
    {
        TRIGGER_ACCOUNT,
        TRIGGER_FFT2,
        TRIGGER_FFT3
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum EAllocSendSequence
    {
        SENDSEQ_NORMAL,
        SENDSEQ_BUYSELL,
        SENDSEQ_ROUND
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum EAllocDestFormat
    {
        DEST_DETAILS,
        DEST_VALUE,
        DEST_RATIO,
        DEST_PERC_SHORT,
        DEST_PERC_LONG
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum EAllocDestMatchMode
    {
        MATCH_CONTRACT_NAME,
        MATCH_SERIES_NAME,
        MATCH_SERIES_KEY
    }
}

/*
 * Declares the managed faces of the COM classes so that new on one of these interfaces builds the
 * class named in its CoClass attribute. Seven of the twenty also inherit an events interface, so a
 * single reference offers both the object's calls and the add_/remove_ pairs that attach handlers.
 * Casting the created object to one of these interfaces makes the runtime query it for the
 * interface's Guid, which is why each Guid must equal the default interface's IID.
 */
using System.Runtime.InteropServices;

namespace XTAPI
{
    /// <summary>
    /// The coclass interfaces: each carries its default interface's Guid and, where the coclass
    /// raises events, its events interface. Creating one with new creates the class named in
    /// CoClass, that is the COM object of the type library.
    /// </summary>
    [ComImport, Guid("98B8AE21-466F-11D6-A27B-00B0D0F3CCA6"), CoClass(typeof(TTGateClass))]
    public interface TTGate : ITTGate, _ITTGateEvents_Event { }

    /// <summary>
    /// Inherits the events interface as well, so handlers for instrument notifications are attached
    /// on the same reference that ITTInstrNotify's calls go through.
    /// </summary>
    [ComImport, Guid("57CAD265-5076-11D6-A27F-00B0D0F3CCA6"), CoClass(typeof(TTInstrNotifyClass))]
    public interface TTInstrNotify : ITTInstrNotify, _ITTInstrNotifyEvents_Event { }

    /// <summary>
    /// No events interface: an instrument object reaches handlers only as the pInstr argument of
    /// the TTInstrNotify delegates, typed as this interface.
    /// </summary>
    [ComImport, Guid("98B8AE24-466F-11D6-A27B-00B0D0F3CCA6"), CoClass(typeof(TTInstrObjClass))]
    public interface TTInstrObj : ITTInstrObj { }

    [ComImport, Guid("0A35CF9F-60F4-11D6-A286-00B0D0F3CCA6"), CoClass(typeof(TTOrderObjClass))]
    public interface TTOrderObj : ITTOrderObj { }

    /// <summary>
    /// Order updates, fills and rejections are attached here through _ITTOrderSetEvents_Event, and
    /// the order objects those handlers receive are typed TTOrderObj.
    /// </summary>
    [ComImport, Guid("53EF4247-66B4-11D6-A287-00B0D0F3CCA6"), CoClass(typeof(TTOrderSetClass))]
    public interface TTOrderSet : ITTOrderSet, _ITTOrderSetEvents_Event { }

    [ComImport, Guid("0A35CFA4-60F4-11D6-A286-00B0D0F3CCA6"), CoClass(typeof(TTOrderSelectorClass))]
    public interface TTOrderSelector : ITTOrderSelector { }

    [ComImport, Guid("5BEC3C58-6BF6-11D6-A28B-00B0D0F3CCA6"), CoClass(typeof(TTOrderProfileClass))]
    public interface TTOrderProfile : ITTOrderProfile { }

    [ComImport, Guid("32A5188B-4D43-49E2-884E-D93D37842B18"), CoClass(typeof(TTOrderTrackerObjClass))]
    public interface TTOrderTrackerObj : ITTOrderTrackerObj { }

    [ComImport, Guid("F5AF1C09-76F4-11D6-A28D-00B0D0F3CCA6"), CoClass(typeof(TTFillObjClass))]
    public interface TTFillObj : ITTFillObj { }

    [ComImport, Guid("B6ABC855-B2B1-43CA-B050-96B0A5052267"), CoClass(typeof(TTManualFillClass))]
    public interface TTManualFill : ITTManualFill { }

    [ComImport, Guid("A614CEC5-9275-11D6-A29E-00B0D0F3CCA6"), CoClass(typeof(TTHotKeyNotifyClass))]
    public interface TTHotKeyNotify : ITTHotKeyNotify, _ITTHotKeyNotifyEvents_Event { }

    [ComImport, Guid("F87CC130-268D-11D9-9669-0800200C9A66"), CoClass(typeof(TTSODSetClass))]
    public interface TTSODSet : ITTSODSet { }

    [ComImport, Guid("9F9E6630-268E-11D9-9669-0800200C9A66"), CoClass(typeof(TTSODObjClass))]
    public interface TTSODObj : ITTSODObj { }

    /// <summary>
    /// Events come through _ITTRiskManagerEvents_Event; the handler delegates declared for it in
    /// Events.cs take only strings.
    /// </summary>
    [ComImport, Guid("AED2BB80-2475-11D9-9669-0800200C9A66"), CoClass(typeof(TTRiskManagerClass))]
    public interface TTRiskManager : ITTRiskManager, _ITTRiskManagerEvents_Event { }

    [ComImport, Guid("B34162DB-CD36-4AF7-AE0F-224AB6F3E1D4"), CoClass(typeof(OrderAllocClass))]
    public interface OrderAlloc : IOrderAlloc, _IOrderAllocEvents_Event { }

    [ComImport, Guid("64418AA2-6D08-42FC-AF89-609ADF549555"), CoClass(typeof(OrderAllocDestClass))]
    public interface OrderAllocDest : IOrderAllocDest { }

    [ComImport, Guid("5BEC3C5E-6BF6-11D6-A28B-00B0D0F3CCA6"), CoClass(typeof(OrderProfileColClass))]
    public interface OrderProfileCol : IOrderProfileCol { }

    [ComImport, Guid("5BEC3C4E-6BF6-11D6-A28B-00B0D0F3CCA6"), CoClass(typeof(OrderSetColClass))]
    public interface OrderSetCol : IOrderSetCol { }

    [ComImport, Guid("63BA2AC0-481C-11D6-A27C-00B0D0F3CCA6"), CoClass(typeof(InstrCollectionClass))]
    public interface InstrCollection : IInstrCollection { }

    [ComImport, Guid("95D3437B-D62D-11D6-A2C1-00B0D0F3CCA6"), CoClass(typeof(TTDropHandlerClass))]
    public interface TTDropHandler : ITTDropHandler, _ITTDropHandlerEvents_Event { }
}

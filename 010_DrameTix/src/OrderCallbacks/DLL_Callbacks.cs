/*
 * Declares the callback signatures that hand order, ticker, link-state, contract, fill and
 * commodity records to managed handlers by reference, plus one parameterless notification. A
 * delegate instance given to unmanaged code must stay referenced while it can still be called.
 */
using DrameTix.PS;

namespace OrderCallbacks
{
	internal delegate void OrderUpdateHandler(ref OrderUpdStruct data);
}

namespace TickerCallbacks
{
	internal delegate void TickerUpdateHandler(ref TickerUpdStruct data);
}

namespace LinkStateCallbacks
{
	internal delegate void LinkStateHandler(ref LinkStateStruct data);
}

namespace ContractCallbacks
{
	internal delegate void ContractUpdateHandler(ref ContractUpdStruct data);
}

namespace FillCallbacks
{
	internal delegate void FillUpdateHandler(ref FillUpdStruct data);
}

namespace CommodityCallbacks
{
	internal delegate void CommodityUpdateHandler(ref CommodityUpdStruct data);
}

namespace NotificationCallbacks
{
	internal delegate void SimpleCallback();
}

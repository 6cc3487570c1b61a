/*
 * Defines delegate signatures for callbacks from historical and real-time data executors. Almost
 * every delegate takes a request id first, so a handler can match a callback to the request that
 * caused it. Timestamps are typed as ValueType, so handlers receive them boxed and must unbox them
 * to the concrete type.
 */
using System;
using System.Collections.Generic;

using FeedOSAPI.Types;

namespace FeedOSManaged
{
  #region Historical Data Executor Events
  /// <summary>
  /// The historical delegates deliver results as whole lists in one call, except news and status,
  /// which arrive one item per call.
  /// </summary>
  public delegate void InstrumentsCreatedEventHandler(uint requestId, List<InstrumentCharacteristics> instrumentCharacteristicsList);
  public delegate void InstrumentsDeletedEventHandler(uint requestId, List<uint> FOSInstrumentCodeList);
  public delegate void InstrumentsEventHandler(uint requestId, List<InstrumentCharacteristics> instrumentCharacteristicsList);
  public delegate void InstrumentsModifiedEventHandler(uint requestId, List<InstrumentCharacteristics> instrumentCharacteristicsList);
  public delegate void IntradayBarsEventHandler(uint requestId, List<QuotationIntradayBar> quotationIntradayBar);
  public delegate void MarketNewsEventHandler(uint requestId, MarketNews marketNews);
  public delegate void MarketStatusEventHandler(uint requestId, MarketStatus marketStatus);
  /// <summary>
  /// Besides market lists, the handler gets a boxed last-update time that must be cast to its
  /// concrete type before use.
  /// </summary>
  public delegate void MarketsEventHandler(uint requestId, List<MarketCharacteristics> marketCharacteristicsList, List<MarketContent> marketContentList, ValueType LastUpdateDateTime);
  #endregion

  #region Real Time Executor Events
  /// <summary>
  /// Only these two hook delegates carry no request id; Begin gets a count and End gets no
  /// arguments.
  /// </summary>
  public delegate void MsgDispatchingHookBeginEventHandler(uint nbPendingMsg);
  public delegate void MsgDispatchingHookEndEventHandler();
  public delegate void OrderBookDeltaRefreshEventHandler(uint requestId, uint instrumentCode, ValueType serverUTCDateTime, OrderBookDeltaRefresh orderBookDeltaRefresh);
  public delegate void OrderBookMaxVisibleDepthEventHandler(uint requestId, uint instrumentCode, byte maxVisibleDepth);
  public delegate void OrderBookRefreshEventHandler(uint requestId, uint instrumentCode, ValueType serverUTCDateTime, OrderBookRefresh orderBookRefresh);
  
  /// <summary>
  /// Passing false to ObsoleteAttribute makes any use a compiler warning rather than an error, so
  /// existing handlers still build.
  /// </summary>
  [System.ObsoleteAttribute("Use instead OrderBookSnapshotsEventHandler", false)]
  public delegate void OrderBookSnapshotEventHandler(uint requestId, uint instrumentCode, OrderBook orderBook);
  
  public delegate void OrderBookSnapshotsEventHandler(uint requestId, List<InstrumentStatusL2> instrumentsStatusL2);
  /// <summary>
  /// Only Aborted and Failed carry a return code; Started and Succeeded pass just the request id.
  /// </summary>
  public delegate void RequestAbortedEventHandler(uint requestId, uint returnCode);
  public delegate void RequestFailedEventHandler(uint requestId, uint returnCode);
  public delegate void RequestStartedEventHandler(uint requestId);
  public delegate void RequestSucceededEventHandler(uint requestId);
  
  [System.ObsoleteAttribute("Use instead SnapshotsEventHandler", false)]
  public delegate void SnapshotEventHandler(uint requestId, uint instrumentCode, InstrumentStatusL1 instrumentStatusL1);
  
  public delegate void SnapshotsEventHandler(uint requestId, List<InstrumentStatusL1> instrumentsStatusL1);
  /// <summary>
  /// Two separate boxed timestamps, server and market, arrive with each trade event.
  /// </summary>
  public delegate void TradeEventExtEventHandler(uint requestId, uint instrumentCode, ValueType serverUTCDateTime, ValueType marketUTCDateTime, QuotationTradeEventExt quotationTradeEventExt);
  public delegate void ValuesUpdateEventHandler(uint requestId, uint instrumentCode, ValueType marketUTCDateTime, QuotationValuesUpdate quotationValuesUpdate);
  #endregion
}

using System;
using System.Threading;
using P2ClientGateMTA;

namespace DrameTix.RTS {
    public partial class Plaza2 {
        /// <summary>
        /// Runs on the MTA thread that Connect starts. It creates the gateway's application and
        /// connection, connects, and then processes the gateway's messages, which raise the
        /// connection's and the streams' events on this thread, until Disconnect or a failed
        /// connection clears isRunning. A failure, such as the gateway's COM server not being
        /// there, is reported through the Error event and ends the thread. Connect waits on started
        /// until the connection has been asked to connect, or has failed.
        /// </summary>
        void RunConnection(object started) {
            try {
                application = new CP2ApplicationClass();
                application.StartUp(IniFileName);
                connection = application.CreateP2Connection();
                connection.Host = Host;
                connection.Port = Port;
                connection.AppName = AppName;
                connection.add_ConnectionStatusChanged(new IP2ConnectionEvent_ConnectionStatusChangedEventHandler(OnConnectionStatusChanged));
                connection.Connect();
                ((ManualResetEvent)started).Set();

                while (isRunning)
                    connection.ProcessMessage2(100);
            }
            catch (Exception e) {
                EmitException(e);
            }
            ((ManualResetEvent)started).Set();

            CloseMarketDataStreams();
            CloseExecutionStreams();
            CloseSessionStreams();
            try {
                if (connection != null)
                    connection.Disconnect();
                if (application != null)
                    application.CleanUp();
            }
            catch (Exception e) {
                EmitException(e);
            }
            connection = null;
            application = null;
            marketDataRequests.Reset();
            isRunning = false;

            if (isConnected) {
                isConnected = false;
                EmitDisconnected();
            }
        }

        /// <summary>
        /// Creates a stream of the given type whose events are logged as LogStreams selects.
        /// </summary>
        CP2DataStream CreateStream(string name, TRequestType type) {
            CP2DataStream stream = application.CreateP2DataStream();
            stream.StreamName = name;
            stream.Type = type;
            stream.add_StreamDataBegin(LogBeginData);
            stream.add_StreamDataInserted(LogSelectRecord);
            stream.add_StreamDataUpdated(LogUpdateRecord);
            stream.add_StreamDatumDeleted(LogDeleteRecord);
            stream.add_StreamDataEnd(LogCommitData);
            return stream;
        }

        /// <summary>
        /// The reference data (instruments, sessions, the stock markets' boards and securities)
        /// comes as snapshots that close once complete. Market data requests wait in the cache
        /// until every snapshot has closed (OnStreamStateChanged resumes it once a snapshot), as
        /// they need the instruments. Positions and money stay open and are replaced as they
        /// change. The FORTS streams are named as the gateway names them; the stock markets'
        /// stream names are not in the repository, so theirs are named after their markets.
        /// </summary>
        void OpenSessionStreams() {
            try {
                InitSessionData();

                if ((Streams & ReplicationStream.FORTS) != 0) {
                    sessionStream1 = OpenSessionStream("FORTS_FUTINFO_REPL", TRequestType.RT_COMBINED_SNAPSHOT, OnFuturesSessionRecord);
                    sessionStream2 = OpenSessionStream("FORTS_OPTINFO_REPL", TRequestType.RT_COMBINED_SNAPSHOT, OnOptionRecord);
                    sessionStream3 = OpenSessionStream("FORTS_POS_REPL", TRequestType.RT_COMBINED_DYNAMIC, OnPositionRecord);
                    sessionStream4 = OpenSessionStream("FORTS_PART_REPL", TRequestType.RT_COMBINED_DYNAMIC, OnMoneyRecord);
                }
                if ((Streams & ReplicationStream.STOCK_SHARES) != 0)
                    sessionStream5 = OpenSessionStream("STOCK_SHARES_INFO_REPL", TRequestType.RT_COMBINED_SNAPSHOT, OnSecurityRecord);
                if ((Streams & ReplicationStream.STOCK_BONDS) != 0)
                    sessionStream6 = OpenSessionStream("STOCK_BONDS_INFO_REPL", TRequestType.RT_COMBINED_SNAPSHOT, OnSecurityRecord2);
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        CP2DataStream OpenSessionStream(string name, TRequestType type, IP2DataStreamEvents_StreamDataInsertedEventHandler onRecord) {
            CP2DataStream stream = CreateStream(name, type);
            stream.add_StreamDataInserted(onRecord);
            if (type == TRequestType.RT_COMBINED_SNAPSHOT) {
                marketDataRequests.Suspend();
                stream.add_StreamStateChanged(OnStreamStateChanged);
            }
            stream.Open(connection);
            return stream;
        }

        /// <summary>
        /// The FORTS futures' and options' order logs and deals, which report the provider's orders.
        /// </summary>
        void OpenExecutionStreams() {
            try {
                if ((Streams & ReplicationStream.FORTS) != 0) {
                    executionStream = CreateStream("FORTS_FUTTRADE_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    executionStream.add_StreamDataInserted(OnExecutionRecord);
                    executionStream.Open(connection);
                    executionStream2 = CreateStream("FORTS_OPTTRADE_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    executionStream2.add_StreamDataInserted(OnExecutionRecord);
                    executionStream2.Open(connection);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Trades and order books: FORTS trades from the aggregated book of MarketDepth's depth,
        /// the futures' and options' order books, the stock trades and the two stock markets' books.
        /// Each handler takes only its own table's records.
        /// </summary>
        void OpenMarketDataStreams() {
            try {
                futuresOrderBook.Reset();
                futuresOrderBook2.Reset();
                stockOrderBook.Reset();
                stockOrderBook2.Reset();

                if ((Streams & ReplicationStream.FORTS) != 0) {
                    marketDataStream1 = CreateStream("FORTS_FUTAGGR" + (int)MarketDepth + "_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream1.add_StreamDataInserted(OnFuturesTrade);
                    marketDataStream1.Open(connection);

                    marketDataStream2 = CreateStream("FORTS_FUTORDERBOOK_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream2.add_StreamDataInserted(OnFuturesBookInsert);
                    marketDataStream2.add_StreamDataDeleted(OnFuturesBookDelete);
                    marketDataStream2.add_StreamDataDeleted(OnFuturesBookOrderDelete);
                    marketDataStream2.add_StreamDatumDeleted(OnFuturesBookClearDeleted);
                    marketDataStream2.add_StreamDataEnd(OnFuturesBookCommit);
                    marketDataStream2.Open(connection);

                    marketDataStream3 = CreateStream("FORTS_OPTORDERBOOK_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream3.add_StreamDataInserted(OnFuturesBook2Insert);
                    marketDataStream3.add_StreamDataDeleted(OnFuturesBook2Delete);
                    marketDataStream3.add_StreamDataDeleted(OnFuturesBook2OrderDelete);
                    marketDataStream3.add_StreamDatumDeleted(OnFuturesBook2ClearDeleted);
                    marketDataStream3.add_StreamDataEnd(OnFuturesBook2Commit);
                    marketDataStream3.Open(connection);
                }
                if ((Streams & (ReplicationStream.STOCK_SHARES | ReplicationStream.STOCK_BONDS)) != 0) {
                    marketDataStream4 = CreateStream("STOCK_TRADES_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream4.add_StreamDataInserted(OnStockTrade);
                    marketDataStream4.Open(connection);
                }
                if ((Streams & ReplicationStream.STOCK_SHARES) != 0) {
                    marketDataStream5 = CreateStream("STOCK_SHARES_ORDERBOOK_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream5.add_StreamDataInserted(OnStockBookInsert);
                    marketDataStream5.add_StreamDatumDeleted(OnStockBookClearDeleted);
                    marketDataStream5.add_StreamDataEnd(OnStockBookCommit);
                    marketDataStream5.Open(connection);
                }
                if ((Streams & ReplicationStream.STOCK_BONDS) != 0) {
                    marketDataStream6 = CreateStream("STOCK_BONDS_ORDERBOOK_REPL", TRequestType.RT_COMBINED_DYNAMIC);
                    marketDataStream6.add_StreamDataInserted(OnStockBook2Insert);
                    marketDataStream6.add_StreamDatumDeleted(OnStockBook2ClearDeleted);
                    marketDataStream6.add_StreamDataEnd(OnStockBook2Commit);
                    marketDataStream6.Open(connection);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }
    }
}

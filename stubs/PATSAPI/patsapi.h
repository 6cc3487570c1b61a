/*
 * Stand-in for PATSAPI.dll, the native PATS trading API that 010 (DrameTix.PS) imports: the
 * records it passes, laid out as 010's PS.cs and Structs.cs declare them (Pack=1, one byte a
 * char flag, 32-bit ints, fixed text buffers that include their terminating null).
 */
#ifndef PATSAPI_H
#define PATSAPI_H

#pragma pack(push, 1)

typedef struct {
    char UserID[256], Password[256], NewPassword[256];
    char Reset, Reports;
} LogonStruct;

typedef struct {
    unsigned char Status;
    char Reason[61], DefaultTraderAccount[21];
    char ShowReason, DOMEnabled, PostTradeAmend;
    char UserName[256];
    char GTEnabled;
} LogonStatusStruct;

typedef struct {
    char Name[11];
    char QueryEnabled, AmendEnabled;
    int Strategy;
    char CustomDecs;
    int Decimals;
    char TicketType, RFQA, RFQT, EnableBlock, EnableBasis, EnableAA, EnableCross;
    int GTStatus;
} ExchangeStruct;

typedef struct {
    int Index;
    char FillId[71], ExchangeName[11], ContractName[11], ContractDate[51];
    char BuyOrSell;
    int Lots;
    char Price[21], OrderID[11], DateFilled[9], TimeFilled[7], DateHostRecd[9], TimeHostRecd[7];
    char ExchOrderId[31];
    unsigned char FillType;
    char TraderAccount[21], UserName[11], ExchangeFillID[71], ExchangeRawPrice[21];
    char ExecutionID[71];
    int GTStatus, SubType;
    char CounterParty[21], Leg[3];
} FillStruct;

typedef struct {
    char OrderID[11], FillID[71];
} FillUpdStruct;

typedef struct {
    char ExchangeName[11], ContractName[11], Currency[11], Group[11], OnePoint[11];
    int TicksPerPoint;
    char TickSize[11];
    int GTStatus;
} CommodityStruct;

typedef struct {
    char ExchangeName[11], ContractName[11];
} CommodityUpdStruct;

typedef struct {
    char ContractType[11], ExchangeCommodityName[11], ExchangeMaturityCode[11], StrikePrice[11];
    char ID[11];
} LegStruct;

typedef struct {
    char ContractName[11], ContractDate[51], ExchangeName[11], ExpiryDate[9], LastTradeDate[9];
    int NumberOfLegs, TicksPerPoint;
    char TickSize[11];
    char Tradeable;
    int GTStatus;
    char Margin[21];
    char ESATemplate;
    char MarketRef[17], lnExchangeName[11], lnContractName[11], lnContractDate[51];
    LegStruct ExternalID[16];
} ContractStruct;

typedef struct {
    char ExchangeName[11], ContractName[11], ContractDate[51];
} ContractUpdStruct;

typedef struct {
    unsigned char OldState, NewState;
} LinkStateStruct;

typedef struct {
    char AmendTypesArray[501];
} AmendOrderTypesStruct;

typedef struct {
    char Price[21], Price2[21];
    int Lots;
    char LinkedOrder[11];
    char OpenOrClose;
    char Trader[21], Reference[26];
    int Priority;
    char TriggerDate[9], TriggerTime[7], BatchID[11], BatchType[11];
    int BatchCount;
    char BatchStatus[11], ParentID[11];
    char DoneForDay;
    char BigRefField[256], SenderLocationID[33], Rawprice[21], Rawprice2[21], ExecutionID[71];
    char ClientID[21], ESARef[51], YDSPAudit[11], ICSNearLegPrice[11], ICSFarLegPrice[11];
    int MaxClipSize;
    char LocalUserName[11], LocalTrader[21], LocalBOF[21], LocalOrderID[11], LocalExAcct[11];
    char RoutingID1[11], RoutingID2[11], AmendOrderType[11], TargetUserName[11];
} AmendOrderStruct;

typedef struct {
    char TraderAccount[21], OrderType[11], ExchangeName[11], ContractName[11], ContractDate[51];
    char BuyOrSell;
    char Price[21], Price2[21];
    int Lots;
    char LinkedOrder[11];
    char OpenOrClose;
    int Xref, XrefP;
    char GoodTillDate[9];
    char TriggerNow;
    char Reference[26], ESARef[51];
    int Priority;
    char TriggerDate[9], TriggerTime[7], BatchID[11], BatchType[11];
    int BatchCount;
    char BatchStatus[11], ParentID[11];
    char DoneForDay;
    char BigRefField[256], SenderLocationID[33], Rawprice[21], Rawprice2[21], ExecutionID[71];
    char ClientID[21];
    char APIM;
    char APIMUser[21], YDSPAudit[11], ICSNearLegPrice[11], ICSFarLegPrice[11];
    int MinClipSize, MaxClipSize;
    char Randomise;
    char TicketType[3], TicketVersion[4], ExchangeField[11], BOFID[21], Badge[6];
    char LocalUserName[11], LocalTrader[21], LocalBOF[21], LocalOrderID[11], LocalExAcct[11];
    char RoutingID1[11], RoutingID2[11];
    char Inactive;
} NewOrderStruct;

typedef struct {
    int Index;
    char Historic, Checked;
    char OrderID[11], DisplayID[11], ExchOrderID[31], UserName[11], TraderAccount[21];
    char OrderType[11], ExchangeName[11], ContractName[11], ContractDate[51];
    char BuyOrSell;
    char Price[21], Price2[21];
    int Lots;
    char LinkedOrder[11];
    int AmountFilled, NoOfFills;
    char AveragePrice[21];
    unsigned char Status;
    char OpenOrClose;
    char DateSent[9], TimeSent[7], DateHostRecd[9], TimeHostRecd[7];
    char DateExchRecd[9], TimeExchRecd[7], DateExchAckn[9], TimeExchAckn[7];
    char NonExecReason[61];
    int Xref, XrefP, UpdateSeq;
    char GoodTillDate[9], Reference[26];
    int Priority;
    char TriggerDate[9], TriggerTime[7];
    int SubState;
    char BatchID[11], BatchType[11];
    int BatchCount;
    char BatchStatus[11], ParentID[11];
    char DoneForDay;
    char BigRefField[256];
    int Timeout;
    char QuoteID[121];
    int LotsPosted, ChildCount, ActLots;
    char SenderLocationID[33], Rawprice[21], Rawprice2[21], ExecutionID[71], ClientID[21];
    char ESARef[51], ISINCode[21], CashPrice[21];
    char Methodology;
    char BasisRef[21], EntryDate[9], EntryTime[7];
    char APIM;
    char APIMUser[21], ICSNearLegPrice[11], ICSFarLegPrice[11], CreationDate[9];
    int OrderHistorySeq, MinClipSize, MaxClipSize;
    char Randomise, ProfitLevel;
    int OFSeqNumber;
    char ExchangeField[11], BOFID[21], Badge[6];
    int GTStatus;
    char LocalUserName[11], LocalTrader[21], LocalBOF[21], LocalOrderID[11], LocalExAcct[11];
    char RoutingID1[11], RoutingID2[11], FreeTextField1[21], FreeTextField2[21];
    char Inactive;
} OrderDetailStruct;

typedef struct {
    char OrderType[11], ExchangeName[11];
    int OrderTypeID;
    unsigned char NumPricesReqd, NumVolumesReqd, NumDatesReqd;
    char AutoCreated, TimeTriggered, RealSynthetic, GTCFlag;
    char TicketType[3];
    char PatsOrderType;
    int AmendOTCount;
    char AlgoXML[51];
} OrderTypeStruct;

typedef struct {
    char OrderID[11], OldOrderID[11];
    unsigned char OrderStatus;
    int OFSeqNumber, OrderTypeId;
} OrderUpdStruct;

typedef struct {
    char Profit[21];
    int Buy, Sell;
} PositionStruct;

typedef struct {
    char ExchangeName[11], ContractName[11], ContractDate[51];
    char BidPrice[21];
    int BidVolume;
    char OfferPrice[21];
    int OfferVolume;
    char LastPrice[21];
    int LastVolume;
    char Bid, Offer, Last;
} TickerUpdStruct;

typedef struct {
    char TraderAccount[21], BackOfficeID[21];
    char Tradeable;
    int LossLimit;
} TraderAcctStruct;

#pragma pack(pop)

#endif

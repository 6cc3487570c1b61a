/*
 * Stand-in for PATSAPI.dll, the native PATS trading API that 010 (DrameTix.PS) imports and that
 * can't be had here. It plays the API and its host in process, with the functions the provider
 * calls: it logs a user on (link-state and logon callbacks), holds a small list of exchanges,
 * commodities, contracts, order types and traders, raises price callbacks for the subscribed
 * contracts with prices worked out from the contract, and answers orders with order and fill
 * callbacks: market orders and crossing limit orders fill, other limit orders work until they are
 * cancelled or amended. Callbacks are raised in order on a thread of its own, as the API raises
 * them.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "patsapi.h"

/* Text is cut to the width of the record's field, as the API's fixed buffers cut it. */
#pragma GCC diagnostic ignored "-Wformat-truncation"
#define PUT(field, text) snprintf((field), sizeof(field), "%s", (text))

#define COUNT(a) (int)(sizeof(a) / sizeof(a[0]))

/* Callback ids, as the provider registers them (it registers ids up to 32). */
enum { CB_HOST_LINK = 1, CB_PRICE_LINK = 2, CB_LOGON = 3, CB_ORDER = 5, CB_DOWNLOAD = 7, CB_FILL = 9,
       CB_TICKER = 17, CB_COUNT = 33 };

/* Link states and order statuses, as the provider reads them. */
enum { LINK_CONNECTED = 3 };
enum { ORDER_SENT = 2, ORDER_WORKING = 3, ORDER_REJECTED = 4, ORDER_CANCELLED = 5, ORDER_FILLED = 7,
       ORDER_CANCEL_PENDING = 9, ORDER_AMEND_PENDING = 10 };
enum { LOGON_OK = 1, LOGON_REFUSED = 2 };

enum { ERR_NOT_INITIALISED = 1, ERR_NOT_LOGGED_ON, ERR_INDEX, ERR_CONTRACT, ERR_COMMODITY, ERR_ORDER,
       ERR_FILL, ERR_TRADER, ERR_ORDER_TYPE, ERR_LOTS, ERR_PRICE, ERR_NOT_WORKING, ERR_CALLBACK,
       ERR_TOO_MANY };

static const char *errorMessages[] = { "", "API not initialised", "Not logged on", "Index out of range",
    "Unknown contract", "Unknown commodity", "Unknown order", "Unknown fill", "Unknown trader account",
    "Order type not offered by the exchange", "Invalid number of lots", "Invalid price",
    "Order is not working", "Unknown callback id", "Too many orders or fills" };

/* The host's reference data. */
static const ExchangeStruct exchanges[] = {
    { "CME", 'Y', 'Y', 0, 'N', 2, 'N', 'N', 'N', 'N', 'N', 'N', 'N', 0 },
    { "EUREX", 'Y', 'Y', 0, 'N', 2, 'N', 'N', 'N', 'N', 'N', 'N', 'N', 0 },
};
static const CommodityStruct commodities[] = {
    { "CME", "ES", "USD", "INDEX", "50", 4, "0.25", 0 },
    { "CME", "CL", "USD", "ENERGY", "1000", 100, "0.01", 0 },
    { "EUREX", "FDAX", "EUR", "INDEX", "25", 2, "0.5", 0 },
};
static const struct { const char *exchange, *name, *date, *expiry, *margin; } contracts[] = {
    { "CME", "ES", "DEC24", "20241220", "12000.00" },
    { "CME", "ES", "MAR25", "20250321", "12000.00" },
    { "CME", "CL", "JAN25", "20241219", "6000.00" },
    { "EUREX", "FDAX", "DEC24", "20241220", "30000.00" },
};
static const TraderAcctStruct traders[] = {
    { "TRADER1", "BO1", 'Y', 100000 },
    { "TRADER2", "BO2", 'N', 0 },
};
/* Each exchange offers a market (id 1) and a limit (id 2) order type. */
static const struct { const char *name; int id; unsigned char prices; } orderTypes[] = {
    { "MARKET", 1, 0 },
    { "LIMIT", 2, 1 },
};
/* One state of an order; OFSeqNumber indexes them. */
typedef struct {
    unsigned char status;
    int lots, filled, fills;
    double price, avgPrice;
    char reason[61];
} OrderState;

typedef struct {
    char id[11], trader[21], type[11], side;
    int contract, typeId;
    OrderState now, states[32];
    int stateCount;
} Order;

typedef struct {
    FillStruct fill;
    int contract;
    double price;
} Fill;

typedef struct {
    int callback;
    union { LinkStateStruct link; TickerUpdStruct ticker; OrderUpdStruct order; FillUpdStruct fill; } data;
} Event;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_once_t started = PTHREAD_ONCE_INIT;
static void *callbacks[CB_COUNT];
static Event queue[1024];
static int queueHead, queueCount, dispatching;
static int initialised, ready, loggedOn;
static LogonStatusStruct logonStatus;
static int subscribed[COUNT(contracts)], ticks[COUNT(contracts)];
static Order orders[512];
static int orderCount;
static Fill fills[1024];
static int fillCount;

static void *dispatch(void *unused);

/* Queues a callback; the caller holds the lock. A full queue drops it. A thread raises the queued
   callbacks while there are any, so that none is left to keep the process from ending. */
static void post(int callback, const void *data, size_t size)
{
    if (queueCount == COUNT(queue))
        return;
    Event *event = &queue[(queueHead + queueCount++) % COUNT(queue)];
    event->callback = callback;
    if (size > 0)
        memcpy(&event->data, data, size);
    if (!dispatching) {
        pthread_t thread;
        dispatching = 1;
        pthread_create(&thread, NULL, dispatch, NULL);
        pthread_detach(thread);
    }
}

static void postLink(int callback, unsigned char oldState, unsigned char newState)
{
    LinkStateStruct link = { oldState, newState };
    post(callback, &link, sizeof link);
}

/* Raises the queued callbacks in order, without the lock, so they may call the API. */
static void *dispatch(void *unused)
{
    for (;;) {
        pthread_mutex_lock(&lock);
        if (queueCount == 0) {
            dispatching = 0;
            pthread_mutex_unlock(&lock);
            return NULL;
        }
        Event event = queue[queueHead];
        queueHead = (queueHead + 1) % COUNT(queue);
        queueCount--;
        void *callback = callbacks[event.callback];
        pthread_mutex_unlock(&lock);
        if (callback == NULL)
            continue;
        if (event.callback == CB_LOGON || event.callback == CB_DOWNLOAD)
            ((void (*)(void))callback)();
        else
            ((void (*)(void *))callback)(&event.data);
    }
}

static const CommodityStruct *commodityOf(int contract)
{
    for (int i = 0; i < COUNT(commodities); i++)
        if (!strcmp(commodities[i].ExchangeName, contracts[contract].exchange) && !strcmp(commodities[i].ContractName, contracts[contract].name))
            return &commodities[i];
    return NULL;
}

static void formatPrice(char *text, size_t size, int contract, double price)
{
    const char *point = strchr(commodityOf(contract)->TickSize, '.');
    snprintf(text, size, "%.*f", point ? (int)strlen(point + 1) : 0, price);
}

/* Bid and offer of a contract at its current tick: one tick either side of a mid price that
   moves within five ticks of a base worked out from the contract's name and date. */
static void quote(int contract, double *bid, double *offer)
{
    unsigned hash = 5381;
    for (const char *c = contracts[contract].name; *c; c++)
        hash = hash * 33 + (unsigned char)*c;
    for (const char *c = contracts[contract].date; *c; c++)
        hash = hash * 33 + (unsigned char)*c;
    double tick = atof(commodityOf(contract)->TickSize);
    int mid = 2000 + (int)(hash % 3000) + (ticks[contract] * 7) % 11 - 5;
    *bid = (mid - 1) * tick;
    *offer = (mid + 1) * tick;
}

/* Every 200 ms each subscribed contract ticks: a new quote and a trade at the bid or offer. */
static void *tick(void *unused)
{
    for (;;) {
        usleep(200000);
        pthread_mutex_lock(&lock);
        for (int i = 0; i < COUNT(contracts); i++) {
            if (!loggedOn || !subscribed[i] || queueCount > 256)
                continue;
            int n = ++ticks[i];
            double bid, offer;
            quote(i, &bid, &offer);
            TickerUpdStruct update;
            memset(&update, 0, sizeof update);
            PUT(update.ExchangeName, contracts[i].exchange);
            PUT(update.ContractName, contracts[i].name);
            PUT(update.ContractDate, contracts[i].date);
            formatPrice(update.BidPrice, sizeof update.BidPrice, i, bid);
            formatPrice(update.OfferPrice, sizeof update.OfferPrice, i, offer);
            formatPrice(update.LastPrice, sizeof update.LastPrice, i, n % 2 ? offer : bid);
            update.BidVolume = 10 + n % 20;
            update.OfferVolume = 12 + n % 17;
            update.LastVolume = 1 + n % 5;
            update.Bid = update.Offer = update.Last = 'Y';
            post(CB_TICKER, &update, sizeof update);
        }
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

static void start(void)
{
    pthread_t thread;
    pthread_create(&thread, NULL, tick, NULL);
    pthread_detach(thread);
}

static int findContract(const char *exchange, const char *name, const char *date)
{
    for (int i = 0; i < COUNT(contracts); i++)
        if (!strcmp(contracts[i].exchange, exchange) && !strcmp(contracts[i].name, name) && !strcmp(contracts[i].date, date))
            return i;
    return -1;
}

static const TraderAcctStruct *findTrader(const char *account)
{
    for (int i = 0; i < COUNT(traders); i++)
        if (!strcmp(traders[i].TraderAccount, account))
            return &traders[i];
    return NULL;
}

static Order *findOrder(const char *id)
{
    for (int i = 0; i < orderCount; i++)
        if (!strcmp(orders[i].id, id))
            return &orders[i];
    return NULL;
}

static void stamp(char *date, char *clock)
{
    time_t now = time(NULL);
    struct tm local;
    localtime_r(&now, &local);
    strftime(date, 9, "%Y%m%d", &local);
    strftime(clock, 7, "%H%M%S", &local);
}

/* Records the order's present state and tells the provider of it. */
static void changeOrder(Order *order, unsigned char status)
{
    order->now.status = status;
    int seq = order->stateCount < COUNT(order->states) ? order->stateCount++ : COUNT(order->states) - 1;
    order->states[seq] = order->now;
    OrderUpdStruct update;
    memset(&update, 0, sizeof update);
    PUT(update.OrderID, order->id);
    PUT(update.OldOrderID, order->id);
    update.OrderStatus = status;
    update.OFSeqNumber = seq;
    update.OrderTypeId = order->typeId;
    post(CB_ORDER, &update, sizeof update);
}

/* Fills the rest of a working order when it is a market order or its limit crosses the quote. */
static void match(Order *order)
{
    double bid, offer;
    quote(order->contract, &bid, &offer);
    double price = order->side == 'B' ? offer : bid;
    if (order->typeId != 1 && (order->side == 'B' ? order->now.price < offer : order->now.price > bid))
        return;
    if (fillCount == COUNT(fills))
        return;
    Fill *fill = &fills[fillCount];
    memset(fill, 0, sizeof *fill);
    fill->contract = order->contract;
    fill->price = price;
    FillStruct *f = &fill->fill;
    f->Index = fillCount++;
    snprintf(f->FillId, sizeof f->FillId, "F%d", fillCount);
    PUT(f->ExchangeName, contracts[order->contract].exchange);
    PUT(f->ContractName, contracts[order->contract].name);
    PUT(f->ContractDate, contracts[order->contract].date);
    f->BuyOrSell = order->side;
    f->Lots = order->now.lots - order->now.filled;
    formatPrice(f->Price, sizeof f->Price, order->contract, price);
    PUT(f->OrderID, order->id);
    stamp(f->DateFilled, f->TimeFilled);
    stamp(f->DateHostRecd, f->TimeHostRecd);
    PUT(f->TraderAccount, order->trader);
    PUT(f->UserName, logonStatus.UserName);
    order->now.avgPrice = (order->now.avgPrice * order->now.filled + price * f->Lots) / order->now.lots;
    order->now.filled = order->now.lots;
    order->now.fills++;
    FillUpdStruct update;
    PUT(update.OrderID, order->id);
    PUT(update.FillID, f->FillId);
    post(CB_FILL, &update, sizeof update);
    changeOrder(order, ORDER_FILLED);
}

int ptInitialise(char env, const char *apiVersion, const char *applicationId, const char *applicationVersion, const char *licence, int reset)
{
    pthread_once(&started, start);
    pthread_mutex_lock(&lock);
    initialised = 1;
    pthread_mutex_unlock(&lock);
    return 0;
}

int ptSetSuperTAS(char enabled)
{
    return 0;
}

/* The text stays the API's own: the caller copies it and frees nothing. */
char *ptGetErrorMessage(int code)
{
    return (char *)(code > 0 && code < COUNT(errorMessages) ? errorMessages[code] : "Unknown error");
}

/* The host and price server stand in this process, so any address reaches them. */
int ptSetHostAddress(const char *address, const char *port)
{
    return 0;
}

int ptSetPriceAddress(const char *address, const char *port)
{
    return 0;
}

void ptSetClientPath(const char *path)
{
}

static int registerCallback(int id, void *callback)
{
    if (id <= 0 || id >= CB_COUNT)
        return ERR_CALLBACK;
    pthread_mutex_lock(&lock);
    callbacks[id] = callback;
    pthread_mutex_unlock(&lock);
    return 0;
}

int ptRegisterLinkStateCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterTickerCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterOrderCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterFillCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterContractCallback(int id, void *callback) { return registerCallback(id, callback); }
int ptRegisterCommodityCallback(int id, void *callback) { return registerCallback(id, callback); }

void ptEnable(int mask)
{
}

/* Opens the host link. */
int ptReady(void)
{
    int result = 0;
    pthread_mutex_lock(&lock);
    if (!initialised)
        result = ERR_NOT_INITIALISED;
    else {
        ready = 1;
        postLink(CB_HOST_LINK, 0, LINK_CONNECTED);
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* A user ID and a password log on; without either the logon is refused. Once on, the reference
   data is ready to download and the price link opens. */
int ptLogOn(LogonStruct *logon)
{
    pthread_mutex_lock(&lock);
    if (!ready) {
        pthread_mutex_unlock(&lock);
        return ERR_NOT_INITIALISED;
    }
    memset(&logonStatus, 0, sizeof logonStatus);
    PUT(logonStatus.UserName, logon->UserID);
    logonStatus.ShowReason = logonStatus.DOMEnabled = logonStatus.PostTradeAmend = logonStatus.GTEnabled = 'N';
    if (!logon->UserID[0] || !logon->Password[0]) {
        logonStatus.Status = LOGON_REFUSED;
        logonStatus.ShowReason = 'Y';
        PUT(logonStatus.Reason, "Invalid user ID or password");
        post(CB_LOGON, NULL, 0);
    } else {
        logonStatus.Status = LOGON_OK;
        PUT(logonStatus.DefaultTraderAccount, traders[0].TraderAccount);
        loggedOn = 1;
        post(CB_LOGON, NULL, 0);
        post(CB_DOWNLOAD, NULL, 0);
        postLink(CB_PRICE_LINK, 0, LINK_CONNECTED);
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

/* Ends the session: the callbacks are dropped, and the next session initialises again. */
int ptLogOff(void)
{
    pthread_mutex_lock(&lock);
    initialised = ready = loggedOn = 0;
    memset(callbacks, 0, sizeof callbacks);
    memset(subscribed, 0, sizeof subscribed);
    queueCount = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

int ptGetLogonStatus(LogonStatusStruct *status)
{
    pthread_mutex_lock(&lock);
    *status = logonStatus;
    pthread_mutex_unlock(&lock);
    return 0;
}

static int subscribe(const char *exchange, const char *name, const char *date, int on)
{
    int result = 0;
    pthread_mutex_lock(&lock);
    int contract = findContract(exchange, name, date);
    if (!loggedOn)
        result = ERR_NOT_LOGGED_ON;
    else if (contract < 0)
        result = ERR_CONTRACT;
    else
        subscribed[contract] = on;
    pthread_mutex_unlock(&lock);
    return result;
}

int ptSubscribePrice(const char *exchange, const char *name, const char *date) { return subscribe(exchange, name, date, 1); }
int ptUnsubscribePrice(const char *exchange, const char *name, const char *date) { return subscribe(exchange, name, date, 0); }

int ptCountOrderTypes(int *count)
{
    *count = COUNT(exchanges) * COUNT(orderTypes);
    return 0;
}

int ptGetOrderType(int index, OrderTypeStruct *orderType, AmendOrderTypesStruct *amendTypes)
{
    if (index < 0 || index >= COUNT(exchanges) * COUNT(orderTypes))
        return ERR_INDEX;
    int type = index % COUNT(orderTypes);
    memset(orderType, 0, sizeof *orderType);
    PUT(orderType->OrderType, orderTypes[type].name);
    PUT(orderType->ExchangeName, exchanges[index / COUNT(orderTypes)].Name);
    orderType->OrderTypeID = orderTypes[type].id;
    orderType->NumPricesReqd = orderTypes[type].prices;
    orderType->NumVolumesReqd = 1;
    orderType->AutoCreated = orderType->TimeTriggered = orderType->GTCFlag = orderType->PatsOrderType = 'N';
    orderType->RealSynthetic = 'R';
    memset(amendTypes, 0, sizeof *amendTypes);
    return 0;
}

int ptCountContracts(int *count)
{
    *count = COUNT(contracts);
    return 0;
}

int ptGetContract(int index, ContractStruct *contract)
{
    if (index < 0 || index >= COUNT(contracts))
        return ERR_INDEX;
    const CommodityStruct *commodity = commodityOf(index);
    memset(contract, 0, sizeof *contract);
    PUT(contract->ContractName, contracts[index].name);
    PUT(contract->ContractDate, contracts[index].date);
    PUT(contract->ExchangeName, contracts[index].exchange);
    PUT(contract->ExpiryDate, contracts[index].expiry);
    PUT(contract->LastTradeDate, contracts[index].expiry);
    contract->NumberOfLegs = 1;
    contract->TicksPerPoint = commodity->TicksPerPoint;
    PUT(contract->TickSize, commodity->TickSize);
    contract->Tradeable = 'Y';
    PUT(contract->Margin, contracts[index].margin);
    contract->ESATemplate = 'N';
    PUT(contract->ExternalID[0].ContractType, "FUT");
    PUT(contract->ExternalID[0].ExchangeCommodityName, contracts[index].name);
    PUT(contract->ExternalID[0].ExchangeMaturityCode, contracts[index].date);
    return 0;
}

int ptGetContractByName(const char *exchange, const char *name, const char *date, ContractStruct *contract)
{
    int index = findContract(exchange, name, date);
    return index < 0 ? ERR_CONTRACT : ptGetContract(index, contract);
}

int ptCountExchanges(int *count)
{
    *count = COUNT(exchanges);
    return 0;
}

int ptGetExchange(int index, ExchangeStruct *exchange)
{
    if (index < 0 || index >= COUNT(exchanges))
        return ERR_INDEX;
    *exchange = exchanges[index];
    return 0;
}

int ptCountTraders(int *count)
{
    *count = COUNT(traders);
    return 0;
}

int ptGetTrader(int index, TraderAcctStruct *trader)
{
    if (index < 0 || index >= COUNT(traders))
        return ERR_INDEX;
    *trader = traders[index];
    return 0;
}

int ptCountCommodities(int *count)
{
    *count = COUNT(commodities);
    return 0;
}

int ptGetCommodity(int index, CommodityStruct *commodity)
{
    if (index < 0 || index >= COUNT(commodities))
        return ERR_INDEX;
    *commodity = commodities[index];
    return 0;
}

int ptGetCommodityByName(const char *exchange, const char *name, CommodityStruct *commodity)
{
    for (int i = 0; i < COUNT(commodities); i++)
        if (!strcmp(commodities[i].ExchangeName, exchange) && !strcmp(commodities[i].ContractName, name))
            return ptGetCommodity(i, commodity);
    return ERR_COMMODITY;
}

/* Takes an order and gives its id. It is sent and works; an account that may not trade has it
   rejected, and a market or crossing limit order fills at once. */
int ptAddOrder(NewOrderStruct *request, char *orderId)
{
    int result = 0;
    pthread_mutex_lock(&lock);
    int contract = findContract(request->ExchangeName, request->ContractName, request->ContractDate);
    const TraderAcctStruct *trader = findTrader(request->TraderAccount);
    int typeId = 0;
    for (int i = 0; i < COUNT(orderTypes); i++)
        if (!strcmp(orderTypes[i].name, request->OrderType))
            typeId = orderTypes[i].id;
    char *end;
    double price = strtod(request->Price, &end);
    if (!loggedOn)
        result = ERR_NOT_LOGGED_ON;
    else if (contract < 0)
        result = ERR_CONTRACT;
    else if (trader == NULL)
        result = ERR_TRADER;
    else if (typeId == 0)
        result = ERR_ORDER_TYPE;
    else if (request->Lots <= 0)
        result = ERR_LOTS;
    else if (typeId == 2 && (end == request->Price || price <= 0))
        result = ERR_PRICE;
    else if (orderCount == COUNT(orders))
        result = ERR_TOO_MANY;
    if (result != 0) {
        pthread_mutex_unlock(&lock);
        return result;
    }
    Order *order = &orders[orderCount++];
    memset(order, 0, sizeof *order);
    snprintf(order->id, sizeof order->id, "%d", orderCount);
    PUT(order->trader, trader->TraderAccount);
    PUT(order->type, request->OrderType);
    order->side = request->BuyOrSell;
    order->contract = contract;
    order->typeId = typeId;
    order->now.lots = request->Lots;
    order->now.price = price;
    strcpy(orderId, order->id);
    changeOrder(order, ORDER_SENT);
    if (trader->Tradeable != 'Y') {
        PUT(order->now.reason, "Trader account may not trade");
        changeOrder(order, ORDER_REJECTED);
    } else {
        changeOrder(order, ORDER_WORKING);
        match(order);
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

int ptGetOrderByID(const char *orderId, OrderDetailStruct *detail, int index)
{
    pthread_mutex_lock(&lock);
    Order *order = findOrder(orderId);
    if (order == NULL) {
        pthread_mutex_unlock(&lock);
        return ERR_ORDER;
    }
    const OrderState *state = index >= 0 && index < order->stateCount ? &order->states[index] : &order->now;
    memset(detail, 0, sizeof *detail);
    detail->Index = (int)(order - orders);
    detail->Historic = detail->Checked = 'N';
    PUT(detail->OrderID, order->id);
    PUT(detail->DisplayID, order->id);
    PUT(detail->UserName, logonStatus.UserName);
    PUT(detail->TraderAccount, order->trader);
    PUT(detail->OrderType, order->type);
    PUT(detail->ExchangeName, contracts[order->contract].exchange);
    PUT(detail->ContractName, contracts[order->contract].name);
    PUT(detail->ContractDate, contracts[order->contract].date);
    detail->BuyOrSell = order->side;
    if (order->typeId != 1)
        formatPrice(detail->Price, sizeof detail->Price, order->contract, state->price);
    detail->Lots = state->lots;
    detail->AmountFilled = state->filled;
    detail->NoOfFills = state->fills;
    formatPrice(detail->AveragePrice, sizeof detail->AveragePrice, order->contract, state->avgPrice);
    detail->Status = state->status;
    detail->OpenOrClose = 'O';
    PUT(detail->NonExecReason, state->reason);
    detail->UpdateSeq = detail->OFSeqNumber = index;
    pthread_mutex_unlock(&lock);
    return 0;
}

static Order *workingOrder(const char *orderId, int *result)
{
    Order *order = findOrder(orderId);
    *result = !loggedOn ? ERR_NOT_LOGGED_ON : order == NULL ? ERR_ORDER : order->now.status != ORDER_WORKING ? ERR_NOT_WORKING : 0;
    return *result ? NULL : order;
}

int ptCancelOrder(const char *orderId)
{
    int result;
    pthread_mutex_lock(&lock);
    Order *order = workingOrder(orderId, &result);
    if (order != NULL) {
        changeOrder(order, ORDER_CANCEL_PENDING);
        changeOrder(order, ORDER_CANCELLED);
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Changes a working order's price and lots (blank and zero keep them); it may then fill. */
int ptAmendOrder(const char *orderId, AmendOrderStruct *amendment)
{
    int result;
    pthread_mutex_lock(&lock);
    Order *order = workingOrder(orderId, &result);
    char *end;
    double price = strtod(amendment->Price, &end);
    if (order != NULL && amendment->Lots != 0 && amendment->Lots <= order->now.filled)
        result = ERR_LOTS;
    else if (order != NULL && amendment->Price[0] && (*end || price <= 0))
        result = ERR_PRICE;
    else if (order != NULL) {
        changeOrder(order, ORDER_AMEND_PENDING);
        if (amendment->Lots != 0)
            order->now.lots = amendment->Lots;
        if (amendment->Price[0])
            order->now.price = price;
        changeOrder(order, ORDER_WORKING);
        match(order);
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int ptGetFillByID(const char *fillId, FillStruct *fill)
{
    int result = ERR_FILL;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < fillCount; i++)
        if (!strcmp(fills[i].fill.FillId, fillId)) {
            *fill = fills[i].fill;
            result = 0;
        }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Lots bought and sold in a contract, and their profit at the mid price, in the currency. */
int ptGetContractPosition(const char *exchange, const char *name, const char *date, const char *account, PositionStruct *position)
{
    pthread_mutex_lock(&lock);
    int contract = findContract(exchange, name, date);
    if (contract < 0) {
        pthread_mutex_unlock(&lock);
        return ERR_CONTRACT;
    }
    double bid, offer, value = 0;
    quote(contract, &bid, &offer);
    memset(position, 0, sizeof *position);
    for (int i = 0; i < fillCount; i++) {
        FillStruct *fill = &fills[i].fill;
        if (fills[i].contract != contract || strcmp(fill->TraderAccount, account))
            continue;
        if (fill->BuyOrSell == 'B')
            position->Buy += fill->Lots;
        else
            position->Sell += fill->Lots;
        value += (fill->BuyOrSell == 'B' ? -1 : 1) * fill->Lots * fills[i].price;
    }
    value += (position->Buy - position->Sell) * (bid + offer) / 2;
    snprintf(position->Profit, sizeof position->Profit, "%.2f", value * atof(commodityOf(contract)->OnePoint));
    pthread_mutex_unlock(&lock);
    return 0;
}

/* The account's loss limit less the margin of its open positions. */
int ptBuyingPowerRemaining(const char *exchange, const char *name, const char *date, const char *account, char *buyingPower)
{
    pthread_mutex_lock(&lock);
    const TraderAcctStruct *trader = findTrader(account);
    if (trader == NULL) {
        pthread_mutex_unlock(&lock);
        return ERR_TRADER;
    }
    int net[COUNT(contracts)] = { 0 };
    for (int i = 0; i < fillCount; i++)
        if (!strcmp(fills[i].fill.TraderAccount, account))
            net[fills[i].contract] += (fills[i].fill.BuyOrSell == 'B' ? 1 : -1) * fills[i].fill.Lots;
    double power = trader->LossLimit;
    for (int i = 0; i < COUNT(contracts); i++)
        power -= abs(net[i]) * atof(contracts[i].margin);
    snprintf(buyingPower, 16, "%.2f", power);
    pthread_mutex_unlock(&lock);
    return 0;
}

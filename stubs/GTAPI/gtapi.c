/*
 * Stand-in for GTAPI32, the broker's native client library (sessions, level 1 quotes, prints
 * and orders), which can't be had here, nor can its executor and quote servers. It holds only
 * the functions that DrameTix.GS's login, market data and orders reach through GTAPINet (019),
 * with the records and callbacks as 019 lays them out, for a 64-bit process. Handles are small
 * numbers, as 019 keeps them in 32 bits.
 *
 * - Login: the executor, quote and level 2 addresses must name this machine, and the user ID and
 *   password must not be empty; otherwise the session's error callback gets the reason. A login
 *   raises the executor's connected and logged-in callbacks; logout the disconnected one.
 * - While logged in, a market thread moves every stock of the session each 100 ms: prices and
 *   sizes are worked out from the symbol and the tick count, and go to the stock's level 1 and
 *   print callbacks.
 * - Orders: placing one raises the sending-order and sending callbacks, then a reject (no shares,
 *   or a limit order with no price) or a pending. A market order, or a limit order that reaches
 *   the other side, fills up to the quote's size at its price, the rest at later ticks; each fill
 *   raises the trade callback. Cancelling an open ticket raises the cancel callback. An order
 *   placed while logged out gets the stock's error callback.
 * - Account: the session's user, with a buying power of 1000000 that its fills use up or free,
 *   and its tickets, cancels, shares and the amounts bought and sold.
 */
#include <arpa/inet.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef uint32_t uint;

#define LEN_STOCK 12
#define LEN_ID 17

/* The records, field for field as GTAPINet.GTSession declares them. */
typedef struct { uint dwTime; } GTime32;

typedef struct {
    char szAccountID[LEN_ID], szStock[LEN_STOCK], chSide;
    int dwShare, dwMinimum, dwMaxFloor, dwTimeInForce;
    char chPriceIndicator;
    double dblPrice, dblStopLimitPrice;
    char chDisplay, chCapacity;
    uint method, place;
    int bSoesHitECN, m_bIsldAutoRoute, m_bArcaAutoRoute;
    uint mpid;
    char chInternalize, chDiscretionary;
    int nDiscrOffset;
    char chSoesTif, chImbalance, chPegged;
    int bPegCap;
    double dblPegCap;
    int nPegOffset, nIOIid;
    uint mmidRoutingStrategy;
    struct { char m_szProductCode[3]; int m_nExecStyle, m_nDisplaySize, m_nMinPctVol; char m_szTrigger[10]; int m_nStarttime, m_nEndtime; } freetext;
    char chReserved[20];
    int nStayingTime;
    uint dwUserData, lpUserData;
} GTOrder32;

typedef struct { int nErrCode, dwOrderSeqNo; char szStock[LEN_STOCK], szText[80]; } GTErrMsg32;

typedef struct {
    char szAccountID[LEN_ID], szAccountCode[LEN_ID], szReconcileID[LEN_ID], szGroupID[LEN_ID], szAccountName[33];
    int nType, nSortNo, nTraderType, nDiscretion;
    double dblBPScale, dblMaintExcess, dblInitialBP, dblInitialEquity, dblCurrentBP, dblCurrentEquity, dblCurrentAmount;
    int nCurrentTickets, nCurrentPartialFills, nCurrentCancel, nCurrentShares;
    double dblRiskRate;
    int nMaxOpenPosPerDay;
    double dblMaxAmountPerDay;
    int nMaxTicketsPerDay, nMaxSharesPerDay;
    double dblMaxAmountPerTicket;
    int nMaxSharesPerTicket, nMaxSharesPerPos;
    double dblMaxLossPerDay, dblPLRealized, dblCurrentLong, dblCurrentShort;
} GTAccount32;

/* The head that the order records share. */
#define ORDER_HEAD \
    int dwTicketNo, dwTraderSeqNo; \
    char szRefNo[36]

#define ORDER_IDS \
    char szUserID[LEN_ID], szAccountID[LEN_ID], szAccountCode[LEN_ID], szReconcileID[LEN_ID], szStock[LEN_STOCK]; \
    uint method, place

/* The pending order's fields that the cancel and reject records share. */
#define ORDER_PENDING \
    int nEntryDate, nPendDate, nPendTime; \
    char chPendSide; \
    int nPendShares, nPendMinimum; \
    char chPriceIndicator; \
    double dblPendPrice, dblPendStopLimitPrice; \
    char chPendDisplay

typedef struct {
    ORDER_HEAD;
    int dwMatchNo;
    ORDER_IDS;
    char chPriceIndicator;
    double dblBidPrice, dblAskPrice, dblCost;
    int nEntryDate;
    double dblEntryPrice;
    int nEntryShares;
    double dblPendPrice;
    char chPendSide;
    int nExecDate, nExecTime;
    double dblExecPrice;
    char chExecSide;
    int nExecShares, nExecRemainShares;
    uint execfirm;
    char chExecLiquidity;
    int bMOE;
} GTTrade32;

typedef struct {
    ORDER_HEAD;
    ORDER_IDS;
    ORDER_PENDING;
    int nPendTIF, nCancelDate, nCancelTime;
    double dblCancelPrice;
    int nCancelShares, nCancelRemainShares;
    char szCancelReason[5];
    short nCanceler;
} GTCancel32;

typedef struct {
    ORDER_HEAD;
    ORDER_IDS;
    int nEntryDate, nMaxFloor, nPendDate, nPendTime;
    char chPendSide;
    int nPendShares, nPendMinimum;
    char chPriceIndicator;
    double dblEntryPrice, dblPendPrice, dblPendStopLimitPrice;
    char chPendDisplay;
    int nEntryShares, nEntryTIF, nPendTIF;
} GTPending32;

typedef struct {
    ORDER_HEAD;
    ORDER_IDS;
    int nEntryDate, nEntryTime;
    char chEntrySide;
    int nEntryShares, nEntryMinimum;
    char chPriceIndicator;
    double dblEntryPrice, dblEntryStopLimitPrice;
    char chEntryDisplay;
    int nEntryTIF, dwUserData, lpUserData;
} GTSending32;

typedef struct {
    ORDER_HEAD;
    ORDER_IDS;
    ORDER_PENDING;
    int nPendTIF, nRejectDate, nRejectTime, nRejectShares, nRejectNo;
    char szRejectReason[65];
} GTReject32;

typedef struct {
    char szStock[LEN_STOCK];
    GTime32 gtime;
    double dblLast, dblOpen, dblClose, dblHigh, dblLow;
    int dwVolume;
    double dblBidPrice, dblAskPrice;
    char nTickDirect, flags, chSaleCondition, chReserved;
    short locBidExchangeCode, locAskExchangeCode, bboBidExchangeCode, bboAskExchangeCode;
    int nLastSize, nBidSize, nAskSize;
    double locBidPrice, locAskPrice;
    int locBidSize, locAskSize;
} GTLevel132;

typedef struct {
    char szStock[LEN_STOCK];
    GTime32 gtime;
    char chSource, nLastDirect;
    int dwShares;
    double dblPrice;
    uint mmidContraBrokerCode;
    char chContraBrokerSide;
    unsigned short chExchangeCode;
    char chSaleCondition;
    uint rgbColor;
} GTPrint32;

/* Message IDs of gtSetSessionCallBack and gtSetStockCallBack, as 019 names them. */
enum {
    SESSION_0 = 1000, ON_EXEC_CONNECTED = 1022, ON_EXEC_DISCONNECTED = 1023, ON_EXEC_ERRMSG = 1032,
    ON_EXEC_LOGGEDIN = 1042,
    STOCK_0 = 2000, ON_SENDING_ORDER = 2020, ON_STOCK_ERRMSG = 2021, ON_TRADE = 2023, ON_PENDING = 2024,
    ON_SENDING = 2025, ON_CANCEL = 2027, ON_REJECT = 2028, ON_LEVEL1 = 2051, ON_PRINT = 2052
};

/* The stand-in's error codes, read back with gtGetErrorMessage. */
enum { ERR_LOGIN = 1, ERR_ADDRESS = 2, ERR_NOT_LOGGED_IN = 3 };

typedef int (*SessionCallback)(uint hSession, const void *record);
typedef int (*StockCallback)(uint hStock, const void *record);

#define MAX_SESSIONS 8
#define MAX_STOCKS 256
#define MAX_ORDERS 4096
#define TICK_MS 100
#define BUYING_POWER 1000000.0

typedef struct {
    int used, loggedIn;
    char user[LEN_ID];
    char address[3][256];
    SessionCallback callbacks[100];
    int nextTraderSeqNo, tickets, partialFills, cancels, shares;
    double bought, sold;
} Session;

typedef struct {
    int used;
    uint session;
    char symbol[LEN_STOCK];
    unsigned hash, tick;
    StockCallback callbacks[100];
    GTLevel132 level1;
} Stock;

typedef struct {
    uint stock;
    int ticket, traderSeqNo, shares, remaining, open;
    char side, priceIndicator, account[LEN_ID];
    double price;
} Order;

static pthread_mutex_t lock;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static Session sessions[MAX_SESSIONS];
static Stock stocks[MAX_STOCKS];
static Order orders[MAX_ORDERS];
static int orderCount;
static int marketRunning;

static void init_lock(void)
{
    pthread_mutexattr_t attr;
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&lock, &attr);
}

static void enter(void)
{
    pthread_once(&once, init_lock);
    pthread_mutex_lock(&lock);
}

static void leave(void)
{
    pthread_mutex_unlock(&lock);
}

static Session *get_session(uint h)
{
    return h >= 1 && h <= MAX_SESSIONS && sessions[h - 1].used ? &sessions[h - 1] : NULL;
}

static Stock *get_stock(uint h)
{
    return h >= 1 && h <= MAX_STOCKS && stocks[h - 1].used ? &stocks[h - 1] : NULL;
}

static void copy(char *target, const char *source, size_t size)
{
    snprintf(target, size, "%s", source ? source : "");
}

static void now(int *date, int *time, GTime32 *gtime)
{
    struct timespec ts;
    struct tm tm;
    clock_gettime(CLOCK_REALTIME, &ts);
    localtime_r(&ts.tv_sec, &tm);
    if (date)
        *date = (tm.tm_year + 1900) * 10000 + (tm.tm_mon + 1) * 100 + tm.tm_mday;
    if (time)
        *time = tm.tm_hour * 10000 + tm.tm_min * 100 + tm.tm_sec;
    if (gtime)
        gtime->dwTime = (uint)(ts.tv_nsec / 10000000) | (uint)tm.tm_sec << 8 | (uint)tm.tm_min << 16 | (uint)tm.tm_hour << 24;
}

static int session_call(uint h, int id, const void *record)
{
    Session *s = get_session(h);
    return s && s->callbacks[id - SESSION_0] ? s->callbacks[id - SESSION_0](h, record) : 0;
}

static int stock_call(uint h, int id, const void *record)
{
    Stock *s = get_stock(h);
    return s && s->callbacks[id - STOCK_0] ? s->callbacks[id - STOCK_0](h, record) : 0;
}

/* Is the address this machine: a loopback address, localhost or the machine's own name? */
static int is_local(const char *host)
{
    unsigned char addr[16];
    char name[256];
    static const unsigned char loopback6[16] = { [15] = 1 };
    if (inet_pton(AF_INET, host, addr) == 1)
        return addr[0] == 127;
    if (inet_pton(AF_INET6, host, addr) == 1)
        return memcmp(addr, loopback6, 16) == 0;
    if (strcmp(host, "localhost") == 0)
        return 1;
    return gethostname(name, sizeof name) == 0 && strcmp(host, name) == 0;
}

/* The stock's quote at its current tick, worked out from the symbol: a price between 20 and 200
 * that moves up to ten cents either way, a two-cent spread and sizes in round lots. */
static void quote(Stock *s)
{
    GTLevel132 *q = &s->level1;
    long base = 2000 + s->hash % 18000, mid = base + (long)((s->tick * 7) % 21) - 10;
    memset(q, 0, sizeof *q);
    copy(q->szStock, s->symbol, LEN_STOCK);
    now(NULL, NULL, &q->gtime);
    q->dblBidPrice = (mid - 1) / 100.0;
    q->dblAskPrice = (mid + 1) / 100.0;
    q->nBidSize = 100 * (int)(1 + (s->hash + s->tick) % 9);
    q->nAskSize = 100 * (int)(1 + (s->hash + 2 * s->tick) % 9);
    q->dblLast = s->tick % 2 ? q->dblAskPrice : q->dblBidPrice;
    q->nLastSize = 100 * (int)(1 + (s->hash + 3 * s->tick) % 5);
    q->dblOpen = q->dblHigh = q->dblLow = q->dblClose = base / 100.0;
    q->dblHigh += 0.1;
    q->dblLow -= 0.1;
    q->dwVolume = (int)(s->tick * 300);
}

/* Fills what the quote can take of an open order at the quote's price. */
static void match(Order *o)
{
    Stock *s = get_stock(o->stock);
    Session *session = get_session(s->session);
    GTLevel132 *q = &s->level1;
    int buy = o->side == 'B', shares = buy ? q->nAskSize : q->nBidSize;
    double price = buy ? q->dblAskPrice : q->dblBidPrice;
    GTTrade32 t;
    if (!o->open || (o->priceIndicator != '1' && (buy ? o->price < price : o->price > price)))
        return;
    if (shares > o->remaining)
        shares = o->remaining;
    o->remaining -= shares;
    o->open = o->remaining > 0;
    session->partialFills += o->open;
    session->shares += shares;
    *(buy ? &session->bought : &session->sold) += price * shares;
    memset(&t, 0, sizeof t);
    t.dwTicketNo = o->ticket;
    t.dwTraderSeqNo = o->traderSeqNo;
    t.dwMatchNo = s->tick;
    copy(t.szAccountID, o->account, LEN_ID);
    copy(t.szStock, s->symbol, LEN_STOCK);
    t.chPriceIndicator = o->priceIndicator;
    t.dblBidPrice = q->dblBidPrice;
    t.dblAskPrice = q->dblAskPrice;
    t.dblEntryPrice = t.dblPendPrice = o->price;
    t.nEntryShares = o->shares;
    t.chPendSide = t.chExecSide = o->side;
    now(&t.nExecDate, &t.nExecTime, NULL);
    t.dblExecPrice = price;
    t.nExecShares = shares;
    t.nExecRemainShares = o->remaining;
    t.dblCost = price * shares;
    stock_call(o->stock, ON_TRADE, &t);
}

/* One tick of the market: every stock of a logged-in session moves, raises its callbacks and
 * fills what its open orders can take. Stops the market when no session is logged in. */
static void *tick(void *running)
{
    enter();
    *(int *)running = 0;
    for (int i = 0; i < MAX_SESSIONS; i++)
        *(int *)running |= sessions[i].used && sessions[i].loggedIn;
    marketRunning = *(int *)running;
    for (int i = 0; i < MAX_STOCKS; i++)
    {
        Stock *s = &stocks[i];
        if (!s->used || !get_session(s->session)->loggedIn)
            continue;
        s->tick++;
        quote(s);
        stock_call(i + 1, ON_LEVEL1, &s->level1);
        if (s->callbacks[ON_PRINT - STOCK_0])
        {
            GTPrint32 p;
            memset(&p, 0, sizeof p);
            copy(p.szStock, s->symbol, LEN_STOCK);
            p.gtime = s->level1.gtime;
            p.dwShares = s->level1.nLastSize;
            p.dblPrice = s->level1.dblLast;
            stock_call(i + 1, ON_PRINT, &p);
        }
        for (int k = 0; k < orderCount; k++)
            if (orders[k].stock == (uint)(i + 1))
                match(&orders[k]);
    }
    leave();
    return NULL;
}

/* The market's clock. Each tick runs on a thread of its own that ends with it: the runtime
 * waits at its exit for the threads that have called into it and are still running. */
static void *market(void *unused)
{
    int running = 1;
    while (running)
    {
        pthread_t worker;
        usleep(TICK_MS * 1000);
        if (pthread_create(&worker, NULL, tick, &running) == 0)
            pthread_join(worker, NULL);
    }
    return NULL;
}

int gtInitialize(int dwReqVer, void *hInstance)
{
    return 0;
}

const char *gtGetErrorMessage(int nCode, int pszBuf)
{
    switch (nCode)
    {
        case ERR_LOGIN: return "Login refused: user ID and password are required";
        case ERR_ADDRESS: return "Server address is not this machine";
        case ERR_NOT_LOGGED_IN: return "Not logged in";
        default: return "Unknown error";
    }
}

uint gtCreateSessionWindow(void *hParent, int nID)
{
    uint h = 0;
    enter();
    for (int i = 0; i < MAX_SESSIONS && !h; i++)
        if (!sessions[i].used)
        {
            memset(&sessions[i], 0, sizeof sessions[i]);
            sessions[i].used = 1;
            sessions[i].nextTraderSeqNo = 1;
            h = i + 1;
        }
    leave();
    return h;
}

uint makemmid(const char *pszMMID)
{
    uint mmid = 0;
    for (int i = 0; i < 4 && pszMMID[i]; i++)
        mmid |= (uint)(unsigned char)pszMMID[i] << (8 * i);
    return mmid;
}

int gtSetSessionCallBack(uint hSession, int nID, SessionCallback pfn)
{
    Session *s;
    enter();
    s = get_session(hSession);
    if (s && nID >= SESSION_0 && nID < SESSION_0 + 100)
        s->callbacks[nID - SESSION_0] = pfn;
    leave();
    return s ? 0 : -1;
}

int gtSetStockCallBack(uint hStock, int nID, StockCallback pfn)
{
    Stock *s;
    enter();
    s = get_stock(hStock);
    if (s && nID >= STOCK_0 && nID < STOCK_0 + 100)
        s->callbacks[nID - STOCK_0] = pfn;
    leave();
    return s ? 0 : -1;
}

static void set_address(uint hSession, int server, const char *address)
{
    Session *s;
    enter();
    if ((s = get_session(hSession)))
        copy(s->address[server], address, sizeof s->address[server]);
    leave();
}

void gtSetExecAddress(uint hSession, const char *pszAddress, unsigned short nPort)
{
    set_address(hSession, 0, pszAddress);
}

void gtSetQuoteAddress(uint hSession, const char *pszAddress, unsigned short nPort)
{
    set_address(hSession, 1, pszAddress);
}

void gtSetLevel2Address(uint hSession, const char *pszAddress, unsigned short nPort)
{
    set_address(hSession, 2, pszAddress);
}

static int session_error(uint hSession, int code)
{
    GTErrMsg32 e;
    memset(&e, 0, sizeof e);
    e.nErrCode = code;
    copy(e.szText, gtGetErrorMessage(code, 0), sizeof e.szText);
    session_call(hSession, ON_EXEC_ERRMSG, &e);
    return code;
}

int gtLogin(uint hSession, const char *pszUserID, const char *pszPassword)
{
    Session *s;
    int result = 0;
    enter();
    if (!(s = get_session(hSession)))
        result = -1;
    else if (!is_local(s->address[0]) || !is_local(s->address[1]) || !is_local(s->address[2]))
        result = session_error(hSession, ERR_ADDRESS);
    else if (!pszUserID || !*pszUserID || !pszPassword || !*pszPassword)
        result = session_error(hSession, ERR_LOGIN);
    else
    {
        copy(s->user, pszUserID, LEN_ID);
        session_call(hSession, ON_EXEC_CONNECTED, NULL);
        s->loggedIn = 1;
        session_call(hSession, ON_EXEC_LOGGEDIN, NULL);
        if (!marketRunning)
        {
            pthread_t thread;
            marketRunning = pthread_create(&thread, NULL, market, NULL) == 0;
            if (marketRunning)
                pthread_detach(thread);
        }
    }
    leave();
    return result;
}

void gtLogout(uint hSession)
{
    Session *s;
    enter();
    if ((s = get_session(hSession)) && s->loggedIn)
    {
        s->loggedIn = 0;
        session_call(hSession, ON_EXEC_DISCONNECTED, NULL);
    }
    leave();
}

uint gtCreateStock(uint hSession, const char *pszStock)
{
    uint h = 0;
    enter();
    for (int i = 0; i < MAX_STOCKS && !h && get_session(hSession); i++)
        if (!stocks[i].used)
        {
            Stock *s = &stocks[i];
            memset(s, 0, sizeof *s);
            s->used = 1;
            s->session = hSession;
            copy(s->symbol, pszStock, LEN_STOCK);
            s->hash = 2166136261u;
            for (const char *c = s->symbol; *c; c++)
                s->hash = (s->hash ^ (unsigned char)*c) * 16777619u;
            quote(s);
            h = i + 1;
        }
    leave();
    return h;
}

void gtInitOrder(uint hStock, GTOrder32 *pOrder32)
{
    Stock *s;
    enter();
    memset(pOrder32, 0, sizeof *pOrder32);
    if ((s = get_stock(hStock)))
    {
        copy(pOrder32->szStock, s->symbol, LEN_STOCK);
        copy(pOrder32->szAccountID, get_session(s->session)->user, LEN_ID);
    }
    pOrder32->dwTimeInForce = 99999;
    pOrder32->chPriceIndicator = '2';
    leave();
}

static int prepare(GTOrder32 *order, char side, int shares, double price, uint method)
{
    order->chSide = side;
    order->dwShare = shares;
    order->dblPrice = price;
    order->method = method;
    return 0;
}

int gtOrderBuy(uint hStock, GTOrder32 *pOrder32, int nShares, double dblPrice, uint method)
{
    return prepare(pOrder32, 'B', nShares, dblPrice, method);
}

int gtOrderSell(uint hStock, GTOrder32 *pOrder32, int nShares, double dblPrice, uint method)
{
    return prepare(pOrder32, 'S', nShares, dblPrice, method);
}

int gtPlaceOrder(uint hStock, GTOrder32 *pOrder32)
{
    Stock *stock;
    Session *session;
    Order *o;
    GTSending32 sending;
    int date, time, result = 0;
    const char *reason = NULL;
    enter();
    if (!(stock = get_stock(hStock)) || orderCount == MAX_ORDERS)
    {
        leave();
        return -1;
    }
    session = get_session(stock->session);
    o = &orders[orderCount];
    memset(o, 0, sizeof *o);
    o->stock = hStock;
    o->traderSeqNo = session->nextTraderSeqNo++;
    o->side = pOrder32->chSide;
    o->shares = o->remaining = pOrder32->dwShare;
    o->price = pOrder32->dblPrice;
    o->priceIndicator = pOrder32->chPriceIndicator;
    copy(o->account, pOrder32->szAccountID, LEN_ID);
    now(&date, &time, NULL);

    memset(&sending, 0, sizeof sending);
    sending.dwTraderSeqNo = o->traderSeqNo;
    copy(sending.szUserID, session->user, LEN_ID);
    copy(sending.szAccountID, o->account, LEN_ID);
    copy(sending.szStock, stock->symbol, LEN_STOCK);
    sending.method = pOrder32->method;
    sending.nEntryDate = date;
    sending.nEntryTime = time;
    sending.chEntrySide = o->side;
    sending.nEntryShares = o->shares;
    sending.chPriceIndicator = o->priceIndicator;
    sending.dblEntryPrice = o->price;
    sending.nEntryTIF = pOrder32->dwTimeInForce;
    sending.dwUserData = (int)pOrder32->dwUserData;
    sending.lpUserData = (int)pOrder32->lpUserData;
    stock_call(hStock, ON_SENDING_ORDER, &sending);

    if (!session->loggedIn)
    {
        GTErrMsg32 e;
        memset(&e, 0, sizeof e);
        e.nErrCode = result = ERR_NOT_LOGGED_IN;
        e.dwOrderSeqNo = o->traderSeqNo;
        copy(e.szStock, stock->symbol, LEN_STOCK);
        copy(e.szText, gtGetErrorMessage(e.nErrCode, 0), sizeof e.szText);
        stock_call(hStock, ON_STOCK_ERRMSG, &e);
        leave();
        return result;
    }
    orderCount++;
    stock_call(hStock, ON_SENDING, &sending);

    if (o->shares <= 0)
        reason = "Invalid shares";
    else if (o->side != 'B' && o->side != 'S')
        reason = "Invalid side";
    else if (o->priceIndicator != '1' && o->price <= 0)
        reason = "Invalid price";
    if (reason)
    {
        GTReject32 r;
        memset(&r, 0, sizeof r);
        r.dwTraderSeqNo = o->traderSeqNo;
        copy(r.szUserID, session->user, LEN_ID);
        copy(r.szAccountID, o->account, LEN_ID);
        copy(r.szStock, stock->symbol, LEN_STOCK);
        r.nEntryDate = r.nPendDate = r.nRejectDate = date;
        r.nPendTime = r.nRejectTime = time;
        r.chPendSide = o->side;
        r.nPendShares = r.nRejectShares = o->shares;
        r.chPriceIndicator = o->priceIndicator;
        r.dblPendPrice = o->price;
        r.nPendTIF = pOrder32->dwTimeInForce;
        copy(r.szRejectReason, reason, sizeof r.szRejectReason);
        stock_call(hStock, ON_REJECT, &r);
    }
    else
    {
        GTPending32 p;
        o->ticket = o->traderSeqNo;
        o->open = 1;
        session->tickets++;
        memset(&p, 0, sizeof p);
        p.dwTicketNo = o->ticket;
        p.dwTraderSeqNo = o->traderSeqNo;
        copy(p.szUserID, session->user, LEN_ID);
        copy(p.szAccountID, o->account, LEN_ID);
        copy(p.szStock, stock->symbol, LEN_STOCK);
        p.method = pOrder32->method;
        p.nEntryDate = p.nPendDate = date;
        p.nPendTime = time;
        p.chPendSide = o->side;
        p.nPendShares = p.nEntryShares = o->shares;
        p.chPriceIndicator = o->priceIndicator;
        p.dblEntryPrice = p.dblPendPrice = o->price;
        p.nEntryTIF = p.nPendTIF = pOrder32->dwTimeInForce;
        stock_call(hStock, ON_PENDING, &p);
        match(o);
    }
    leave();
    return result;
}

int gtCancelTicket(uint hSession, int dwTicketNo)
{
    int result = -1;
    enter();
    for (int i = 0; i < orderCount; i++)
    {
        Order *o = &orders[i];
        Stock *s = get_stock(o->stock);
        if (o->open && o->ticket == dwTicketNo && s->session == hSession && get_session(hSession)->loggedIn)
        {
            GTCancel32 c;
            o->open = 0;
            get_session(hSession)->cancels++;
            memset(&c, 0, sizeof c);
            c.dwTicketNo = o->ticket;
            c.dwTraderSeqNo = o->traderSeqNo;
            copy(c.szAccountID, o->account, LEN_ID);
            copy(c.szStock, s->symbol, LEN_STOCK);
            c.chPendSide = o->side;
            c.nPendShares = o->shares;
            c.chPriceIndicator = o->priceIndicator;
            c.dblPendPrice = c.dblCancelPrice = o->price;
            now(&c.nCancelDate, &c.nCancelTime, NULL);
            c.nCancelShares = o->remaining;
            o->remaining = 0;
            stock_call(o->stock, ON_CANCEL, &c);
            result = 0;
        }
    }
    leave();
    return result;
}

/* The session's account, in a block that gtFreeAccount32 frees. */
GTAccount32 *gtGetAccount32(uint hSession)
{
    Session *s;
    GTAccount32 *a = calloc(1, sizeof *a);
    enter();
    if (a && (s = get_session(hSession)))
    {
        copy(a->szAccountID, s->user, LEN_ID);
        copy(a->szAccountName, s->user, sizeof a->szAccountName);
        a->dblBPScale = 1;
        a->dblInitialBP = a->dblInitialEquity = a->dblCurrentEquity = BUYING_POWER;
        a->dblCurrentBP = BUYING_POWER - s->bought + s->sold;
        a->dblCurrentAmount = s->bought + s->sold;
        a->dblCurrentLong = s->bought;
        a->dblCurrentShort = s->sold;
        a->nCurrentTickets = s->tickets;
        a->nCurrentPartialFills = s->partialFills;
        a->nCurrentCancel = s->cancels;
        a->nCurrentShares = s->shares;
    }
    leave();
    return a;
}

int gtFreeAccount32(uint hSession, GTAccount32 *pAccount32)
{
    free(pAccount32);
    return 0;
}

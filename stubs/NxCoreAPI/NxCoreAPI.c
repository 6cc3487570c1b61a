/*
 * Stand-in for NxCoreAPI64.dll, the native library of the NxCore feed that 025 (DrameTix.NxCoreLib)
 * imports in NativeApi and that can't be had here. It holds the two functions that TapeFile calls:
 * sNxCoreProcessTape plays a tape file, calling back with the system and message records laid out
 * as 025's RecordBlock and MessageBlock (64-bit), and sNxCorePriceToDouble turns a price and its
 * price type (the number of decimals) into a double.
 *
 * A tape here is a text file of its own, one message a line (blank lines and lines that start
 * with # are skipped):
 *   2024-03-04 09:30:00 status
 *   2024-03-04 09:30:01.250 trade <symbol> <price> <size>
 *   2024-03-04 09:30:01.500 quote <symbol> <bid> <bidSize> <ask> <askSize>
 * Each line sets the system's date and time. Quote sizes go up to 65535, as the record holds them.
 */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

/* The message types (MessageBlock.Count) and what ProcessTape returns, as TapeFile reads them. */
enum { MSG_STATUS = 0, MSG_TRADE = 1, MSG_QUOTE = 2 };
enum { TAPE_PLAYED = 0, TAPE_NOT_OPENED = -1, TAPE_BAD_LINE = -2 };

typedef struct {            /* RectRecord2, a date */
    uint32_t unused;
    uint16_t year;          /* Type */
    uint8_t month;          /* Mode */
    uint8_t day;            /* Level */
    uint8_t unused2[8];
} nx_date;

typedef struct {            /* HeaderRecord, a time */
    uint32_t ms_of_day;     /* Magic */
    uint8_t unused[12];
} nx_time;

typedef struct {            /* RecordBlock, the system record */
    uint8_t unused[280];
    nx_date date;           /* Rect */
    nx_time time;           /* Header */
    uint8_t unused2[4];
} nx_system;

typedef struct {            /* NodeInfo, a string: its text starts at the last field */
    uint8_t unused[10];
    char text[64];
} nx_string;

typedef struct {            /* MessageBlock */
    nx_string *symbol;      /* Header.Node */
    uint8_t unused[48];
    union {
        struct {            /* QuoteSnapshot */
            uint8_t unused[32];
            uint8_t price_type; /* Symbol.Red */
            uint8_t unused2[31];
            int32_t bid, ask;   /* BidPrice, AskPrice */
            uint16_t bid_size, ask_size; /* BidDepth, AskDepth */
        } quote;
        struct {            /* OrderRecord */
            uint8_t unused[12];
            uint32_t price, size; /* Price, Quantity */
            uint8_t unused2[8];
            uint8_t price_type; /* Details.TypeCode */
        } trade;
        uint8_t bytes[88];
    } body;                 /* Union */
    uint32_t type;          /* Count */
} nx_message;

_Static_assert(offsetof(nx_system, date) == 280 && offsetof(nx_system, time) == 296, "RecordBlock");
_Static_assert(offsetof(nx_string, text) == 10, "NodeInfo");
_Static_assert(offsetof(nx_message, body) == 56 && offsetof(nx_message, type) == 144, "MessageBlock");
_Static_assert(offsetof(nx_message, body.quote.price_type) == 56 + 32, "QuoteSnapshot.Symbol.Red");
_Static_assert(offsetof(nx_message, body.quote.bid) == 56 + 64, "QuoteSnapshot.BidPrice");
_Static_assert(offsetof(nx_message, body.quote.bid_size) == 56 + 72, "QuoteSnapshot.BidDepth");
_Static_assert(offsetof(nx_message, body.trade.price) == 56 + 12, "OrderRecord.Price");
_Static_assert(offsetof(nx_message, body.trade.price_type) == 56 + 28, "OrderRecord.Details.TypeCode");

typedef int (*message_callback)(const nx_system *sys, const nx_message *msg);

/* A price as written ("-12.375"): its value in units of its last decimal, and how many decimals. */
static int parse_price(const char *text, int64_t *value, int *decimals)
{
    int negative = *text == '-', digits = 0;
    const char *p = text + negative;
    *value = 0;
    *decimals = -1;
    for (; *p; p++) {
        if (*p == '.' && *decimals < 0) {
            *decimals = 0;
            continue;
        }
        if (*p < '0' || *p > '9' || digits == 15)
            return 0;
        *value = *value * 10 + (*p - '0');
        digits++;
        if (*decimals >= 0)
            (*decimals)++;
    }
    if (*decimals < 0)
        *decimals = 0;
    if (negative)
        *value = -*value;
    return digits > 0 && *decimals <= 9;
}

static int64_t scale(int64_t value, int from, int to)
{
    for (; from < to; from++)
        value *= 10;
    return value;
}

/* Fills the message from a trade's or quote's fields; 0 when they can't be read. */
static int parse_body(const char *kind, const char *fields, nx_message *msg, nx_string *symbol)
{
    char bidText[32], askText[32];
    unsigned bidSize, askSize;
    int64_t bid, ask;
    int bidDecimals, askDecimals, type;

    if (strcmp(kind, "trade") == 0) { /* its price and size are read as the bid's */
        if (sscanf(fields, "%63s %31s %u", symbol->text, bidText, &bidSize) != 3
            || !parse_price(bidText, &bid, &bidDecimals) || bid < 0 || bid > UINT32_MAX)
            return 0;
        msg->type = MSG_TRADE;
        msg->body.trade.price = (uint32_t)bid;
        msg->body.trade.size = bidSize;
        msg->body.trade.price_type = (uint8_t)bidDecimals;
        return 1;
    }
    if (strcmp(kind, "quote") != 0
        || sscanf(fields, "%63s %31s %u %31s %u", symbol->text, bidText, &bidSize, askText, &askSize) != 5
        || !parse_price(bidText, &bid, &bidDecimals) || !parse_price(askText, &ask, &askDecimals)
        || bidSize > UINT16_MAX || askSize > UINT16_MAX)
        return 0;
    /* Both prices in the type of the one with more decimals. */
    type = bidDecimals > askDecimals ? bidDecimals : askDecimals;
    bid = scale(bid, bidDecimals, type);
    ask = scale(ask, askDecimals, type);
    if (bid < INT32_MIN || bid > INT32_MAX || ask < INT32_MIN || ask > INT32_MAX)
        return 0;
    msg->type = MSG_QUOTE;
    msg->body.quote.bid = (int32_t)bid;
    msg->body.quote.ask = (int32_t)ask;
    msg->body.quote.bid_size = (uint16_t)bidSize;
    msg->body.quote.ask_size = (uint16_t)askSize;
    msg->body.quote.price_type = (uint8_t)type;
    return 1;
}

int sNxCoreProcessTape(const char *fileName, const char *memoryBase, unsigned flags, unsigned userData,
    message_callback callback)
{
    char line[512], kind[16];
    int year, month, day, hour, minute, used, number = 0;
    double second;
    nx_system sys;
    nx_message msg;
    nx_string symbol;
    FILE *tape = fopen(fileName, "r");

    if (tape == NULL)
        return TAPE_NOT_OPENED;
    memset(&sys, 0, sizeof sys);
    while (fgets(line, sizeof line, tape) != NULL) {
        number++;
        if (line[strspn(line, " \t\r\n")] == '\0' || line[0] == '#')
            continue;
        memset(&msg, 0, sizeof msg); /* a status message unless the line says more */
        memset(&symbol, 0, sizeof symbol);
        msg.symbol = &symbol;
        if (sscanf(line, "%d-%d-%d %d:%d:%lf %15s %n", &year, &month, &day, &hour, &minute, &second, kind,
                &used) != 7
            || !(strcmp(kind, "status") == 0 ? line[used] == '\0' : parse_body(kind, line + used, &msg, &symbol))) {
            fprintf(stderr, "NxCoreAPI: %s, line %d: not a status, trade or quote\n", fileName, number);
            fclose(tape);
            return TAPE_BAD_LINE;
        }
        sys.date.year = (uint16_t)year;
        sys.date.month = (uint8_t)month;
        sys.date.day = (uint8_t)day;
        sys.time.ms_of_day = (uint32_t)((hour * 3600 + minute * 60) * 1000 + (int64_t)(second * 1000 + 0.5));
        if (callback(&sys, &msg) != 0)
            break;
    }
    fclose(tape);
    return TAPE_PLAYED;
}

double sNxCorePriceToDouble(int price, unsigned char priceType)
{
    /* One division by a power of ten, which is exact, gives the double nearest the price. */
    double divisor = 1;
    for (; priceType > 0; priceType--)
        divisor *= 10;
    return price / divisor;
}

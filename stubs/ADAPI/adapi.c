/*
 * Stand-in for ADAPI, the trading server's native client library (certificates, signatures and
 * the session's encoding), which can't be had here. It holds only the functions that
 * DrameTix.AD's AdapiNative imports, for a 64-bit process.
 *
 * - Encode turns the data into one block: each byte XORed with the key (cycled; no key leaves it
 *   as it is), written as two hex digits, and a line feed. Decode reads back every complete block
 *   at the front of its input and says how many input bytes they took; a partial block waits.
 * - A certificate is a copy of the certificate text; its context id is a checksum of that text.
 * - A signature is the hex text of a checksum (FNV-1a, 32 bits) of the signed data.
 * Memory handed out is freed with FreeMemory.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned char byte;
typedef unsigned int uint;

static const char *protocol_version = "1";
static const char *connection_type = "1";

static uint checksum(const byte *data, uint length)
{
    uint hash = 2166136261u;
    for (uint i = 0; i < length; i++)
        hash = (hash ^ data[i]) * 16777619u;
    return hash;
}

static int hex_value(byte c)
{
    if (c >= '0' && c <= '9')
        return c - '0';
    if (c >= 'a' && c <= 'f')
        return c - 'a' + 10;
    if (c >= 'A' && c <= 'F')
        return c - 'A' + 10;
    return -1;
}

static int copy_text(const char *text, byte *buffer, uint *length)
{
    uint n = (uint)strlen(text);
    if (n > *length)
        return 0;
    memcpy(buffer, text, n);
    *length = n;
    return 1;
}

int GetProtocolVersion(byte *buffer, uint *length)
{
    return copy_text(protocol_version, buffer, length);
}

int GetConnectionType(byte *buffer, uint *length)
{
    return copy_text(connection_type, buffer, length);
}

int FreeMemory(void *p)
{
    free(p);
    return 1;
}

int Encode(const byte *key, uint keyLength, const byte *sessionKey, const byte *data, uint length, byte **result, uint *resultLength)
{
    static const char digits[] = "0123456789abcdef";
    byte *out = malloc((size_t)length * 2 + 1);
    if (out == NULL)
        return 0;
    for (uint i = 0; i < length; i++)
    {
        byte b = keyLength > 0 ? data[i] ^ key[i % keyLength] : data[i];
        out[2 * i] = digits[b >> 4];
        out[2 * i + 1] = digits[b & 15];
    }
    out[2 * length] = '\n';
    *result = out;
    *resultLength = length * 2 + 1;
    return 1;
}

int Decode(const byte *key, uint keyLength, const byte *sessionKey, const byte *data, uint length, byte **result, uint *resultLength, uint *consumed)
{
    uint end = 0, n = 0;
    /* The complete blocks end at the last line feed. */
    for (uint i = 0; i < length; i++)
        if (data[i] == '\n')
            end = i + 1;
    *result = NULL;
    *resultLength = 0;
    *consumed = 0;
    if (end == 0)
        return 1;
    byte *out = malloc(end / 2 + 1);
    if (out == NULL)
        return 0;
    /* Each block's key starts again from its first byte. */
    for (uint i = 0, k = 0; i < end; i++)
    {
        if (data[i] == '\n')
        {
            k = 0;
            continue;
        }
        int high = hex_value(data[i]), low = i + 1 < end ? hex_value(data[i + 1]) : -1;
        if (high < 0 || low < 0)
        {
            free(out);
            return 0;
        }
        byte b = (byte)(high << 4 | low);
        out[n++] = keyLength > 0 ? b ^ key[k % keyLength] : b;
        k++;
        i++;
    }
    *result = out;
    *resultLength = n;
    *consumed = end;
    return 1;
}

int LoadCertificate(const byte *data, uint length, void **certificate)
{
    byte *copy = malloc((size_t)length + sizeof(uint));
    if (copy == NULL)
        return 0;
    memcpy(copy, &length, sizeof(uint));
    memcpy(copy + sizeof(uint), data, length);
    *certificate = copy;
    return 1;
}

int UnloadCertificate(void *certificate)
{
    free(certificate);
    return 1;
}

int LoadContext(void *certificate, uint *context)
{
    uint length;
    if (certificate == NULL)
        return 0;
    memcpy(&length, certificate, sizeof(uint));
    *context = checksum((byte *)certificate + sizeof(uint), length) | 1;
    return 1;
}

int UnloadContext(uint context)
{
    return context != 0;
}

int MakeSignature(uint context, void *certificate, const byte *data, uint length, char **signature, uint *signatureLength)
{
    char *out;
    if (context == 0 || certificate == NULL)
        return 0;
    out = malloc(9);
    if (out == NULL)
        return 0;
    snprintf(out, 9, "%08x", checksum(data, length));
    *signature = out;
    *signatureLength = 8;
    return 1;
}

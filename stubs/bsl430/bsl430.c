/*
 * Stand-in for BSL430.dll, the MSP430 USB boot-loader library (built as libBSL430.so, which Mono
 * loads for [DllImport("BSL430.dll")]). It is not the vendor's library: it plays one Proximity
 * Locator sitting in its boot loader, with a simulated 64 KB flash that is 0xFF when erased.
 *   - The device is present while the file $LOCATOR_RUN/bsl430.device exists; it holds the model
 *     (A760, A761, A762). Without it no boot-loader device is attached.
 *   - The flash is kept in $LOCATOR_RUN/bsl430.flash, so it survives the program and can be read.
 *   - The password is the 32-byte vector block at 0xFFE0. A wrong password mass-erases the flash,
 *     after which the all-0xFF default password matches.
 *   - TI-TXT text is written into flash; a write to 0x0120 (PMMCTL0) is the forced reset, which
 *     ends the session; with a reset vector in flash the device then leaves the boot loader.
 *   - CRC_Check leaves the CRC-16 of the flash contents (low byte first) in the RX buffer.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned char data[10240]; unsigned int numberOfBytes; unsigned int startAddr; } DataBlock;
typedef struct { unsigned int size; unsigned char data[252 + 3]; } DataBuffer;

static unsigned char flash[0x10000];
static int loaded, session, unlocked;
static DataBuffer rx;
static int rxPending;
static char *textFile;
static size_t textPos;

static const char *path(const char *name)
{
    static char buf[4096];
    const char *dir = getenv("LOCATOR_RUN");
    snprintf(buf, sizeof buf, "%s/%s", dir ? dir : "/tmp", name);
    return buf;
}

static void load(void)
{
    if (loaded)
        return;
    loaded = 1;
    memset(flash, 0xFF, sizeof flash);
    FILE *f = fopen(path("bsl430.flash"), "rb");
    if (f) {
        if (fread(flash, 1, sizeof flash, f) != sizeof flash)
            memset(flash, 0xFF, sizeof flash);
        fclose(f);
    }
}

static void save(void)
{
    FILE *f = fopen(path("bsl430.flash"), "wb");
    if (f) {
        fwrite(flash, 1, sizeof flash, f);
        fclose(f);
    }
}

static int present(void)
{
    FILE *f = fopen(path("bsl430.device"), "r");
    if (f)
        fclose(f);
    return f != NULL;
}

/* Reads the next TI-TXT segment from text at *pos: "@addr" then hex bytes, up to the next '@' or 'q'. */
static DataBlock readSegment(const char *text, size_t *pos, int max)
{
    DataBlock block;
    memset(&block, 0, sizeof block);
    const char *p = text + *pos;
    while (*p && *p != '@' && *p != 'q')
        p++;
    if (*p == '@') {
        char *end;
        block.startAddr = (unsigned int)strtoul(p + 1, &end, 16);
        p = end;
        for (;;) {
            while (*p == ' ' || *p == '\r' || *p == '\n' || *p == '\t')
                p++;
            if (!*p || *p == '@' || *p == 'q' || (max > 0 && (int)block.numberOfBytes >= max))
                break;
            block.data[block.numberOfBytes++] = (unsigned char)strtoul(p, &end, 16);
            if (end == p || block.numberOfBytes >= sizeof block.data)
                break;
            p = end;
        }
    }
    *pos = (size_t)(p - text);
    return block;
}

static unsigned short crc16(unsigned int addr, unsigned int length)
{
    unsigned short result = 0xFFFF;
    for (unsigned int i = 0; i < length; i++) {
        unsigned short temp = (unsigned short)((result >> 8) ^ flash[(addr + i) & 0xFFFF]);
        temp ^= (unsigned short)(temp >> 4);
        result = (unsigned short)((result << 8) ^ (temp << 12));
        result ^= (unsigned short)(temp << 5);
        result ^= temp;
    }
    return result;
}

static void erase(unsigned int from, unsigned int to)
{
    memset(flash + from, 0xFF, to - from);
    save();
}

void BSL_setFamily(int family) { (void)family; }
void BSL_setCom(unsigned int com) { (void)com; }
void BSL_SetVerbose(int verb) { (void)verb; }
char *BSL_TX_BSL_Version_String(void) { return strdup("BSL430 stand-in"); }
unsigned char BSL_RegisterUSBDeviceNotification(void *handle) { (void)handle; return 0; }
unsigned char BSL_UnRegisterUSBDeviceNotification(void) { return 0; }
unsigned short BSL_setMemOffset(unsigned int addr) { (void)addr; return 0; }
unsigned short BSL_toggleInfo(void) { return 0; }
unsigned short BSL_changeBaudRate(int rate) { (void)rate; return 0; }
unsigned int BSL_NumOfUSBDevices(int vid, int pid) { (void)vid; (void)pid; return present() ? 1 : 0; }
int BSL_TX_BufferSize(void) { return rxPending ? (int)rx.size : 0; }

unsigned char BSL_initialize_BSL(const char *com)
{
    (void)com;
    load();
    session = present();
    unlocked = 0;
    return session ? 0 : 1;
}

unsigned char BSL_close_BSL(void)
{
    session = unlocked = 0;
    return 0;
}

DataBuffer BSL_get_RX_Buffer(void)
{
    rxPending = 0;
    return rx;
}

unsigned short BSL_RX_Password(DataBlock data)
{
    if (!session)
        return 1;
    if (memcmp(data.data, flash + 0xFFE0, 32) == 0) {
        unlocked = 1;
        return 0;
    }
    erase(0, sizeof flash);
    unlocked = 0;
    return 1;
}

unsigned short BSL_massErase(void)
{
    if (!session)
        return 1;
    erase(0, sizeof flash);
    return 0;
}

unsigned short BSL_eraseSegment(unsigned int addr)
{
    if (!session || !unlocked)
        return 1;
    addr &= 0xFE00;
    erase(addr, addr + 0x200);
    return 0;
}

unsigned short BSL_eraseMainOrInfo(unsigned int addr)
{
    if (!session || !unlocked)
        return 1;
    if (addr >= 0x1800 && addr < 0x1A00)
        erase(0x1800, 0x1A00);
    else
        erase(0x5C00, sizeof flash);
    return 0;
}

unsigned short BSL_eraseCheck(unsigned int addr, unsigned int length)
{
    for (unsigned int i = 0; i < length; i++)
        if (flash[(addr + i) & 0xFFFF] != 0xFF)
            return 1;
    return 0;
}

unsigned short BSL_LoadPC(unsigned int addr)
{
    (void)addr;
    return session && unlocked ? 0 : 1;
}

unsigned short BSL_CRC_Check(unsigned int addr, unsigned int length)
{
    if (!session || !unlocked)
        return 1;
    unsigned short crc = crc16(addr, length);
    memset(&rx, 0, sizeof rx);
    rx.size = 3;
    rx.data[1] = (unsigned char)(crc & 0xFF);
    rx.data[2] = (unsigned char)(crc >> 8);
    rxPending = 1;
    return 0;
}

unsigned int BSL_RX_TXT(const char *text, unsigned char fast)
{
    (void)fast;
    if (!session || !unlocked)
        return 1;
    size_t pos = 0;
    for (;;) {
        DataBlock block = readSegment(text, &pos, 0);
        if (block.numberOfBytes == 0)
            break;
        if (block.startAddr == 0x0120) {
            /* PMMCTL0 with PMMSWBOR: the device resets; with a reset vector it starts its application */
            session = unlocked = 0;
            if (flash[0xFFFE] != 0xFF || flash[0xFFFF] != 0xFF)
                remove(path("bsl430.device"));
            return 0;
        }
        for (unsigned int i = 0; i < block.numberOfBytes; i++)
            flash[(block.startAddr + i) & 0xFFFF] = block.data[i];
    }
    save();
    return 0;
}

static char *readFile(const char *fileName)
{
    FILE *f = fopen(fileName, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = calloc(1, (size_t)size + 1);
    if (fread(text, 1, (size_t)size, f) != (size_t)size)
        text[0] = 0;
    fclose(f);
    return text;
}

unsigned int BSL_RX_TXT_File(const char *fileName, unsigned char fast)
{
    char *text = readFile(fileName);
    if (!text)
        return 1;
    unsigned int rc = BSL_RX_TXT(text, fast);
    free(text);
    return rc;
}

unsigned int BSL_TX_TXT_File(const char *fileName, unsigned int addr, unsigned int length)
{
    if (!session || !unlocked)
        return 1;
    FILE *f = fopen(fileName, "w");
    if (!f)
        return 1;
    fprintf(f, "@%04X\n", addr);
    for (unsigned int i = 0; i < length; i++)
        fprintf(f, "%02X%s", flash[(addr + i) & 0xFFFF], (i % 16 == 15 || i + 1 == length) ? " \n" : " ");
    fprintf(f, "q\n");
    fclose(f);
    return 0;
}

int BSL_openTI_TextForRead(const char *fileName)
{
    free(textFile);
    textFile = readFile(fileName);
    textPos = 0;
    return textFile ? 0 : -2;
}

int BSL_moreDataToRead_TextFile(void)
{
    size_t pos = textPos;
    return textFile && readSegment(textFile, &pos, 0).numberOfBytes > 0 ? 1 : 0;
}

DataBlock BSL_readTI_TextFile(int bytesToRead)
{
    DataBlock none;
    memset(&none, 0, sizeof none);
    return textFile ? readSegment(textFile, &textPos, bytesToRead) : none;
}

void BSL_closeTI_Text(int family)
{
    (void)family;
    free(textFile);
    textFile = NULL;
}

DataBlock BSL_readTI_Text(const char *text, int bytesToRead)
{
    size_t pos = 0;
    return readSegment(text, &pos, bytesToRead);
}

DataBlock BSL_getDefaultPass(void)
{
    DataBlock block;
    memset(&block, 0, sizeof block);
    memset(block.data, 0xFF, 32);
    block.numberOfBytes = 32;
    block.startAddr = 0xFFE0;
    return block;
}

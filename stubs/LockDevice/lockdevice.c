/* Stand-in for the vendor door-lock and member-card-reader DLLs (MainDll.DLL, proRFL.dll, Lock32.dll,
 * btlock57L.dll, LockDll.dll, MFDLL.dll, LCRFRW_SDK.dll, ... ; not available): one native library that the
 * plug-ins' DllImports reach through Mono's dllmap (see LockPlugin.targets). It exports every entry point
 * the plug-ins under 008-079 and the card readers 082/083 declare, with their signatures.
 * The "card" is a text file (env LOCKDEVICE_CARD, default /tmp/lockdevice.card): line 1 names the card
 * system that wrote it, each further line is one field as the plug-in passed it (structs as hex). Writing
 * stores the fields, reading hands them back in the shape that plug-in parses, clearing empties the file;
 * a card written by another system reads as a foreign card. Ports: the reader sits on env LOCKDEVICE_PORT
 * (default 1; "COM3" or "3"); opening any other port fails with that API's error code.
 * Names that mean different things in different vendor DLLs are exported as <VendorDll>_<Name>
 * (e.g. MainDll_ReadCard9); the dll.config's <dllentry> maps them. StringBuilder outputs are bounded by the
 * size of the buffer Mono allocated (glibc malloc_usable_size). */
#include <ctype.h>
#include <malloc.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define NF 32
#define FL 512
static char F[NF][FL];          /* fields of the card last loaded */
static int opened;              /* a port was opened on the configured number */
static int lasterr;             /* GetLastErrno */
static int serial = 1000;       /* card numbers handed out */
#define UID 0xA1B2C3D4u         /* the card's chip serial */

static const char *cardpath(void) { const char *p = getenv("LOCKDEVICE_CARD"); return p && *p ? p : "/tmp/lockdevice.card"; }
static long portnum(const char *s) { while (s && *s && !isdigit((unsigned char)*s)) s++; return s && *s ? atol(s) : -1; }
static int cfgport(void) { const char *e = getenv("LOCKDEVICE_PORT"); return e && *e ? (int)portnum(e) : 1; }
static int pok(long p) { return p == cfgport(); }
static int pok_s(const char *s) { return pok(portnum(s)); }
static int op(long p) { return opened = pok(p); }

/* 0 = card of this system loaded into F, 1 = blank card, 2 = card of another system */
static int load(const char *tag)
{
    char line[FL]; int n = -1; FILE *fp = fopen(cardpath(), "r");
    memset(F, 0, sizeof F);
    if (!fp) return 1;
    while (n < NF && fgets(line, sizeof line, fp))
    {
        line[strcspn(line, "\r\n")] = 0;
        if (n < 0 && strcmp(line, tag)) { fclose(fp); return 2; }
        if (n >= 0) strcpy(F[n], line);
        n++;
    }
    fclose(fp);
    return n < 0 ? 1 : 0;
}
/* save(tag, field, field, ..., NULL) */
static int save(const char *tag, ...)
{
    va_list ap; const char *s; FILE *fp = fopen(cardpath(), "w");
    if (!fp) return -1;
    fprintf(fp, "%s\n", tag);
    va_start(ap, tag);
    while ((s = va_arg(ap, const char *)))
    {
        for (; *s; s++) fputc(*s == '\n' || *s == '\r' ? ' ' : *s, fp);
        fputc('\n', fp);
    }
    va_end(ap);
    fclose(fp);
    return 0;
}
static int wipe(void) { FILE *fp = fopen(cardpath(), "w"); if (fp) fclose(fp); return 0; }
static const char *I(long v) { static char b[32][24]; static int k; k = (k + 1) % 32; snprintf(b[k], 24, "%ld", v); return b[k]; }
static const char *S(const char *s) { return s ? s : ""; }
static long N(int i) { return atol(F[i]); }
static void seti(int *p, long v) { if (p) *p = (int)v; }
/* StringBuilder out-parameter: Mono passes a malloc'd buffer of capacity+1 bytes */
static void out(char *sb, const char *s)
{
    size_t m; if (!sb) return;
    m = malloc_usable_size(sb); if (!m) return;
    strncpy(sb, s, m - 1); sb[m - 1] = 0;
}
static void outn(void *dst, const char *s, size_t n) { if (dst) { memset(dst, 0, n); memcpy(dst, s, strnlen(s, n)); } }
static const char *hex(const void *p, int n) { static char b[FL]; int i; for (i = 0; i < n && i < FL / 2 - 1; i++) sprintf(b + 2 * i, "%02X", ((const unsigned char *)p)[i]); b[2 * i] = 0; return b; }
static void unhex(const char *h, void *p, int n) { int i; unsigned v; for (i = 0; i < n && sscanf(h + 2 * i, "%2X", &v) == 1; i++) ((unsigned char *)p)[i] = (unsigned char)v; }
static const char *cstr(const char *p, int n) { static char r[8][64]; static int k; char *b = r[k = (k + 1) % 8]; int i; for (i = 0; i < n && i < 63 && p[i]; i++) b[i] = p[i]; b[i] = 0; return b; }
static const char *shorts(const short *a, int n) { static char r[8][96]; static int j; char *b = r[j = (j + 1) % 8]; int i, k = 0; b[0] = 0; for (i = 0; a && i < n; i++) k += snprintf(b + k, 96 - k, i ? ",%d" : "%d", a[i]); return b; }
static void unshorts(const char *s, short *a, int n) { int i; for (i = 0; a && i < n; i++) { a[i] = (short)atoi(s); s = strchr(s, ','); if (!s) break; s++; } }
static char *sdup(const char *s) { char *r = malloc(strlen(s) + 1); strcpy(r, s); return r; }
/* lock number that precedes a fixed tail of n chars (scRFwt "pass+room+begin+end+DEDEDEDE") */
static const char *before_tail(const char *s, int tail, int len) { static char b[16]; int l = (int)strlen(s) - tail; if (l < len) len = l < 0 ? 0 : l; snprintf(b, sizeof b, "%.*s", len, s + l - len); return b; }
static const char *padl(const char *s, int w) { static char b[64]; int l = (int)strlen(s); if (l > w) l = w; snprintf(b, sizeof b, "%.*s%.*s", w - l, "00000000000000000000", l, s + strlen(s) - l); return b; }

/* ---- generic store for the managed stand-ins (IssueTCrd, HotelCom, HotelLock) ---- */
int ld_port(const char *port) { return pok_s(port); }
int ld_write(const char *tag, const char *data) { return save(tag, data, NULL); }
int ld_read(const char *tag, char *buf, int len) { int r = load(tag); if (!r) snprintf(buf, len, "%s", F[0]); return r; }
int ld_clear(void) { return wipe(); }

/* ---- LCRFRW_SDK.dll, LCRFRW32.dll, rfwrcom32.dll (008 056 065-069) ---- */
int mif_selecom(int com, int baud) { return op(com) ? 0 : 1; }
int mif_closecom(void) { opened = 0; return 0; }
int tem_writedoorcard_sdk(const char *bh, const char *fksj, int xh, int sjdw, int sjlength, int gs, int ap)
{ return !opened ? 1 : save("LCRF", S(bh), S(fksj), I(xh), I(sjdw), I(sjlength), I(gs), NULL); }
int tem_writedoorcard13_sdk(const char *bh, const char *fksj, int xh, int sjdw, int sjlength, int gs, int ap, int tfzd, int fs)
{ return tem_writedoorcard_sdk(bh, fksj, xh, sjdw, sjlength, gs, ap); }
int tem_writemsdata1(const char *bh, const char *fksj, int xh, int sjdw, int sjlength, int gs)
{ return tem_writedoorcard_sdk(bh, fksj, xh, sjdw, sjlength, gs, 0); }
static int lcrf_read(char *bh, char *buff, int check)
{
    int r, i, sum = 0; char b[16];
    if (!opened) return 1;
    if ((r = load("LCRF"))) return r + 1;
    snprintf(b, sizeof b, "%s", padl(F[0], 8));              /* 8-digit card name (+2 check digits) */
    for (i = 0; b[i]; i++) sum += isdigit((unsigned char)b[i]) ? b[i] - '0' : 0;
    if (check) snprintf(b + 8, 8, "%02d", sum % 100);
    out(bh, b); out(buff, F[1]);
    return 0;
}
int tem_readdoorcard_sdk(char *bh, char *buff, int ap) { return lcrf_read(bh, buff, 1); }
int tem_readmsdata1(char *bh, char *buff) { return lcrf_read(bh, buff, 0); }

/* ---- MainDll.DLL (011 with lift/breakfast, 026 without) ---- */
int Init(int software, const char *server, const char *user, int port, int enc, int tmenc) { return op(port) ? 0 : 1; }
int SetPort(int software, int port, int enc, int tmenc) { return op(port) ? 0 : 1; }
int Reader_Beep(int sound) { return 0; }
static int maindll_new(const char *room, const char *gate, const char *stime, const char *name, const char *id, const char *lift, int over, int bf, int *cardno)
{
    if (!opened) return 1;
    seti(cardno, ++serial);
    return save("MAINDLL", S(room), S(gate), S(stime), S(name), S(id), S(lift), I(over), I(bf), I(serial), NULL);
}
int MainDll_NewKey11(const char *room, const char *gate, const char *stime, const char *name, const char *id, const char *lift, int over, int bf, int *cardno, const char *t1, const char *t2)
{ return maindll_new(room, gate, stime, name, id, lift, over, bf, cardno); }
int MainDll_NewKey9(const char *room, const char *gate, const char *stime, const char *name, const char *id, int over, int *cardno, const char *t1, const char *t2)
{ return maindll_new(room, gate, stime, name, id, "", over, 0, cardno); }
static int maindll_read(char *room, char *gate, char *stime, char *name, char *id, int *cardno, int *st, int *bf)
{
    int r;
    if (!opened) return 1;
    if ((r = load("MAINDLL"))) return r + 1;
    out(room, F[0]); out(gate, F[1]); out(stime, F[2]); out(name, F[3]); out(id, F[4]);
    seti(cardno, N(8)); seti(st, 1); seti(bf, N(7));
    return 0;
}
int MainDll_ReadCard11(char *room, char *gate, char *stime, char *name, char *id, const char *lift, char *t1, char *t2, int *cardno, int *st, int *bf)
{ return maindll_read(room, gate, stime, name, id, cardno, st, bf); }
int MainDll_ReadCard9(char *room, char *gate, char *stime, char *name, char *id, char *t1, char *t2, int *cardno, int *st)
{ return maindll_read(room, gate, stime, name, id, cardno, st, NULL); }
int EraseCard(int cardno, const char *t1, const char *t2) { return opened ? wipe() : 1; }

/* ---- LockDll.dll (033 v8: CommonDoor+LiftFloor, 034 v100: Gate) ---- */
unsigned StartSession(int sw, const char *db, const char *user, int flag) { return 0; }
int StartSession_v2(int card, int version, const char *server, const char *user) { return 0; }
int EndSession(void) { return 0; }
int ChangeLogUser(const char *user) { return 0; }
int BeepControl(int port, int success) { return 0; }
static unsigned lockdll_new(int port, const char *room, const char *door, const char *lift, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{
    if (!pok(port)) return 0x10;
    seti(cardno, ++serial);
    return save("LOCKDLL", S(room), S(door), S(lift), S(time), S(holder), S(id), I(bf), I(over), I(serial), NULL);
}
unsigned LockDll_NewKey10(int port, const char *room, const char *door, const char *lift, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{ return lockdll_new(port, room, door, lift, time, holder, id, bf, over, cardno); }
unsigned AddKey(int port, const char *room, const char *door, const char *lift, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{ return lockdll_new(port, room, door, lift, time, holder, id, bf, over, cardno); }
unsigned LockDll_DupKey10(int port, const char *room, const char *door, const char *lift, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{ return lockdll_new(port, room, door, lift, time, holder, id, bf, over, cardno); }
int LockDll_NewKey9(int port, const char *room, const char *gate, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{ return (int)lockdll_new(port, room, gate, "", time, holder, id, bf, over, cardno); }
int LockDll_DupKey9(int port, const char *room, const char *gate, const char *time, const char *holder, const char *id, int bf, int over, int *cardno)
{ return (int)lockdll_new(port, room, gate, "", time, holder, id, bf, over, cardno); }
static int lockdll_read(int port, int *cardno, int *status, int *bf)
{
    int r;
    if (!pok(port)) return 0x10;
    if ((r = load("LOCKDLL"))) return r + 0x10;
    seti(cardno, N(8)); seti(status, 1); seti(bf, N(6));
    return 0;
}
unsigned LockDll_ReadKeyCard10(int port, char *room, char *door, char *lift, char *time, char *holder, char *id, int *cardno, int *status, int *bf)
{
    int r = lockdll_read(port, cardno, status, bf);
    if (!r) { out(room, F[0]); out(door, F[1]); out(lift, F[2]); out(time, F[3]); out(holder, F[4]); out(id, F[5]); }
    return r;
}
int LockDll_ReadKeyCard9(int port, char *room, char *gate, char *time, char *holder, char *id, int *cardno, int *status, int *bf)
{
    int r = lockdll_read(port, cardno, status, bf);
    if (!r) { out(room, F[0]); out(gate, F[1]); out(time, F[3]); out(holder, F[4]); out(id, F[5]); }
    return r;
}
unsigned EraseKeyCard(long long port, int cardno) { return pok((int)port) ? wipe() : 0x10; }
unsigned LockDll_CheckOut(const char *room, int cardno) { return 0; }
unsigned LockDll_ReadCardID(int port, unsigned *cardno) { if (!pok(port)) return 0x10; if (cardno) *cardno = UID; return 0; }

/* ---- proRFL.dll (022), K9RF.dll (010), V9RF.dll (077) ---- */
int GetDLLVersion(char *ver) { out(ver, "proRFL stand-in"); return 0; }
int initializeUSB(unsigned char d12) { return 0; }
void CloseUSB(unsigned char d12) { }
int Buzzer(int sc) { return 0; }                         /* K9RF/V9RF Buzzer(sc), proRFL Buzzer(d12, t) */
int GuestCard(int d12, int coid, int cardno, int dai, unsigned char llock, unsigned char pdoors, const char *bdate, const char *edate, const char *lockno, char *hexstr)
{
    char b[32];
    snprintf(b, sizeof b, "%08X%04X", UID, cardno & 0xFFFF); out(hexstr, b);
    return save("PRORFL", I(coid), I(cardno), I(dai), I(llock), I(pdoors), S(bdate), S(edate), S(lockno), NULL);
}
int GuestCard1(int d12, int coid, int cardno, int dai, unsigned char llock, unsigned char pdoors, const char *bdate, const char *edate, const char *lockno, char *hexstr)
{ return GuestCard(d12, coid, cardno, dai, llock, pdoors, bdate, edate, lockno, hexstr); }
int LimitCard(int d12, int coid, unsigned char cardno, unsigned char dai, unsigned char *bdate, unsigned char *lcard, char *hexstr) { return 0; }
/* ReadCard(d12, buffData[128]): the card image, fields joined by '|' */
int proRFL_ReadCard(int d12, unsigned char *buff)
{
    char b[128]; int r = load("PRORFL");
    if (r) return r;
    snprintf(b, sizeof b, "%s|%s|%s|%s|%s|%s|%s|%s", F[0], F[1], F[2], F[3], F[4], F[5], F[6], F[7]);
    outn(buff, b, 128);
    return 0;
}
static const char *part(const unsigned char *buff, int k) { static char b[128]; const char *s = (const char *)buff; while (k-- && (s = strchr(s, '|'))) s++; if (!s) return ""; snprintf(b, sizeof b, "%.*s", (int)strcspn(s, "|"), s); return b; }
int GetCardTypeByCardDataStr(unsigned char *hexstr, unsigned char *type) { if (!hexstr || !*hexstr) return 1; if (type) type[0] = '1'; return 0; }
int GetGuestLockNoByCardDataStr(int coid, unsigned char *hexstr, unsigned char *lockno)
{
    if (!hexstr || !*hexstr) return 1;
    if (atol(part(hexstr, 0)) != coid) return 2;
    outn(lockno, part(hexstr, 7), 8);
    return 0;
}
int GetGuestETimeByCardDataStr(int coid, const char *hexstr, const char *etime) { return hexstr && *hexstr ? 0 : 1; }
/* K9RF / V9RF: WriteGuestCard(coid, cardno, dai, llock, EDate[10], RoomNo[n], hex) */
static int rf9_write(int coid, int cardno, int dai, int llock, const char *edate, const char *room, int n, unsigned char *hexstr)
{
    char r[16]; snprintf(r, sizeof r, "%s", cstr(room, n));
    if (hexstr) snprintf((char *)hexstr, 17, "%08X%08X", UID, cardno);
    return save("RF9", I(coid), I(cardno), I(dai), I(llock), cstr(edate, 10), r, NULL);
}
static int rf9_info(int coid, unsigned char *lockno, int n)
{
    char b[64], e[16]; int r = load("RF9");
    if (r) return r;
    if (N(0) != coid) return 3;
    /* room, 12 start + 12 end time digits, unlock flag, card number */
    snprintf(e, sizeof e, "%s00", F[4]);
    snprintf(b, sizeof b, "%-*.*s%-12s%-12.12s%c %08ld", n, n, F[5], "000000000000", e, F[3][0] ? F[3][0] : '0', N(1));
    outn(lockno, b, 50);
    return 0;
}
int K9RF_WriteGuestCard(int coid, unsigned char cardno, unsigned char dai, unsigned char llock, const char *edate, const char *room, unsigned char *hexstr)
{ return rf9_write(coid, cardno, dai, llock, edate, room, 9, hexstr); }
int WriteGuestCardA(int coid, unsigned char cardno, unsigned char dai, unsigned char llock, const char *edate, const char *room, unsigned char *hexstr)
{ return rf9_write(coid, cardno, dai, llock, edate, room, 6, hexstr); }
int GetGuestCardinfo(int coid, unsigned char *data, unsigned char *lockno) { return rf9_info(coid, lockno, 9); }
int GetGuestCardinfoA(int coid, unsigned char *data, unsigned char *lockno) { return rf9_info(coid, lockno, 6); }
int CardErase(int a, int b, unsigned char *c) { return wipe(); }   /* K9RF (coid, data), proRFL (d12, coid, data) */
int CardEraseA(int coid, unsigned char *data) { return wipe(); }
int RF9_ReadCard(unsigned char *data) { return load("RF9"); }
int GetDLLVersionA(unsigned char *type) { return 0; }
int Getcoid(unsigned char *coid) { return 0; }

/* ---- Lock32.dll (023) ---- */
int Open_Usbport(int port) { return op(port) ? 0 : 1; }
int Close_Usbport(int port) { opened = 0; return 0; }
int Get_SysId(int *id) { seti(id, 1); return 0; }
int Get_Card_No(void) { return ++serial; }
int Write_Card_Guest(int hotel, const char *lockno, const char *lockno1, int cardid, int sub, const char *time)
{ return !opened ? 1 : save("LOCK32", I(hotel), S(lockno), S(lockno1), I(cardid), I(sub), S(time), NULL); }
int Read_Card_Guest(char *lockno, char *lockno1, int *cardid, int *sub, char *time)
{
    int r;
    if (!opened) return 1;
    if ((r = load("LOCK32"))) return r + 1;
    out(lockno, F[1]); out(lockno1, F[2]); seti(cardid, N(3)); seti(sub, N(4)); out(time, F[5]);
    return 0;
}

/* ---- scRFwt8.dll (024: port per call) and scRFwt7.dll (076: OPEN_COM first) ---- */
int myRFGuestCard(int port, const char *info) { return pok(port) ? save("SCRF", S(info), NULL) : 1; }
int WriteCardXX(int port, const char *pass) { return pok(port) ? wipe() : 1; }
int scRFwt8_ReadCardID(int port, char *id)
{
    int r;
    if (!pok(port)) return 1;
    if ((r = load("SCRF"))) return r + 1;
    out(id, before_tail(F[0], 28, 6));        /* pass + room + begin(10) + end(10) + "DEDEDEDE" */
    return 0;
}
int OPEN_COM(int port) { return op(port) ? 0 : 1; }
int scRFwt7_myRFGuestCard(const char *info) { return opened ? save("SCRF", S(info), NULL) : 1; }
int scRFwt7_WriteCardXX(const char *pass) { return opened ? wipe() : 1; }
int ReadCardXX(char *info)
{
    int r; char b[64]; const char *n;
    if (!opened) return 1;
    if ((r = load("SCRF"))) return r + 1;
    n = padl(before_tail(F[0], 28, 6), 6);
    snprintf(b, sizeof b, "楼栋:%.2s楼层:%.2s房号:%.2s", n, n + 2, n + 4);
    out(info, b);
    return 0;
}

/* ---- KPLOCKSDK.dll (025), JKXYLOCK.dll (074), HXLOCKSDK_E1.dll (042 053), MPICSDK.dll (054) ---- */
static int kp_write(const char *room, const char *start, int unit, int len, int stop, char *cardno, int err)
{
    char b[16];
    if (!opened) return err;
    snprintf(b, sizeof b, "%010d", ++serial); out(cardno, b);
    return save("KP", S(room), S(start), I(unit), I(len), I(stop), b, NULL);
}
static int kp_read(char *room, char *start, int *unit, int *len, int *stop, char *cardno, int err)
{
    int r;
    if (!opened) return err;
    if ((r = load("KP"))) return err + r + 1;
    out(room, F[0]); out(start, F[1]); seti(unit, N(2)); seti(len, N(3)); seti(stop, N(4)); out(cardno, F[5]);
    return 0;
}
int SDK_KPOpenCom(int port) { return op(port) ? 0 : 1; }
int SDK_KPCloseCom(void) { opened = 0; return 0; }
int SDK_KPScanReaderPort(int *port, int *id) { seti(port, cfgport()); seti(id, 1); return 0; }
int SDK_KPHotelAuthID(const char *sysid) { return 0; }
int SDK_KPWriteGuestCard(const char *room, const char *start, int unit, int len, int stop, char *cardno) { return kp_write(room, start, unit, len, stop, cardno, 20); }
int SDK_KPReadGuestCard(char *room, char *start, int *unit, int *len, int *stop, char *cardno) { return kp_read(room, start, unit, len, stop, cardno, 20); }
int SDK_KPClearGuestCard(void) { return opened ? wipe() : 20; }
int JK_XYOpenCom(int port) { return op(port) ? 0 : 20; }
int JK_XYCloseCom(void) { opened = 0; return 0; }
int JK_XYScanReaderPort(int *port, int *id) { return SDK_KPScanReaderPort(port, id); }
int JK_XYWriteGuestCard(const char *room, const char *start, int unit, int len, int stop, char *cardno) { return kp_write(room, start, unit, len, stop, cardno, 20); }
int JK_XYReadGuestCard(char *room, char *start, int *unit, int *len, int *stop, char *cardno) { return kp_read(room, start, unit, len, stop, cardno, 20); }
int JK_XYClearGuestCard(void) { return opened ? wipe() : 20; }
int HXSDK_GetReaderPort(int *port, int id) { return SDK_KPScanReaderPort(port, NULL); }
int HXSDK_OpenPort(int port) { return op(port) ? 0 : 20; }
int HXSDK_ClosePort(void) { opened = 0; return 0; }
int HXSDK_WriteGuestCard(const char *room, const char *start, int unit, int len, int stop, char *cardno, int beep) { return kp_write(room, start, unit, len, stop, cardno, 20); }
int HXSDK_ReadGuestCard(char *room, char *start, int *unit, int *len, int *stop, char *cardno, int beep) { return kp_read(room, start, unit, len, stop, cardno, 20); }
int HXSDK_ClearGuestCard(int beep) { return opened ? wipe() : 20; }
int MP_SDKGetReaderPort(void) { return cfgport(); }
int MP_SDKOpenPort(int port) { return op(port) ? 0 : 1; }
int MP_SDKClosePort(void) { opened = 0; return 0; }
int MP_SDKWriteGuestCard(int stop, const char *room, const char *start, const char *end, char *cardno)
{
    char b[16];
    if (!opened) return 1;
    snprintf(b, sizeof b, "%010d", ++serial); out(cardno, b);
    return save("MP", S(room), S(start), S(end), I(stop), b, NULL);
}
int MP_SDKReadGuestCard(int *stop, char *room, char *start, char *end, char *cardno)
{
    int r;
    if (!opened) return 1;
    if ((r = load("MP"))) return r + 1;
    out(room, F[0]); out(start, F[1]); out(end, F[2]); seti(stop, N(3)); out(cardno, F[4]);
    return 0;
}
int MP_SDKClearGuestCard(void) { return opened ? wipe() : 1; }

/* ---- MFDLL.dll: "B..|F..|R..|..." cards (027 055; 1 = OK, -1 no card, -3 foreign card, -6 port not open)
 *      and guest-card calls (048 078; 0 = OK) ---- */
int InitSoft(const char *path) { return 1; }
int MakeCardOpenPort(int port) { return op((short)port) ? 1 : -2; }   /* also MakeCard/HotelLock/LevelLock: 1 = OK */
int MakeCardClosePort(int port) { opened = 0; return 1; }
int GetCardNo(char *cardno) { char b[16]; snprintf(b, sizeof b, "%08X", UID); out(cardno, b); return 1; }
int MFDLL_makecard(int type, char *data) { return !opened ? -6 : save("MFDLL", data ? data : "", NULL) ? -5 : 1; }
int decodedata(char *data)
{
    int r = opened ? load("MFDLL") : 3;
    out(data, r ? "" : F[0]);
    if (r == 3) return -6;
    return r ? (r == 1 ? -1 : -3) : 1;
}
int CancleCard(char *cardno) { wipe(); return 1; }
int initconnect(const char *path) { return 0; }
int IssueGuestCard(const char *room, const char *more, const char *sub, const char *loss, const char *bgn, const char *end, const char *num)
{ return save("MFGUEST", S(room), S(more), S(sub), S(loss), S(bgn), S(end), S(num), NULL); }
int ReadGuestCard(char *room, char *more, char *sub, char *loss, char *bgn, char *end, char *num)
{
    int r = load("MFGUEST");
    if (r) return r + 3;
    out(room, F[0]); out(more, F[1]); out(sub, F[2]); out(loss, F[3]); out(bgn, F[4]); out(end, F[5]); out(num, F[6]);
    return 0;
}

/* ---- ICDLL.dll (070 071) ---- */
int init(int type, const char *path) { return 1; }
int OpenPort(void) { return 0; }
int ClosePort(void) { return 0; }
void _beep(void) { }
int GetDLLInfo(char *info) { out(info, "ICDLL stand-in"); return 0; }
int IssueCard(const char *room, const char *guest, const char *oper, int tloss, const char *bgn, const char *end)
{ return save("ICDLL", S(room), S(guest), S(oper), I(tloss), S(bgn), S(end), I(++serial), NULL); }
int ICDLL_ReadCard(char *room, char *owner, char *oper, char *bgn, char *end, char *num)
{
    int r = load("ICDLL");
    if (r) return r;
    out(room, F[0]); out(owner, F[1]); out(oper, F[2]); out(bgn, F[4]); out(end, F[5]); out(num, F[6]);
    return 0;
}
int ICDLL_CancelCard(const char *oper) { return wipe(); }

/* ---- CYRF32.dll (032) ---- */
int CYRF32_WriteCard(const char *hotel, const char *type, const char *id, const char *noc, const char *room, const char *begin, const char *end)
{ return save("CYRF", S(hotel), S(type), S(id), S(noc), S(room), S(begin), S(end), NULL); }
int CYRF32_ReadCard(const char *hotel, char *type, char *id, char *noc, char *room, char *begin, char *end)
{
    int r = load("CYRF");
    if (r) return r;
    if (strcmp(F[0], S(hotel))) return 3;
    out(type, F[1]); out(id, F[2]); out(noc, F[3]); out(room, F[4]); out(begin, F[5]); out(end, F[6]);
    return 0;
}

/* ---- mbt2005.dll (047): BOOL results ---- */
static int mbt_err;
int SetConfiguration(const char *dsn, const char *user, const char *pwd) { mbt_err = 0; return 1; }
int EncodeCard(const char *room, const char *in, const char *outt, const char *id, const char *memo)
{ mbt_err = 0; return save("MBT", S(room), S(in), S(outt), S(id), S(memo), I(++serial), NULL) == 0; }
int mbt2005_ReadCard(char *room, char *in, char *outt, char *memo, int *cardno)
{
    int r = load("MBT");
    mbt_err = r ? (r == 1 ? 20 : 8) : 0;     /* 20 卡片还未发行, 8 不是客人卡 */
    if (r) return 0;
    out(room, F[0]); out(in, F[1]); out(outt, F[2]); out(memo, F[4]); seti(cardno, N(5));
    return 1;
}
int mbt2005_CancelCard(int mandatory) { mbt_err = 0; wipe(); return 1; }
int RenewGuestInfo(const char *room) { return 1; }
int GetErrorStatus(int *code, char *text) { seti(code, mbt_err); out(text, mbt_err ? "error" : ""); return 1; }
int GetCardSnrAfterEncode(const char *snr) { return 1; }

/* ---- es200601.dll (036) ---- */
int OpenDatabase(const char *user, const char *pwd) { return 0; }
int CloseDatabase(void) { return 0; }
int WriteGuestCard2(const char *name, int type, const char *room, const char *begin, const char *end, int *cardno)
{ seti(cardno, ++serial); return save("ES2006", S(name), I(type), S(room), S(begin), S(end), I(serial), NULL); }
int ReadCardData(int *type, int *cardno) { int r = load("ES2006"); if (r) return r; seti(type, N(1)); seti(cardno, N(5)); return 0; }
int ReadCardData2(int *type, int *cardno, int *batch, int *room, void *begin, void *end)
{ int r = ReadCardData(type, cardno); if (!r) { seti(batch, 1); seti(room, N(2)); } return r; }
int WriteForbidCard(int *cardno) { seti(cardno, ++serial); return wipe(); }

/* ---- MakeCard.dll (037), HotelLock.dll (038), LevelLock.dll (046), Hotellock.dll (075): Int16, 1 = OK,
 *      -1 no card, -2 no reader, -3 not this system's card, -5 read/write failed, -6 port not open ---- */
short SelectDoorLockType(short type) { return 1; }
short SystemInitialization(void *a, void *b) { return 1; }
short NewCardInit(short *rom, short type) { return 1; }
short MakeGuestCard_EX(short *rom, short building, short *room, short *sdt, short *edt, int master, int air)
{
    char r[8]; int i;
    if (!opened) return -6;
    for (i = 0; i < 6 && room[i]; i++) r[i] = (char)room[i];
    r[i] = 0;
    return save("MAKECARD", I(building), r, shorts(sdt, 5), shorts(edt, 5), I(master), I(air), NULL) ? -5 : 1;
}
short MakeCard_MakeGuestCard(short *rom, short building, short *room, short *sdt, short *edt) { return MakeGuestCard_EX(rom, building, room, sdt, edt, 0, 0); }
/* GetCardInfoStr: fields separated by '\', the room is the sixth */
short GetCardInfoStr(char *info, short len)
{
    char b[256]; int r = load("MAKECARD");
    if (r) return r == 1 ? -1 : -3;
    snprintf(b, sizeof b, "Guest\\%08X\\%s\\%s\\%s\\%s", UID, F[0], F[2], F[3], F[1]);
    if (info && len > 0) { strncpy(info, b, len - 1); info[len - 1] = 0; }
    return 1;
}
short HotelLock_MakeGuestCard(short *rom, short *pass, short building, short *floor, short *district, short *room, short enov, short *flat, short *tw, short *start, short *end)
{ return !opened ? -6 : save("HOTELLOCK", I(building), shorts(room, 6), I(enov), shorts(flat, 1), shorts(start, 5), shorts(end, 5), NULL) ? -5 : 1; }
short HotelLock_ReadCard(short *rom, short *pass, short *building, short *floor, short *district, short *room, short *enov, short *flat, short *tw, short *start, short *end)
{
    int r;
    if (!opened) return -6;
    if ((r = load("HOTELLOCK"))) return r == 1 ? -1 : -3;
    if (building) *building = (short)N(0);
    unshorts(F[1], room, 6); if (enov) *enov = (short)N(2); unshorts(F[3], flat, 1); unshorts(F[4], start, 5); unshorts(F[5], end, 5);
    return 1;
}
short ClearCardData(short *rom) { return wipe() ? -5 : 1; }
short Hotellock_MakeGuestCard(short *rom, short *pass, short *building, short *floor, short *district, short *room, short *enov, short *flat, short *tw, short *start, short *end)
{ return save("HOTELLOCK2010", I(*building), I(*floor), I(*district), I(room[0]), I(*enov), I(flat[0]), I(*tw), shorts(start, 5), shorts(end, 5), NULL) ? -5 : 1; }
short Hotellock_ReadCard(short *rom, short *pass, short *building, short *floor, short *district, short *room, short *enov, short *flat, short *tw, short *start, short *end)
{
    int r = load("HOTELLOCK2010");
    if (r) return r == 1 ? -1 : -3;
    *building = (short)N(0); *floor = (short)N(1); *district = (short)N(2); room[0] = (short)N(3);
    *enov = (short)N(4); flat[0] = (short)N(5); *tw = (short)N(6); unshorts(F[7], start, 5); unshorts(F[8], end, 5);
    return 1;
}
short EncodeInit(const char *path) { return 1; }
short EncodeA0(const char *sn) { return 1; }
short EncodeExit(void) { return 1; }
short ReadSystemPas(unsigned char *code) { return 1; }
short MakeChiefCard_Ex(unsigned char *rom, unsigned char *end, int deadbolt) { return 1; }
short MakeGuestCard_Ex(unsigned char *rom, short building, unsigned char *room, unsigned char *start, unsigned char *end, int air, int coffer, int deadbolt)
{ return !opened ? -6 : save("LEVEL", I(building), cstr((char *)room, 6), cstr((char *)start, 12), cstr((char *)end, 12), I(air), I(coffer), I(deadbolt), NULL) ? -5 : 1; }
short LevelLock_MakeGuestCard(unsigned char *rom, short building, unsigned char *room, unsigned char *start, unsigned char *end, int air, int coffer)
{ return MakeGuestCard_Ex(rom, building, room, start, end, air, coffer, 0); }
short MakeBlankCard(unsigned char *rom) { return opened ? (wipe(), 1) : -6; }
short ReadRom(unsigned char *rom) { char b[17]; if (!opened) return -6; snprintf(b, sizeof b, "00000000%08X", UID); memcpy(rom, b, 16); return 1; }
short GetCardInformationStr(unsigned char lang, unsigned char *info) { return load("LEVEL") ? -1 : 1; }
short SystemRelease(void) { return 1; }
short GetBeep(void) { return 1; }

/* ---- rfdll.dll + hotel1.dll (041): KeyStruc is 24 bytes ---- */
static int handle_port;
void *auto_open(int *comno) { handle_port = cfgport(); seti(comno, handle_port); return (void *)(intptr_t)handle_port; }
int closecomm(void *h) { return 0; }                      /* also larkdll closecomm() */
int dv_beep(void *h, int beeps) { return 0; }
int strtohex(const char *src, unsigned char *dst, int len) { unhex(S(src), dst, len); return 0; }
int wrkey_t5557(void *h, unsigned char *key) { return !h || !pok((intptr_t)h) ? 0x20 : save("T5557KEY", hex(key, 24), NULL); }
int rdkey_t5557(void *h, unsigned char *key)
{
    int r;
    if (!h || !pok((intptr_t)h)) return 0x20;
    if ((r = load("T5557KEY"))) return r;
    unhex(F[0], key, 24);
    return 0;
}

/* ---- larkdll.dll (044, ';'-separated read) and Larkdll.dll (045, fixed columns) ---- */
int opencomm(int com) { return op(com) ? 0 : 1; }
int Lark_makecard(const char *room, const char *begin, const char *end, const char *a4, const char *a5, const char *a6, const char *pwd)
{ return !opened ? 1 : save("LARK", S(room), S(begin), S(end), S(a4), S(a5), S(a6), S(pwd), NULL); }
int readcard(char *buf, const char *pwd)
{
    char b[100]; int r;
    if (!opened) return 1;
    if ((r = load("LARK"))) return r + 1;
    snprintf(b, sizeof b, "%s;%s;%s;%s;%s", F[3], F[4], F[0], F[1], F[2]);
    out(buf, b);
    return 0;
}
int Larkdll_readcard(unsigned char *buf, const char *pwd)
{
    char b[100]; int r;
    if (!opened) return 1;
    if ((r = load("LARK"))) return r + 1;
    snprintf(b, sizeof b, "K%2.2s%2.2s%s%-12.12s%-12.12s", F[4], F[3], padl(F[0], 6), F[1], F[2]);  /* room in columns 5-10 */
    outn(buf, b, 100);
    return 0;
}
int deletecard(const char *pwd) { return opened ? wipe() : 1; }

/* ---- MF1_AnLock2009.dll (049) and MF1_Key2007.dll (050): 1 = OK, ReadCardInfo returns "a,b,c,..." ---- */
int UGA_ModiPSW(int com, unsigned char area, const char *oldp, const char *newp) { return pok(com) ? 1 : -1; }
int UGA_ReadCard(int com, unsigned char area, const char *psw, void *cardno, void *info) { return pok(com) ? 1 : -1; }
int UGA_WriteCard(int com, unsigned char area, const void *psw, const void *info) { return pok(com) ? 1 : -1; }
int MF1_AnLock2009_WriteGuestCard(int com, int type, int oldkey, int bak, int ts, int floorcode, int laycode, int room, int sub, int sdate, int stime, int edate, int etime, unsigned char area)
{ return !pok(com) ? -1 : save("MF1", I(type), I(ts), I(floorcode), I(laycode), I(room), I(sub), I(sdate), I(stime), I(edate), I(etime), NULL) ? 0 : 1; }
int MF1_Key2007_WriteGuestCard(int com, int type, int oldkey, int bak, int ts, int floorcode, int laycode, int room, int sub, const char *stime, const char *etime, unsigned char area)
{ return !pok(com) ? -1 : save("MF1", I(type), I(ts), I(floorcode), I(laycode), I(room), I(sub), S(stime), S(etime), NULL) ? 0 : 1; }
char *MF1_ReadCardInfo(int com, int type, unsigned char area)
{
    char b[FL]; int r;
    if (!pok(com)) return sdup("-1");
    if ((r = load("MF1"))) return sdup(r == 1 ? "0" : "-2");
    snprintf(b, sizeof b, "%s,%s,%s,%s,%s,%s,%s,%s,%s,%s", F[0], F[1], F[2], F[3], F[4], F[5], F[6], F[7], F[8], F[9]);
    return sdup(b);
}
int ClearCardInfo(int com, int type, unsigned char area) { return pok(com) ? (wipe(), 1) : -1; }

/* ---- T307 family: CardInfo structs kept whole (hex); 0 = OK, <0 or !=0 = error, GetLastErrno tells ---- */
static int t307_fail(int e) { lasterr = e; return -1; }
static int t307_create(const char *tag, int portok, const void *info, int size)
{ if (!portok) return t307_fail(2); lasterr = 0; return save(tag, hex(info, size), NULL); }
static int t307_read(const char *tag, int portok, void *info, int size)
{
    int r;
    if (!portok) return t307_fail(2);
    if ((r = load(tag))) return t307_fail(r == 1 ? 7 : 5);
    unhex(F[0], info, size); lasterr = 0;
    return 0;
}
static int t307_destroy(int portok) { if (!portok) return t307_fail(2); lasterr = 0; return wipe(); }
int GetLastErrno(void) { return lasterr; }
void StrErrno(int e, char *str, int len)
{
    static const char *m[] = { "OK", "invalid parameter", "cannot open port", "write timeout", "read timeout", "bad card data", "bad agent id", "no card" };
    if (str && len > 0) snprintf(str, len, "%s", e >= 0 && e < 8 ? m[e] : "failed");
}
/* libInvokeInterfaceT307V10.dll (009 061): CardInfo = 19 ints */
int T307V10_CreateGuestCard(const char *port, unsigned char *agent, void *info) { return t307_create("T307", pok_s(port), info, 76); }
int T307V10_ReadCardInfo(const char *port, void *info) { return t307_read("T307", pok_s(port), info, 76); }
int T307V10_DestroyGuestCard(const char *port, unsigned char *agent) { return t307_destroy(pok_s(port)); }
/* libInvokeInterfaceMF308V3.dll (051): + sector */
int MF308_CreateGuestCard(const char *port, int sector, unsigned char *agent, void *info) { return t307_create("T307", pok_s(port), info, 76); }
int MF308_ReadCardInfo(const char *port, int sector, void *info) { return t307_read("T307", pok_s(port), info, 76); }
int MF308_DestroyGuestCard(const char *port, int sector, unsigned char *agent) { return t307_destroy(pok_s(port)); }
/* InvokeInterface307.dll (060): CardInfo = uint + 12 ushort = 28 bytes */
int I307_CreateGuestCard(const char *port, unsigned char *agent, void *info) { return t307_create("T307S", pok_s(port), info, 28); }
int I307_ReadGuestCardInfo(const char *port, void *info) { return t307_read("T307S", pok_s(port), info, 28); }
int I307_DestroyGuestCard(const char *port, unsigned char *agent) { return t307_destroy(pok_s(port)); }
/* libInterfaceT307V10.dll (062, 76-byte CardInfo) and libInterfaceT307V9.dll (063, 28-byte CardInfo): driver handle */
static int drv_port[4];
void *DriverCreate(const char *pin, const char *reg, const char *port, unsigned flags)
{ static int n; if (!pok_s(port)) { lasterr = 2; return NULL; } n = (n + 1) % 4; drv_port[n] = (int)portnum(port); return &drv_port[n]; }
void DriverRefDeallocate(void *dref) { }
static int drv_ok(void *dref) { return dref && pok(*(int *)dref); }
int DrvV10_CreateGuestCard(void *dref, void *info) { return t307_create("T307", drv_ok(dref), info, 76); }
int DrvV10_ReadCardInfo(void *dref, void *info) { return t307_read("T307", drv_ok(dref), info, 76); }
int DrvV9_CreateGuestCard(void *dref, void *info) { return t307_create("T307S", drv_ok(dref), info, 28); }
int DrvV9_ReadGuestCardInfo(void *dref, void *info) { return t307_read("T307S", drv_ok(dref), info, 28); }
int Drv_DestroyGuestCard(void *dref) { return t307_destroy(drv_ok(dref)); }
/* libDriver_T5557-0.dll (059): CardInfo = 26 ints, port by name */
int T5557_WriteCard(const char *port, int sector, void *info) { return pok_s(port) ? save("T5557", hex(info, 104), NULL) : 2; }
int T5557_ReadCard(const char *port, int sector, void *info) { int r; if (!pok_s(port)) return 2; if ((r = load("T5557"))) return r + 5; unhex(F[0], info, 104); return 0; }
int ClearCard(const char *port, int sector) { return pok_s(port) ? wipe() : 2; }
int CheckInV2(const char *port, int sector, const char *addr, int rport, const char *user, const char *pwd, void *info) { return pok_s(port) ? 0 : 2; }
int T5557_CheckOut(const char *port, int sector, const char *addr, int rport, const char *user, const char *pwd, void *info) { return pok_s(port) ? wipe() : 2; }

/* ---- HUNERF.dll (052) ---- */
int KeyCard(int com, int cardno, int nblock, int encrypt, const char *cardpass, const char *syscode, const char *hotel, const char *pass, const char *addr,
            const char *sdin, const char *stin, const char *sdout, const char *stout, int level, int passmode, int addrmode, int addrqty, int timemode,
            int v8, int v16, int v24, int alwaysopen, int openbolt, int terminateold, int validtimes)
{ return !pok(com) ? 1 : save("HUNE", I(cardno), I(level), S(syscode), S(hotel), S(addr), S(sdin), S(stin), S(sdout), S(stout), NULL); }
int ReadMessage(int com, int nblock, int encrypt, int *cardno, int *type, int *level, const char *cardpass, const char *syscode, const char *addr, const char *sdatetime)
{
    int r;
    if (!pok(com)) return 1;
    if ((r = load("HUNE"))) return r + 1;
    seti(cardno, N(0)); seti(type, 9); seti(level, N(1));      /* 9 入住卡 */
    return 0;
}

/* ---- LockSDK.dll (057 079): 1 = OK ---- */
int TP_Configuration(short type) { return 1; }
int TP_MakeGuestCard(char *snr, const char *room, const char *in, const char *outt, short flags)
{ char b[16]; snprintf(b, sizeof b, "%08X", UID); out(snr, b); return save("TP", S(room), S(in), S(outt), I(flags), NULL) ? 5 : 1; }
int TP_ReadGuestCard(char *snr, char *room, char *in, char *outt)
{
    char b[16]; int r = load("TP");
    if (r) return r == 1 ? -1 : -3;      /* -1 no card, -3 invalid card */
    snprintf(b, sizeof b, "%08X", UID); out(snr, b); out(room, F[0]); out(in, F[1]); out(outt, F[2]);
    return 1;
}
int TP_CancelCard(char *snr) { char b[16]; snprintf(b, sizeof b, "%08X", UID); out(snr, b); wipe(); return 1; }
int TP_GetCardSnr(char *snr) { char b[16]; snprintf(b, sizeof b, "%08X", UID); out(snr, b); return 1; }

/* ---- Sqmicc.dll (058): 1 = OK, err text ---- */
unsigned char Sqmicc_WriteCard(unsigned char com, const char *data, char *err, int inte)
{ if (!pok(com)) { out(err, "串口打开失败"); return 0; } save("SQMICC", S(data), NULL); return 1; }
unsigned char Sqmicc_ReadCard(unsigned char com, char *data, char *err)
{
    int r;
    if (!pok(com)) { out(err, "串口打开失败"); return 0; }
    if ((r = load("SQMICC"))) { out(err, r == 1 ? "空白卡" : "非本系统卡"); return 0; }
    out(data, F[0]);
    return 1;
}

/* ---- AnLock_2012.dll (064): write "|Building..|Floor..|RC..|StartDT..|EndDT..", read a fixed-column record ---- */
static const char *key(const char *s, const char *k) { static char b[64]; const char *p = strstr(s, k); if (!p) return ""; p += strlen(k); snprintf(b, sizeof b, "%.*s", (int)strcspn(p, "|"), p); return b; }
int DLL_WriteCard(const char *s) { if (!s || !*s) { wipe(); return 1; } return save("ANLOCK", s, NULL) ? 4 : 1; }
int DLL_Read(char *sb)
{
    char b[128], st[20], en[20], bu[20], fl[20];
    if (load("ANLOCK")) { out(sb, ""); return 3; }
    strcpy(st, key(F[0], "|StartDT")); strcpy(en, key(F[0], "|EndDT")); strcpy(bu, key(F[0], "|Building")); strcpy(fl, key(F[0], "|Floor"));
    /* start(14) end(14) building(13) floor(13) room(4, columns 54-57) unlock(1) */
    snprintf(b, sizeof b, "%-14.14s%-14.14s%-13.13s%-13.13s%s%d", st, en, bu, fl, padl(key(F[0], "|RC"), 4), strstr(F[0], "|OpenUnLock") != NULL);
    out(sb, b);
    return 1;
}
int DLL_SendSms(const char *s, const char *rtn) { return 1; }

/* ---- icreader.dll (072): setword packs building/floor/room into hex bytes 1-3 ---- */
int beeps(const char *s) { return 1; }
int beep3s(const char *s) { return 1; }
int regthis(const char *a, const char *b) { return 1; }
char *setword(const char *type, const char *in, const char *outs, const char *lt, const char *un, const char *build, const char *floor, const char *room,
              const char *days, const char *begin, const char *l123, const char *dual, const char *info)
{
    char b[FL]; int bu = atoi(S(build)) & 0x7f, fl = atoi(S(floor)) & 0x7f, ro = atoi(S(room)) & 0x7f;
    unsigned char w[5] = { (unsigned char)(atoi(S(type)) << 4 | (atoi(S(in)) & 1) << 3 | (atoi(S(outs)) & 1) << 2 | (atoi(S(lt)) & 1) << 1 | (atoi(S(un)) & 1)),
                           (unsigned char)(bu >> 2), (unsigned char)((bu & 3) << 6 | fl >> 1), (unsigned char)((fl & 1) << 7 | ro), (unsigned char)atoi(S(days)) };
    snprintf(b, sizeof b, "%s%s%s%s%s", hex(w, 5), S(begin), S(l123), S(dual), S(info));
    return sdup(b);
}
int writeblock(const char *port, const char *data) { return pok_s(port) && !save("ICREADER", S(data), NULL); }
int readblock(const char *port, char *data) { if (!pok_s(port) || load("ICREADER")) return 0; out(data, F[0]); return 1; }

/* ---- btLock56.dll (028) ---- */
int btLock56_Write_Guest_Card(int rt, int ct, int port, int sector, int block, char *hotelid, char *pwd, int lockno, int ss, int es, int cardid, int sub, char *time)
{ return !pok(port) ? 1 : save("BT56", I(lockno), I(ss), I(es), I(cardid), I(sub), S(time), NULL); }
int btLock56_Read_Guest_Card(int rt, int ct, int port, int sector, int block, char *pwd, int *lockno, int *ss, int *es, int *cardid, int *sub, char *time)
{
    int r;
    if (!pok(port)) return 1;
    if ((r = load("BT56"))) return r + 1;
    seti(lockno, N(0)); seti(ss, N(1)); seti(es, N(2)); seti(cardid, N(3)); seti(sub, N(4)); out(time, F[5]);
    return 0;
}
int Read_Card(int rt, int ct, int port, int sector, int block, char *pwd, char *recv) { return pok(port) ? 0 : 1; }
int Write_Card(int rt, int ct, int port, int sector, int block, char *pwd, char *send) { return 0; }

/* ---- btlock57L.dll (029 030) ---- */
int btlock57L_Write_Guest_Card(int port, int rt, int sector, char *pwd, int cardno, int sn, int idx, const char *door, const char *suit, const char *pub, const char *begin, const char *end)
{ return !pok(port) ? 1 : save("BT57", I(cardno), I(sn), I(idx), S(door), S(suit), S(pub), S(begin), S(end), NULL); }
int btlock57L_Read_Guest_Card(int port, int rt, int sector, char *pwd, int *cardno, int *sn, int *idx, char *door, char *suit, char *pub, char *begin, char *end)
{
    int r;
    if (!pok(port)) return 1;
    if ((r = load("BT57"))) return r + 1;
    seti(cardno, N(0)); seti(sn, N(1)); seti(idx, N(2)); out(door, F[3]); out(suit, F[4]); out(pub, F[5]); out(begin, F[6]); out(end, F[7]);
    return 0;
}
int Reader_Alarm(int port, int rt, int count) { return 0; }
int SerialNo_FromNow(void) { return ++serial; }
int Write_Guest_Lift(int port, int rt, int sector, char *pwd, int cardno, int b, int e, int m, const char *begin, const char *end, char *lift) { return pok(port) ? 0 : 1; }
int Write_Guest_PowerSwitch(int port, int rt, int sector, const char *pwd, int cardno, int sex, const char *door, const char *name, const char *begin, const char *end, int type, const char *sysid) { return pok(port) ? 0 : 1; }
int Read_Guest_Lift(int port, int rt, int sector, const char *pwd, int b, int e, int *cardno, const char *begin, const char *end, const char *lift) { return pok(port) ? 0 : 1; }
int Read_Guest_PowerSwitch(int port, int rt, int sector, char *pwd, int *cardno, int sex, const char *name, const char *begin, const char *end, int type) { return pok(port) ? 0 : 1; }

/* ---- bwusbapi.dll (013 031): 50-byte key records ---- */
#define BW 50
int dev_openbuzz(int type) { return 0; }
int st_wrkeycard(int type, unsigned char *buff) { return save("BWUSB", cstr((char *)buff, BW), NULL); }
int st_rdkeycard(int type, unsigned char *buff) { int r = load("BWUSB"); if (r) return r == 1 ? 52 : 11; outn(buff, F[0], BW); return 0; }
int st_cancelkey(int type, int addr) { return wipe(); }
int bw50x_wrcard(int type, unsigned char *buff, unsigned char *cid) { return st_wrkeycard(type, buff); }
int bw50x_rdcard(int type, unsigned char *buff, unsigned char *cid) { return st_rdkeycard(type, buff); }
int bw50x_getid(int type, unsigned char *cid) { char b[9]; snprintf(b, sizeof b, "%08X", UID); outn(cid, b, 9); return 0; }
int bw50x_cancel_card(int type, unsigned char *cid) { return wipe(); }

/* ---- member card readers: ic_mwrf.dll (082) and mwrf32.dll (083) share one Mifare data block ---- */
static int dev_open;
void GetPlugName(char *name) { out(name, "ic_mwrf stand-in"); }
int GetPlugInfo(void) { return 0; }
int OpenDevice(const char *s) { return dev_open = !s || portnum(s) < 0 || pok_s(s); }
int CloseDevice(void) { dev_open = 0; return 0; }
int Read(char *buf, int max)
{
    if (!dev_open) return -1;
    if (max < 16) return -4;
    if (load("M1")) return -2;
    out(buf, cstr(F[0], 16));
    return 16;
}
int Write(const char *buf, int len) { return !dev_open ? -1 : save("M1", cstr(S(buf), len < 16 ? len : 16), NULL) ? -5 : len; }
int rf_init(short port, int baud) { return pok(port + 1) ? 3 : -1; }             /* port 0 = COM1 */
short rf_exit(int icdev) { return 0; }
short rf_get_status(int icdev, unsigned char *state) { outn(state, "MWRF32 stand-in", 16); return 0; }
short rf_load_key(int icdev, int mode, int secnr, unsigned char *key) { return icdev > 0 ? 0 : 1; }
short rf_card(int icdev, int mode, unsigned char *snr) { unsigned u = UID; if (icdev <= 0 || load("M1") == 1) return 1; memcpy(snr, &u, 4); return 0; }   /* 1: no card */
short rf_authentication(int icdev, int mode, int secnr) { return icdev > 0 ? 0 : 1; }
short rf_read(int icdev, int block, unsigned char *data)
{
    if (icdev <= 0) return 1;
    if (load("M1")) return 1;                               /* no card, or not a member card */
    outn(data, F[0], 16);
    return 0;
}
short rf_write(int icdev, int block, unsigned char *data) { return icdev <= 0 ? 1 : save("M1", cstr((char *)data, 16), NULL) ? 1 : 0; }
short rf_beep(int icdev, int msec) { return 0; }
short rf_halt(int icdev) { return 0; }
short hex_a(unsigned char *hx, unsigned char *asc, int len) { int i; for (i = 0; i < len; i++) sprintf((char *)asc + 2 * i, "%02X", hx[i]); return 0; }

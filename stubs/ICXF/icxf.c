/*
 * Stands in for ICXF#.dll, the driver of the lock and key programmer, and for the device on its
 * serial port: neither can be had here. Mono loads it for [DllImport("ICXF#.dll")] as libICXF#.so
 * beside Common.dll. One programmer answers on the port that ICXF_PORT names (COM3 when unset); it
 * keeps its lock number, key number, the key's locks with their date windows and its clock for the
 * life of the process. Strings it returns are allocated with malloc; Mono frees them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_LOCKS 100

struct lock_entry { int code[4]; char window[9]; };

static int is_open;
static int lock_code[4];
static int key_code[4];
static struct lock_entry locks[MAX_LOCKS];
static int lock_count;
static int clock_ready;
static time_t clock_offset; /* device time minus computer time */

static const char *device_port(void)
{
    const char *port = getenv("ICXF_PORT");
    return port && *port ? port : "COM3";
}

static int on_device(const char *port)
{
    return is_open && port && strcmp(port, device_port()) == 0;
}

static char *reply(const char *text)
{
    char *copy = malloc(strlen(text) + 1);
    strcpy(copy, text);
    return copy;
}

/* The 15-character block: four groups of up to three digits, each right-padded with spaces to
   three characters, separated by dots. Each group must be a number from 0 to 255. */
static int parse_block(const char *block, int code[4])
{
    if (strlen(block) < 15)
        return 0;
    for (int g = 0; g < 4; g++) {
        const char *p = block + g * 4;
        int value = 0, digits = 0, k = 0;
        for (; k < 3 && p[k] >= '0' && p[k] <= '9'; k++, digits++)
            value = value * 10 + (p[k] - '0');
        for (; k < 3 && p[k] == ' '; k++)
            ;
        if (digits == 0 || k != 3 || value > 255 || (g < 3 && p[3] != '.'))
            return 0;
        code[g] = value;
    }
    return 1;
}

/* The four groups as two hex digits each, then padding up to length characters. */
static char *code_reply(const int code[4], int length)
{
    char text[41];
    snprintf(text, sizeof text, "%02X%02X%02X%02X", code[0], code[1], code[2], code[3]);
    memset(text + 8, '0', length - 8);
    text[length] = '\0';
    return reply(text);
}

static int find_lock(const int code[4])
{
    for (int i = 0; i < lock_count; i++)
        if (memcmp(locks[i].code, code, sizeof locks[i].code) == 0)
            return i;
    return -1;
}

static time_t device_time(void)
{
    if (!clock_ready) {
        /* The device clock starts at 2000-01-01 00:00:00 until it is set. */
        struct tm start = { 0 };
        start.tm_year = 100;
        start.tm_mday = 1;
        start.tm_isdst = -1;
        clock_offset = mktime(&start) - time(NULL);
        clock_ready = 1;
    }
    return time(NULL) + clock_offset;
}

int wOpen(const char *port, const char *param)
{
    (void)param;
    if (port && strcmp(port, device_port()) == 0)
        is_open = 1;
    return port && strcmp(port, device_port()) == 0;
}

void wClose(void)
{
    is_open = 0;
}

char *ReadKeyLockFromCom(const char *port, int machine, const char *command)
{
    (void)machine;
    if (!on_device(port) || !command)
        return reply("");
    if (strncmp(command, "99", 2) == 0)
        return code_reply(lock_code, 16);
    if (strncmp(command, "a9", 2) == 0)
        return code_reply(key_code, 40);
    return reply("77");
}

char *SetKeyLockToCom(const char *port, int machine, const char *command)
{
    int code[4];
    (void)machine;
    if (!on_device(port) || !command)
        return reply("");
    if (strncmp(command, "d1", 2) == 0) {
        clock_offset = 0;
        clock_ready = 1;
        return reply("01");
    }
    if (strncmp(command, "ec", 2) == 0) {
        lock_count = 0;
        return reply("11");
    }
    if (strncmp(command, "98", 2) && strncmp(command, "a8", 2) && strncmp(command, "ea", 2) && strncmp(command, "ed", 2))
        return reply("77");
    if (!parse_block(command + 2, code))
        return reply("44");
    if (strncmp(command, "98", 2) == 0) {
        memcpy(lock_code, code, sizeof code);
        return code_reply(lock_code, 16);
    }
    if (strncmp(command, "a8", 2) == 0) {
        memcpy(key_code, code, sizeof code);
        return code_reply(key_code, 40);
    }
    int at = find_lock(code);
    if (strncmp(command, "ed", 2) == 0) {
        if (at < 0)
            return reply("00");
        locks[at] = locks[--lock_count];
        return reply("11");
    }
    /* "ea": the block is followed by the MMddMMdd window. */
    if (at >= 0) {
        snprintf(locks[at].window, sizeof locks[at].window, "%.8s", command + 17);
        return reply("12");
    }
    if (lock_count == MAX_LOCKS)
        return reply("00");
    memcpy(locks[lock_count].code, code, sizeof code);
    snprintf(locks[lock_count].window, sizeof locks[lock_count].window, "%.8s", command + 17);
    lock_count++;
    return reply("11");
}

/* ss mm hh dd ww MM yy from the device clock. */
char *ReadDateFromCom(const char *port, int machine)
{
    char text[32];
    (void)machine;
    if (!on_device(port))
        return reply("");
    time_t now = device_time();
    struct tm t;
    localtime_r(&now, &t);
    snprintf(text, sizeof text, "%02d%02d%02d%02d%02d%02d%02d", t.tm_sec, t.tm_min, t.tm_hour,
             t.tm_mday, t.tm_wday, t.tm_mon + 1, t.tm_year % 100);
    return reply(text);
}

/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * jobs.c: sending messages and errors to a job of evveVan.Engine (see jobs.h).
 */
#include <string.h>
#include "jobs.h"

int job_send(const job_link *l, int command, void *param)
{
    if (!l->fn) return 0;
    dtsMessage m = { command, 0, param };
    return l->fn(LOW(l->data), &m);
}

void job_error(const job_link *l, int code, const char *message, const char *arg1, const char *arg2)
{
    char *info = LOW(l->error_info);
    dts_error_callback fn;
    if (!info) return;
    memcpy(&fn, info + EI_HANDLER, sizeof fn);
    memcpy(info + EI_CODE, &code, sizeof code);
    memcpy(info + EI_MESSAGE, &message, sizeof message);
    memcpy(info + EI_ARG1, &arg1, sizeof arg1);
    memcpy(info + EI_ARG2, &arg2, sizeof arg2);
    if (fn) fn(info);
}

void job_put_date(unsigned char *p, time_t t)
{
    struct tm tm;
    memset(p, 0, 7);
    if (!t || !localtime_r(&t, &tm)) return;
    p[0] = (unsigned char)(tm.tm_year + 1900);
    p[1] = (unsigned char)((tm.tm_year + 1900) >> 8);
    p[2] = (unsigned char)(tm.tm_mon + 1);
    p[3] = (unsigned char)tm.tm_mday;
    p[4] = (unsigned char)tm.tm_hour;
    p[5] = (unsigned char)tm.tm_min;
    p[6] = (unsigned char)tm.tm_sec;
}

/*
 * A plain stand-in for the native evveVan engine (dten600): the entry points that evveVan.Engine
 * (evveVan.Engine) calls, doing the simplest honest thing for each. Here: the version, the
 * allocator of the memory it hands out and the strings it hands back; the jobs have theirs
 * (jobs_*.c).
 *
 * Handles are small positive integers, as evveVan.Engine keeps them in 4-byte slots.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include "core.h"

/* The core hands its blocks to evveVan.Engine, which keeps addresses in 4-byte slots: they come from
 * libwin32's allocator, below 2 GiB. */
extern void *new(unsigned int n);
extern void delete(void *p);
static void *low_alloc(size_t n) { return new((unsigned int)n); }
static void low_free(void *p) { delete(p); }
__attribute__((constructor)) static void use_low_allocator(void) { core_set_allocator(low_alloc, low_free); }

#define STANDIN_MAJOR 1
#define STANDIN_MINOR 0
#define STANDIN_BUILD 1

/* dtsVersionInfo as evveVan.Engine declares it (Types.Jobs.cs). */
struct dtsVersionInfo {
    int majorVersion;
    int minorVersion;
    int build;
};

void dtssVersionEx(struct dtsVersionInfo *info)
{
    info->majorVersion = STANDIN_MAJOR;
    info->minorVersion = STANDIN_MINOR;
    info->build = STANDIN_BUILD;
}

/* ---- Strings handed to the caller: a handle (CORE_H_STRING) to a NUL-terminated text. ------- */

int dtssStringGetLength(void *h)
{
    const char *s = core_handle_get((int)(intptr_t)h, CORE_H_STRING);
    return s ? (int)strlen(s) : 0;
}

int dtssStringGetText(void *h, char *buf, int size)
{
    const char *s = core_handle_get((int)(intptr_t)h, CORE_H_STRING);
    int n = s ? (int)strlen(s) : 0;
    if (size <= 0) return 0;
    if (n > size - 1) n = size - 1;
    if (n) memcpy(buf, s, n);
    buf[n] = 0;
    return n;
}

void dtssStringDelete(void *h)
{
    char *s = core_handle_get((int)(intptr_t)h, CORE_H_STRING);
    if (!s) return;
    core_handle_drop((int)(intptr_t)h);
    core_free(s);
}

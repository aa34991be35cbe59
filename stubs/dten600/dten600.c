/*
 * A plain stand-in for the native evveVan engine (dten600): the entry points that part 001
 * (evveVan.Engine) calls, doing the simplest honest thing for each. For now: the version, the
 * search-results objects and the strings the engine hands back; the jobs add theirs.
 *
 * Handles are small positive integers, as part 001 keeps them in 4-byte slots.
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>
#include <string.h>
#include "core.h"

#define STANDIN_MAJOR 1
#define STANDIN_MINOR 0
#define STANDIN_BUILD 1

/* dtsVersionInfo as part 001 declares it (Types.Jobs.cs). */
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

/* ---- Search results: a list of items, up to maxCount. ---------------------------------- */

struct results {
    int maxCount;
    int flags;
    int count;
};

#define MAX_HANDLES 4096
static struct results *results_table[MAX_HANDLES];
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;

void *dtsSR_Alloc(int maxCount, int flags)
{
    struct results *r = calloc(1, sizeof *r);
    r->maxCount = maxCount;
    r->flags = flags;
    pthread_mutex_lock(&table_lock);
    for (int h = 1; h < MAX_HANDLES; h++) {
        if (results_table[h] == NULL) {
            results_table[h] = r;
            pthread_mutex_unlock(&table_lock);
            return (void *)(intptr_t)h;
        }
    }
    pthread_mutex_unlock(&table_lock);
    free(r);
    return NULL;
}

void dtsSR_Free(void *handle)
{
    intptr_t h = (intptr_t)handle;
    if (h <= 0 || h >= MAX_HANDLES)
        return;
    pthread_mutex_lock(&table_lock);
    free(results_table[h]);
    results_table[h] = NULL;
    pthread_mutex_unlock(&table_lock);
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

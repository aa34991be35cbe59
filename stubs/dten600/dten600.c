/*
 * A plain stand-in for the native evveVan engine (dten600): the entry points that part 001
 * (evveVan.Engine) calls, doing the simplest honest thing for each. For now: the version and the
 * search-results objects; the jobs add theirs.
 *
 * Handles are small positive integers, as part 001 keeps them in 4-byte slots.
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>
#include "core.h"

/* The core hands its blocks to part 001, which keeps addresses in 4-byte slots: they come from
 * libwin32's allocator, below 2 GiB. */
extern void *new(unsigned int n);
extern void delete(void *p);
static void *low_alloc(size_t n) { return new((unsigned int)n); }
static void low_free(void *p) { delete(p); }
__attribute__((constructor)) static void use_low_allocator(void) { core_set_allocator(low_alloc, low_free); }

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

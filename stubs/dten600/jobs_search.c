/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * jobs_search.c: the search entry points that evveVan.Engine calls over the core (core.h): the search
 * job (dtssDoSearchJob), search results (dtsSR_*), doc-id filters (dtsSF_*, dtssIntArray*), word
 * lists (dtsWLB_*) and the index cache (dtsIndexCache_*), with the structs laid out as evveVan.Engine
 * declares them (evveVan/src/Types*.cs). Engine objects are small handles (core_handle_new).
 * While it searches, the job's callback gets the index and file being searched, each item found
 * (which it may veto) and the progress; its answer stops the search. Errors go to the job's error
 * info.
 */
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "core.h"
#include "jobs.h"

#define HANDLE(h) ((int)(intptr_t)(h))
#define TO_HANDLE(h) ((void *)(intptr_t)(h))
#define LOW_SLOT(p) ((uint32_t)(uintptr_t)(p))

struct __attribute__((packed)) dtsSearchJob {      /* at DSearchJob+460 */
    int32_t structSize;
    int32_t reserved4;
    dts_callback pReportCallBack;                   /* 8 */
    uint32_t pReportData;                           /* 16 */
    uint32_t errorHandler;                          /* 20 */
    uint32_t request;                               /* 24 */
    uint32_t indexesToSearch, foldersToSearch, includeFilters, excludeFilters;   /* 28.. */
    int32_t results;                                /* 44: results handle, out */
    int32_t wantResultsAsFilter;                    /* 48 */
    int32_t resultsAsFilter;                        /* 52: filter handle, out */
    uint32_t booleanConditions, fileConditions, fieldWeights;   /* 56..: ignored */
    int32_t unindexedSearchFlags;                   /* 68: ignored */
    char reserved72[3194 - 72];
    int16_t maxFilesToRetrieve16;                   /* 3194 */
    int16_t autoStopLimit;                          /* 3196 */
    int16_t searchFlags16;                          /* 3198 */
    int16_t fuzziness;                              /* 3200 */
    int32_t timeoutSeconds;                         /* 3202 */
    int32_t searchFlags;                            /* 3206 */
    uint32_t searchFilter;                          /* 3210: filter handle */
    int32_t reserved3214;
    int32_t maxFilesToRetrieve;                     /* 3218 */
    char reserved3222[3242 - 3222];
    uint32_t indexCache;                            /* 3242: index cache handle */
    char reserved3246[3254 - 3246];
};
_Static_assert(sizeof(struct dtsSearchJob) == 3254, "dtsSearchJob");
_Static_assert(offsetof(struct dtsSearchJob, maxFilesToRetrieve16) == 3654 - 460, "dtsSearchJob shorts");
_Static_assert(offsetof(struct dtsSearchJob, indexCache) == 3702 - 460, "dtsSearchJob cache");

/* Search messages: a dtsMessage, then a text, three numbers and the job's answer. */
enum { DTSN_SEARCH_FOUND = 20, DTSN_SEARCHING_INDEX = 21, DTSN_SEARCHING_FILE = 22, DTSN_SEARCH_PROGRESS = 23 };
typedef struct __attribute__((packed)) {
    dtsMessage head;
    const char *text;                               /* 16 */
    int32_t arg1, arg2, arg3;                       /* 24.. */
    int32_t result;                                 /* 36: nonzero vetoes a found item */
} search_message;
_Static_assert(sizeof(search_message) == 40, "search message");

struct __attribute__((packed)) dtsSearchResultsItem {
    int32_t structSize, whichIndex;
    uint32_t filename, title, displayName, location, shortName;                 /* 8.. */
    int32_t wordCount, size, indexedBy, hitCount, score, scorePercent;          /* 28.. */
    char reserved52;
    unsigned char modifiedDate[7], createdDate[7];  /* 53, 60: year (16 bits), month .. second */
    int32_t typeId, docId, phraseCount;             /* 67.. */
    uint32_t retrievedFrom, synopsis, hitStrings, extendedHitInfo;              /* 79.. */
    char reserved95[151 - 95];
    uint32_t userFields;                            /* 151: name, value, ..., "" */
    char reserved155[183 - 155];
    uint32_t hits;                                  /* 183: word positions */
    char reserved187[3];
};
_Static_assert(sizeof(struct dtsSearchResultsItem) == 190, "dtsSearchResultsItem");
_Static_assert(offsetof(struct dtsSearchResultsItem, userFields) == 151, "dtsSearchResultsItem fields");

struct __attribute__((packed)) dtsSearchProgressInfo {
    int32_t structSize, updateType;
    uint32_t indexPath, fileName, fileType, openFailMessage;
    int32_t fileSize, wordCount, typeId, fileFlags;
    int32_t filesToSearch, filesSearched, totalHitCount, totalFileCount;
};
_Static_assert(sizeof(struct dtsSearchProgressInfo) == 56, "dtsSearchProgressInfo");

/* Double-NUL list -> array of pointers into it (malloc'd). */
static const char **split_list(const char *list, int *n)
{
    const char **v = NULL;
    *n = 0;
    for (const char *s = list; s && *s; s += strlen(s) + 1) {
        v = realloc(v, (*n + 1) * sizeof *v);
        v[(*n)++] = s;
    }
    return v;
}

/* ---- search results ---- */
typedef struct {
    core_results *r;
    int search_flags;
    char *location;             /* of the item last read by dtsSR_GetDocInfo */
} results_obj;

static int results_handle(core_results *r, int search_flags)
{
    results_obj *o = calloc(1, sizeof *o);
    o->r = r;
    o->search_flags = search_flags;
    int h = core_handle_new(CORE_H_RESULTS, o);
    if (!h) {
        core_results_free(r);
        free(o);
    }
    return h;
}

static results_obj *results_of(void *h) { return core_handle_get(HANDLE(h), CORE_H_RESULTS); }
core_results *job_results(void *h) { results_obj *o = results_of(h); return o ? o->r : NULL; }

void *dtsSR_Alloc(int maxCount, int flags)
{
    return TO_HANDLE(results_handle(core_results_new(), flags));
}

void dtsSR_Free(void *h)
{
    results_obj *o = results_of(h);
    if (!o) return;
    core_handle_drop(HANDLE(h));
    core_results_free(o->r);
    core_free(o->location);
    free(o);
}

void dtsSR_GetCounts(void *h, int *itemCount, int *totalHits, int *totalFiles)
{
    results_obj *o = results_of(h);
    *itemCount = o ? o->r->count : 0;
    *totalHits = o ? o->r->total_hits : 0;
    *totalFiles = o ? o->r->total_files : 0;
}

int dtsSR_GetSearchFlags(void *h, int *flags, int *flags2)
{
    results_obj *o = results_of(h);
    *flags = o ? o->search_flags : 0;
    *flags2 = 0;
    return o ? 0 : -1;
}

void dtsSR_GetSearchRequest(void *h, char *buf, int size)
{
    results_obj *o = results_of(h);
    if (size <= 0) return;
    snprintf(buf, size, "%s", o && o->r->request ? o->r->request : "");
}

static const core_result_item *item_at(void *h, int i, results_obj **po)
{
    results_obj *o = results_of(h);
    if (po) *po = o;
    return o && i >= 0 && i < o->r->count ? &o->r->items[i] : NULL;
}

static const char *short_name(const char *name)
{
    const char *s = name;
    for (const char *p = name; *p; p++)
        if (*p == '/' || *p == '\\') s = p + 1;
    return s;
}

/* Item i into a dtsSearchResultsItem (its texts stay owned by the results). */
int dtsSR_GetDocInfo(void *h, int i, struct dtsSearchResultsItem *item)
{
    results_obj *o;
    const core_result_item *it = item_at(h, i, &o);
    struct dtsSearchResultsItem d;
    if (!it) return -1;
    size_t size = item->structSize > 0 && (size_t)item->structSize < sizeof d ? (size_t)item->structSize : sizeof d;
    const char *name = it->name ? it->name : "", *shortName = short_name(name);
    int best = 0;                             /* the score is the hit count */
    for (int k = 0; k < o->r->count; k++)
        if (o->r->items[k].hit_count > best) best = o->r->items[k].hit_count;
    core_free(o->location);
    o->location = core_memdup(name, shortName - name);
    memset(&d, 0, sizeof d);
    d.structSize = (int32_t)size;
    d.whichIndex = it->which_index;
    d.filename = LOW_SLOT(it->name);
    d.title = LOW_SLOT(it->title);
    d.displayName = LOW_SLOT(it->display_name);
    d.location = LOW_SLOT(o->location);
    d.shortName = LOW_SLOT(shortName);
    d.wordCount = it->word_count;
    d.size = (int32_t)it->size;
    d.hitCount = it->hit_count;
    d.score = it->hit_count;
    d.scorePercent = best ? it->hit_count * 100 / best : 0;
    job_put_date(d.modifiedDate, it->modified);
    job_put_date(d.createdDate, it->created);
    d.typeId = it->type;
    d.docId = it->doc_id;
    d.retrievedFrom = LOW_SLOT(it->index_path);
    d.userFields = LOW_SLOT(it->fields);
    d.hits = LOW_SLOT(it->hits);
    memcpy(item, &d, size);
    return 0;
}

/* Name/value strings of item i, each NUL-terminated, then a NUL. */
int dtsSR_GetDocInfoStrings(void *h, int i, char *buf, int size)
{
    const core_result_item *it = item_at(h, i, NULL);
    core_buf b = { 0 };
    char num[32];
    if (size < 2) return -1;
    buf[0] = buf[1] = 0;
    if (!it) return -1;
#define PAIR(n, v) (core_buf_add(&b, n, strlen(n) + 1), core_buf_add(&b, v, strlen(v) + 1))
    PAIR("Filename", it->name ? it->name : "");
    PAIR("Title", it->title ? it->title : "");
    snprintf(num, sizeof num, "%lld", (long long)it->size);
    PAIR("Size", num);
    snprintf(num, sizeof num, "%d", it->hit_count);
    PAIR("HitCount", num);
    for (const char *f = it->fields; f && *f; f += strlen(f) + 1)
        core_buf_add(&b, f, strlen(f) + 1);
#undef PAIR
    size_t n;
    char *s = core_buf_take(&b, &n);
    if (n + 1 > (size_t)size) n = 0;          /* does not fit: nothing */
    memcpy(buf, s, n);
    buf[n] = 0;
    core_free(s);
    return (int)n;
}

/* ---- int arrays (dtssIntArray*) ---- */
typedef struct {
    int n;
    int *items;
} int_array;

int dtssIntArrayGetLength(void *h)
{
    int_array *a = core_handle_get(HANDLE(h), CORE_H_OTHER);
    return a ? a->n : -1;
}

int dtssIntArrayGetItems(void *h, int *dest, int n)
{
    int_array *a = core_handle_get(HANDLE(h), CORE_H_OTHER);
    if (!a) return -1;
    if (n > a->n) n = a->n;
    if (n > 0) memcpy(dest, a->items, n * sizeof(int));
    return n;
}

void dtssIntArrayDelete(void *h)
{
    int_array *a = core_handle_get(HANDLE(h), CORE_H_OTHER);
    if (!a) return;
    core_handle_drop(HANDLE(h));
    core_free(a->items);
    free(a);
}

/* ---- filters ---- */
static core_filter *filter_of(void *h) { return core_handle_get(HANDLE(h), CORE_H_FILTER); }

static void *filter_handle(core_filter *f)
{
    int h = f ? core_handle_new(CORE_H_FILTER, f) : 0;
    if (!h) core_filter_free(f);
    return TO_HANDLE(h);
}

void *dtsSF_Alloc(void) { return filter_handle(core_filter_new()); }

void dtsSF_Free(void *h)
{
    core_filter *f = filter_of(h);
    if (!f) return;
    core_handle_drop(HANDLE(h));
    core_filter_free(f);
}

void *dtsSF_Copy(void *h)
{
    core_filter *f = filter_of(h);
    return f ? filter_handle(core_filter_copy(f)) : NULL;
}

int dtsSF_AddIndex(void *h, const char *path)
{
    core_filter *f = filter_of(h);
    return f && path ? core_filter_add_index(f, path) : -1;
}

int dtsSF_GetIndexCount(void *h)
{
    core_filter *f = filter_of(h);
    return f ? f->n : -1;
}

void dtsSF_SelectAll(void *h, int which)
{
    core_filter *f = filter_of(h);
    if (f) core_filter_select_all(f, which);
}

void dtsSF_SelectNone(void *h, int which)
{
    core_filter *f = filter_of(h);
    if (f) core_filter_select_none(f, which);
}

void dtsSF_SelectItems(void *h, int which, unsigned first, unsigned last, int on)
{
    core_filter *f = filter_of(h);
    if (f) core_filter_select_range(f, which, first, last, on);
}

void dtsSF_And(void *h, void *other)
{
    core_filter *f = filter_of(h), *o = filter_of(other);
    if (f && o) core_filter_and(f, o);
}

void dtsSF_Or(void *h, void *other)
{
    core_filter *f = filter_of(h), *o = filter_of(other);
    if (f && o) core_filter_or(f, o);
}

void dtsSF_AndNot(void *h, void *other)
{
    core_filter *f = filter_of(h), *o = filter_of(other);
    if (f && o) core_filter_and_not(f, o);
}

int dtsSF_Equals(void *h, void *other)
{
    core_filter *f = filter_of(h), *o = filter_of(other);
    return f && o && core_filter_equals(f, o);
}

void *dtsSF_GetItems(void *h, int which)
{
    core_filter *f = filter_of(h);
    int_array *a = calloc(1, sizeof *a);
    a->n = -1;
    if (f) a->items = core_filter_items(f, which, &a->n);
    int ah = core_handle_new(CORE_H_OTHER, a);
    if (!ah) {
        core_free(a->items);
        free(a);
    }
    return TO_HANDLE(ah);
}

int dtsSF_Write(void *h, const char *file)
{
    core_filter *f = filter_of(h);
    return f && file && core_filter_write(f, file) == CORE_OK ? 0 : -1;
}

void *dtsSF_Read(const char *file)
{
    core_filter *f = NULL;
    return file && core_filter_read(file, &f) == CORE_OK ? filter_handle(f) : NULL;
}

/* ---- index cache ---- */
static core_cache *cache_of(void *h) { return core_handle_get(HANDLE(h), CORE_H_CACHE); }

/* struct dtsIndexCacheOptions { int autoReopenTime, autoCloseTime; } */
/* struct dtsIndexCacheStatus { int openIndexCount, inUseCount; } */

void *dtsIndexCache_Alloc(int maxCount, int flags)
{
    (void)flags;
    core_cache *c = core_cache_new(maxCount);
    int h = core_handle_new(CORE_H_CACHE, c);
    if (!h) core_cache_free(c);
    return TO_HANDLE(h);
}

void dtsIndexCache_Free(void *h)
{
    core_cache *c = cache_of(h);
    if (!c) return;
    core_handle_drop(HANDLE(h));
    core_cache_free(c);
}

void dtsIndexCache_SetOptions(void *h, const int *options)
{
    core_cache *c = cache_of(h);
    if (c) core_cache_set_options(c, options[0], options[1]);
}

void dtsIndexCache_GetStatus(void *h, int *status)
{
    core_cache *c = cache_of(h);
    status[0] = status[1] = 0;
    if (c) core_cache_status(c, &status[0], &status[1]);
}

/* ---- word lists ---- */
typedef struct {
    core_wordlist *wl;
    int last_error;
} wordlist_obj;

static wordlist_obj *wordlist_of(void *h) { return core_handle_get(HANDLE(h), CORE_H_WORDLIST); }

void *dtsWLB_Alloc(void)
{
    wordlist_obj *o = calloc(1, sizeof *o);
    o->wl = core_wl_new();
    int h = core_handle_new(CORE_H_WORDLIST, o);
    if (!h) {
        core_wl_free(o->wl);
        free(o);
    }
    return TO_HANDLE(h);
}

void dtsWLB_Free(void *h)
{
    wordlist_obj *o = wordlist_of(h);
    if (!o) return;
    core_handle_drop(HANDLE(h));
    core_wl_free(o->wl);
    free(o);
}

int dtsWLB_OpenIndex(void *h, const char *path)
{
    wordlist_obj *o = wordlist_of(h);
    if (!o) return CORE_ER_INVALID_HANDLE;
    return o->last_error = path ? core_wl_open(o->wl, path) : CORE_ER_ACC_INDEX;
}

void dtsWLB_CloseIndex(void *h)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) core_wl_close(o->wl);
}

void dtsWLB_SetFlags(void *h, int flags)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) o->wl->flags = flags;
}

void dtsWLB_SetSearchFilter(void *h, void *filter)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) core_wl_set_filter(o->wl, filter_of(filter));
}

void dtsWLB_ListWords(void *h, const char *cursorWord, int range)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) o->last_error = core_wl_list_words(o->wl, cursorWord, range);
}

void dtsWLB_ListMatchingWords(void *h, const char *toMatch, int maxWords, int searchFlags, int fuzziness)
{
    wordlist_obj *o = wordlist_of(h);
    (void)searchFlags;
    (void)fuzziness;
    if (o) o->last_error = core_wl_list_matching(o->wl, toMatch, maxWords);
}

void dtsWLB_ListFields(void *h, int maxCount)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) o->last_error = core_wl_list_fields(o->wl, maxCount);
}

void dtsWLB_ListFieldValues(void *h, const char *field, const char *toMatch, int maxWords)
{
    wordlist_obj *o = wordlist_of(h);
    if (o) o->last_error = core_wl_list_field_values(o->wl, field, toMatch, maxWords);
}

int dtsWLB_GetCount(void *h)
{
    wordlist_obj *o = wordlist_of(h);
    return o ? o->wl->n : 0;
}

int dtsWLB_GetLastError(void *h)
{
    wordlist_obj *o = wordlist_of(h);
    return o ? o->last_error : CORE_ER_INVALID_HANDLE;
}

static const core_wl_entry *entry_at(void *h, int i)
{
    wordlist_obj *o = wordlist_of(h);
    return o && i >= 0 && i < o->wl->n ? &o->wl->items[i] : NULL;
}

void dtsWLB_GetWord2(void *h, int i, char *buf, int size, int *count, int *docCount)
{
    const core_wl_entry *e = entry_at(h, i);
    if (size > 0) snprintf(buf, size, "%s", e ? e->word : "");
    *count = e ? e->count : 0;
    *docCount = e ? e->doc_count : 0;
}

void dtsWLB_GetField(void *h, int i, char *buf, int size)
{
    const core_wl_entry *e = entry_at(h, i);
    if (size > 0) snprintf(buf, size, "%s", e ? e->field : "");
}

/* SortFlags: 1 by word, 2 by count, 4 by document count, 8 descending. */
unsigned char dtsWLB_Sort(void *h, int how)
{
    wordlist_obj *o = wordlist_of(h);
    if (!o) return 0;
    core_wl_sort(o->wl, how);
    return 1;
}

/* ---- the search job ---- */
typedef struct {
    job_link link;
    int files_to_search, files_searched;
    int abort;                  /* AbortValue given back by the job */
    time_t deadline;            /* 0 = no time limit */
    int timed_out;
    struct dtsSearchResultsItem *item;          /* of the messages (low memory) */
    struct dtsSearchProgressInfo *progress;
} search_run;

/* Sends one message, and then the progress after it; the job's answer is an AbortValue. */
static int send_message(search_run *run, search_message *m, const char *index, const char *file,
                        int total_files, int total_hits)
{
    if (!run->link.fn) return CORE_CONTINUE;
    int v = run->link.fn(LOW(run->link.data), &m->head);
    struct dtsSearchProgressInfo *p = run->progress;
    memset(p, 0, sizeof *p);
    p->structSize = sizeof *p;
    p->updateType = m->head.command;
    p->indexPath = LOW_SLOT(index);
    p->fileName = LOW_SLOT(file);
    if (m->head.command == DTSN_SEARCH_FOUND) {
        p->fileSize = run->item->size;
        p->wordCount = run->item->wordCount;
    }
    p->filesToSearch = run->files_to_search;
    p->filesSearched = run->files_searched;
    p->totalHitCount = total_hits;
    p->totalFileCount = total_files;
    int v2 = job_send(&run->link, DTSN_SEARCH_PROGRESS, p);
    return v ? v : v2;
}

/* Checks the time limit and a cancel; nonzero = stop. */
static int stopped(search_run *run)
{
    if (!run->abort && run->deadline && time(NULL) >= run->deadline) run->timed_out = 1;
    return run->abort || run->timed_out;
}

static int on_index(void *user, const char *path)
{
    search_run *run = user;
    if (stopped(run)) return CORE_CANCEL;
    char *text = core_strdup(path);
    search_message m = { .head.command = DTSN_SEARCHING_INDEX, .text = text };
    int v = send_message(run, &m, text, NULL, 0, 0);
    core_free(text);
    if (v < 0) run->abort = v;
    return stopped(run) ? CORE_CANCEL : CORE_CONTINUE;
}

static int on_file(void *user, const char *name, int files_to_do)
{
    search_run *run = user;
    if (stopped(run)) return CORE_CANCEL;
    char *text = core_strdup(name);
    run->files_to_search = files_to_do;
    run->files_searched++;
    search_message m = { .head.command = DTSN_SEARCHING_FILE, .text = text, .arg1 = run->files_to_search,
                         .arg2 = run->files_searched };
    int v = send_message(run, &m, NULL, text, 0, 0);
    core_free(text);
    if (v < 0) run->abort = v;
    return stopped(run) ? CORE_CANCEL : CORE_CONTINUE;
}

/* A found item goes to the job, which may veto it. */
static int on_found(void *user, const core_result_item *it, int total_files, int total_hits)
{
    search_run *run = user;
    core_results one = { .count = 1, .items = (core_result_item *)it };
    results_obj o = { .r = &one };
    int h = core_handle_new(CORE_H_RESULTS, &o);
    if (!run->link.fn || !h) {
        core_handle_drop(h);
        return 0;
    }
    memset(run->item, 0, sizeof *run->item);
    dtsSR_GetDocInfo(TO_HANDLE(h), 0, run->item);
    search_message m = { .head.command = DTSN_SEARCH_FOUND, .head.ptrParam = run->item, .text = it->name,
                         .arg1 = total_files, .arg2 = total_hits, .arg3 = it->hit_count };
    int v = send_message(run, &m, it->index_path, it->name, total_files, total_hits);
    core_handle_drop(h);
    core_free(o.location);
    if (v < 0) run->abort = v;
    stopped(run);
    return m.result;
}

void dtssDoSearchJob(struct dtsSearchJob *job, short *result)
{
    search_run run = { .link = { job->pReportCallBack, job->pReportData, job->errorHandler } };
    int nindexes, nfolders, ninclude, nexclude;
    const char **indexes = split_list(LOW(job->indexesToSearch), &nindexes);
    const char **folders = split_list(LOW(job->foldersToSearch), &nfolders);
    const char **include = split_list(LOW(job->includeFilters), &ninclude);
    const char **exclude = split_list(LOW(job->excludeFilters), &nexclude);
    int max_files = job->maxFilesToRetrieve ? job->maxFilesToRetrieve : job->maxFilesToRetrieve16;
    core_results *r = NULL;

    run.deadline = job->timeoutSeconds > 0 ? time(NULL) + job->timeoutSeconds : 0;
    run.item = core_alloc(sizeof *run.item);
    run.progress = core_alloc(sizeof *run.progress);
    job->results = 0;
    job->resultsAsFilter = 0;

    core_search_spec s = {
        .request = job->request ? LOW(job->request) : "",
        .indexes = indexes, .nindexes = nindexes,
        .folders = folders, .nfolders = nfolders,
        .include = include, .ninclude = ninclude,
        .exclude = exclude, .nexclude = nexclude,
        .filter = core_handle_get(job->searchFilter, CORE_H_FILTER),
        .cache = core_handle_get(job->indexCache, CORE_H_CACHE),
        .max_files = max_files > 0 ? max_files : 1,
        .auto_stop = job->autoStopLimit,
        .user = &run, .on_index = on_index, .on_file = on_file, .on_found = on_found
    };
    int err = core_search(&s, &r);
    if (err == CORE_ER_INTERRUPTED && run.abort != CORE_CANCEL_NOW) {
        /* a timeout or a cancel (not a cancel now): what was found stays */
        if (run.abort) job_error(&run.link, err, core_last_error(), NULL, NULL);
        else job_error(&run.link, 13, "The search timed out", NULL, NULL);       /* dtsErTimeout */
        err = CORE_OK;
    }
    if (err) {
        job_error(&run.link, err, core_last_error(), NULL, NULL);
        core_results_free(r);
        r = NULL;
    }
    if (r && max_files <= 0) {                  /* MaxFilesToRetrieve 0: no items, only the counts */
        core_results *e = core_results_new();
        e->request = core_strdup(r->request);
        e->total_files = r->total_files;
        e->total_hits = r->total_hits;
        core_results_free(r);
        r = e;
    }
    if (r && job->wantResultsAsFilter)
        job->resultsAsFilter = HANDLE(filter_handle(core_results_to_filter(r, indexes, nindexes)));
    if (r) job->results = results_handle(r, job->searchFlags);
    core_free(run.item);
    core_free(run.progress);
    free(indexes);
    free(folders);
    free(include);
    free(exclude);
    if (result) *result = (short)err;
}

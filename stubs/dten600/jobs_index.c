/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * jobs_index.c: the index entry points that evveVan.Engine calls (dtssDoIndexJob, dtssMergeIndexes,
 * dtssVerifyIndex, dtssListIndex) over the core (core.h), with the job structs
 * laid out as evveVan.Engine declares them (evveVan/src/Types.cs). Progress goes to the job's
 * callback as dtsIndexProgressInfo, dtsMergeStatusInfo or dtsVerifyStatusInfo messages, whose
 * answer stops the job; errors go to the job's error info. An index job with a data source
 * (dtsDataSource) also indexes the documents it hands over, read from their input streams.
 */
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "core.h"
#include "jobs.h"

struct __attribute__((packed)) dtsIndexJob {        /* at DIndexJob+504 */
    int32_t structSize;
    int32_t reserved4;
    dts_callback pReportCallBack;                   /* 8 */
    uint32_t pReportData;                           /* 16 */
    int32_t reserved20;
    uint32_t errorHandler;                          /* 24 */
    int32_t reserved28;
    uint32_t indexPath, tempFileDir, toRemoveListName, toAddFileListName;      /* 32.. */
    uint32_t foldersToIndex, includeFilters, excludeFilters, storedFields, enumerableFields;  /* 48.. */
    int32_t maxMemToUseMB, autoCommitIntervalMB;    /* 68, 72 */
    char reserved76[622 - 76];
    int16_t actionCreate, actionAdd, actionRemoveListed, actionRemoveDeleted, actionCompress;  /* 622.. */
    int16_t createCaseSensitive, createAccentSensitive, createRelativePaths;                  /* 632.. */
    char reserved638[2728 - 638];
    uint32_t dataSourceToIndex;                     /* 2728 */
    int32_t reserved2732;
    int32_t indexingFlags;                          /* 2736 */
    char reserved2740[8];
    int32_t startingDocId;                          /* 2748 */
};
_Static_assert(sizeof(struct dtsIndexJob) == 2752, "dtsIndexJob");
_Static_assert(offsetof(struct dtsIndexJob, actionCreate) == 1126 - 504, "dtsIndexJob flags");
_Static_assert(offsetof(struct dtsIndexJob, indexingFlags) == 3240 - 504, "dtsIndexJob ints");

/* ErrorCodes.dtsErDataSourceException */
enum { DTS_ER_DATA_SOURCE_EXCEPTION = 19 };

/* A document's input stream, made by the data source; the engine frees it (core_free). */
struct __attribute__((packed)) dtsInputStream {
    uint32_t fileInfo;                              /* the document's file info: its name first */
    uint32_t reserved4;
    int32_t size;                                   /* 8 */
    unsigned char modified[7], created[7];          /* 12, 19: dtsFileDate */
    uint32_t pData;                                 /* 26: the stream, handed to its callbacks */
    int32_t reserved30[3];
    uint32_t displayName;                           /* 42 */
    uint32_t fields;                                /* 46: name/value list, ends with an empty string */
    int32_t wordCount;                              /* 50: ignored */
    int32_t reserved54[3];
    int (*read)(void *pData, void *dest, int bytes);   /* 66: bytes read, 0 at the end, -1 failed */
    char reserved74[12];
    int64_t size64;                                 /* 86 */
    int32_t reserved94;
};
_Static_assert(sizeof(struct dtsInputStream) == 98, "dtsInputStream");

/* The callbacks of a data source (at the data source's +8). */
struct __attribute__((packed)) dtsDataSource {
    int32_t structSize;
    uint32_t pData;                                 /* the data source, handed to its callbacks */
    int (*getNextDoc)(void *pData);                 /* 8: 1 a document, 0 no more, -1 failed */
    int (*rewind)(void *pData);                     /* 16: -1 failed */
    struct dtsInputStream *(*getDocStream)(void *pData);   /* 24: the current document's stream */
    int32_t reserved32[3];
    int32_t docId;                                  /* 44: id of the document last indexed */
};
_Static_assert(sizeof(struct dtsDataSource) == 48, "dtsDataSource");

struct __attribute__((packed)) dtsIndexMergeJob {   /* at DIndexMergeJob+168 */
    int32_t structSize;
    uint32_t indexes;                               /* NUL-separated, ends with an empty string */
    dts_callback pReportCallBack;
    uint32_t pReportData;
    uint32_t errorHandler;
    char reserved24[16];
    int32_t iTarget;                                /* 40: place of the target in indexes */
    int32_t reserved44;
    int32_t fClearTarget;                           /* 48 */
    int32_t errorCode;                              /* 52 */
    int32_t flags;                                  /* 56 */
};
_Static_assert(sizeof(struct dtsIndexMergeJob) == 60, "dtsIndexMergeJob");

struct __attribute__((packed)) dtsIndexVerifyJob {  /* at DIndexVerifyJob+156 */
    int32_t structSize;
    uint32_t indexPath;
    dts_callback pReportCallBack;
    uint32_t pReportData;
    uint32_t errorHandler;
    char reserved24[16];
    int32_t errorCode;                              /* 40 */
};
_Static_assert(sizeof(struct dtsIndexVerifyJob) == 44, "dtsIndexVerifyJob");

struct __attribute__((packed)) dtsListIndexJob {    /* at DListIndexJob+248 */
    int32_t structSize;
    uint32_t indexPath;
    dts_callback pReportCallBack;
    uint32_t pReportData;
    uint32_t errorHandler;
    int32_t listIndexFlags;                         /* 24 */
    uint32_t toMatch, outputFile;                   /* 28, 32 */
    uint32_t outputString;                          /* 36: via core_alloc, freed by the caller */
    int32_t outputToString, outputStringMaxSize;    /* 40, 44 */
    int32_t outputStringLength;                     /* 48 */
    int32_t reserved52;
};
_Static_assert(sizeof(struct dtsListIndexJob) == 56, "dtsListIndexJob");

/* ---- progress ---------------------------------------------------------------------------- */

typedef struct {
    job_link link;
    time_t start;
    int failed;         /* a folder or file named in the job was not found */
    struct dtsDataSource *source;   /* of an index job, or NULL */
    const char **store;             /* fields to store of data source documents */
    int nstore;
} index_ctx;

/* core steps -> evveVan.Engine.IndexingStep (7 per file, 8 merging, 9 verifying) */
static int step_of(int s)
{
    static const int steps[] = { 0, 1, 2, 7, 4, 5, 9, 8, 6, 10 };
    return s > 0 && s <= CORE_STEP_DONE ? steps[s] : 0;
}

static void put32(char *b, int off, int32_t v) { memcpy(b + off, &v, sizeof v); }
static void put64(char *b, int off, int64_t v) { memcpy(b + off, &v, sizeof v); }

/* Texts of a status block: copies in low memory (core_alloc), freed after the message. */
typedef struct { char *s[8]; int n; } texts;
static void put_text(char *b, int off, texts *t, const char *s, size_t len)
{
    if (!s) return;
    char *c = core_memdup(s, len);
    t->s[t->n++] = c;
    put32(b, off, (int32_t)(uintptr_t)c);
}
static void free_texts(texts *t)
{
    for (int i = 0; i < t->n; i++) core_free(t->s[i]);
}

static int on_progress(void *user, const core_progress *p)
{
    index_ctx *c = user;
    texts t = { .n = 0 };
    int answer;
    if (p->step == CORE_STEP_FILE && p->error) {
        char msg[1100];
        snprintf(msg, sizeof msg, "%s: %.1024s", p->error, p->file);
        job_error(&c->link, p->file_size < 0 ? CORE_ER_FILE_NOT_FOUND : CORE_ER_ACC_FILE, msg, p->file, NULL);
        if (p->file_size < 0 && !c->failed) c->failed = CORE_ER_FILE_NOT_FOUND;
    }
    if (p->step == CORE_STEP_MERGING || p->step == CORE_STEP_VERIFYING) {
        char info[48] = { 0 };          /* dtsMergeStatusInfo (48) / dtsVerifyStatusInfo (40) */
        if (p->file) put_text(info, 4, &t, p->file, strlen(p->file));
        put32(info, 8, p->percent);
        answer = job_send(&c->link, p->step == CORE_STEP_MERGING ? DTSN_INDEX_MERGE_PROGRESS : DTSN_INDEX_VERIFY_PROGRESS, info);
        free_texts(&t);
        return answer;
    }
    char info[279] = { 0 };             /* dtsIndexProgressInfo */
    put32(info, 0, DTSN_INDEX_PROGRESS);
    put32(info, 4, step_of(p->step));
    if (p->file) {
        const char *slash = strrchr(p->file, '/');
        const char *name = slash ? slash + 1 : p->file;
        put_text(info, 8, &t, name, strlen(name));
        put_text(info, 12, &t, p->file, (size_t)(name - p->file));
        put_text(info, 16, &t, p->file, strlen(p->file));
        put_text(info, 64, &t, name, strlen(name));
    }
    put32(info, 20, p->percent);
    put32(info, 24, p->doc_id);
    put32(info, 28, p->file_size > 0 ? (int32_t)p->file_size : 0);
    put32(info, 32, p->file_words);
    put32(info, 36, p->error || p->file_size < 0 ? 0 : (int32_t)p->file_size);
    put32(info, 40, p->files_to_do);
    put32(info, 44, p->files_done);
    put32(info, 48, p->files_done - p->files_failed);
    if (p->error) put_text(info, 60, &t, p->error, strlen(p->error));
    if (p->index_path) put_text(info, 68, &t, p->index_path, strlen(p->index_path));
    put32(info, 76, p->files_failed);
    put32(info, 108, p->docs_in_index);
    put32(info, 112, p->words_in_index);
    put32(info, 116, (int32_t)(p->bytes_done / 1024));
    put32(info, 120, (int32_t)(p->bytes_to_do / 1024));
    put32(info, 140, p->step == CORE_STEP_FILE ? 100 : p->percent);   /* the file's own progress */
    put32(info, 152, (int32_t)(time(NULL) - c->start));
    put64(info, 184, p->bytes_to_do);
    put64(info, 200, p->bytes_done);
    put32(info, 220, (int32_t)sizeof info);
    answer = job_send(&c->link, DTSN_INDEX_PROGRESS, info);
    free_texts(&t);
    return answer;
}

/* A NUL-separated list that ends with an empty string -> array of its strings (malloc'd). */
static const char **list_of(uint32_t slot, int *n)
{
    const char *p = LOW(slot), *s;
    int count = 0;
    *n = 0;
    if (!p) return NULL;
    for (s = p; *s; s += strlen(s) + 1) count++;
    const char **a = malloc((count + 1) * sizeof *a);
    for (s = p; *s; s += strlen(s) + 1) a[(*n)++] = s;
    return a;
}

/* dtsFileDate (local time) -> time_t; 0 when blank */
static time_t time_of(const unsigned char *d)
{
    struct tm tm = { 0 };
    int year = d[0] | d[1] << 8;
    if (year < 2) return 0;
    tm.tm_year = year - 1900;
    tm.tm_mon = d[2] - 1;
    tm.tm_mday = d[3];
    tm.tm_hour = d[4];
    tm.tm_min = d[5];
    tm.tm_sec = d[6];
    tm.tm_isdst = -1;
    return mktime(&tm);
}

/* The documents of the job's data source, from its first on, indexed as files are. */
static int add_from_source(void *user, core_index *ix)
{
    index_ctx *c = user;
    struct dtsDataSource *ds = c->source;
    void *data = LOW(ds->pData);
    core_progress p = { .step = CORE_STEP_FILE };
    int r = ds->rewind(data) < 0 ? -1 : 0;
    while (r >= 0 && (r = ds->getNextDoc(data)) > 0) {
        struct dtsInputStream *s = ds->getDocStream(data);
        core_buf b = { 0 };
        char chunk[65536];
        int n;
        size_t len;
        if (!s) continue;
        while ((n = s->read(LOW(s->pData), chunk, sizeof chunk)) > 0) core_buf_add(&b, chunk, (size_t)n);
        if (n < 0) { free(b.p); core_free(s); r = -1; break; }
        int type = *(int16_t *)((char *)LOW(s->fileInfo) + 1554);   /* the file info's type id */
        if (!type) type = core_detect_type(b.p ? b.p : "", b.len);
        char *text = core_text_of(b.p ? b.p : "", b.len, type, &len);
        core_doc_input in = { .name = LOW(s->fileInfo), .display_name = LOW(s->displayName), .text = text, .len = len,
                              .fields = LOW(s->fields), .store = c->store, .nstore = c->nstore,
                              .size = s->size64 > 0 ? s->size64 : s->size,
                              .modified = time_of(s->modified), .created = time_of(s->created), .type = type };
        int err = core_index_add_doc(ix, &in, &p.doc_id);
        p.file = in.name;
        p.file_size = in.size;
        p.error = err ? core_last_error() : NULL;
        p.file_words = err ? 0 : core_index_doc_by_id(ix, p.doc_id)->word_count;
        ds->docId = err ? 0 : p.doc_id;
        p.files_done++;
        p.files_failed += err != 0;
        p.bytes_done += in.size;
        int answer = on_progress(c, &p);
        free(text);
        free(b.p);
        core_free(s);
        if (answer == CORE_CANCEL || answer == CORE_CANCEL_NOW) return core_fail(CORE_ER_INTERRUPTED, "The job was cancelled");
    }
    return r < 0 ? core_fail(DTS_ER_DATA_SOURCE_EXCEPTION, "The data source failed") : CORE_OK;
}

static void fail(index_ctx *c, int err, const char *path)
{
    job_error(&c->link, err, core_last_error(), path, NULL);
}

/* ---- entry points ------------------------------------------------------------------------ */

/* Create, remove listed, remove deleted, add from folders and compress, in that order. */
void dtssDoIndexJob(struct dtsIndexJob *j, short *result)
{
    index_ctx c = { { j->pReportCallBack, j->pReportData, j->errorHandler }, time(NULL), 0 };
    core_index_job job = { .index_path = LOW(j->indexPath) };
    char **remove = NULL;
    int nremove = 0, err = CORE_OK;
    job.create = j->actionCreate;
    job.create_flags = j->indexingFlags | (j->createCaseSensitive ? CORE_IX_CASE_SENSITIVE : 0) |
                       (j->createAccentSensitive ? CORE_IX_ACCENT_SENSITIVE : 0) |
                       (j->createRelativePaths ? CORE_IX_RELATIVE_PATHS : 0);
    job.starting_doc_id = j->startingDocId;
    if (j->actionRemoveListed) {
        const char *list = LOW(j->toRemoveListName);
        if (list && *list) remove = core_read_lines(list, &nremove);
        if (!remove && (!list || !*list || access(list, R_OK)))
            err = core_fail(CORE_ER_ACC_FILE, "Unable to read the list file %s", list ? list : "");
    }
    job.remove_names = (const char *const *)remove;
    job.nremove = nremove;
    job.remove_deleted = j->actionRemoveDeleted;
    job.add = j->actionAdd;
    job.add_spec.folders = list_of(j->foldersToIndex, &job.add_spec.nfolders);
    job.add_spec.include = list_of(j->includeFilters, &job.add_spec.ninclude);
    job.add_spec.exclude = list_of(j->excludeFilters, &job.add_spec.nexclude);
    job.add_spec.always_add = (j->indexingFlags & CORE_IX_ALWAYS_ADD) != 0;
    job.add_spec.list_out = LOW(j->toAddFileListName);
    job.compress = j->actionCompress;
    job.progress = on_progress;
    job.user = &c;
    c.store = list_of(j->storedFields, &c.nstore);
    if (j->dataSourceToIndex) {
        c.source = LOW(j->dataSourceToIndex);
        job.add_docs = add_from_source;
    }
    if (!err) err = core_run_index_job(&job);
    if (err) fail(&c, err, job.index_path);
    *result = (short)(err ? err : c.failed);
    core_free_lines(remove, nremove);
    free((void *)job.add_spec.folders);
    free((void *)job.add_spec.include);
    free((void *)job.add_spec.exclude);
    free(c.store);
}

/* Merges the other indexes of the list into the one at iTarget. */
void dtssMergeIndexes(struct dtsIndexMergeJob *j)
{
    index_ctx c = { { j->pReportCallBack, j->pReportData, j->errorHandler }, time(NULL), 0 };
    int n, err;
    const char **ix = list_of(j->indexes, &n);
    core_index *target = NULL;
    if (j->iTarget < 0 || j->iTarget >= n) {
        err = core_fail(CORE_ER_ACC_INDEX, "No index to merge into");
    } else {
        const char *path = ix[j->iTarget];
        ix[j->iTarget] = ix[n - 1];
        err = j->fClearTarget ? core_index_create(path, 0, 0, &target) : core_index_open(path, &target);
        if (!err) {
            err = core_index_merge(target, ix, n - 1, on_progress, &c);
            if (core_index_cancelled(target) != CORE_CANCEL_NOW && (!err || err == CORE_ER_INTERRUPTED)) {
                int serr = core_index_save(target);
                if (!err) err = serr;
            }
            core_index_close(target);
        }
    }
    if (err) fail(&c, err, NULL);
    j->errorCode = err;
    free(ix);
}

void dtssVerifyIndex(struct dtsIndexVerifyJob *j)
{
    index_ctx c = { { j->pReportCallBack, j->pReportData, j->errorHandler }, time(NULL), 0 };
    core_index *ix;
    int err = core_index_open(LOW(j->indexPath), &ix);
    if (!err) {
        err = core_index_verify(ix, on_progress, &c);
        core_index_close(ix);
    }
    if (err) fail(&c, err, LOW(j->indexPath));
    j->errorCode = err;
}

/* Lists words, files or fields to outputFile and, with outputToString, to outputString. */
void dtssListIndex(struct dtsListIndexJob *j, short *result)
{
    index_ctx c = { { j->pReportCallBack, j->pReportData, j->errorHandler }, time(NULL), 0 };
    const char *file = LOW(j->outputFile);
    core_index *ix;
    char *out;
    size_t len;
    int err = core_index_open(LOW(j->indexPath), &ix);
    if (!err && file && *file) {
        err = core_list_index(ix, j->listIndexFlags, LOW(j->toMatch), 0, &out, &len);
        if (!err) {
            FILE *f = fopen(file, "w");
            if (!f || fwrite(out, 1, len, f) != len) err = core_fail(CORE_ER_WR_FILE, "Unable to write %s", file);
            if (f) fclose(f);
            core_free(out);
        }
    }
    if (!err && j->outputToString) {
        size_t max = j->outputStringMaxSize > 0 ? (size_t)j->outputStringMaxSize : 0;
        err = core_list_index(ix, j->listIndexFlags, LOW(j->toMatch), max, &out, &len);
        if (!err) {
            j->outputString = (uint32_t)(uintptr_t)out;
            j->outputStringLength = (int32_t)len;
        }
    }
    if (ix) core_index_close(ix);
    if (err) fail(&c, err, LOW(j->indexPath));
    *result = (short)err;
}

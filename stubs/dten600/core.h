/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * core.h: the engine's own logic in plain C, which the dts* entry points call.
 * An index is a folder of three plain text files (see index.c); indexing reads
 * each file as text and splits it into words of letters and digits; a search
 * finds the documents holding every word of the request; conversion and
 * reports turn text (RTF and HTML converted) into an output format
 * with the hits marked. No ranking, no query language.
 */
#ifndef DTEN600_CORE_H
#define DTEN600_CORE_H

#include <stddef.h>
#include <stdint.h>
#include <time.h>

/* ---- error codes (the values of evveVan.Engine.ErrorCodes) ---- */
enum {
    CORE_OK = 0,
    CORE_ER_ACC_INDEX = 1,          /* no index at this path, or unreadable */
    CORE_ER_NO_FILES = 4,           /* nothing found to index */
    CORE_ER_INTERRUPTED = 6,        /* cancelled by the progress callback */
    CORE_ER_ACC_FILE = 9,
    CORE_ER_CREATE_FAILED = 14,
    CORE_ER_FILE_NOT_FOUND = 16,
    CORE_ER_INVALID_HANDLE = 22,
    CORE_ER_SEARCH_EMPTY = 117,
    CORE_ER_WR_FILE = 143,
    CORE_ER_IX_CORRUPT = 162
};
/* Text of the last error on this thread ("" if none). */
const char *core_last_error(void);
int core_fail(int code, const char *fmt, ...);   /* sets the text, returns code */

/* ---- memory handed back to callers: pluggable, malloc/free by default ---- */
extern void *(*core_alloc)(size_t size);
extern void (*core_free)(void *p);
void core_set_allocator(void *(*alloc_fn)(size_t), void (*free_fn)(void *));
char *core_strdup(const char *s);                     /* via core_alloc; NULL -> NULL */
char *core_memdup(const void *p, size_t n);           /* via core_alloc, NUL added */

/* ---- handles: small positive ints for engine objects ---- */
enum { CORE_H_RESULTS = 1, CORE_H_FILTER, CORE_H_WORDLIST, CORE_H_CACHE, CORE_H_OTHER, CORE_H_STRING };
int core_handle_new(int kind, void *obj);     /* > 0, or 0 when the table is full */
void *core_handle_get(int handle, int kind);  /* NULL when not a live handle of that kind */
void core_handle_drop(int handle);            /* frees the slot, not the object */

/* ---- progress and cancel ---- */
enum { CORE_CONTINUE = 0, CORE_CANCEL = -1, CORE_CANCEL_NOW = -2 };   /* AbortValue */
enum {                                  /* core_progress.step */
    CORE_STEP_START = 1, CORE_STEP_SCANNING, CORE_STEP_FILE, CORE_STEP_REMOVING,
    CORE_STEP_COMPRESSING, CORE_STEP_VERIFYING, CORE_STEP_MERGING, CORE_STEP_SAVING,
    CORE_STEP_DONE
};
typedef struct {
    int step;
    const char *index_path;
    const char *file;           /* current file, or NULL */
    const char *error;          /* why the current file could not be read, or NULL */
    int doc_id;                 /* current document, 0 if none */
    int64_t file_size;
    int file_words;
    int files_to_do, files_done, files_failed;
    int64_t bytes_to_do, bytes_done;
    int percent;                /* 0..100 of the whole step */
    int docs_in_index, words_in_index;
} core_progress;
/* Returns CORE_CONTINUE, CORE_CANCEL (stop, keep what is done) or CORE_CANCEL_NOW
 * (stop, save nothing of this call). */
typedef int (*core_progress_fn)(void *user, const core_progress *p);

/* ---- small helpers ---- */
/* Wildcards * and ? ; case-insensitive (ASCII) unless case_sensitive. */
int core_wild_match(const char *pattern, const char *s, int case_sensitive);
const char *core_pairs_get(const char *pairs, const char *name);   /* value or NULL */
/* Reads a list file, one name a line; returns a malloc'd array of malloc'd strings. */
char **core_read_lines(const char *path, int *count);
void core_free_lines(char **lines, int count);

/* ---- text and tokenizer ---- */
enum { CORE_TYPE_TEXT = 1, CORE_TYPE_RTF, CORE_TYPE_HTML };
int core_detect_type(const char *data, size_t len);
/* RTF -> text: control words and the groups fonttbl/colortbl/stylesheet/info/pict and
 * {\* ...} dropped, \par and \line -> newline, \tab -> tab, \'xx (Windows-1252) and \uN -> UTF-8.
 * malloc'd. */
char *core_rtf_to_text(const char *rtf, size_t len, size_t *out_len);
/* HTML -> text: tags, comments, scripts and styles dropped, block tags -> newline, the entities
 * &amp; &lt; &gt; &quot; &nbsp; &#N; decoded. malloc'd. */
char *core_html_to_text(const char *html, size_t len, size_t *out_len);
/* Reads a file as text (RTF and HTML converted); malloc'd, NUL-terminated. */
int core_read_text(const char *path, char **text, size_t *len);
/* The same, with the type detected (CORE_TYPE_*). */
int core_read_typed(const char *path, char **text, size_t *len, int *type);
/* Document text of memory input, RTF and HTML converted; malloc'd. */
char *core_text_of(const char *data, size_t len, int type, size_t *out_len);

#define CORE_MAX_WORD 128
typedef struct {
    const char *word;   /* case-folded unless case-sensitive; NUL-terminated, valid during the call */
    int pos;            /* word position, from 0 */
    size_t offset;      /* byte offset of the word in the text */
    size_t raw_len;     /* byte length of the word in the text */
} core_token;
/* Calls fn for each word (a maximal run of ASCII letters/digits and bytes >= 0x80);
 * stops when fn returns nonzero. Returns the number of words. */
int core_tokenize(const char *text, size_t len, int case_sensitive,
                  int (*fn)(void *user, const core_token *t), void *user);

/* ---- index ---- */
enum {                                          /* the values of IndexingFlags */
    CORE_IX_ALWAYS_ADD = 1, CORE_IX_CASE_SENSITIVE = 4, CORE_IX_ACCENT_SENSITIVE = 8,
    CORE_IX_RELATIVE_PATHS = 16, CORE_IX_KEEP_DOC_IDS = 1024
};
typedef struct core_index core_index;

int core_index_create(const char *path, int flags, int starting_doc_id, core_index **out);
int core_index_open(const char *path, core_index **out);
core_index *core_index_new_memory(void);   /* unsaved index, e.g. for unindexed folders */
int core_index_save(core_index *ix);
void core_index_close(core_index *ix);          /* frees; does not save */
const char *core_index_path(const core_index *ix);
int core_index_flags(const core_index *ix);
int core_index_last_doc_id(const char *path);   /* open, read, close; 0 if unreadable */

/* A document as the index keeps it. */
typedef struct {
    int id;
    int deleted;
    char *name;                 /* full name (path), the key */
    char *display_name;         /* or NULL */
    char *title;
    int64_t size;
    time_t modified, created;
    int word_count;             /* body words, positions 0..word_count-1 */
    int total_words;            /* body and field words */
    char *fields;               /* stored fields, double-NUL name/value list, or NULL */
    size_t fields_len;
    int type;                   /* CORE_TYPE_* detected when indexed, or the one given */
} core_doc;
int core_index_doc_count(const core_index *ix);        /* records, live and deleted */
const core_doc *core_index_doc_at(const core_index *ix, int i);
const core_doc *core_index_doc_by_id(const core_index *ix, int id);
const core_doc *core_index_doc_by_name(const core_index *ix, const char *name);

typedef struct {
    const char *name;           /* key; a re-added name replaces the old copy */
    const char *display_name;   /* or NULL */
    const char *text;           /* body, plain text; the title is a Title field or the first line */
    size_t len;
    const char *fields;         /* double-NUL name/value list, or NULL; values are indexed */
    const char *const *store;   /* names of fields to store; NULL or empty = all */
    int nstore;
    int64_t size;               /* 0 = len */
    time_t modified, created;   /* 0 = now */
    int type;
} core_doc_input;
int core_index_add_doc(core_index *ix, const core_doc_input *in, int *doc_id);

typedef struct {
    const char *const *folders; int nfolders;   /* folders (recursive) or single files */
    const char *const *include; int ninclude;   /* wildcards on the file name; none = all */
    const char *const *exclude; int nexclude;
    int always_add;             /* re-read files whose size and date are unchanged */
    const char *list_out;       /* or NULL: write the names of the files to add there */
} core_add_spec;
/* Adds new and changed files. Unreadable files are counted in files_failed. */
int core_index_add_folders(core_index *ix, const core_add_spec *spec, core_progress_fn fn, void *user);
int core_index_remove_names(core_index *ix, const char *const *names, int n, core_progress_fn fn, void *user);
int core_index_remove_deleted(core_index *ix, core_progress_fn fn, void *user);  /* files gone from disk */
int core_index_compress(core_index *ix, core_progress_fn fn, void *user);
int core_index_verify(core_index *ix, core_progress_fn fn, void *user);
int core_index_merge(core_index *target, const char *const *paths, int n, core_progress_fn fn, void *user);

/* Listing, with ListIndexFlags values. Output is one item a line, via core_alloc. */
enum {
    CORE_LIST_WORDS = 1, CORE_LIST_FILES = 2, CORE_LIST_FIELDS = 4, CORE_LIST_COUNT = 8,
    CORE_LIST_FIELD = 256, CORE_LIST_TAB = 512, CORE_LIST_DOC_ID = 1024, CORE_LIST_DOC_COUNT = 2048
};
int core_list_index(core_index *ix, int flags, const char *to_match, size_t max_size,
                    char **out, size_t *out_len);

/* Words of the index (for word lists and search). */
typedef struct core_word core_word;
int core_index_word_count(core_index *ix);
const core_word *core_index_word_at(core_index *ix, int i);   /* sorted by word, then field */
const char *core_word_text(const core_word *w);
const char *core_word_field(const core_word *w);               /* "" = body text */
/* Occurrences as pairs (doc id, position), in doc id order; deleted docs included. */
const int *core_word_postings(const core_word *w, int *npairs);

/* ---- index cache ---- */
typedef struct core_cache core_cache;
core_cache *core_cache_new(int max_open);
void core_cache_free(core_cache *c);
void core_cache_set_options(core_cache *c, int auto_reopen_seconds, int auto_close_seconds);
core_index *core_cache_get(core_cache *c, const char *path, int *err);   /* in use until released */
void core_cache_release(core_cache *c, core_index *ix);
void core_cache_status(core_cache *c, int *open_count, int *in_use_count);

/* ---- filters: per index a bitset of doc ids ---- */
typedef struct {
    char *path;
    int max_id;                 /* bits 0..max_id */
    unsigned char *bits;
} core_filter_index;
typedef struct core_filter {
    int n;
    core_filter_index *ix;
} core_filter;
core_filter *core_filter_new(void);
void core_filter_free(core_filter *f);
core_filter *core_filter_copy(const core_filter *f);
int core_filter_add_index(core_filter *f, const char *path);   /* index number; existing path -> its number */
int core_filter_find(const core_filter *f, const char *path);  /* -1 if absent */
int core_filter_selected(const core_filter *f, int which, int doc_id);
void core_filter_select_all(core_filter *f, int which);        /* the live docs of the index */
void core_filter_select_none(core_filter *f, int which);
void core_filter_select_range(core_filter *f, int which, unsigned first, unsigned last, int on);
void core_filter_and(core_filter *f, const core_filter *other);
void core_filter_or(core_filter *f, const core_filter *other);
void core_filter_and_not(core_filter *f, const core_filter *other);
int core_filter_equals(const core_filter *a, const core_filter *b);
int *core_filter_items(const core_filter *f, int which, int *count);   /* via core_alloc */
int core_filter_write(const core_filter *f, const char *file);
int core_filter_read(const char *file, core_filter **out);

/* ---- search ---- */
typedef struct {
    int which_index;            /* place of the index in the search's list */
    int doc_id;
    char *index_path;
    char *name, *display_name, *title;
    int64_t size;
    time_t modified, created;
    int word_count;
    int hit_count;
    int *hits;                  /* word positions, ascending */
    int type;
    char *fields;               /* double-NUL name/value list, or NULL */
} core_result_item;             /* all pointers via core_alloc */
typedef struct core_results {
    char *request;
    int count, cap;
    core_result_item *items;
    int total_files, total_hits;   /* all documents found, also beyond max_files */
} core_results;

typedef struct {
    const char *request;
    const char *const *indexes; int nindexes;
    const char *const *folders; int nfolders;   /* unindexed folders, searched as read */
    const char *const *include; int ninclude;   /* for folders */
    const char *const *exclude; int nexclude;
    const core_filter *filter;  /* or NULL; matched to indexes by path */
    core_cache *cache;          /* or NULL */
    int max_files;              /* items kept (> 0) */
    int auto_stop;              /* stop after this many documents found; 0 = none */
    void *user;
    int (*on_index)(void *user, const char *path);        /* AbortValue */
    int (*on_file)(void *user, const char *name, int files_to_do);   /* AbortValue */
    int (*on_found)(void *user, const core_result_item *it, int total_files, int total_hits); /* nonzero = veto */
} core_search_spec;
/* On CORE_ER_INTERRUPTED (cancelled by a callback) *out holds what was found before. */
int core_search(const core_search_spec *s, core_results **out);

core_results *core_results_new(void);
void core_results_free(core_results *r);
core_filter *core_results_to_filter(const core_results *r, const char *const *indexes, int nindexes);

/* ---- word lists ---- */
typedef struct {
    char *word;
    char *field;                /* "" for body words and for field names */
    int count, doc_count;
} core_wl_entry;
typedef struct core_wordlist {
    core_index *ix;
    int flags;                  /* 256 (dtsWlbListFields): one entry per word and field */
    core_filter *filter;        /* or NULL; the entry for this index applies */
    int n, cap;
    core_wl_entry *items;
} core_wordlist;
core_wordlist *core_wl_new(void);
void core_wl_free(core_wordlist *wl);
int core_wl_open(core_wordlist *wl, const char *path);
void core_wl_close(core_wordlist *wl);
void core_wl_set_filter(core_wordlist *wl, const core_filter *f);   /* copied; NULL clears */
int core_wl_list_words(core_wordlist *wl, const char *start, int max_count);  /* from start on */
int core_wl_list_matching(core_wordlist *wl, const char *pattern, int max_count);
int core_wl_list_fields(core_wordlist *wl, int max_count);
int core_wl_list_field_values(core_wordlist *wl, const char *field, const char *to_match, int max_count);
enum { CORE_WL_SORT_WORD = 1, CORE_WL_SORT_COUNT = 2, CORE_WL_SORT_DOC_COUNT = 4, CORE_WL_SORT_DESCENDING = 8 };
void core_wl_sort(core_wordlist *wl, int how);

/* ---- conversion and reports (OutputFormats values) ---- */
enum { CORE_FMT_HTML = 226, CORE_FMT_ANSI = 202, CORE_FMT_RTF = 212, CORE_FMT_UTF8 = 238,
       CORE_FMT_XML = 234, CORE_FMT_UNFORMATTED_HTML = 256, CORE_FMT_CONTENT_XML = 108 };
typedef struct {
    const char *text; size_t len;    /* input bytes, or NULL to read input_file */
    const char *input_file;
    int input_type;                  /* CORE_TYPE_*; 0 = detect */
    int format;
    const int *hits; int nhits;      /* word positions to mark */
    const char *hit_words;           /* double-NUL list or NULL: without hits, their occurrences are marked */
    const char *before_hit, *after_hit;
    const char *header, *footer;
    const char *doc_type, *html_head, *base_href;   /* HTML input to HTML; NULL or "" = default */
    const char *output_file;         /* or NULL: output to the buffer */
    size_t max_size;                 /* buffer limit; 0 = none */
} core_convert_spec;
/* out (via core_alloc) may be NULL when writing a file. */
int core_convert(const core_convert_spec *s, char **out, int *detected_type);

typedef struct {
    const core_results *results;
    const int *items; int nitems;    /* items to report; NULL = all */
    int format;
    const char *before_hit, *after_hit;
    const char *header, *footer;
    const char *file_header, *file_footer;       /* NULL file header = the document's name */
    const char *context_header, *context_footer, *context_separator;
    int words_of_context;            /* words before and after each hit */
    int paragraphs;                  /* > 0: context by paragraphs instead of words */
    int whole_file;                  /* the whole document with hits marked */
    int max_blocks;                  /* per document; 0 = no limit */
    int max_words_to_read;           /* 0 = no limit */
    const char *output_file;
    size_t max_size;
} core_report_spec;
int core_report(const core_report_spec *s, char **out);

/* ---- growing output buffer (internal) ---- */
typedef struct {
    char *p;
    size_t len, cap;
    size_t max;                 /* 0 = no limit */
    int truncated;              /* a piece did not fit; later pieces are dropped */
} core_buf;
int core_buf_add(core_buf *b, const char *s, size_t n);   /* all or nothing; 0 if dropped */
int core_buf_adds(core_buf *b, const char *s);
int core_buf_addf(core_buf *b, const char *fmt, ...) __attribute__((format(printf, 2, 3)));
char *core_buf_take(core_buf *b, size_t *len);   /* copy via core_alloc, frees b */

/* ---- index jobs: the actions of one job, in this order ---- */
typedef struct {
    const char *index_path;
    int create, create_flags, starting_doc_id;
    const char *const *remove_names; int nremove;   /* documents to remove */
    int remove_deleted;
    int add;
    core_add_spec add_spec;
    int (*add_docs)(void *user, core_index *ix);   /* documents from a data source, or NULL */
    int compress;
    core_progress_fn progress;
    void *user;
} core_index_job;
/* Runs the actions and saves the index, unless cancelled with CORE_CANCEL_NOW. */
int core_run_index_job(const core_index_job *job);
int core_index_cancelled(const core_index *ix);   /* abort value of the last action */

#endif

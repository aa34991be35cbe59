/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * jobs_convert.c: the entry points of conversion jobs (dtssConvertFile2), search reports
 * (dtsSR_MakeReport) and highlight files (dtsSR_MakePdfHighlightFile), over core_convert and
 * core_report.
 *
 * The job structures are evveVan.Engine's (evveVan/src/Types.cs, Types.Jobs.cs); they are read here
 * at their byte offsets. Addresses in them are 4-byte slots (memory below 2 GiB).
 */
#include "core.h"
#include "jobs.h"
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define I32(p, off) (*(int32_t *)((char *)(p) + (off)))
#define PTR(p, off) ((void *)(uintptr_t)(uint32_t)I32(p, off))

/* dtsOutputInfo (136 bytes): output destination, format and markers of a job's output. */
enum {
    OI_OUTPUT_TO = 4,           /* 0 file, 1 string */
    OI_MAX_SIZE = 8,            /* string limit in bytes; 0 = none */
    OI_OUTPUT_FILE = 12,
    OI_BEFORE_HIT = 16,
    OI_AFTER_HIT = 20,
    OI_FORMAT = 24,             /* OutputFormats */
    OI_HEADER = 28,
    OI_FOOTER = 32,
    OI_OUTPUT_STRING = 36       /* out: string handle (dtssString*) of the output */
};

/* dtsFileConvertJob2 (88 bytes). */
enum {
    CJ_ERROR_INFO = 4,          /* dtsErrorInfo* */
    CJ_OUTPUT = 8,              /* dtsOutputInfo* */
    CJ_INPUT_FILE = 12,
    CJ_INPUT_BYTES = 16,        /* memory input, or 0 */
    CJ_INPUT_LENGTH = 20,
    CJ_HITS = 24,               /* word positions */
    CJ_HIT_COUNT = 28,
    CJ_FLAGS = 40,              /* ConvertFlags */
    CJ_TYPE_ID = 48,            /* input type, 0 = detect */
    CJ_BASE_HREF = 56,          /* HTML input to HTML: <base href>, "" = the input file */
    CJ_DETECTED_TYPE = 60,      /* out */
    CJ_DOC_TYPE_TAG = 64,       /* HTML input to HTML: first line */
    CJ_HTML_HEAD = 68,          /* HTML input to HTML: inside <head> */
    CJ_INPUT_FIELDS = 76,       /* tab-separated names and values, rows of the field table */
    CJ_HITS_BY_WORD = 80        /* double-NUL list: without hits, their occurrences are marked */
};
enum { CONVERT_JUST_DETECT_TYPE = 128 };

/* dtsSearchReportJob (152 bytes). */
enum {
    RJ_ERROR_INFO = 4,
    RJ_FILE_HEADER = 8,
    RJ_FILE_FOOTER = 12,
    RJ_CONTEXT_HEADER = 16,
    RJ_CONTEXT_FOOTER = 20,
    RJ_CONTEXT_SEPARATOR = 24,
    RJ_SELECTION = 28,          /* bits of the selected items */
    RJ_SELECTION_COUNT = 32,
    RJ_RESULT = 36,             /* out: error code */
    RJ_OUTPUT = 40,             /* dtsOutputInfo* */
    RJ_FLAGS = 44,              /* ReportFlags */
    RJ_AMOUNT = 48,             /* words or paragraphs of context */
    RJ_MAX_BLOCKS = 76,
    RJ_MAX_WORDS = 80
};
enum { REPORT_BY_PARAGRAPH = 1, REPORT_INCLUDE_ALL = 4, REPORT_WHOLE_FILE = 8 };

/* dtsErrorInfo (evveVan.Engine's layout): message codes, text offsets, text buffer and counts. */
static int error_text(char *ei, const char *s)
{
    int n = (int)strlen(s), used = I32(ei, 40);
    if (used + n + 1 > I32(ei, 32)) return -1;
    memcpy((char *)PTR(ei, 24) + used, s, n + 1);
    I32(ei, 40) = used + n + 1;
    return used;
}

static int error_add(char *ei, int code)
{
    int i = ei ? I32(ei, 36) : 0;
    if (ei && I32(ei, 8) && i < I32(ei, 28)) {
        ((int32_t *)PTR(ei, 8))[i] = code;
        ((int32_t *)PTR(ei, 12))[i] = error_text(ei, core_last_error());
        ((int32_t *)PTR(ei, 16))[i] = ((int32_t *)PTR(ei, 20))[i] = -1;
        I32(ei, 36) = i + 1;
        I32(ei, 44) = 1;
    }
    return code;
}

/* A caller's file name as this system opens it: Windows callers separate folders with '\'.
 * malloc'd; NULL for NULL or "". */
static char *native_path(const char *name)
{
    if (!name || !*name) return NULL;
    char *p = strdup(name);
    for (char *c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Output settings common to conversions and reports; *output_file is malloc'd. */
static void output_spec(char *oi, int *format, const char **before, const char **after, const char **header,
                        const char **footer, const char **output_file, size_t *max_size)
{
    *format = I32(oi, OI_FORMAT);
    *before = PTR(oi, OI_BEFORE_HIT);
    *after = PTR(oi, OI_AFTER_HIT);
    *header = PTR(oi, OI_HEADER);
    *footer = PTR(oi, OI_FOOTER);
    *output_file = I32(oi, OI_OUTPUT_TO) == 1 ? NULL : native_path(PTR(oi, OI_OUTPUT_FILE));
    *max_size = I32(oi, OI_OUTPUT_TO) == 1 && I32(oi, OI_MAX_SIZE) > 0 ? (size_t)I32(oi, OI_MAX_SIZE) : 0;
}

/* Hands string output to the caller as a string handle. */
static void output_string(char *oi, char *out)
{
    I32(oi, OI_OUTPUT_STRING) = out ? core_handle_new(CORE_H_STRING, out) : 0;
}

static void put_escaped(core_buf *b, const char *s, size_t n)
{
    for (; n--; s++)
        if (*s == '&') core_buf_adds(b, "&amp;");
        else if (*s == '<') core_buf_adds(b, "&lt;");
        else if (*s == '>') core_buf_adds(b, "&gt;");
        else if (*s == '"') core_buf_adds(b, "&quot;");
        else core_buf_add(b, s, 1);
}

/* A row of the field table at the top of an HTML page. */
static void field_row(core_buf *b, const char *name, size_t nlen, const char *value, size_t vlen)
{
    core_buf_adds(b, "<tr><td>");
    put_escaped(b, name, nlen);
    core_buf_adds(b, ": </td><td><!-- field: ");
    put_escaped(b, name, nlen);
    core_buf_adds(b, " --><span>");
    put_escaped(b, value, vlen);
    core_buf_adds(b, "<!-- field: --></span></td></tr>\n");
}

void dtssConvertFile2(char *job, int16_t *result)
{
    char *oi = PTR(job, CJ_OUTPUT);
    core_convert_spec s = { 0 };
    output_spec(oi, &s.format, &s.before_hit, &s.after_hit, &s.header, &s.footer, &s.output_file, &s.max_size);
    char *input_file = native_path(PTR(job, CJ_INPUT_FILE));
    s.input_file = input_file;
    s.text = PTR(job, CJ_INPUT_BYTES);
    s.len = (size_t)I32(job, CJ_INPUT_LENGTH);
    s.input_type = I32(job, CJ_TYPE_ID) >= CORE_TYPE_TEXT && I32(job, CJ_TYPE_ID) <= CORE_TYPE_HTML ? I32(job, CJ_TYPE_ID) : 0;
    s.hits = PTR(job, CJ_HITS);
    s.nhits = I32(job, CJ_HIT_COUNT);
    s.hit_words = PTR(job, CJ_HITS_BY_WORD);
    s.doc_type = PTR(job, CJ_DOC_TYPE_TAG);
    s.html_head = PTR(job, CJ_HTML_HEAD);
    s.base_href = PTR(job, CJ_BASE_HREF) && *(char *)PTR(job, CJ_BASE_HREF) ? PTR(job, CJ_BASE_HREF) : PTR(job, CJ_INPUT_FILE);

    /* A formatted HTML page of a file starts with a table of the document's fields, and any HTML
     * page with the job's input fields. */
    core_buf fields = { 0 };
    const char *in = PTR(job, CJ_INPUT_FIELDS), *file = PTR(job, CJ_INPUT_FILE);
    int file_row = s.format == CORE_FMT_HTML && !s.text && input_file;
    if (file_row || (in && *in && (s.format == CORE_FMT_HTML || s.format == CORE_FMT_UNFORMATTED_HTML))) {
        core_buf_adds(&fields, "<table border=1 cellspacing=0 cellpadding=2>\n");
        if (file_row) field_row(&fields, "Filename", 8, file, strlen(file));
        while (in && *in) {
            const char *tab = strchr(in, '\t'), *value = tab ? tab + 1 : in + strlen(in);
            const char *end = strchr(value, '\t');
            if (!end) end = value + strlen(value);
            field_row(&fields, in, (tab ? tab : value) - in, value, end - value);
            in = *end ? end + 1 : end;
        }
        core_buf_adds(&fields, "</table>\n");
        core_buf_adds(&fields, s.header ? s.header : "");
        s.header = fields.p;
    }

    char *out = NULL, *output_file = (char *)s.output_file;
    int detected = 0, just_detect = I32(job, CJ_FLAGS) & CONVERT_JUST_DETECT_TYPE;
    if (just_detect) s.output_file = NULL;
    int err = core_convert(&s, just_detect ? NULL : &out, &detected);
    free(fields.p);
    free(input_file);
    free(output_file);
    I32(job, CJ_DETECTED_TYPE) = detected;
    output_string(oi, out);
    if (err) error_add(PTR(job, CJ_ERROR_INFO), err);
    if (result) *result = (int16_t)err;
}

void dtsSR_MakeReport(void *results, char *job)
{
    char *oi = PTR(job, RJ_OUTPUT);
    core_results *r = job_results(results);
    if (!r) {
        I32(job, RJ_RESULT) = error_add(PTR(job, RJ_ERROR_INFO), core_fail(CORE_ER_INVALID_HANDLE, "Invalid results handle"));
        return;
    }
    core_report_spec s = { 0 };
    output_spec(oi, &s.format, &s.before_hit, &s.after_hit, &s.header, &s.footer, &s.output_file, &s.max_size);
    s.results = r;
    s.file_header = PTR(job, RJ_FILE_HEADER);
    s.file_footer = PTR(job, RJ_FILE_FOOTER);
    s.context_header = PTR(job, RJ_CONTEXT_HEADER);
    s.context_footer = PTR(job, RJ_CONTEXT_FOOTER);
    s.context_separator = PTR(job, RJ_CONTEXT_SEPARATOR);
    int flags = I32(job, RJ_FLAGS), amount = I32(job, RJ_AMOUNT);
    if (flags & REPORT_BY_PARAGRAPH) s.paragraphs = amount > 0 ? amount : 1;
    else s.words_of_context = amount;
    s.whole_file = (flags & REPORT_WHOLE_FILE) != 0;
    s.max_blocks = I32(job, RJ_MAX_BLOCKS);
    s.max_words_to_read = I32(job, RJ_MAX_WORDS);

    /* The selected items, unless all are included. */
    int *items = NULL;
    if (!(flags & REPORT_INCLUDE_ALL)) {
        const uint32_t *bits = PTR(job, RJ_SELECTION);
        int nbits = bits ? I32(job, RJ_SELECTION_COUNT) : 0;
        items = malloc((r->count ? r->count : 1) * sizeof(int));
        for (int i = 0; i < nbits && i < r->count; i++)
            if (bits[i >> 5] & (1u << (i & 31))) items[s.nitems++] = i;
        s.items = items;
    }
    char *out = NULL;
    int err = core_report(&s, &out);
    free(items);
    free((char *)s.output_file);
    output_string(oi, out);
    I32(job, RJ_RESULT) = err ? error_add(PTR(job, RJ_ERROR_INFO), err) : 0;
}

/* A plain highlight file of item iItem: its document's name, then a line for each hit with
 * the hit's word position, byte offset and length in the document's text. fn names the document
 * to read (NULL: the item's), tempFilename the file to write (NULL: <temp folder>/<document's
 * base name>.hl). */
typedef struct {
    const int *hits;
    int nhits, next;
    FILE *f;
} highlight_ctx;

static int highlight_word(void *user, const core_token *t)
{
    highlight_ctx *h = user;
    while (h->next < h->nhits && h->hits[h->next] < t->pos) h->next++;
    if (h->next < h->nhits && h->hits[h->next] == t->pos)
        fprintf(h->f, "%d\t%lu\t%lu\n", t->pos, (unsigned long)t->offset, (unsigned long)t->raw_len);
    return h->next >= h->nhits;
}

void dtsSR_MakePdfHighlightFile(void *results, int iItem, const char *fn, const char *tempFilename)
{
    core_results *r = job_results(results);
    if (!r || iItem < 0 || iItem >= r->count) return;
    const core_result_item *it = &r->items[iItem];
    char *doc = native_path(fn && *fn ? fn : it->name), *out = native_path(tempFilename), path[4096];
    if (out) snprintf(path, sizeof path, "%s", out);
    else {
        const char *tmp = getenv("TMPDIR"), *base = strrchr(doc, '/');
        snprintf(path, sizeof path, "%s/%s.hl", tmp && *tmp ? tmp : "/tmp", base ? base + 1 : doc);
    }
    char *text = NULL;
    size_t len;
    FILE *f = core_read_text(doc, &text, &len) ? NULL : fopen(path, "w");
    if (f) {
        fprintf(f, "%s\n", doc);
        highlight_ctx h = { it->hits, it->hit_count, 0, f };
        if (h.nhits) core_tokenize(text, len, 1, highlight_word, &h);
        fclose(f);
    }
    free(text);
    free(doc);
    free(out);
}

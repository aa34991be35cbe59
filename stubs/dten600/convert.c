/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * convert.c: conversion of a document's text (RTF and HTML converted) into HTML, plain
 * text, RTF or XML with hits marked, and reports of the context around hits.
 */
#include "core.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    core_buf b;
    int fmt;
} out_t;

static int is_html(int fmt) { return fmt == CORE_FMT_HTML || fmt == CORE_FMT_UNFORMATTED_HTML; }
static int is_xml(int fmt) { return fmt == CORE_FMT_XML || fmt == CORE_FMT_CONTENT_XML; }

static void put_raw(out_t *o, const char *s) { core_buf_adds(&o->b, s); }

/* Text escaped for the output format. */
static void put_text(out_t *o, const char *s, size_t n)
{
    char tmp[8];
    for (size_t i = 0; i < n && !o->b.truncated; i++) {
        unsigned char c = (unsigned char)s[i];
        if (is_html(o->fmt)) {
            if (c == '\n') {
                size_t j = i + 1;
                while (j < n && (s[j] == '\r' || s[j] == ' ' || s[j] == '\t')) j++;
                if (j < n && s[j] == '\n') {          /* blank line: new paragraph */
                    while (j < n && (s[j] == '\n' || s[j] == '\r')) j++;
                    put_raw(o, "\n<p>");
                    i = j - 1;
                } else
                    put_raw(o, "<br>\n");
            } else if (c == '&') put_raw(o, "&amp;");
            else if (c == '<') put_raw(o, "&lt;");
            else if (c == '>') put_raw(o, "&gt;");
            else if (c == '"') put_raw(o, "&quot;");
            else if (c != '\r') core_buf_add(&o->b, (const char *)&s[i], 1);
        } else if (is_xml(o->fmt)) {
            if (c == '&') put_raw(o, "&amp;");
            else if (c == '<') put_raw(o, "&lt;");
            else if (c == '>') put_raw(o, "&gt;");
            else if (c >= 32 || c == '\n' || c == '\t') core_buf_add(&o->b, (const char *)&s[i], 1);
        } else if (o->fmt == CORE_FMT_RTF) {
            if (c == '\\' || c == '{' || c == '}') {
                tmp[0] = '\\';
                tmp[1] = (char)c;
                core_buf_add(&o->b, tmp, 2);
            } else if (c == '\n') put_raw(o, "\\par\n");
            else if (c == '\t') put_raw(o, "\\tab ");
            else if (c >= 0x80) {
                snprintf(tmp, sizeof tmp, "\\'%02x", c);
                put_raw(o, tmp);
            } else if (c != '\r') core_buf_add(&o->b, (const char *)&s[i], 1);
        } else
            core_buf_add(&o->b, (const char *)&s[i], 1);
    }
}

static void put_texts(out_t *o, const char *s) { if (s) put_text(o, s, strlen(s)); }

static void prolog(out_t *o)
{
    if (o->fmt == CORE_FMT_HTML) put_raw(o, "<html><head></head><body>\n");
    else if (is_xml(o->fmt)) put_raw(o, "<?xml version=\"1.0\"?>\n<document>\n");
    else if (o->fmt == CORE_FMT_RTF) put_raw(o, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\n");
}

static void epilog(out_t *o)
{
    if (o->fmt == CORE_FMT_HTML) put_raw(o, "\n</body></html>\n");
    else if (is_xml(o->fmt)) put_raw(o, "\n</document>\n");
    else if (o->fmt == CORE_FMT_RTF) put_raw(o, "\n}\n");
}

static int known_format(int fmt)
{
    return is_html(fmt) || is_xml(fmt) || fmt == CORE_FMT_RTF || fmt == CORE_FMT_ANSI || fmt == CORE_FMT_UTF8;
}

/* ---- text with hits marked ---- */
typedef struct {
    out_t *o;
    const char *text;
    size_t done;                /* bytes of text already written */
    int base;                   /* word position of the text's first word */
    const int *hits;            /* sorted */
    int nhits;
    const char *before, *after;
} mark_ctx;

static int is_hit(const int *hits, int n, int pos)
{
    int lo = 0, hi = n;
    while (lo < hi) {
        int mid = (lo + hi) / 2;
        if (hits[mid] < pos) lo = mid + 1;
        else hi = mid;
    }
    return lo < n && hits[lo] == pos;
}

static int mark_token(void *user, const core_token *t)
{
    mark_ctx *m = user;
    if (!is_hit(m->hits, m->nhits, m->base + t->pos)) return 0;
    put_text(m->o, m->text + m->done, t->offset - m->done);
    put_raw(m->o, m->before);
    put_text(m->o, m->text + t->offset, t->raw_len);
    put_raw(m->o, m->after);
    m->done = t->offset + t->raw_len;
    return m->o->b.truncated;
}

static void put_marked(out_t *o, const char *text, size_t len, int base, const int *hits, int nhits,
                       const char *before, const char *after)
{
    mark_ctx m = { o, text, 0, base, hits, nhits, before, after };
    core_tokenize(text, len, 1, mark_token, &m);
    put_text(o, text + m.done, len - m.done);
}

static int cmp_int(const void *a, const void *b)
{
    int x = *(const int *)a, y = *(const int *)b;
    return (x > y) - (x < y);
}

static int *sorted_copy(const int *v, int n)
{
    int *c = malloc((n ? n : 1) * sizeof(int));
    if (n) memcpy(c, v, n * sizeof(int));
    qsort(c, n, sizeof(int), cmp_int);
    return c;
}

/* Positions of the words that match one of a double-NUL list of words (wildcards allowed). */
typedef struct {
    const char *words;
    int *pos, n;
} word_hits;

static int find_word(void *user, const core_token *t)
{
    word_hits *w = user;
    for (const char *p = w->words; *p; p += strlen(p) + 1)
        if (core_wild_match(p, t->word, 0)) {
            w->pos = realloc(w->pos, (w->n + 1) * sizeof(int));
            w->pos[w->n++] = t->pos;
            break;
        }
    return 0;
}

static const char *or_default(const char *s, const char *def) { return s && *s ? s : def; }

/* Buffer or file out; takes the buffer. */
static int finish(out_t *o, const char *output_file, char **out)
{
    if (output_file && *output_file) {
        FILE *f = fopen(output_file, "wb");
        int ok = f && fwrite(o->b.p ? o->b.p : "", 1, o->b.len, f) == o->b.len;
        if (f && fclose(f)) ok = 0;
        free(o->b.p);
        if (out) *out = NULL;
        return ok ? CORE_OK : core_fail(CORE_ER_WR_FILE, "Unable to write %s", output_file);
    }
    char *s = core_buf_take(&o->b, NULL);
    if (out) *out = s;
    else core_free(s);
    return CORE_OK;
}

int core_convert(const core_convert_spec *s, char **out, int *detected_type)
{
    char *raw = NULL;
    size_t len = s->len;
    const char *data = s->text;
    if (out) *out = NULL;
    if (!data) {
        if (!s->input_file || !*s->input_file) return core_fail(CORE_ER_FILE_NOT_FOUND, "No input");
        FILE *f = fopen(s->input_file, "rb");
        if (!f) return core_fail(CORE_ER_ACC_FILE, "Unable to open %s", s->input_file);
        size_t cap = 65536, got;
        raw = malloc(cap);
        len = 0;
        while ((got = fread(raw + len, 1, cap - len, f)) > 0)
            if ((len += got) == cap) raw = realloc(raw, cap *= 2);
        fclose(f);
        data = raw;
    }
    int type = s->input_type ? s->input_type : core_detect_type(data, len);
    *detected_type = type;
    size_t tlen;
    char *text = core_text_of(data, len, type, &tlen);
    free(raw);

    out_t o = { { .max = s->output_file && *s->output_file ? 0 : s->max_size },
                known_format(s->format) ? s->format : CORE_FMT_UTF8 };
    int nhits = s->hits ? s->nhits : 0, *hits = sorted_copy(s->hits, nhits);
    if (!nhits && s->hit_words) {
        word_hits w = { s->hit_words, hits, 0 };
        core_tokenize(text, tlen, 0, find_word, &w);
        hits = w.pos;
        nhits = w.n;
    }
    if (type == CORE_TYPE_HTML && o.fmt == CORE_FMT_HTML) {
        put_raw(&o, or_default(s->doc_type, "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 TRANSITIONAL//EN\">"));
        put_raw(&o, "\n<html><head>");
        if (s->base_href && *s->base_href) {
            put_raw(&o, "<base href=\"");
            put_texts(&o, s->base_href);
            put_raw(&o, "\">");
        }
        put_raw(&o, or_default(s->html_head, "<link rel=\"stylesheet\" href=\"evvevanstyles.css\" type=\"text/css\">"));
        put_raw(&o, "</head><body>\n");
    } else
        prolog(&o);
    put_raw(&o, s->header);
    put_marked(&o, text, tlen, 0, hits, nhits, s->before_hit, s->after_hit);
    put_raw(&o, s->footer);
    epilog(&o);
    free(hits);
    free(text);
    return finish(&o, s->output_file, out);
}

/* ---- reports ---- */
typedef struct {
    size_t *off, *end;          /* byte range of each word */
    int n, cap, max;
} words_t;

static int collect_word(void *user, const core_token *t)
{
    words_t *w = user;
    if (w->max > 0 && w->n >= w->max) return 1;
    if (w->n == w->cap) {
        w->cap = w->cap ? w->cap * 2 : 1024;
        w->off = realloc(w->off, w->cap * sizeof(size_t));
        w->end = realloc(w->end, w->cap * sizeof(size_t));
    }
    w->off[w->n] = t->offset;
    w->end[w->n++] = t->offset + t->raw_len;
    return 0;
}

typedef struct {
    size_t start, end;
} block;

/* Byte range of the paragraphs (lines) around offset at: the hit's and n-1 after it. */
static block para_block(const char *text, size_t len, size_t at, int n)
{
    block b = { at, at };
    while (b.start > 0 && text[b.start - 1] != '\n') b.start--;
    for (int i = 0; i < n && b.end < len; i++) {
        while (b.end < len && text[b.end] != '\n') b.end++;
        if (i + 1 < n)
            while (b.end < len && (text[b.end] == '\n' || text[b.end] == '\r')) b.end++;
    }
    while (b.end > b.start && (text[b.end - 1] == '\r' || text[b.end - 1] == '\n')) b.end--;
    return b;
}

static void report_doc(out_t *o, const core_report_spec *s, const core_result_item *it)
{
    char *text;
    size_t len;
    if (s->file_header) put_raw(o, s->file_header);
    else {
        put_texts(o, it->display_name ? it->display_name : it->name);
        put_text(o, "\n", 1);
    }
    if (core_read_text(it->name, &text, &len)) {
        put_raw(o, s->file_footer);
        return;
    }
    words_t w = { NULL, NULL, 0, 0, s->max_words_to_read };
    core_tokenize(text, len, 1, collect_word, &w);
    int *hits = sorted_copy(it->hits, it->hit_count);
    int nh = it->hit_count;
    while (nh > 0 && hits[nh - 1] >= w.n) nh--;     /* beyond the words read */
    block *bl = malloc((nh ? nh : 1) * sizeof *bl);
    int nb = 0;
    if (s->whole_file) {
        block b = { 0, len };
        bl[nb++] = b;
    } else
        for (int i = 0; i < nh; i++) {
            block b;
            if (s->paragraphs > 0) b = para_block(text, len, w.off[hits[i]], s->paragraphs);
            else {
                int ctx = s->words_of_context > 0 ? s->words_of_context : 10;
                int first = hits[i] - ctx < 0 ? 0 : hits[i] - ctx;
                int last = hits[i] + ctx >= w.n ? w.n - 1 : hits[i] + ctx;
                b.start = w.off[first];
                b.end = w.end[last];
            }
            if (nb && b.start <= bl[nb - 1].end) {          /* overlapping: joined */
                if (b.end > bl[nb - 1].end) bl[nb - 1].end = b.end;
            } else
                bl[nb++] = b;
        }
    if (s->max_blocks > 0 && nb > s->max_blocks) nb = s->max_blocks;
    for (int i = 0; i < nb && !o->b.truncated; i++) {
        int base = 0;                                   /* words before the block */
        while (base < w.n && w.off[base] < bl[i].start) base++;
        if (i) put_raw(o, s->context_separator);
        put_raw(o, s->context_header);
        put_marked(o, text + bl[i].start, bl[i].end - bl[i].start, base, hits, nh, s->before_hit, s->after_hit);
        put_raw(o, s->context_footer);
    }
    put_raw(o, s->file_footer);
    free(bl);
    free(hits);
    free(w.off);
    free(w.end);
    free(text);
}

int core_report(const core_report_spec *s, char **out)
{
    out_t o = { { .max = s->output_file && *s->output_file ? 0 : s->max_size },
                known_format(s->format) ? s->format : CORE_FMT_UTF8 };
    const core_results *r = s->results;
    prolog(&o);
    put_raw(&o, s->header);
    int n = s->items ? s->nitems : r->count;
    for (int i = 0; i < n && !o.b.truncated; i++) {
        int k = s->items ? s->items[i] : i;
        if (k >= 0 && k < r->count) report_doc(&o, s, &r->items[k]);
    }
    put_raw(&o, s->footer);
    epilog(&o);
    return finish(&o, s->output_file, out);
}

/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * search.c: search (every word of the request must occur; a trailing * matches a
 * prefix), search results, doc-id filters and word lists.
 * A filter restricts only the indexes it names; other indexes are searched whole.
 */
#include "core.h"
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ---- request terms ---- */
typedef struct {
    char word[CORE_MAX_WORD + 1];
    int prefix;
} term;

static int parse_request(const char *req, int cs, term **out)
{
    int n = 0;
    term *t = NULL;
    const unsigned char *p = (const unsigned char *)req;
    while (p && *p) {
        if (!(*p >= 0x80 || (*p >= '0' && *p <= '9') || ((*p | 32) >= 'a' && (*p | 32) <= 'z'))) {
            p++;
            continue;
        }
        t = realloc(t, (n + 1) * sizeof *t);
        int w = 0;
        while (*p >= 0x80 || (*p >= '0' && *p <= '9') || ((*p | 32) >= 'a' && (*p | 32) <= 'z')) {
            if (w < CORE_MAX_WORD) t[n].word[w++] = cs || *p >= 0x80 ? (char)*p : (char)(*p | 32);
            p++;
        }
        t[n].word[w] = 0;
        t[n].prefix = *p == '*';
        n++;
    }
    *out = t;
    return n;
}

/* First sorted word not less than key. */
static int lower_bound(core_index *ix, const char *key)
{
    int lo = 0, hi = core_index_word_count(ix);
    while (lo < hi) {
        int mid = (lo + hi) / 2;
        if (strcmp(core_word_text(core_index_word_at(ix, mid)), key) < 0) lo = mid + 1;
        else hi = mid;
    }
    return lo;
}

typedef struct {
    int *p;             /* pairs (doc id, position), sorted */
    int n;
} occ;

static int cmp_pair(const void *a, const void *b)
{
    const int *x = a, *y = b;
    return x[0] != y[0] ? (x[0] < y[0] ? -1 : 1) : (x[1] > y[1]) - (x[1] < y[1]);
}

static occ term_occurrences(core_index *ix, const term *t)
{
    occ o = { NULL, 0 };
    int lists = 0, nw = core_index_word_count(ix);
    size_t klen = strlen(t->word);
    for (int i = lower_bound(ix, t->word); i < nw; i++) {
        const core_word *w = core_index_word_at(ix, i);
        const char *s = core_word_text(w);
        if (t->prefix ? strncmp(s, t->word, klen) : strcmp(s, t->word)) break;
        int np;
        const int *post = core_word_postings(w, &np);
        o.p = realloc(o.p, (o.n + np + 1) * 2 * sizeof(int));
        memcpy(o.p + 2 * o.n, post, np * 2 * sizeof(int));
        o.n += np;
        lists++;
    }
    if (lists > 1) qsort(o.p, o.n, 2 * sizeof(int), cmp_pair);
    return o;
}

/* Index of the first pair of doc in o, or -1. */
static int find_doc(const occ *o, int doc)
{
    int lo = 0, hi = o->n;
    while (lo < hi) {
        int mid = (lo + hi) / 2;
        if (o->p[2 * mid] < doc) lo = mid + 1;
        else hi = mid;
    }
    return lo < o->n && o->p[2 * lo] == doc ? lo : -1;
}

static int cmp_int(const void *a, const void *b)
{
    int x = *(const int *)a, y = *(const int *)b;
    return (x > y) - (x < y);
}

static void item_fill(core_result_item *it, int which, const char *index_path, const core_doc *d, int *hits, int nh)
{
    memset(it, 0, sizeof *it);
    it->which_index = which;
    it->doc_id = d->id;
    it->index_path = core_strdup(index_path);
    it->name = core_strdup(d->name);
    it->display_name = core_strdup(d->display_name);
    it->title = core_strdup(d->title);
    it->size = d->size;
    it->modified = d->modified;
    it->created = d->created;
    it->word_count = d->word_count;
    it->type = d->type;
    it->hit_count = nh;
    it->hits = core_alloc((nh ? nh : 1) * sizeof(int));
    memcpy(it->hits, hits, nh * sizeof(int));
    if (d->fields) {
        it->fields = core_alloc(d->fields_len + 2);
        memcpy(it->fields, d->fields, d->fields_len + 2);
    }
}

static void item_clear(core_result_item *it)
{
    core_free(it->index_path);
    core_free(it->name);
    core_free(it->display_name);
    core_free(it->title);
    core_free(it->hits);
    core_free(it->fields);
}

/* Takes over it. */
static void results_push(core_results *r, core_result_item *it)
{
    if (r->count == r->cap) {
        int cap = r->cap ? r->cap * 2 : 16;
        core_result_item *n = core_alloc(cap * sizeof *n);
        if (r->count) memcpy(n, r->items, r->count * sizeof *n);
        core_free(r->items);
        r->items = n;
        r->cap = cap;
    }
    r->items[r->count++] = *it;
}

/* Searches one index; returns 1 when the search must stop. */
static int search_index(const core_search_spec *s, core_index *ix, int which, const char *path, core_results *r)
{
    term *t;
    int nt = parse_request(s->request, core_index_flags(ix) & CORE_IX_CASE_SENSITIVE, &t);
    occ *o = calloc(nt, sizeof *o);
    int stop = 0;
    for (int i = 0; i < nt; i++) o[i] = term_occurrences(ix, &t[i]);
    int f = s->filter ? core_filter_find(s->filter, path) : -1;
    int *hits = NULL, cap = 0;
    for (int k = 0; nt && k < o[0].n && !stop; k++) {
        int doc = o[0].p[2 * k];
        if (k && o[0].p[2 * k - 2] == doc) continue;
        const core_doc *d = core_index_doc_by_id(ix, doc);
        if (!d || d->deleted || (f >= 0 && !core_filter_selected(s->filter, f, doc))) continue;
        int nh = 0, all = 1;
        for (int i = 0; i < nt && all; i++) {
            int at = i ? find_doc(&o[i], doc) : k;
            if (at < 0) {
                all = 0;
                break;
            }
            for (; at < o[i].n && o[i].p[2 * at] == doc; at++) {
                if (nh == cap) hits = realloc(hits, (cap = cap ? cap * 2 : 64) * sizeof(int));
                hits[nh++] = o[i].p[2 * at + 1];
            }
        }
        if (!all) continue;
        qsort(hits, nh, sizeof(int), cmp_int);
        int u = 0;
        for (int i = 0; i < nh; i++)
            if (!u || hits[u - 1] != hits[i]) hits[u++] = hits[i];
        core_result_item it;
        item_fill(&it, which, path, d, hits, u);
        r->total_files++;
        r->total_hits += u;
        if (s->on_found(s->user, &it, r->total_files, r->total_hits)) {
            r->total_files--;                 /* vetoed */
            r->total_hits -= u;
            item_clear(&it);
            continue;
        }
        if (r->count < s->max_files) results_push(r, &it);
        else item_clear(&it);
        if (s->auto_stop > 0 && r->total_files >= s->auto_stop) stop = 1;
    }
    for (int i = 0; i < nt; i++) free(o[i].p);
    free(o);
    free(t);
    free(hits);
    return stop;
}

static int on_file_progress(void *user, const core_progress *p)
{
    const core_search_spec *s = user;
    if (p->step == CORE_STEP_FILE && p->file) return s->on_file(s->user, p->file, p->files_to_do);
    return CORE_CONTINUE;
}

int core_search(const core_search_spec *s, core_results **out)
{
    term *t;
    *out = NULL;
    core_fail(CORE_OK, "%s", "");
    int nt = parse_request(s->request, 1, &t);
    free(t);
    if (!nt) return core_fail(CORE_ER_SEARCH_EMPTY, "The search request is empty");
    core_results *r = core_results_new();
    r->request = core_strdup(s->request);
    int err = CORE_OK, stop = 0;
    for (int i = 0; i < s->nindexes && !stop && !err; i++) {
        const char *path = s->indexes[i];
        core_index *ix = NULL;
        if (s->on_index(s->user, path) < 0) {
            err = core_fail(CORE_ER_INTERRUPTED, "The search was cancelled");
            break;
        }
        if (s->cache) ix = core_cache_get(s->cache, path, &err);
        else err = core_index_open(path, &ix);
        if (err) break;
        stop = search_index(s, ix, i, path, r);
        if (s->cache) core_cache_release(s->cache, ix);
        else core_index_close(ix);
    }
    if (!err && !stop && s->nfolders > 0) {       /* unindexed folders: read them now */
        core_index *ix = core_index_new_memory();
        core_add_spec a = { .folders = s->folders, .nfolders = s->nfolders, .include = s->include,
                            .ninclude = s->ninclude, .exclude = s->exclude, .nexclude = s->nexclude };
        err = core_index_add_folders(ix, &a, on_file_progress, (void *)s);
        if (err == CORE_ER_NO_FILES) err = CORE_OK;
        if (!err) search_index(s, ix, s->nindexes, "", r);
        core_index_close(ix);
    }
    if (err && err != CORE_ER_INTERRUPTED) {
        core_results_free(r);
        return err;
    }
    *out = r;                                     /* also what was found before a cancel */
    return err;
}

/* ---- results ---- */
core_results *core_results_new(void)
{
    core_results *r = core_alloc(sizeof *r);
    memset(r, 0, sizeof *r);
    return r;
}

void core_results_free(core_results *r)
{
    if (!r) return;
    for (int i = 0; i < r->count; i++) item_clear(&r->items[i]);
    core_free(r->items);
    core_free(r->request);
    core_free(r);
}

/* ---- filters ---- */
core_filter *core_filter_new(void) { return calloc(1, sizeof(core_filter)); }

void core_filter_free(core_filter *f)
{
    if (!f) return;
    for (int i = 0; i < f->n; i++) {
        free(f->ix[i].path);
        free(f->ix[i].bits);
    }
    free(f->ix);
    free(f);
}

/* Makes room for id; max_id is the highest id the filter covers. */
static void bits_room(core_filter_index *x, int id)
{
    int have = x->bits ? x->max_id / 8 + 1 : 0, need = id / 8 + 1;
    if (need > have) {
        x->bits = realloc(x->bits, need);
        memset(x->bits + have, 0, need - have);
    }
    if (id > x->max_id) x->max_id = id;
}

static int filter_push(core_filter *f, const char *path, int max_id)
{
    f->ix = realloc(f->ix, (f->n + 1) * sizeof *f->ix);
    core_filter_index *x = &f->ix[f->n];
    x->path = strdup(path);
    x->bits = NULL;
    x->max_id = 0;
    bits_room(x, max_id > 0 ? max_id : 0);
    return f->n++;
}

core_filter *core_filter_copy(const core_filter *f)
{
    core_filter *c = core_filter_new();
    for (int i = 0; i < f->n; i++) {
        filter_push(c, f->ix[i].path, f->ix[i].max_id);
        memcpy(c->ix[i].bits, f->ix[i].bits, f->ix[i].max_id / 8 + 1);
    }
    return c;
}

int core_filter_find(const core_filter *f, const char *path)
{
    for (int i = 0; f && i < f->n; i++)
        if (!strcmp(f->ix[i].path, path)) return i;
    return -1;
}

int core_filter_add_index(core_filter *f, const char *path)
{
    int i = core_filter_find(f, path);
    if (i >= 0) return i;
    return filter_push(f, path, core_index_last_doc_id(path));
}

int core_filter_selected(const core_filter *f, int which, int id)
{
    if (which < 0 || which >= f->n || id < 0 || id > f->ix[which].max_id) return 0;
    return (f->ix[which].bits[id / 8] >> (id % 8)) & 1;
}

static void set_bit(core_filter_index *x, int id, int on)
{
    if (id < 0) return;
    if (on) bits_room(x, id);
    else if (id > x->max_id) return;
    if (on) x->bits[id / 8] |= (unsigned char)(1 << (id % 8));
    else x->bits[id / 8] &= (unsigned char)~(1 << (id % 8));
}

void core_filter_select_all(core_filter *f, int which)
{
    core_index *ix;
    if (which < 0 || which >= f->n || core_index_open(f->ix[which].path, &ix)) return;
    for (int i = 0; i < core_index_doc_count(ix); i++) {
        const core_doc *d = core_index_doc_at(ix, i);
        if (!d->deleted) set_bit(&f->ix[which], d->id, 1);
    }
    core_index_close(ix);
}

void core_filter_select_none(core_filter *f, int which)
{
    if (which >= 0 && which < f->n) memset(f->ix[which].bits, 0, f->ix[which].max_id / 8 + 1);
}

void core_filter_select_range(core_filter *f, int which, unsigned first, unsigned last, int on)
{
    if (which < 0 || which >= f->n) return;
    core_filter_index *x = &f->ix[which];
    if (last > (unsigned)x->max_id) last = (unsigned)x->max_id;   /* ids the index has */
    if (first < 1) first = 1;
    for (unsigned id = first; id <= last; id++) set_bit(x, (int)id, on);
}

core_filter *core_results_to_filter(const core_results *r, const char *const *indexes, int nindexes)
{
    core_filter *f = core_filter_new();
    for (int i = 0; i < nindexes; i++) core_filter_add_index(f, indexes[i]);
    for (int i = 0; i < r->count; i++) {
        const core_result_item *it = &r->items[i];
        if (!it->index_path || !*it->index_path) continue;
        int w = core_filter_add_index(f, it->index_path);
        if ((unsigned)it->doc_id <= 0x7fffffe) set_bit(&f->ix[w], it->doc_id, 1);
    }
    return f;
}

/* op: 0 and, 1 or, 2 and not */
static void combine(core_filter *f, const core_filter *o, int op)
{
    for (int i = 0; i < f->n; i++) {
        core_filter_index *x = &f->ix[i];
        int j = core_filter_find(o, x->path);
        int max = j >= 0 && o->ix[j].max_id > x->max_id ? o->ix[j].max_id : x->max_id;
        for (int id = 0; id <= max; id++) {
            int a = core_filter_selected(f, i, id), b = j >= 0 && core_filter_selected(o, j, id);
            int v = op == 0 ? a && b : op == 1 ? a || b : a && !b;
            if (v != a) set_bit(x, id, v);
        }
    }
    if (op == 1)
        for (int j = 0; j < o->n; j++)
            if (core_filter_find(f, o->ix[j].path) < 0) {
                int i = filter_push(f, o->ix[j].path, o->ix[j].max_id);
                memcpy(f->ix[i].bits, o->ix[j].bits, o->ix[j].max_id / 8 + 1);
            }
}

void core_filter_and(core_filter *f, const core_filter *o) { combine(f, o, 0); }
void core_filter_or(core_filter *f, const core_filter *o) { combine(f, o, 1); }
void core_filter_and_not(core_filter *f, const core_filter *o) { combine(f, o, 2); }

int core_filter_equals(const core_filter *a, const core_filter *b)
{
    if (a->n != b->n) return 0;
    for (int i = 0; i < a->n; i++) {
        int j = core_filter_find(b, a->ix[i].path);
        if (j < 0) return 0;
        int max = a->ix[i].max_id > b->ix[j].max_id ? a->ix[i].max_id : b->ix[j].max_id;
        for (int id = 0; id <= max; id++)
            if (core_filter_selected(a, i, id) != core_filter_selected(b, j, id)) return 0;
    }
    return 1;
}

int *core_filter_items(const core_filter *f, int which, int *count)
{
    int n = 0;
    *count = -1;
    if (which < 0 || which >= f->n) return NULL;
    for (int id = 0; id <= f->ix[which].max_id; id++) n += core_filter_selected(f, which, id);
    int *items = core_alloc((n ? n : 1) * sizeof(int));
    n = 0;
    for (int id = 0; id <= f->ix[which].max_id; id++)
        if (core_filter_selected(f, which, id)) items[n++] = id;
    *count = n;
    return items;
}

/* File: "filter 1" line, then per index "<path>\t<id or first-last>,..." */
int core_filter_write(const core_filter *f, const char *file)
{
    FILE *fp = fopen(file, "w");
    if (!fp) return core_fail(CORE_ER_WR_FILE, "Unable to write %s", file);
    fprintf(fp, "filter 1\n");
    for (int i = 0; i < f->n; i++) {
        fprintf(fp, "%s\t", f->ix[i].path);
        int first = 1;
        for (int id = 0; id <= f->ix[i].max_id; id++) {
            if (!core_filter_selected(f, i, id)) continue;
            int end = id;
            while (end < f->ix[i].max_id && core_filter_selected(f, i, end + 1)) end++;
            fprintf(fp, end > id ? "%s%d-%d" : "%s%d", first ? "" : ",", id, end);
            first = 0;
            id = end;
        }
        fputc('\n', fp);
    }
    int bad = ferror(fp);
    if (fclose(fp) || bad) return core_fail(CORE_ER_WR_FILE, "Unable to write %s", file);
    return CORE_OK;
}

int core_filter_read(const char *file, core_filter **out)
{
    char **lines;
    int n;
    *out = NULL;
    lines = core_read_lines(file, &n);
    if (!lines || n < 1 || strcmp(lines[0], "filter 1")) {
        core_free_lines(lines, n);
        return core_fail(CORE_ER_ACC_FILE, "%s is not a filter file", file);
    }
    core_filter *f = core_filter_new();
    for (int i = 1; i < n; i++) {
        char *tab = strrchr(lines[i], '\t');
        if (tab) *tab++ = 0;
        int w = filter_push(f, lines[i], 0);
        for (char *p = tab; p && *p;) {
            char *end;
            long a = strtol(p, &end, 10), b = a;
            if (end == p) break;
            if (*end == '-') b = strtol(end + 1, &end, 10);
            for (long id = a; id <= b && id <= 0x7fffffe; id++) set_bit(&f->ix[w], (int)id, 1);
            p = *end ? end + 1 : end;
        }
    }
    core_free_lines(lines, n);
    *out = f;
    return CORE_OK;
}

/* ---- word lists ---- */
core_wordlist *core_wl_new(void) { return calloc(1, sizeof(core_wordlist)); }

static void wl_clear(core_wordlist *wl)
{
    for (int i = 0; i < wl->n; i++) {
        free(wl->items[i].word);
        free(wl->items[i].field);
    }
    wl->n = 0;
}

void core_wl_close(core_wordlist *wl)
{
    wl_clear(wl);
    core_index_close(wl->ix);
    wl->ix = NULL;
}

void core_wl_free(core_wordlist *wl)
{
    if (!wl) return;
    core_wl_close(wl);
    core_filter_free(wl->filter);
    free(wl->items);
    free(wl);
}

int core_wl_open(core_wordlist *wl, const char *path)
{
    core_wl_close(wl);
    return core_index_open(path, &wl->ix);
}

void core_wl_set_filter(core_wordlist *wl, const core_filter *f)
{
    core_filter_free(wl->filter);
    wl->filter = f ? core_filter_copy(f) : NULL;
}

static int cmp_int_ids(const void *a, const void *b) { return cmp_int(a, b); }

/* Counts the occurrences and documents of the given sorted words. */
static void wl_count(core_wordlist *wl, const int *words, int nwords, int *count, int *docs)
{
    int fi = wl->filter ? core_filter_find(wl->filter, core_index_path(wl->ix)) : -1;
    int *ids = NULL, n = 0, cap = 0;
    for (int i = 0; i < nwords; i++) {
        int np;
        const int *p = core_word_postings(core_index_word_at(wl->ix, words[i]), &np);
        for (int k = 0; k < np; k++) {
            const core_doc *d = core_index_doc_by_id(wl->ix, p[2 * k]);
            if (!d || d->deleted || (fi >= 0 && !core_filter_selected(wl->filter, fi, d->id))) continue;
            if (n == cap) ids = realloc(ids, (cap = cap ? cap * 2 : 64) * sizeof(int));
            ids[n++] = d->id;
        }
    }
    if (n) qsort(ids, n, sizeof(int), cmp_int_ids);
    *count = n;
    *docs = 0;
    for (int i = 0; i < n; i++)
        if (!i || ids[i] != ids[i - 1]) (*docs)++;
    free(ids);
}

static void wl_push(core_wordlist *wl, const char *word, const char *field, int count, int docs)
{
    if (wl->n == wl->cap) wl->items = realloc(wl->items, (wl->cap = wl->cap ? wl->cap * 2 : 64) * sizeof *wl->items);
    core_wl_entry e = { strdup(word), strdup(field), count, docs };
    wl->items[wl->n++] = e;
}

/* Lists words from sorted place i on, one entry per word (or per word and field when
 * wl->flags has 256, the "list fields" word-list flag), keeping those that match. */
static int wl_list(core_wordlist *wl, int i, const char *pattern, const char *field, int max)
{
    wl_clear(wl);
    if (!wl->ix) return core_fail(CORE_ER_ACC_INDEX, "No index is open");
    int n = core_index_word_count(wl->ix), cs = core_index_flags(wl->ix) & CORE_IX_CASE_SENSITIVE;
    int by_field = field || (wl->flags & 256);
    while (i < n && (max <= 0 || wl->n < max)) {
        const core_word *w = core_index_word_at(wl->ix, i);
        int j = i + 1;
        while (j < n && !strcmp(core_word_text(core_index_word_at(wl->ix, j)), core_word_text(w)) &&
               (!by_field || !strcmp(core_word_field(core_index_word_at(wl->ix, j)), core_word_field(w))))
            j++;
        if ((!pattern || core_wild_match(pattern, core_word_text(w), cs)) &&
            (!field || !strcasecmp(field, core_word_field(w)))) {
            int count, docs, range[CORE_MAX_WORD], nr = 0;
            for (int k = i; k < j && nr < CORE_MAX_WORD; k++) range[nr++] = k;
            wl_count(wl, range, nr, &count, &docs);
            if (count) wl_push(wl, core_word_text(w), by_field ? core_word_field(w) : "", count, docs);
        }
        i = j;
    }
    return CORE_OK;
}

int core_wl_list_words(core_wordlist *wl, const char *start, int max_count)
{
    char key[CORE_MAX_WORD + 1];
    int i = 0;
    if (wl->ix && start && *start) {
        int cs = core_index_flags(wl->ix) & CORE_IX_CASE_SENSITIVE, n = 0;
        for (; start[n] && n < CORE_MAX_WORD; n++)
            key[n] = cs || (unsigned char)start[n] >= 0x80 ? start[n] : (char)tolower((unsigned char)start[n]);
        key[n] = 0;
        i = lower_bound(wl->ix, key);
    }
    return wl_list(wl, i, NULL, NULL, max_count);
}

int core_wl_list_matching(core_wordlist *wl, const char *pattern, int max_count)
{
    return wl_list(wl, 0, pattern && *pattern ? pattern : NULL, NULL, max_count);
}

int core_wl_list_field_values(core_wordlist *wl, const char *field, const char *to_match, int max_count)
{
    return wl_list(wl, 0, to_match && *to_match ? to_match : NULL, field ? field : "", max_count);
}

int core_wl_list_fields(core_wordlist *wl, int max_count)
{
    wl_clear(wl);
    if (!wl->ix) return core_fail(CORE_ER_ACC_INDEX, "No index is open");
    int n = core_index_word_count(wl->ix), *words = malloc((n ? n : 1) * sizeof(int));
    for (int i = 0; i < n && (max_count <= 0 || wl->n < max_count); i++) {
        const char *field = core_word_field(core_index_word_at(wl->ix, i));
        int k, nw = 0, count, docs;
        for (k = 0; k < wl->n && strcmp(wl->items[k].word, field); k++) ;
        if (!*field || k < wl->n) continue;
        for (int j = i; j < n; j++)
            if (!strcmp(core_word_field(core_index_word_at(wl->ix, j)), field)) words[nw++] = j;
        wl_count(wl, words, nw, &count, &docs);
        if (count) wl_push(wl, field, "", count, docs);
    }
    free(words);
    return CORE_OK;
}

static int wl_how;

static int cmp_entry(const void *a, const void *b)
{
    const core_wl_entry *x = a, *y = b;
    int c = 0;
    if (wl_how & CORE_WL_SORT_COUNT) c = (x->count > y->count) - (x->count < y->count);
    else if (wl_how & CORE_WL_SORT_DOC_COUNT) c = (x->doc_count > y->doc_count) - (x->doc_count < y->doc_count);
    if (!c) c = strcmp(x->word, y->word);
    if (!c) c = strcmp(x->field, y->field);
    return (wl_how & CORE_WL_SORT_DESCENDING) ? -c : c;
}

void core_wl_sort(core_wordlist *wl, int how)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    pthread_mutex_lock(&lock);
    wl_how = how;
    if (wl->n) qsort(wl->items, wl->n, sizeof *wl->items, cmp_entry);
    pthread_mutex_unlock(&lock);
}

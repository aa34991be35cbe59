/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * index.c: the index tables, their files, indexing actions, listing, the index cache.
 *
 * An index is a folder with three text files, written whole on each save:
 *   index.info  key=value lines: format, flags, created, updated, compressed (Unix
 *               seconds), starting_id, next_id
 *   docs.tab    one document a line, tab-separated: id, deleted (0/1), size, modified,
 *               created, body words, all words, name, display name, title, stored fields, type
 *   words.tab   one word a line: field ("" for body text), word, then the occurrences
 *               "id:pos,pos,... id:pos,..." in doc id order
 * Strings escape \\ \t \n \r and NUL (\0); stored fields are "name\0value\0..." escaped.
 */
#include "core.h"
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

struct core_word {
    char *word, *field;
    int *post;                  /* pairs (doc id, position) */
    int npost, cap;             /* pairs */
};

struct core_index {
    char *path;                 /* NULL for a memory index */
    int flags;
    time_t created, updated, compressed;
    int starting_id, next_id;
    core_doc *docs;             /* in id order */
    int ndocs, capdocs, ndeleted;
    int *name_slots, nname_slots;   /* hash: doc index + 1 */
    core_word **words;
    int nwords, capwords;
    int *word_slots, nword_slots;   /* hash: word index + 1 */
    core_word **sorted;             /* NULL when stale */
    int cancel;                     /* abort value met by the last action */
};

static unsigned hash_str(const char *s, unsigned h)
{
    while (*s) h = (h ^ (unsigned char)*s++) * 16777619u;
    return h;
}

/* ---- lookup tables ---- */
static void name_insert(core_index *ix, int i)
{
    unsigned h = hash_str(ix->docs[i].name, 2166136261u) % ix->nname_slots;
    while (ix->name_slots[h] && strcmp(ix->docs[ix->name_slots[h] - 1].name, ix->docs[i].name))
        h = (h + 1) % ix->nname_slots;
    ix->name_slots[h] = i + 1;     /* the newest record of a name wins */
}

static void name_rehash(core_index *ix)
{
    free(ix->name_slots);
    ix->nname_slots = ix->capdocs * 2 + 17;
    ix->name_slots = calloc(ix->nname_slots, sizeof(int));
    for (int i = 0; i < ix->ndocs; i++)
        if (ix->docs[i].name) name_insert(ix, i);
}

static unsigned word_hash(const char *field, const char *word)
{
    return hash_str(word, hash_str(field, 2166136261u) * 31u + 7u);
}

static void word_slot_insert(core_index *ix, int i)
{
    unsigned h = word_hash(ix->words[i]->field, ix->words[i]->word) % ix->nword_slots;
    while (ix->word_slots[h]) h = (h + 1) % ix->nword_slots;
    ix->word_slots[h] = i + 1;
}

static void word_rehash(core_index *ix)
{
    free(ix->word_slots);
    ix->nword_slots = ix->capwords * 2 + 17;
    ix->word_slots = calloc(ix->nword_slots, sizeof(int));
    for (int i = 0; i < ix->nwords; i++) word_slot_insert(ix, i);
}

static core_word *word_get(core_index *ix, const char *field, const char *word, int create)
{
    unsigned h = word_hash(field, word) % ix->nword_slots;
    for (; ix->word_slots[h]; h = (h + 1) % ix->nword_slots) {
        core_word *w = ix->words[ix->word_slots[h] - 1];
        if (!strcmp(w->word, word) && !strcmp(w->field, field)) return w;
    }
    if (!create) return NULL;
    if (ix->nwords == ix->capwords) {
        ix->capwords = ix->capwords ? ix->capwords * 2 : 1024;
        ix->words = realloc(ix->words, ix->capwords * sizeof *ix->words);
    }
    core_word *w = calloc(1, sizeof *w);
    w->word = strdup(word);
    w->field = strdup(field);
    ix->words[ix->nwords++] = w;
    free(ix->sorted);
    ix->sorted = NULL;
    if (ix->nwords * 2 > ix->nword_slots) word_rehash(ix);
    else word_slot_insert(ix, ix->nwords - 1);
    return w;
}

static void word_add(core_word *w, int doc, int pos)
{
    if (w->npost == w->cap) {
        w->cap = w->cap ? w->cap * 2 : 4;
        w->post = realloc(w->post, w->cap * 2 * sizeof(int));
    }
    w->post[w->npost * 2] = doc;
    w->post[w->npost * 2 + 1] = pos;
    w->npost++;
}

static void word_free(core_word *w)
{
    free(w->word);
    free(w->field);
    free(w->post);
    free(w);
}

/* Appends a zeroed record; the caller sets the name and calls name_insert.
 * Pointers into docs are stale afterwards. */
static core_doc *doc_append(core_index *ix)
{
    if (ix->ndocs == ix->capdocs) {
        ix->capdocs = ix->capdocs ? ix->capdocs * 2 : 256;
        ix->docs = realloc(ix->docs, ix->capdocs * sizeof *ix->docs);
        name_rehash(ix);
    }
    return memset(&ix->docs[ix->ndocs++], 0, sizeof(core_doc));
}

static void doc_clear(core_doc *d)
{
    free(d->name);
    free(d->display_name);
    free(d->title);
    free(d->fields);
}

/* ---- accessors ---- */
const char *core_index_path(const core_index *ix) { return ix->path ? ix->path : ""; }
int core_index_flags(const core_index *ix) { return ix->flags; }
int core_index_cancelled(const core_index *ix) { return ix->cancel; }
int core_index_doc_count(const core_index *ix) { return ix->ndocs; }
const core_doc *core_index_doc_at(const core_index *ix, int i) { return i >= 0 && i < ix->ndocs ? &ix->docs[i] : NULL; }

const core_doc *core_index_doc_by_id(const core_index *ix, int id)
{
    int lo = 0, hi = ix->ndocs - 1;
    while (lo <= hi) {
        int mid = (lo + hi) / 2;
        if (ix->docs[mid].id == id) return &ix->docs[mid];
        if (ix->docs[mid].id < id) lo = mid + 1;
        else hi = mid - 1;
    }
    return NULL;
}

const core_doc *core_index_doc_by_name(const core_index *ix, const char *name)
{
    if (!ix->nname_slots) return NULL;
    unsigned h = hash_str(name, 2166136261u) % ix->nname_slots;
    for (; ix->name_slots[h]; h = (h + 1) % ix->nname_slots) {
        core_doc *d = &ix->docs[ix->name_slots[h] - 1];
        if (!strcmp(d->name, name)) return d;
    }
    return NULL;
}

static int cmp_word(const void *a, const void *b)
{
    const core_word *x = *(core_word *const *)a, *y = *(core_word *const *)b;
    int c = strcmp(x->word, y->word);
    return c ? c : strcmp(x->field, y->field);
}

int core_index_word_count(core_index *ix) { return ix->nwords; }

const core_word *core_index_word_at(core_index *ix, int i)
{
    if (i < 0 || i >= ix->nwords) return NULL;
    if (!ix->sorted) {
        ix->sorted = malloc((ix->nwords ? ix->nwords : 1) * sizeof *ix->sorted);
        memcpy(ix->sorted, ix->words, ix->nwords * sizeof *ix->sorted);
        qsort(ix->sorted, ix->nwords, sizeof *ix->sorted, cmp_word);
    }
    return ix->sorted[i];
}

const char *core_word_text(const core_word *w) { return w->word; }
const char *core_word_field(const core_word *w) { return w->field; }
const int *core_word_postings(const core_word *w, int *npairs) { *npairs = w->npost; return w->post; }

/* ---- create, open, save, close ---- */
static core_index *index_alloc(const char *path, int flags)
{
    core_index *ix = calloc(1, sizeof *ix);
    ix->path = path ? strdup(path) : NULL;
    ix->flags = flags;
    ix->created = ix->updated = time(NULL);
    ix->starting_id = ix->next_id = 1;
    name_rehash(ix);
    word_rehash(ix);
    return ix;
}

core_index *core_index_new_memory(void) { return index_alloc(NULL, 0); }

void core_index_close(core_index *ix)
{
    if (!ix) return;
    for (int i = 0; i < ix->ndocs; i++) doc_clear(&ix->docs[i]);
    for (int i = 0; i < ix->nwords; i++) word_free(ix->words[i]);
    free(ix->docs);
    free(ix->words);
    free(ix->sorted);
    free(ix->name_slots);
    free(ix->word_slots);
    free(ix->path);
    free(ix);
}

static char *file_in(const char *dir, const char *name)
{
    size_t n = strlen(dir);
    char *p = malloc(n + strlen(name) + 2);
    sprintf(p, "%s%s%s", dir, n && dir[n - 1] == '/' ? "" : "/", name);
    return p;
}

static int mkdirs(const char *path)
{
    char *p = strdup(path);
    for (char *s = p + 1; *s; s++)
        if (*s == '/') {
            *s = 0;
            mkdir(p, 0777);
            *s = '/';
        }
    int r = mkdir(p, 0777);
    free(p);
    return r == 0 || errno == EEXIST ? 0 : -1;
}

int core_index_create(const char *path, int flags, int starting_doc_id, core_index **out)
{
    struct stat st;
    *out = NULL;
    if (!path || !*path) return core_fail(CORE_ER_CREATE_FAILED, "No index path");
    if (mkdirs(path) || stat(path, &st) || !S_ISDIR(st.st_mode) || access(path, W_OK))
        return core_fail(CORE_ER_CREATE_FAILED, "Unable to create an index in %s", path);
    core_index *ix = index_alloc(path, flags & (CORE_IX_CASE_SENSITIVE | CORE_IX_ACCENT_SENSITIVE |
                                                CORE_IX_RELATIVE_PATHS | CORE_IX_KEEP_DOC_IDS));
    if (starting_doc_id > 0) ix->starting_id = ix->next_id = starting_doc_id;
    int err = core_index_save(ix);
    if (err) {
        core_index_close(ix);
        return core_fail(CORE_ER_CREATE_FAILED, "Unable to create an index in %s", path);
    }
    *out = ix;
    return CORE_OK;
}

static void put_esc(FILE *f, const char *s, size_t n)
{
    for (size_t i = 0; i < n; i++) {
        switch (s[i]) {
        case '\\': fputs("\\\\", f); break;
        case '\t': fputs("\\t", f); break;
        case '\n': fputs("\\n", f); break;
        case '\r': fputs("\\r", f); break;
        case 0: fputs("\\0", f); break;
        default: fputc(s[i], f);
        }
    }
}

static void put_str(FILE *f, const char *s) { if (s) put_esc(f, s, strlen(s)); }

/* Unescapes in place; returns the length. */
static size_t unesc(char *s)
{
    char *o = s;
    for (char *p = s; *p; p++) {
        if (*p == '\\' && p[1]) {
            p++;
            *o++ = *p == 't' ? '\t' : *p == 'n' ? '\n' : *p == 'r' ? '\r' : *p == '0' ? 0 : *p;
        } else
            *o++ = *p;
    }
    *o = 0;
    return (size_t)(o - s);
}

static int save_file(const char *dir, const char *name, void (*write)(core_index *, FILE *), core_index *ix)
{
    char *path = file_in(dir, name);
    char *tmp = malloc(strlen(path) + 5);
    sprintf(tmp, "%s.tmp", path);
    FILE *f = fopen(tmp, "wb");
    int ok = 0;
    if (f) {
        write(ix, f);
        ok = !ferror(f);
        ok = (fclose(f) == 0) && ok;
        ok = ok && rename(tmp, path) == 0;
        if (!ok) unlink(tmp);
    }
    free(tmp);
    free(path);
    return ok ? CORE_OK : core_fail(CORE_ER_WR_FILE, "Unable to write %s in %s", name, dir);
}

static void write_info(core_index *ix, FILE *f)
{
    fprintf(f, "format=1\nflags=%d\ncreated=%lld\nupdated=%lld\ncompressed=%lld\nstarting_id=%d\nnext_id=%d\n",
            ix->flags, (long long)ix->created, (long long)ix->updated, (long long)ix->compressed,
            ix->starting_id, ix->next_id);
}

static void write_docs(core_index *ix, FILE *f)
{
    for (int i = 0; i < ix->ndocs; i++) {
        core_doc *d = &ix->docs[i];
        fprintf(f, "%d\t%d\t%lld\t%lld\t%lld\t%d\t%d\t", d->id, d->deleted, (long long)d->size,
                (long long)d->modified, (long long)d->created, d->word_count, d->total_words);
        put_str(f, d->name);
        fputc('\t', f);
        put_str(f, d->display_name);
        fputc('\t', f);
        put_str(f, d->title);
        fputc('\t', f);
        if (d->fields) put_esc(f, d->fields, d->fields_len);
        fprintf(f, "\t%d\n", d->type);
    }
}

static void write_words(core_index *ix, FILE *f)
{
    for (int i = 0; i < ix->nwords; i++) {
        core_word *w = ix->words[i];
        if (!w->npost) continue;
        put_str(f, w->field);
        fputc('\t', f);
        put_str(f, w->word);
        fputc('\t', f);
        for (int k = 0; k < w->npost; k++) {
            int doc = w->post[2 * k], pos = w->post[2 * k + 1];
            if (k == 0 || w->post[2 * k - 2] != doc) fprintf(f, "%s%d:%d", k ? " " : "", doc, pos);
            else fprintf(f, ",%d", pos);
        }
        fputc('\n', f);
    }
}

int core_index_save(core_index *ix)
{
    int err;
    if (!ix->path) return CORE_OK;
    ix->updated = time(NULL);
    if ((err = save_file(ix->path, "docs.tab", write_docs, ix)) ||
        (err = save_file(ix->path, "words.tab", write_words, ix)) ||
        (err = save_file(ix->path, "index.info", write_info, ix)))
        return err;
    return CORE_OK;
}

static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    size_t cap = 65536, n = 0, got;
    char *buf = malloc(cap);
    while ((got = fread(buf + n, 1, cap - n - 1, f)) > 0) {
        n += got;
        if (n + 1 == cap) buf = realloc(buf, cap *= 2);
    }
    fclose(f);
    buf[n] = 0;
    return buf;
}

/* Splits a line at tabs, in place; returns the number of columns. */
static int split_tabs(char *line, char **cols, int max)
{
    int n = 0;
    cols[n++] = line;
    for (char *p = line; *p && n < max; p++)
        if (*p == '\t') {
            *p = 0;
            cols[n++] = p + 1;
        }
    return n;
}

static char *null_if_empty(const char *s) { return *s ? strdup(s) : NULL; }

int core_index_open(const char *path, core_index **out)
{
    *out = NULL;
    if (!path || !*path) return core_fail(CORE_ER_ACC_INDEX, "No index path");
    char *fn = file_in(path, "index.info");
    char *info = read_all(fn);
    free(fn);
    if (!info || strncmp(info, "format=", 7)) {
        free(info);
        return core_fail(CORE_ER_ACC_INDEX, "No index in %s", path);
    }
    core_index *ix = index_alloc(path, 0);
    char *save;
    for (char *line = strtok_r(info, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq++ = 0;
        long long v = atoll(eq);
        if (!strcmp(line, "flags")) ix->flags = (int)v;
        else if (!strcmp(line, "created")) ix->created = (time_t)v;
        else if (!strcmp(line, "updated")) ix->updated = (time_t)v;
        else if (!strcmp(line, "compressed")) ix->compressed = (time_t)v;
        else if (!strcmp(line, "starting_id")) ix->starting_id = (int)v;
        else if (!strcmp(line, "next_id")) ix->next_id = (int)v;
    }
    free(info);

    int bad = 0;
    fn = file_in(path, "docs.tab");
    char *docs = read_all(fn);
    free(fn);
    for (char *line = docs ? strtok_r(docs, "\n", &save) : NULL; line && !bad; line = strtok_r(NULL, "\n", &save)) {
        char *c[12];
        if (split_tabs(line, c, 12) != 12) { bad = 1; break; }
        core_doc *d = doc_append(ix);
        d->id = atoi(c[0]);
        d->deleted = atoi(c[1]);
        d->size = atoll(c[2]);
        d->modified = (time_t)atoll(c[3]);
        d->created = (time_t)atoll(c[4]);
        d->word_count = atoi(c[5]);
        d->total_words = atoi(c[6]);
        d->type = atoi(c[11]);
        unesc(c[7]);
        unesc(c[8]);
        unesc(c[9]);
        d->name = strdup(c[7]);
        d->display_name = null_if_empty(c[8]);
        d->title = strdup(c[9]);
        size_t flen = unesc(c[10]);
        if (flen) {
            d->fields = malloc(flen + 2);
            memcpy(d->fields, c[10], flen);
            d->fields[flen] = d->fields[flen + 1] = 0;
            d->fields_len = flen;
        }
        if (d->deleted) ix->ndeleted++;
        name_insert(ix, ix->ndocs - 1);
    }
    free(docs);

    fn = file_in(path, "words.tab");
    char *words = read_all(fn);
    free(fn);
    for (char *line = words ? strtok_r(words, "\n", &save) : NULL; line && !bad; line = strtok_r(NULL, "\n", &save)) {
        char *c[3];
        if (split_tabs(line, c, 3) != 3) { bad = 1; break; }
        unesc(c[0]);
        unesc(c[1]);
        core_word *w = word_get(ix, c[0], c[1], 1);
        int doc = 0;
        for (char *p = c[2]; *p;) {
            char *end;
            long v = strtol(p, &end, 10);
            if (end == p) { bad = 1; break; }
            if (*end == ':') doc = (int)v;
            else word_add(w, doc, (int)v);
            p = *end ? end + 1 : end;
        }
    }
    free(words);
    if (bad || (!docs && ix->next_id != ix->starting_id)) {
        core_index_close(ix);
        return core_fail(CORE_ER_IX_CORRUPT, "The index in %s is damaged", path);
    }
    *out = ix;
    return CORE_OK;
}

int core_index_last_doc_id(const char *path)
{
    core_index *ix;
    if (core_index_open(path, &ix)) return 0;
    int id = ix->next_id - 1;
    core_index_close(ix);
    return id;
}

/* ---- adding and removing documents ---- */
typedef struct {
    core_index *ix;
    int doc, base;
    const char *field;
} add_ctx;

static int add_token(void *user, const core_token *t)
{
    add_ctx *c = user;
    word_add(word_get(c->ix, c->field, t->word, 1), c->doc, c->base + t->pos);
    return 0;
}

static int field_stored(const core_doc_input *in, const char *name)
{
    if (!in->store || in->nstore <= 0) return 1;
    for (int i = 0; i < in->nstore; i++)
        if (in->store[i] && !strcmp(in->store[i], name)) return 1;
    return 0;
}

static char *title_of(const core_doc_input *in)
{
    const char *t = core_pairs_get(in->fields, "Title");
    if (t && *t) return strdup(t);
    const char *p = in->text, *end = in->text ? in->text + in->len : NULL;
    while (p && p < end) {                     /* first non-blank line */
        while (p < end && (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n')) p++;
        const char *e = p;
        while (e < end && *e != '\n' && *e != '\r') e++;
        while (e > p && (e[-1] == ' ' || e[-1] == '\t')) e--;
        if (e > p) {
            size_t n = e - p > 120 ? 120 : (size_t)(e - p);
            char *s = malloc(n + 1);
            memcpy(s, p, n);
            s[n] = 0;
            for (size_t i = 0; i < n; i++)
                if ((unsigned char)s[i] < 32) s[i] = ' ';
            return s;
        }
        p = e;
    }
    const char *name = in->display_name && *in->display_name ? in->display_name : in->name;
    const char *slash = strrchr(name, '/');
    return strdup(slash ? slash + 1 : name);
}

int core_index_add_doc(core_index *ix, const core_doc_input *in, int *doc_id)
{
    if (!in->name || !*in->name) return core_fail(CORE_ER_ACC_FILE, "Blank document name");
    core_doc *old = (core_doc *)core_index_doc_by_name(ix, in->name);
    if (old && !old->deleted) {
        old->deleted = 1;
        ix->ndeleted++;
    }
    int cs = (ix->flags & CORE_IX_CASE_SENSITIVE) != 0;
    char *title = title_of(in);
    core_doc *d = doc_append(ix);
    d->id = ix->next_id++;
    d->name = strdup(in->name);
    d->display_name = in->display_name && *in->display_name ? strdup(in->display_name) : NULL;
    d->title = title;
    d->size = in->size > 0 ? in->size : (int64_t)in->len;
    d->modified = in->modified ? in->modified : time(NULL);
    d->created = in->created ? in->created : d->modified;
    d->type = in->type;
    name_insert(ix, ix->ndocs - 1);

    add_ctx c = { ix, d->id, 0, "" };
    int n = core_tokenize(in->text ? in->text : "", in->text ? in->len : 0, cs, add_token, &c);
    d->word_count = n;
    /* field values: indexed under the field name, positions after the body */
    core_buf stored = { 0 };
    for (const char *p = in->fields; p && *p;) {
        const char *v = p + strlen(p) + 1;
        if (!*v) break;                       /* a name with no value ends the list */
        c.field = p;
        c.base = n;
        n += core_tokenize(v, strlen(v), cs, add_token, &c);
        if (field_stored(in, p)) {
            core_buf_add(&stored, p, strlen(p) + 1);
            core_buf_add(&stored, v, strlen(v) + 1);
        }
        p = v + strlen(v) + 1;
    }
    d = &ix->docs[ix->ndocs - 1];
    d->total_words = n;
    if (stored.len) {
        core_buf_add(&stored, "", 1);
        d->fields = stored.p;
        d->fields_len = stored.len - 1;
    }
    *doc_id = d->id;
    return CORE_OK;
}

/* ---- progress ---- */
static int report(core_index *ix, core_progress_fn fn, void *user, core_progress *p)
{
    p->index_path = core_index_path(ix);
    p->docs_in_index = ix->ndocs - ix->ndeleted;
    p->words_in_index = ix->nwords;
    int r = fn(user, p);
    if (r == CORE_CANCEL || r == CORE_CANCEL_NOW) {
        ix->cancel = r;
        return 1;
    }
    return 0;
}

static int step(core_index *ix, core_progress_fn fn, void *user, int s)
{
    core_progress p = { .step = s };
    return report(ix, fn, user, &p);
}

#define CANCELLED() core_fail(CORE_ER_INTERRUPTED, "The job was cancelled")

/* ---- folders ---- */
typedef struct {
    char *path;
    int64_t size;
    time_t mtime;
} found_file;

typedef struct {
    const core_add_spec *spec;
    found_file *files;
    int n, cap;
} scan_ctx;

static int filter_hit(const char *const *pats, int n, const char *path)
{
    const char *base = strrchr(path, '/');
    base = base ? base + 1 : path;
    for (int i = 0; i < n; i++) {
        if (!pats[i] || !*pats[i]) continue;
        const char *s = strchr(pats[i], '/') || strchr(pats[i], '\\') ? path : base;
        if (core_wild_match(pats[i], s, 0)) return 1;
    }
    return 0;
}

static void scan(scan_ctx *c, const char *path, int top)
{
    struct stat st;
    if (stat(path, &st)) {
        if (top) {                      /* named but missing: counted as a failure */
            found_file f = { strdup(path), -1, 0 };
            if (c->n == c->cap) c->files = realloc(c->files, (c->cap = c->cap ? c->cap * 2 : 64) * sizeof f);
            c->files[c->n++] = f;
        }
        return;
    }
    if (S_ISDIR(st.st_mode)) {
        DIR *d = opendir(path);
        struct dirent *e;
        if (!d) return;
        while ((e = readdir(d))) {
            if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
            char *sub = file_in(path, e->d_name);
            scan(c, sub, 0);
            free(sub);
        }
        closedir(d);
        return;
    }
    if (!S_ISREG(st.st_mode)) return;
    if (!top && c->spec->ninclude > 0 && !filter_hit(c->spec->include, c->spec->ninclude, path)) return;
    if (filter_hit(c->spec->exclude, c->spec->nexclude, path)) return;
    found_file f = { strdup(path), st.st_size, st.st_mtime };
    if (c->n == c->cap) c->files = realloc(c->files, (c->cap = c->cap ? c->cap * 2 : 64) * sizeof f);
    c->files[c->n++] = f;
}

static int cmp_found(const void *a, const void *b)
{
    return strcmp(((const found_file *)a)->path, ((const found_file *)b)->path);
}

static int skip_index_files(core_index *ix, const char *path)
{
    if (!ix->path) return 0;
    size_t n = strlen(ix->path);
    while (n > 1 && ix->path[n - 1] == '/') n--;
    return !strncmp(path, ix->path, n) && path[n] == '/' && !strchr(path + n + 1, '/');
}

int core_index_add_folders(core_index *ix, const core_add_spec *spec, core_progress_fn fn, void *user)
{
    scan_ctx c = { spec, NULL, 0, 0 };
    int err = CORE_OK;
    ix->cancel = 0;
    if (step(ix, fn, user, CORE_STEP_SCANNING)) return CANCELLED();
    for (int i = 0; i < spec->nfolders; i++)
        if (spec->folders[i] && *spec->folders[i]) scan(&c, spec->folders[i], 1);
    if (c.n) qsort(c.files, c.n, sizeof *c.files, cmp_found);

    core_progress p = { .step = CORE_STEP_FILE };
    FILE *list = spec->list_out && *spec->list_out ? fopen(spec->list_out, "w") : NULL;
    for (int i = 0; i < c.n; i++) {
        const core_doc *d = core_index_doc_by_name(ix, c.files[i].path);
        int unchanged = d && !d->deleted && d->size == c.files[i].size && d->modified == c.files[i].mtime;
        if (skip_index_files(ix, c.files[i].path) || (unchanged && !spec->always_add)) {
            free(c.files[i].path);
            c.files[i--] = c.files[--c.n];   /* sorted again below */
            continue;
        }
        if (list) fprintf(list, "%s\n", c.files[i].path);
        p.files_to_do++;
        if (c.files[i].size > 0) p.bytes_to_do += c.files[i].size;
    }
    if (list) fclose(list);
    if (c.n) qsort(c.files, c.n, sizeof *c.files, cmp_found);
    if (c.n == 0 && spec->nfolders > 0 && ix->ndocs == 0) err = core_fail(CORE_ER_NO_FILES, "No files to index");

    for (int i = 0; i < c.n && !err; i++) {
        found_file *f = &c.files[i];
        char *text = NULL;
        size_t len = 0;
        int type = 0;
        p.file = f->path;
        p.error = NULL;
        p.doc_id = 0;
        p.file_words = 0;
        p.file_size = f->size;
        if (f->size < 0 || core_read_typed(f->path, &text, &len, &type)) {
            p.error = f->size < 0 ? "File not found" : "Unable to read the file";
            p.files_failed++;
        } else {
            core_doc_input in = { .name = f->path, .text = text, .len = len, .size = f->size,
                                  .modified = f->mtime, .created = f->mtime, .type = type };
            core_index_add_doc(ix, &in, &p.doc_id);
            p.file_words = ix->docs[ix->ndocs - 1].word_count;
            free(text);
        }
        p.files_done++;
        if (f->size > 0) p.bytes_done += f->size;
        p.percent = p.bytes_to_do ? (int)(p.bytes_done * 100 / p.bytes_to_do) : p.files_done * 100 / c.n;
        if (report(ix, fn, user, &p)) err = CANCELLED();
    }
    for (int i = 0; i < c.n; i++) free(c.files[i].path);
    free(c.files);
    return err;
}

int core_index_remove_names(core_index *ix, const char *const *names, int n, core_progress_fn fn, void *user)
{
    core_progress p = { .step = CORE_STEP_REMOVING, .files_to_do = n };
    ix->cancel = 0;
    for (int i = 0; i < n; i++) {
        core_doc *d = (core_doc *)core_index_doc_by_name(ix, names[i]);
        p.file = names[i];
        p.doc_id = d && !d->deleted ? d->id : 0;
        p.error = p.doc_id ? NULL : "Not in the index";
        if (p.doc_id) {
            d->deleted = 1;
            ix->ndeleted++;
        } else p.files_failed++;
        p.files_done++;
        p.percent = p.files_done * 100 / n;
        if (report(ix, fn, user, &p)) return CANCELLED();
    }
    return CORE_OK;
}

int core_index_remove_deleted(core_index *ix, core_progress_fn fn, void *user)
{
    core_progress p = { .step = CORE_STEP_REMOVING, .files_to_do = ix->ndocs - ix->ndeleted };
    ix->cancel = 0;
    for (int i = 0; i < ix->ndocs; i++) {
        core_doc *d = &ix->docs[i];
        struct stat st;
        if (d->deleted) continue;
        p.file = d->name;
        p.doc_id = d->id;
        if (stat(d->name, &st)) {
            d->deleted = 1;
            ix->ndeleted++;
        }
        p.files_done++;
        p.percent = p.files_to_do ? p.files_done * 100 / p.files_to_do : 100;
        if (report(ix, fn, user, &p)) return CANCELLED();
    }
    return CORE_OK;
}

int core_index_compress(core_index *ix, core_progress_fn fn, void *user)
{
    ix->cancel = 0;
    if (step(ix, fn, user, CORE_STEP_COMPRESSING)) return CANCELLED();
    int max_id = ix->next_id;
    int *map = calloc(max_id + 1, sizeof(int));   /* old id -> new id, 0 = dropped */
    int next = ix->starting_id, n = 0;
    for (int i = 0; i < ix->ndocs; i++) {
        core_doc *d = &ix->docs[i];
        if (d->deleted) {
            doc_clear(d);
            continue;
        }
        if (d->id >= 0 && d->id <= max_id) map[d->id] = (ix->flags & CORE_IX_KEEP_DOC_IDS) ? d->id : next++;
        d->id = map[d->id];
        ix->docs[n++] = *d;
    }
    ix->ndocs = n;
    ix->ndeleted = 0;
    if (!(ix->flags & CORE_IX_KEEP_DOC_IDS)) ix->next_id = next;
    int nw = 0;
    for (int i = 0; i < ix->nwords; i++) {
        core_word *w = ix->words[i];
        int k = 0;
        for (int j = 0; j < w->npost; j++) {
            int id = w->post[2 * j];
            if (id < 0 || id > max_id || !map[id]) continue;
            w->post[2 * k] = map[id];
            w->post[2 * k + 1] = w->post[2 * j + 1];
            k++;
        }
        w->npost = k;
        if (k) ix->words[nw++] = w;
        else word_free(w);
    }
    ix->nwords = nw;
    free(map);
    free(ix->sorted);
    ix->sorted = NULL;
    name_rehash(ix);
    word_rehash(ix);
    ix->compressed = time(NULL);
    return CORE_OK;
}

int core_index_verify(core_index *ix, core_progress_fn fn, void *user)
{
    int *seen = calloc(ix->ndocs + 1, sizeof(int));   /* occurrences per doc record */
    int bad = 0;
    ix->cancel = 0;
    for (int i = 0; i < ix->nwords && !bad; i++) {
        core_word *w = ix->words[i];
        for (int j = 0; j < w->npost && !bad; j++) {
            const core_doc *d = core_index_doc_by_id(ix, w->post[2 * j]);
            if (!d || w->post[2 * j + 1] < 0 || w->post[2 * j + 1] >= d->total_words ||
                (j && w->post[2 * j - 2] > w->post[2 * j]))
                bad = core_fail(CORE_ER_IX_CORRUPT, "The word %s has a bad occurrence", w->word);
            else
                seen[d - ix->docs]++;
        }
    }
    core_progress p = { .step = CORE_STEP_VERIFYING, .files_to_do = ix->ndocs };
    for (int i = 0; i < ix->ndocs && !bad; i++) {
        core_doc *d = &ix->docs[i];
        p.file = d->name;
        p.doc_id = d->id;
        p.file_words = d->total_words;
        if ((i && ix->docs[i - 1].id >= d->id) || seen[i] != d->total_words)
            bad = core_fail(CORE_ER_IX_CORRUPT, "The words of %s do not agree with the document table", d->name);
        p.files_done++;
        p.percent = p.files_done * 100 / ix->ndocs;
        if (!bad && report(ix, fn, user, &p)) bad = CANCELLED();
    }
    free(seen);
    return bad;
}

int core_index_merge(core_index *ix, const char *const *paths, int n, core_progress_fn fn, void *user)
{
    core_progress p = { .step = CORE_STEP_MERGING, .files_to_do = n };
    ix->cancel = 0;
    for (int s = 0; s < n; s++) {
        core_index *src;
        int err = core_index_open(paths[s], &src);
        if (err) return err;
        int *map = calloc(src->ndocs + 1, sizeof(int));   /* by source doc index */
        for (int i = 0; i < src->ndocs; i++) {
            core_doc *sd = &src->docs[i];
            if (sd->deleted) continue;
            core_doc *old = (core_doc *)core_index_doc_by_name(ix, sd->name);
            if (old && !old->deleted) {
                old->deleted = 1;
                ix->ndeleted++;
            }
            core_doc *d = doc_append(ix);
            *d = *sd;
            d->id = ix->next_id++;
            d->name = strdup(sd->name);
            d->display_name = sd->display_name ? strdup(sd->display_name) : NULL;
            d->title = strdup(sd->title ? sd->title : "");
            if (sd->fields) {
                d->fields = malloc(sd->fields_len + 2);
                memcpy(d->fields, sd->fields, sd->fields_len + 2);
            }
            name_insert(ix, ix->ndocs - 1);
            map[i] = d->id;
        }
        for (int i = 0; i < src->nwords; i++) {
            core_word *sw = src->words[i], *w = NULL;
            for (int j = 0; j < sw->npost; j++) {
                const core_doc *sd = core_index_doc_by_id(src, sw->post[2 * j]);
                int id = sd ? map[sd - src->docs] : 0;
                if (!id) continue;
                if (!w) w = word_get(ix, sw->field, sw->word, 1);
                word_add(w, id, sw->post[2 * j + 1]);
            }
        }
        free(map);
        core_index_close(src);
        p.file = paths[s];
        p.files_done++;
        p.percent = p.files_done * 100 / n;
        if (report(ix, fn, user, &p)) return CANCELLED();
    }
    return CORE_OK;
}

int core_run_index_job(const core_index_job *j)
{
    core_index *ix = NULL;
    int err;
    core_fail(CORE_OK, "%s", "");
    if (j->create) err = core_index_create(j->index_path, j->create_flags, j->starting_doc_id, &ix);
    else err = core_index_open(j->index_path, &ix);
    if (err) return err;
    ix->cancel = 0;
    if (step(ix, j->progress, j->user, CORE_STEP_START)) err = CANCELLED();
    if (!err && j->nremove > 0) err = core_index_remove_names(ix, j->remove_names, j->nremove, j->progress, j->user);
    if (!err && j->remove_deleted) err = core_index_remove_deleted(ix, j->progress, j->user);
    if (!err && j->add) {
        err = core_index_add_folders(ix, &j->add_spec, j->progress, j->user);
        if (err == CORE_ER_NO_FILES && j->add_docs) err = CORE_OK;
    }
    if (!err && j->add && j->add_docs) err = j->add_docs(j->user, ix);
    if (!err && j->compress) err = core_index_compress(ix, j->progress, j->user);
    if (ix->cancel != CORE_CANCEL_NOW && (!err || err == CORE_ER_INTERRUPTED || err == CORE_ER_NO_FILES)) {
        step(ix, j->progress, j->user, CORE_STEP_SAVING);
        int serr = core_index_save(ix);
        if (!err) err = serr;
    }
    if (!err) step(ix, j->progress, j->user, CORE_STEP_DONE);
    core_index_close(ix);
    return err;
}

/* ---- listing ---- */
static int live_doc_index(const core_index *ix, int id)
{
    const core_doc *d = core_index_doc_by_id(ix, id);
    return d && !d->deleted ? (int)(d - ix->docs) : -1;
}

static int cmp_id(const void *a, const void *b)
{
    int x = *(const int *)a, y = *(const int *)b;
    return (x > y) - (x < y);
}

int core_list_index(core_index *ix, int flags, const char *to_match, size_t max_size, char **out, size_t *out_len)
{
    core_buf b = { .max = max_size };
    char sep = (flags & CORE_LIST_TAB) ? '\t' : ' ';
    int cs = (ix->flags & CORE_IX_CASE_SENSITIVE) != 0;
    const char *m = to_match && *to_match ? to_match : NULL;
    char line[2048];
    if (flags & CORE_LIST_WORDS) {
        int *stamp = calloc(ix->ndocs + 1, sizeof(int));
        int n = core_index_word_count(ix);
        for (int i = 0; i < n && !b.truncated;) {
            const core_word *w = core_index_word_at(ix, i);
            int count = 0, docs = 0, j = i;
            /* one entry per word, or per word and field with CORE_LIST_FIELD */
            for (; j < n; j++) {
                const core_word *x = core_index_word_at(ix, j);
                if (strcmp(x->word, w->word) || ((flags & CORE_LIST_FIELD) && strcmp(x->field, w->field))) break;
                for (int k = 0; k < x->npost; k++) {
                    int di = live_doc_index(ix, x->post[2 * k]);
                    if (di < 0) continue;
                    count++;
                    if (stamp[di] != i + 1) {
                        stamp[di] = i + 1;
                        docs++;
                    }
                }
            }
            i = j;
            if (!count || (m && !core_wild_match(m, w->word, cs))) continue;
            int l = snprintf(line, sizeof line, "%s", w->word);
            if ((flags & CORE_LIST_FIELD) && *w->field) l += snprintf(line + l, sizeof line - l, "%c%s", sep, w->field);
            if (flags & CORE_LIST_COUNT) l += snprintf(line + l, sizeof line - l, "%c%d", sep, count);
            if (flags & CORE_LIST_DOC_COUNT) l += snprintf(line + l, sizeof line - l, "%c%d", sep, docs);
            core_buf_addf(&b, "%s\n", line);
        }
        free(stamp);
    }
    if (flags & CORE_LIST_FILES) {
        for (int i = 0; i < ix->ndocs && !b.truncated; i++) {
            core_doc *d = &ix->docs[i];
            if (d->deleted || (m && !core_wild_match(m, d->name, 0))) continue;
            int l = snprintf(line, sizeof line, "%s", d->name);
            if (flags & CORE_LIST_DOC_ID) l += snprintf(line + l, sizeof line - l, "%c%d", sep, d->id);
            if (flags & CORE_LIST_COUNT) l += snprintf(line + l, sizeof line - l, "%c%d", sep, d->word_count);
            core_buf_addf(&b, "%s\n", line);
        }
    }
    if (flags & CORE_LIST_FIELDS) {
        /* field names of indexed field words; count = occurrences, doc count = documents */
        struct { const char *name; int *ids, count, cap; } *f = NULL;
        int nf = 0;
        for (int i = 0; i < ix->nwords; i++) {
            core_word *w = ix->words[i];
            if (!*w->field) continue;
            int k;
            for (k = 0; k < nf && strcmp(f[k].name, w->field); k++) ;
            if (k == nf) {
                f = realloc(f, ++nf * sizeof *f);
                f[k].name = w->field;
                f[k].ids = NULL;
                f[k].count = f[k].cap = 0;
            }
            for (int j = 0; j < w->npost; j++) {
                if (live_doc_index(ix, w->post[2 * j]) < 0) continue;
                if (f[k].count == f[k].cap) f[k].ids = realloc(f[k].ids, (f[k].cap = f[k].cap ? f[k].cap * 2 : 64) * sizeof(int));
                f[k].ids[f[k].count++] = w->post[2 * j];
            }
        }
        for (int k = 0; k < nf; k++) {
            int docs = 0;
            if (f[k].count) qsort(f[k].ids, f[k].count, sizeof(int), cmp_id);
            for (int i = 0; i < f[k].count; i++)
                if (!i || f[k].ids[i] != f[k].ids[i - 1]) docs++;
            if (f[k].count && (!m || core_wild_match(m, f[k].name, 0)) && !b.truncated) {
                int l = snprintf(line, sizeof line, "%s", f[k].name);
                if (flags & CORE_LIST_COUNT) l += snprintf(line + l, sizeof line - l, "%c%d", sep, f[k].count);
                if (flags & CORE_LIST_DOC_COUNT) l += snprintf(line + l, sizeof line - l, "%c%d", sep, docs);
                core_buf_addf(&b, "%s\n", line);
            }
            free(f[k].ids);
        }
        free(f);
    }
    *out = core_buf_take(&b, out_len);
    return CORE_OK;
}

/* ---- index cache ---- */
typedef struct {
    char *path;
    core_index *ix;
    int in_use;
    time_t opened, last_used;
    long long info_mtime;       /* nanoseconds */
} cache_entry;

struct core_cache {
    pthread_mutex_t lock;
    int max, n;
    int auto_reopen, auto_close;
    cache_entry *e;
};

core_cache *core_cache_new(int max_open)
{
    core_cache *c = calloc(1, sizeof *c);
    pthread_mutex_init(&c->lock, NULL);
    c->max = max_open > 0 ? max_open : 10;
    c->e = calloc(c->max, sizeof *c->e);
    return c;
}

static void cache_drop(core_cache *c, int i)
{
    core_index_close(c->e[i].ix);
    free(c->e[i].path);
    c->e[i] = c->e[--c->n];
}

void core_cache_free(core_cache *c)
{
    if (!c) return;
    while (c->n) cache_drop(c, 0);
    pthread_mutex_destroy(&c->lock);
    free(c->e);
    free(c);
}

void core_cache_set_options(core_cache *c, int reopen, int close)
{
    c->auto_reopen = reopen;
    c->auto_close = close;
}

static long long info_mtime(const char *path)
{
    struct stat st;
    char *fn = file_in(path, "index.info");
    long long t = stat(fn, &st) ? 0 : st.st_mtim.tv_sec * 1000000000LL + st.st_mtim.tv_nsec;
    free(fn);
    return t;
}

core_index *core_cache_get(core_cache *c, const char *path, int *err)
{
    core_index *ix = NULL;
    time_t now = time(NULL);
    *err = CORE_OK;
    pthread_mutex_lock(&c->lock);
    for (int i = c->n - 1; i >= 0; i--)       /* auto close */
        if (!c->e[i].in_use && c->auto_close > 0 && now - c->e[i].last_used >= c->auto_close) cache_drop(c, i);
    for (int i = 0; i < c->n && !ix; i++) {
        cache_entry *e = &c->e[i];
        if (strcmp(e->path, path)) continue;
        if (!e->in_use && (info_mtime(path) != e->info_mtime ||
                           (c->auto_reopen > 0 && now - e->opened >= c->auto_reopen))) {
            cache_drop(c, i);                 /* changed on disk: reopen */
            break;
        }
        e->in_use++;
        e->last_used = now;
        ix = e->ix;
    }
    if (!ix && (*err = core_index_open(path, &ix)) == CORE_OK) {
        if (c->n == c->max) {                 /* room: close the least recently used idle one */
            int lru = -1;
            for (int i = 0; i < c->n; i++)
                if (!c->e[i].in_use && (lru < 0 || c->e[i].last_used < c->e[lru].last_used)) lru = i;
            if (lru >= 0) cache_drop(c, lru);
        }
        core_index_word_at(ix, 0);            /* sort the words now: the index is shared read-only */
        if (c->n < c->max) {
            cache_entry e = { strdup(path), ix, 1, now, now, info_mtime(path) };
            c->e[c->n++] = e;
        } else {
            core_index_close(ix);
            ix = NULL;
            *err = core_fail(CORE_ER_ACC_INDEX, "The index cache is full");
        }
    }
    pthread_mutex_unlock(&c->lock);
    return ix;
}

void core_cache_release(core_cache *c, core_index *ix)
{
    pthread_mutex_lock(&c->lock);
    for (int i = 0; i < c->n; i++)
        if (c->e[i].ix == ix && c->e[i].in_use > 0) c->e[i].in_use--;
    pthread_mutex_unlock(&c->lock);
}

void core_cache_status(core_cache *c, int *open_count, int *in_use_count)
{
    pthread_mutex_lock(&c->lock);
    *open_count = c->n;
    *in_use_count = 0;
    for (int i = 0; i < c->n; i++)
        if (c->e[i].in_use) (*in_use_count)++;
    pthread_mutex_unlock(&c->lock);
}

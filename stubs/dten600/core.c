/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * core.c: errors, the pluggable allocator, the handle table, wildcards,
 * reading files as text (RTF with its control words dropped, HTML with its tags) and the tokenizer.
 */
#include "core.h"
#include <ctype.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ---- errors ---- */
static __thread char last_error[512];

const char *core_last_error(void) { return last_error; }

int core_fail(int code, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(last_error, sizeof last_error, fmt, ap);
    va_end(ap);
    return code;
}

/* ---- allocator ---- */
void *(*core_alloc)(size_t size) = malloc;
void (*core_free)(void *p) = free;

void core_set_allocator(void *(*alloc_fn)(size_t), void (*free_fn)(void *))
{
    core_alloc = alloc_fn;
    core_free = free_fn;
}

char *core_memdup(const void *p, size_t n)
{
    char *s = core_alloc(n + 1);
    if (s) {
        if (n) memcpy(s, p, n);
        s[n] = 0;
    }
    return s;
}

char *core_strdup(const char *s) { return s ? core_memdup(s, strlen(s)) : NULL; }

/* ---- handles ---- */
#define MAX_HANDLES 4096
static struct { int kind; void *obj; } handles[MAX_HANDLES];
static int next_handle = 1;
static pthread_mutex_t handle_lock = PTHREAD_MUTEX_INITIALIZER;

int core_handle_new(int kind, void *obj)
{
    int h = 0;
    pthread_mutex_lock(&handle_lock);
    for (int i = 0; i < MAX_HANDLES - 1 && !h; i++) {
        int c = (next_handle - 1 + i) % (MAX_HANDLES - 1) + 1;   /* 1 .. MAX_HANDLES-1 */
        if (!handles[c].kind) {
            handles[c].kind = kind;
            handles[c].obj = obj;
            h = c;
            next_handle = c % (MAX_HANDLES - 1) + 1;
        }
    }
    pthread_mutex_unlock(&handle_lock);
    return h;
}

void *core_handle_get(int handle, int kind)
{
    void *obj = NULL;
    if (handle <= 0 || handle >= MAX_HANDLES) return NULL;
    pthread_mutex_lock(&handle_lock);
    if (handles[handle].kind == kind) obj = handles[handle].obj;
    pthread_mutex_unlock(&handle_lock);
    return obj;
}

void core_handle_drop(int handle)
{
    if (handle <= 0 || handle >= MAX_HANDLES) return;
    pthread_mutex_lock(&handle_lock);
    handles[handle].kind = 0;
    handles[handle].obj = NULL;
    pthread_mutex_unlock(&handle_lock);
}

/* ---- wildcards, pair lists, list files ---- */
int core_wild_match(const char *p, const char *s, int cs)
{
    const char *star = NULL, *back = NULL;
    while (*s) {
        if (*p == '*') {
            star = ++p;
            back = s;
        } else if (*p && (*p == '?' || *p == *s ||
                          (!cs && tolower((unsigned char)*p) == tolower((unsigned char)*s)))) {
            p++;
            s++;
        } else if (star) {
            p = star;
            s = ++back;
        } else
            return 0;
    }
    while (*p == '*') p++;
    return *p == 0;
}

const char *core_pairs_get(const char *pairs, const char *name)
{
    const char *p = pairs;
    if (!p) return NULL;
    while (*p) {
        const char *v = p + strlen(p) + 1;
        if (!strcasecmp(p, name)) return v;
        if (!*v) break;
        p = v + strlen(v) + 1;
    }
    return NULL;
}

char **core_read_lines(const char *path, int *count)
{
    char *text;
    size_t len;
    char **lines = NULL;
    int n = 0, cap = 0;
    *count = 0;
    if (core_read_text(path, &text, &len)) return NULL;
    char *save;
    for (char *line = strtok_r(text, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
        while (*line == ' ' || *line == '\t') line++;
        char *end = line + strlen(line);
        while (end > line && (end[-1] == ' ' || end[-1] == '\t')) *--end = 0;
        if (!*line) continue;
        if (n == cap) lines = realloc(lines, (cap = cap ? cap * 2 : 16) * sizeof *lines);
        lines[n++] = strdup(line);
    }
    free(text);
    *count = n;
    return lines;
}

void core_free_lines(char **lines, int count)
{
    for (int i = 0; i < count; i++) free(lines[i]);
    free(lines);
}

/* ---- text ---- */
int core_detect_type(const char *data, size_t len)
{
    size_t i = 0;
    if (len >= 3 && !memcmp(data, "\xEF\xBB\xBF", 3)) i = 3;
    while (i < len && isspace((unsigned char)data[i])) i++;
    if (len - i >= 5 && !memcmp(data + i, "{\\rtf", 5)) return CORE_TYPE_RTF;
    if (i < len && data[i] == '<') {
        size_t n = len - i < 512 ? len - i : 512;
        for (size_t k = i; k + 5 <= i + n; k++)
            if (!strncasecmp(data + k, "<html", 5) || !strncasecmp(data + k, "<!doc", 5) ||
                !strncasecmp(data + k, "<body", 5))
                return CORE_TYPE_HTML;
    }
    return CORE_TYPE_TEXT;
}

/* Writes code point cp as UTF-8; returns the bytes written. */
static size_t put_utf8(char *o, unsigned cp)
{
    if (cp < 0x80) { o[0] = (char)cp; return 1; }
    if (cp < 0x800) { o[0] = (char)(0xC0 | cp >> 6); o[1] = (char)(0x80 | (cp & 63)); return 2; }
    o[0] = (char)(0xE0 | cp >> 12);
    o[1] = (char)(0x80 | (cp >> 6 & 63));
    o[2] = (char)(0x80 | (cp & 63));
    return 3;
}

/* Windows-1252 (the code page of \ansi) bytes 0x80..0x9F; the others are Latin-1. */
static const unsigned short cp1252[32] = {
    0x20AC, 0x81, 0x201A, 0x192, 0x201E, 0x2026, 0x2020, 0x2021, 0x2C6, 0x2030, 0x160, 0x2039, 0x152, 0x8D, 0x17D, 0x8F,
    0x90, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014, 0x2DC, 0x2122, 0x161, 0x203A, 0x153, 0x9D, 0x17E, 0x178
};

char *core_rtf_to_text(const char *rtf, size_t len, size_t *out_len)
{
    char *out = malloc(len + 1);
    size_t o = 0, i = 0;
    int depth = 0, skip_depth = 0;     /* skip output while depth >= skip_depth > 0 */
    int group_start = 0;               /* just after '{' */
    while (i < len) {
        char c = rtf[i];
        if (c == '{') {
            depth++;
            group_start = 1;
            i++;
            continue;
        }
        if (c == '}') {
            if (skip_depth && depth <= skip_depth) skip_depth = 0;
            depth--;
            group_start = 0;
            i++;
            continue;
        }
        int first = group_start;
        group_start = 0;
        if (c == '\\' && i + 1 < len) {
            char d = rtf[i + 1];
            if (isalpha((unsigned char)d)) {
                char word[32];
                size_t w = 0;
                i++;
                while (i < len && isalpha((unsigned char)rtf[i])) {
                    if (w < sizeof word - 1) word[w++] = rtf[i];
                    i++;
                }
                word[w] = 0;
                long arg = 0;
                if (i < len && (rtf[i] == '-' || isdigit((unsigned char)rtf[i]))) {
                    arg = strtol(rtf + i, NULL, 10);
                    i++;
                    while (i < len && isdigit((unsigned char)rtf[i])) i++;
                }
                if (i < len && rtf[i] == ' ') i++;
                if (first && !skip_depth &&
                    (!strcmp(word, "fonttbl") || !strcmp(word, "colortbl") || !strcmp(word, "stylesheet") ||
                     !strcmp(word, "info") || !strcmp(word, "pict") || !strcmp(word, "header") ||
                     !strcmp(word, "footer") || !strcmp(word, "listtable") || !strcmp(word, "object")))
                    skip_depth = depth;
                if (skip_depth) continue;
                if (!strcmp(word, "par") || !strcmp(word, "line") || !strcmp(word, "row"))
                    out[o++] = '\n';
                else if (!strcmp(word, "tab") || !strcmp(word, "cell"))
                    out[o++] = '\t';
                else if (!strcmp(word, "u")) {      /* \uN: character N, then its fallback skipped */
                    o += put_utf8(out + o, (unsigned)(arg < 0 ? arg + 65536 : arg));
                    if (i + 3 < len && rtf[i] == '\\' && rtf[i + 1] == '\'') i += 4;
                    else if (i < len && rtf[i] != '\\' && rtf[i] != '{' && rtf[i] != '}') i++;
                }
                continue;
            }
            if (d == '*') {                 /* {\* ...} destination: dropped */
                if (!skip_depth) skip_depth = depth;
                i += 2;
                continue;
            }
            if (d == '\'' && i + 3 < len && isxdigit((unsigned char)rtf[i + 2]) &&
                isxdigit((unsigned char)rtf[i + 3])) {
                char hex[3] = { rtf[i + 2], rtf[i + 3], 0 };
                unsigned b = (unsigned)strtol(hex, NULL, 16);
                if (!skip_depth) o += put_utf8(out + o, b >= 0x80 && b < 0xA0 ? cp1252[b - 0x80] : b);
                i += 4;
                continue;
            }
            if (!skip_depth) {
                if (d == '~') out[o++] = ' ';
                else if (d == '\\' || d == '{' || d == '}') out[o++] = d;
                else if (d == '\n' || d == '\r') out[o++] = '\n';
            }
            i += 2;
            continue;
        }
        if (!skip_depth && c != '\r' && c != '\n') out[o++] = c;
        i++;
    }
    out[o] = 0;
    *out_len = o;
    return out;
}

char *core_html_to_text(const char *html, size_t len, size_t *out_len)
{
    static const char *const breaks[] = { "br", "p", "div", "tr", "li", "h1", "h2", "h3", "h4", "h5", "h6", "table" };
    static const char *const entities[][2] = { { "amp", "&" }, { "lt", "<" }, { "gt", ">" }, { "quot", "\"" }, { "nbsp", " " } };
    char *out = malloc(len + 1);
    size_t o = 0, i = 0;
    while (i < len) {
        if (html[i] == '<') {                   /* a tag or comment: dropped; a block tag ends a line */
            size_t name = i + 1 + (i + 1 < len && html[i + 1] == '/'), n = 0, e;
            while (name + n < len && isalnum((unsigned char)html[name + n])) n++;
            const char *end = len - i >= 4 && !memcmp(html + i, "<!--", 4) ? "-->" : ">";
            if (html[name - 1] == '<' && ((n == 6 && !strncasecmp(html + name, "script", 6)) ||
                                          (n == 5 && !strncasecmp(html + name, "style", 5))))
                end = n == 6 ? "</script" : "</style";   /* its content is dropped too */
            for (e = i + 1; e + strlen(end) <= len && strncasecmp(html + e, end, strlen(end)); e++) {}
            while (e < len && html[e] != '>') e++;
            for (size_t k = 0; k < sizeof breaks / sizeof *breaks; k++)
                if (strlen(breaks[k]) == n && !strncasecmp(html + name, breaks[k], n)) out[o++] = '\n';
            i = e + 1;
            continue;
        }
        const char *semi = html[i] == '&' ? memchr(html + i, ';', len - i < 10 ? len - i : 10) : NULL;
        if (semi) {                             /* an entity: its character */
            size_t n = (size_t)(semi - html) - i - 1;
            const char *rep = NULL;
            for (size_t k = 0; k < sizeof entities / sizeof *entities; k++)
                if (strlen(entities[k][0]) == n && !strncmp(html + i + 1, entities[k][0], n)) rep = entities[k][1];
            long cp = n > 1 && html[i + 1] == '#' ? strtol(html + i + 2, NULL, 10) : 0;
            if (rep || (cp > 0 && cp <= 0xFFFF)) {
                if (rep) out[o++] = *rep;
                else o += put_utf8(out + o, (unsigned)cp);
                i += n + 2;
                continue;
            }
        }
        out[o++] = html[i++];
    }
    out[o] = 0;
    *out_len = o;
    return out;
}

char *core_text_of(const char *data, size_t len, int type, size_t *out_len)
{
    if (!type) type = core_detect_type(data, len);
    if (type == CORE_TYPE_RTF) return core_rtf_to_text(data, len, out_len);
    if (type == CORE_TYPE_HTML) return core_html_to_text(data, len, out_len);
    char *t = malloc(len + 1);
    memcpy(t, data, len);
    t[len] = 0;
    *out_len = len;
    return t;
}

int core_read_text(const char *path, char **text, size_t *len)
{
    int type;
    return core_read_typed(path, text, len, &type);
}

int core_read_typed(const char *path, char **text, size_t *len, int *type)
{
    FILE *f = fopen(path, "rb");
    if (!f) return core_fail(CORE_ER_ACC_FILE, "Unable to open %s", path);
    size_t cap = 65536, n = 0, got;
    char *buf = malloc(cap);
    while ((got = fread(buf + n, 1, cap - n, f)) > 0) {
        n += got;
        if (n == cap) buf = realloc(buf, cap *= 2);
    }
    int err = ferror(f);
    fclose(f);
    if (err) {
        free(buf);
        return core_fail(CORE_ER_ACC_FILE, "Unable to read %s", path);
    }
    *type = core_detect_type(buf, n);
    *text = core_text_of(buf, n, *type, len);
    free(buf);
    return CORE_OK;
}

/* ---- tokenizer ---- */
static int is_word_byte(unsigned char c) { return isalnum(c) || c >= 0x80; }

int core_tokenize(const char *text, size_t len, int cs, int (*fn)(void *, const core_token *), void *user)
{
    char word[CORE_MAX_WORD + 1];
    int pos = 0;
    size_t i = 0;
    while (i < len) {
        if (!is_word_byte((unsigned char)text[i])) {
            i++;
            continue;
        }
        size_t start = i;
        int w = 0;
        while (i < len && is_word_byte((unsigned char)text[i])) {
            if (w < CORE_MAX_WORD) word[w++] = cs ? text[i] : (char)tolower((unsigned char)text[i]);
            i++;
        }
        word[w] = 0;
        core_token t = { word, pos, start, i - start };
        pos++;
        if (fn(user, &t)) break;
    }
    return pos;
}

/* ---- output buffer ---- */
int core_buf_add(core_buf *b, const char *s, size_t n)
{
    if (b->truncated) return 0;
    if (b->max && b->len + n > b->max) {
        b->truncated = 1;
        return 0;
    }
    if (b->len + n + 1 > b->cap) {
        while (b->len + n + 1 > b->cap) b->cap = b->cap ? b->cap * 2 : 4096;
        b->p = realloc(b->p, b->cap);
    }
    memcpy(b->p + b->len, s, n);
    b->len += n;
    b->p[b->len] = 0;
    return 1;
}

int core_buf_adds(core_buf *b, const char *s) { return s ? core_buf_add(b, s, strlen(s)) : 1; }

int core_buf_addf(core_buf *b, const char *fmt, ...)
{
    char tmp[1024];
    va_list ap;
    va_start(ap, fmt);
    int n = vsnprintf(tmp, sizeof tmp, fmt, ap);
    va_end(ap);
    if (n < 0) return 0;
    return core_buf_add(b, tmp, (size_t)n < sizeof tmp ? (size_t)n : sizeof tmp - 1);
}

char *core_buf_take(core_buf *b, size_t *len)
{
    char *s = core_memdup(b->p ? b->p : "", b->len);
    if (len) *len = b->len;
    free(b->p);
    b->p = NULL;
    b->len = b->cap = 0;
    return s;
}

/*
 * Stand-in for the Windows and MSVC runtime calls that evveVan.Engine makes on a job's
 * path and glibc lacks or defines differently: the C++ new/delete and array allocation, and
 * _i64toa_s.
 *
 * evveVan.Engine keeps addresses in 4-byte slots, so every block handed out here lies below 2 GiB:
 * pages come from mmap with MAP_32BIT on x86-64, or at low hint addresses with
 * MAP_FIXED_NOREPLACE elsewhere.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

/* ---- Low-memory allocator ---------------------------------------------------------------- */

#define LOW_LIMIT 0x80000000UL
#define CHUNK (4UL << 20)
#define NCLASSES 20 /* size classes 16 bytes .. 8 MiB (2^4 .. 2^23) */

struct block_header { uint32_t cls; uint32_t size; uint64_t pad; };
struct free_block { struct free_block *next; };

static pthread_mutex_t alloc_lock = PTHREAD_MUTEX_INITIALIZER;
static struct free_block *free_lists[NCLASSES];
static char *arena_next, *arena_end;
#if !defined(__x86_64__)
static uintptr_t next_hint = 0x10000000UL;
#endif

/* Maps len bytes of fresh pages below 2 GiB; NULL when none are left. */
static void *low_pages(size_t len)
{
#if defined(__x86_64__)
    void *p = mmap(NULL, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
    if (p == MAP_FAILED)
        return NULL;
    if ((uintptr_t)p + len > LOW_LIMIT) {
        munmap(p, len);
        return NULL;
    }
    return p;
#else
    while (next_hint + len <= LOW_LIMIT) {
        void *want = (void *)next_hint;
        void *p = mmap(want, len, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        next_hint += len;
        if (p == want)
            return p;
        if (p != MAP_FAILED)
            munmap(p, len);
    }
    return NULL;
#endif
}

static int size_class(size_t n)
{
    int c = 0;
    size_t s = 16;
    while (s < n && c < NCLASSES) {
        s <<= 1;
        c++;
    }
    return c;
}

static void *low_alloc(size_t n)
{
    size_t need = n + sizeof(struct block_header);
    int c = size_class(need);
    struct block_header *h;
    pthread_mutex_lock(&alloc_lock);
    if (c >= NCLASSES) {
        size_t len = (need + 4095) & ~(size_t)4095;
        h = low_pages(len);
        if (h) {
            h->cls = NCLASSES;
            h->size = (uint32_t)len;
        }
    } else if (free_lists[c]) {
        h = (struct block_header *)free_lists[c];
        free_lists[c] = free_lists[c]->next;
        h->cls = (uint32_t)c;
    } else {
        size_t s = (size_t)16 << c;
        if (arena_next == NULL || (size_t)(arena_end - arena_next) < s) {
            arena_next = low_pages(CHUNK);
            arena_end = arena_next ? arena_next + CHUNK : NULL;
        }
        h = NULL;
        if (arena_next) {
            h = (struct block_header *)arena_next;
            arena_next += s;
            h->cls = (uint32_t)c;
            h->size = (uint32_t)s;
        }
    }
    pthread_mutex_unlock(&alloc_lock);
    return h ? (void *)(h + 1) : NULL;
}

static void low_free(void *p)
{
    if (p == NULL)
        return;
    struct block_header *h = (struct block_header *)p - 1;
    pthread_mutex_lock(&alloc_lock);
    if (h->cls >= NCLASSES) {
        munmap(h, h->size);
    } else {
        struct free_block *f = (struct free_block *)h;
        int c = (int)h->cls;
        f->next = free_lists[c];
        free_lists[c] = f;
    }
    pthread_mutex_unlock(&alloc_lock);
}

/* operator new / delete and their array forms (new throws bad_alloc in C++; here the caller
   gets NULL). */
void *new(unsigned int n) { return low_alloc(n ? n : 1); }
void delete(void *p) { low_free(p); }
void *NewArray(unsigned int n) { return low_alloc(n ? n : 1); }
void DeleteArray(void *p) { low_free(p); }

/* ---- _i64toa_s ----------------------------------------------------------------------------- */

/* Writes v in radix (2..36) into buf of size bytes; EINVAL / ERANGE like MSVC. */
static int u64toa(uint64_t v, int negative, char *buf, unsigned int size, int radix)
{
    char tmp[72];
    int n = 0;
    if (buf == NULL || size == 0 || radix < 2 || radix > 36)
        return EINVAL;
    do {
        int d = (int)(v % (uint64_t)radix);
        tmp[n++] = (char)(d < 10 ? '0' + d : 'a' + d - 10);
        v /= (uint64_t)radix;
    } while (v);
    if (negative)
        tmp[n++] = '-';
    if ((unsigned int)n + 1 > size) {
        buf[0] = 0;
        return ERANGE;
    }
    for (int i = 0; i < n; i++)
        buf[i] = tmp[n - 1 - i];
    buf[n] = 0;
    return 0;
}

int _i64toa_s(int64_t v, char *buf, unsigned int size, int radix)
{
    if (radix == 10 && v < 0)
        return u64toa((uint64_t)0 - (uint64_t)v, 1, buf, size, radix);
    return u64toa((uint64_t)v, 0, buf, size, radix);
}

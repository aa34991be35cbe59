/*
 * Stand-in for the Windows and MSVC runtime calls that part 001 (evveVan.Engine) makes and glibc
 * lacks or defines differently: the C++ new/delete and array allocation, the MSVC _str and _wcs
 * functions, UTF-16 wcs functions (glibc's wchar_t is 32-bit), the _itoa_s family, critical
 * sections and Win32 file handles.
 *
 * Part 001 keeps addresses in 4-byte slots, so every block handed out here lies below 2 GiB:
 * pages come from mmap with MAP_32BIT on x86-64, or at low hint addresses with
 * MAP_FIXED_NOREPLACE elsewhere.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <unistd.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

typedef uint16_t wchar16;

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

/* ---- MSVC string functions ---------------------------------------------------------------- */

int _stricmp(const char *a, const char *b) { return strcasecmp(a, b); }
int _strnicmp(const char *a, const char *b, unsigned int n) { return strncasecmp(a, b, n); }

int _strupr_s(char *s, unsigned int size)
{
    for (unsigned int i = 0; i < size && s[i]; i++)
        if (s[i] >= 'a' && s[i] <= 'z')
            s[i] -= 32;
    return 0;
}

int _strlwr_s(char *s, unsigned int size)
{
    for (unsigned int i = 0; i < size && s[i]; i++)
        if (s[i] >= 'A' && s[i] <= 'Z')
            s[i] += 32;
    return 0;
}

static wchar16 wlower(wchar16 c) { return (c >= 'A' && c <= 'Z') ? (wchar16)(c + 32) : c; }
static wchar16 wupper(wchar16 c) { return (c >= 'a' && c <= 'z') ? (wchar16)(c - 32) : c; }

int wcsncmp(const wchar16 *a, const wchar16 *b, unsigned int n)
{
    for (unsigned int i = 0; i < n; i++) {
        if (a[i] != b[i])
            return a[i] < b[i] ? -1 : 1;
        if (a[i] == 0)
            break;
    }
    return 0;
}

int _wcsnicmp(const wchar16 *a, const wchar16 *b, unsigned int n)
{
    for (unsigned int i = 0; i < n; i++) {
        wchar16 x = wlower(a[i]), y = wlower(b[i]);
        if (x != y)
            return x < y ? -1 : 1;
        if (x == 0)
            break;
    }
    return 0;
}

int _wcsicmp(const wchar16 *a, const wchar16 *b) { return _wcsnicmp(a, b, 0xFFFFFFFFu); }

wchar16 *wcschr(const wchar16 *s, wchar16 c)
{
    for (;; s++) {
        if (*s == c)
            return (wchar16 *)s;
        if (*s == 0)
            return NULL;
    }
}

wchar16 *wcsstr(const wchar16 *s, const wchar16 *sub)
{
    if (*sub == 0)
        return (wchar16 *)s;
    for (; *s; s++) {
        const wchar16 *a = s, *b = sub;
        while (*a && *b && *a == *b) {
            a++;
            b++;
        }
        if (*b == 0)
            return (wchar16 *)s;
    }
    return NULL;
}

int _wcsupr_s(wchar16 *s, unsigned int size)
{
    for (unsigned int i = 0; i < size && s[i]; i++)
        s[i] = wupper(s[i]);
    return 0;
}

int _wcslwr_s(wchar16 *s, unsigned int size)
{
    for (unsigned int i = 0; i < size && s[i]; i++)
        s[i] = wlower(s[i]);
    return 0;
}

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

int _itoa_s(int v, char *buf, unsigned int size, int radix)
{
    if (radix == 10 && v < 0)
        return u64toa((uint64_t)(-(int64_t)v), 1, buf, size, radix);
    return u64toa((uint32_t)v, 0, buf, size, radix);
}

int _ultoa_s(unsigned int v, char *buf, unsigned int size, int radix) { return u64toa(v, 0, buf, size, radix); }

int _i64toa_s(int64_t v, char *buf, unsigned int size, int radix)
{
    if (radix == 10 && v < 0)
        return u64toa((uint64_t)0 - (uint64_t)v, 1, buf, size, radix);
    return u64toa((uint64_t)v, 0, buf, size, radix);
}

int _ui64toa_s(uint64_t v, char *buf, unsigned int size, int radix) { return u64toa(v, 0, buf, size, radix); }

/* ---- Critical sections: the first 4 bytes of the 24-byte CRITICAL_SECTION hold a recursive
   mutex from the low allocator. ---------------------------------------------------------- */

void InitializeCriticalSection(void *cs)
{
    pthread_mutex_t *m = low_alloc(sizeof(pthread_mutex_t));
    pthread_mutexattr_t attr;
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(m, &attr);
    pthread_mutexattr_destroy(&attr);
    *(uint32_t *)cs = (uint32_t)(uintptr_t)m;
}

void EnterCriticalSection(void *cs) { pthread_mutex_lock((pthread_mutex_t *)(uintptr_t) * (uint32_t *)cs); }
void LeaveCriticalSection(void *cs) { pthread_mutex_unlock((pthread_mutex_t *)(uintptr_t) * (uint32_t *)cs); }

void DeleteCriticalSection(void *cs)
{
    pthread_mutex_t *m = (pthread_mutex_t *)(uintptr_t) * (uint32_t *)cs;
    if (m) {
        pthread_mutex_destroy(m);
        low_free(m);
    }
    *(uint32_t *)cs = 0;
}

/* ---- Files: a HANDLE is the file descriptor plus one, so it is small, positive and never 0;
   INVALID_HANDLE_VALUE is (void *)-1. ----------------------------------------------------- */

static __thread unsigned int last_error;

static unsigned int win_error(int e)
{
    switch (e) {
    case ENOENT: return 2;  /* ERROR_FILE_NOT_FOUND */
    case ENOTDIR: return 3; /* ERROR_PATH_NOT_FOUND */
    case EACCES:
    case EPERM: return 5;   /* ERROR_ACCESS_DENIED */
    case EEXIST: return 80; /* ERROR_FILE_EXISTS */
    default: return 31;     /* ERROR_GEN_FAILURE */
    }
}

unsigned int GetLastError(void) { return last_error; }

static int fd_of(void *h) { return (int)(intptr_t)h - 1; }

/* Backslashes become slashes, as paths of the code are written for Windows. */
static char *unix_path(const char *name)
{
    size_t n = strlen(name);
    char *p = malloc(n + 1);
    for (size_t i = 0; i <= n; i++)
        p[i] = name[i] == '\\' ? '/' : name[i];
    return p;
}

void *CreateFileA(const char *name, unsigned int access, unsigned int share, void *sa,
                  unsigned int disposition, unsigned int flags, void *tmpl)
{
    int mode;
    int writes = (access & 0x40000000u) != 0, reads = (access & 0x80000000u) != 0;
    mode = writes ? (reads ? O_RDWR : O_WRONLY) : O_RDONLY;
    switch (disposition) {
    case 1: mode |= O_CREAT | O_EXCL; break;  /* CREATE_NEW */
    case 2: mode |= O_CREAT | O_TRUNC; break; /* CREATE_ALWAYS */
    case 4: mode |= O_CREAT; break;           /* OPEN_ALWAYS */
    case 5: mode |= O_TRUNC; break;           /* TRUNCATE_EXISTING */
    default: break;                           /* OPEN_EXISTING */
    }
    char *path = unix_path(name);
    int fd = open(path, mode, 0666);
    free(path);
    if (fd < 0) {
        last_error = win_error(errno);
        return (void *)(intptr_t)-1;
    }
    return (void *)(intptr_t)(fd + 1);
}

int CloseHandle(void *h)
{
    if (close(fd_of(h)) != 0) {
        last_error = win_error(errno);
        return 0;
    }
    return 1;
}

int ReadFile(void *h, void *buf, unsigned int n, unsigned int *done, void *overlapped)
{
    ssize_t r = read(fd_of(h), buf, n);
    if (r < 0) {
        last_error = win_error(errno);
        if (done)
            *done = 0;
        return 0;
    }
    if (done)
        *done = (unsigned int)r;
    return 1;
}

int WriteFile(void *h, const void *buf, unsigned int n, unsigned int *done, void *overlapped)
{
    ssize_t r = write(fd_of(h), buf, n);
    if (r < 0) {
        last_error = win_error(errno);
        if (done)
            *done = 0;
        return 0;
    }
    if (done)
        *done = (unsigned int)r;
    return 1;
}

unsigned int SetFilePointer(void *h, int low, int *high, unsigned int method)
{
    int64_t off = high ? (((int64_t)*high << 32) | (uint32_t)low) : low;
    off_t r = lseek(fd_of(h), off, method == 1 ? SEEK_CUR : method == 2 ? SEEK_END : SEEK_SET);
    if (r < 0) {
        last_error = win_error(errno);
        return 0xFFFFFFFFu;
    }
    if (high)
        *high = (int)((int64_t)r >> 32);
    return (unsigned int)r;
}

unsigned int GetFileSize(void *h, unsigned int *high)
{
    struct stat st;
    if (fstat(fd_of(h), &st) != 0) {
        last_error = win_error(errno);
        return 0xFFFFFFFFu;
    }
    if (high)
        *high = (unsigned int)((uint64_t)st.st_size >> 32);
    return (unsigned int)st.st_size;
}

int FlushFileBuffers(void *h) { return fsync(fd_of(h)) == 0; }

/* FILETIME: 100 ns ticks since 1601. */
static struct timeval to_timeval(const uint32_t *ft)
{
    uint64_t t = ((uint64_t)ft[1] << 32) | ft[0];
    int64_t us = (int64_t)(t / 10) - 11644473600000000LL;
    struct timeval tv = { (time_t)(us / 1000000), (suseconds_t)(us % 1000000) };
    return tv;
}

int SetFileTime(void *h, const uint32_t *created, const uint32_t *accessed, const uint32_t *written)
{
    struct stat st;
    if (fstat(fd_of(h), &st) != 0)
        return 0;
    struct timeval tv[2];
    tv[0].tv_sec = st.st_atime;
    tv[0].tv_usec = 0;
    tv[1].tv_sec = st.st_mtime;
    tv[1].tv_usec = 0;
    if (accessed)
        tv[0] = to_timeval(accessed);
    if (written)
        tv[1] = to_timeval(written);
    return futimes(fd_of(h), tv) == 0;
}

/* Attributes: 1 read-only, 16 directory, 128 normal; 0xFFFFFFFF when the file is missing. */
unsigned int GetFileAttributesA(const char *name)
{
    struct stat st;
    char *path = unix_path(name);
    int r = stat(path, &st);
    free(path);
    if (r != 0) {
        last_error = win_error(errno);
        return 0xFFFFFFFFu;
    }
    unsigned int a = S_ISDIR(st.st_mode) ? 16u : 128u;
    if ((st.st_mode & 0222) == 0)
        a |= 1u;
    return a;
}

int SetFileAttributesA(const char *name, unsigned int attrs)
{
    struct stat st;
    char *path = unix_path(name);
    int ok = stat(path, &st) == 0;
    if (ok) {
        mode_t m = (attrs & 1u) ? (st.st_mode & ~0222) : (st.st_mode | 0200);
        ok = chmod(path, m) == 0;
    }
    if (!ok)
        last_error = win_error(errno);
    free(path);
    return ok;
}

int DeleteFileA(const char *name)
{
    char *path = unix_path(name);
    int ok = unlink(path) == 0;
    if (!ok)
        last_error = win_error(errno);
    free(path);
    return ok;
}

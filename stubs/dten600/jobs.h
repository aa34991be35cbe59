/* Part of a plain stand-in for the native evveVan engine (libdten600.so).
 * jobs.h: what the dts* job entry points share with evveVan.Engine: the message a job's
 * callback receives, the job's error info, and the helpers that send to them (jobs.c).
 * Addresses that evveVan.Engine hands to the engine sit in 4-byte slots (its memory is below 2 GiB);
 * callback addresses and the addresses the engine hands back in messages are pointer-sized.
 * Layouts are the C# ones (evveVan/src/Types*.cs), packed.
 */
#ifndef DTEN600_JOBS_H
#define DTEN600_JOBS_H

#include <stdint.h>
#include <time.h>

#define LOW(slot) ((void *)(uintptr_t)(uint32_t)(slot))

/* Message codes: evveVan.Engine.MessageCode. */
enum { DTSN_INDEX_MERGE_PROGRESS = 1, DTSN_INDEX_VERIFY_PROGRESS = 2, DTSN_INDEX_PROGRESS = 3 };

typedef struct __attribute__((packed)) {
    int32_t command;
    int32_t reserved;
    void *ptrParam;             /* the status block of the message */
} dtsMessage;

/* A job's callback: answers an AbortValue (0 go on, -1 cancel, -2 cancel now). */
typedef int (*dts_callback)(void *pData, dtsMessage *msg);
/* The error callback of a job's error info (dtsErrorInfo, 84 bytes): the engine leaves the
 * message at +56 (code), +60, +68, +76 (text and two arguments) and calls the callback at +48. */
typedef int (*dts_error_callback)(void *errorInfo);
enum { EI_HANDLER = 48, EI_CODE = 56, EI_MESSAGE = 60, EI_ARG1 = 68, EI_ARG2 = 76 };

/* Where a job reports to: its callback, the callback's data (the job) and its error info. */
typedef struct {
    dts_callback fn;
    uint32_t data;
    uint32_t error_info;
} job_link;

/* Sends a message; the callback's answer (0 when there is no callback). */
int job_send(const job_link *l, int command, void *param);
/* Reports an error (an ErrorCodes value) to the job's error info. */
void job_error(const job_link *l, int code, const char *message, const char *arg1, const char *arg2);
/* t as a 7-byte dtsFileDate (year in 16 bits, month .. second); zeros when there is no date. */
void job_put_date(unsigned char *p, time_t t);
/* The results behind a search results handle (jobs_search.c); NULL for a dead handle. */
struct core_results;
struct core_results *job_results(void *handle);

#endif

/* Stand-in for the Windows and C runtime functions that the module imports (kernel32.dll,
 * msvcrt.dll), for running it under Mono on Linux. The module keeps pointers in 32-bit ints, so
 * all memory comes from one region mapped below 2 GiB. A freed block simply stays unused. */
#define _GNU_SOURCE
#include <stdint.h>
#include <sys/mman.h>
#include <time.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

#define REGION_SIZE (256u << 20)

static char *region;
static uintptr_t used;

static char *low_region(void)
{
	char *mapped = __atomic_load_n(&region, __ATOMIC_ACQUIRE);
	uintptr_t hint;
	if (mapped != NULL)
		return mapped;
	for (hint = 0x10000000u; hint + REGION_SIZE <= 0x80000000u; hint += REGION_SIZE) {
		void *at = mmap((void *) hint, REGION_SIZE, PROT_READ | PROT_WRITE,
		                MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (at == MAP_FAILED)
			continue;
		if (at != (void *) hint) {
			munmap(at, REGION_SIZE);
			continue;
		}
		char *expected = NULL;
		if (!__atomic_compare_exchange_n(&region, &expected, (char *) at, 0, __ATOMIC_ACQ_REL, __ATOMIC_ACQUIRE)) {
			munmap(at, REGION_SIZE);
			return expected;
		}
		return (char *) at;
	}
	return NULL;
}

void *new(uint32_t size)
{
	char *base = low_region();
	uintptr_t length = ((uintptr_t) size + 15u) & ~(uintptr_t) 15u;
	uintptr_t offset;
	if (base == NULL)
		return NULL;
	if (length == 0)
		length = 16u;
	offset = __atomic_fetch_add(&used, length, __ATOMIC_RELAXED);
	if (offset + length > REGION_SIZE)
		return NULL;
	return base + offset;
}

void delete(void *block)
{
	(void) block;
}

void Sleep(uint32_t milliseconds)
{
	struct timespec wait = { milliseconds / 1000u, (long) (milliseconds % 1000u) * 1000000L };
	nanosleep(&wait, NULL);
}

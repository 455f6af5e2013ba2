/* Stand-in for the Windows and C runtime functions that the module imports (msvcrt.dll,
 * kernel32.dll, user32.dll, advapi32.dll, oleaut32.dll and the COM support library), for running
 * it under Mono on Linux. The module keeps pointers and handles in 32-bit ints, so all memory and
 * every handle comes from one region mapped below 2 GiB. A freed block simply stays unused. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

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

void DeleteArray(void *block)
{
	delete(block);
}

/* free, strlen and memmove keep the C library's names for this process's own use: the config
 * maps the module's to these. */

void crt_free(void *block)
{
	delete(block);
}

uint32_t crt_strlen(const char *text)
{
	return (uint32_t) strlen(text);
}

void *crt_memmove(void *target, const void *source, uint32_t count)
{
	return memmove(target, source, count);
}

/* The multibyte string functions, for the single-byte code page. */

unsigned char *_mbsnbcpy(unsigned char *target, const unsigned char *source, uint32_t count)
{
	return (unsigned char *) strncpy((char *) target, (const char *) source, count);
}

unsigned char *_mbsstr(const unsigned char *text, const unsigned char *part)
{
	return (unsigned char *) strstr((const char *) text, (const char *) part);
}

int32_t _mbscmp(const unsigned char *left, const unsigned char *right)
{
	return strcmp((const char *) left, (const char *) right);
}

int32_t InterlockedIncrement(int32_t *value)
{
	return __atomic_add_fetch(value, 1, __ATOMIC_SEQ_CST);
}

int32_t InterlockedDecrement(int32_t *value)
{
	return __atomic_sub_fetch(value, 1, __ATOMIC_SEQ_CST);
}

int32_t InterlockedExchange(int32_t *target, int32_t value)
{
	return __atomic_exchange_n(target, value, __ATOMIC_SEQ_CST);
}

/* The counter runs in nanoseconds. */
int32_t QueryPerformanceCounter(int64_t *count)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	*count = (int64_t) now.tv_sec * 1000000000 + now.tv_nsec;
	return 1;
}

uint32_t GetTickCount(void)
{
	int64_t now;
	QueryPerformanceCounter(&now);
	return (uint32_t) (now / 1000000);
}

/* BSTRs as Windows lays them out: the byte length in the 4 bytes before the UTF-16 units, then a
 * terminating 0 unit. */

uint16_t *SysAllocStringByteLen(const char *source, uint32_t length)
{
	char *block = new(length + 6);
	if (block == NULL)
		return NULL;
	*(uint32_t *) block = length;
	if (source != NULL)
		memmove(block + 4, source, length);
	block[length + 4] = block[length + 5] = 0;
	return (uint16_t *) (block + 4);
}

uint16_t *SysAllocString(const uint16_t *text)
{
	uint32_t length = 0;
	if (text == NULL)
		return NULL;
	while (text[length] != 0)
		length++;
	return SysAllocStringByteLen((const char *) text, length * 2);
}

uint32_t SysStringByteLen(const uint16_t *text)
{
	return text != NULL ? ((const uint32_t *) text)[-1] : 0;
}

uint32_t SysStringLen(const uint16_t *text)
{
	return SysStringByteLen(text) / 2;
}

void SysFreeString(uint16_t *text)
{
	if (text != NULL)
		delete((char *) text - 4);
}

/* ANSI is the single-byte code page whose bytes are the first 256 units; a unit outside it
 * becomes '?'. */

uint16_t *ConvertStringToBSTR(const char *text)
{
	uint32_t length, index;
	uint16_t *result;
	if (text == NULL)
		return NULL;
	length = strlen(text);
	result = SysAllocStringByteLen(NULL, length * 2);
	if (result != NULL)
		for (index = 0; index < length; index++)
			result[index] = (unsigned char) text[index];
	return result;
}

char *ConvertBSTRToString(const uint16_t *text)
{
	uint32_t length = SysStringLen(text), index;
	char *result;
	if (text == NULL)
		return NULL;
	result = new(length + 1);
	if (result == NULL)
		return NULL;
	for (index = 0; index < length; index++)
		result[index] = text[index] < 256u ? (char) text[index] : '?';
	result[length] = 0;
	return result;
}

/* VARIANTs as a 32-bit module lays them out: the type at 0, the value from 8, 16 bytes in all. */

#define VT_BSTR 8
#define DISP_E_BADVARTYPE ((int32_t) 0x80020008)
#define E_OUTOFMEMORY ((int32_t) 0x8007000E)

static uint16_t *variant_text(uint8_t *variant)
{
	return (uint16_t *) (uintptr_t) *(uint32_t *) (variant + 8);
}

void VariantInit(uint8_t *variant)
{
	*(uint16_t *) variant = 0;
}

/* Plain values (empty to BSTR, error, bool, decimal, and the sized integers) are known; a BSTR
 * is copied deep. Whatever the target held before is released first. */
int32_t VariantCopy(uint8_t *target, uint8_t *source)
{
	uint16_t type = *(uint16_t *) source;
	uint16_t *copy;
	if (!(type <= VT_BSTR || type == 10 || type == 11 || type == 14 || (type >= 16 && type <= 23)))
		return DISP_E_BADVARTYPE;
	if (target == source)
		return 0;
	if (*(uint16_t *) target == VT_BSTR)
		SysFreeString(variant_text(target));
	memmove(target, source, 16);
	if (type == VT_BSTR && variant_text(source) != NULL) {
		copy = SysAllocStringByteLen((const char *) variant_text(source), SysStringByteLen(variant_text(source)));
		*(uint32_t *) (target + 8) = (uint32_t) (uintptr_t) copy;
		if (copy == NULL) {
			*(uint16_t *) target = 0;
			return E_OUTOFMEMORY;
		}
	}
	return 0;
}

/* The 24-byte critical section, set as Windows sets it: lock count -1, no owner. Nothing in the
 * module enters one. */

void InitializeCriticalSection(int32_t *section)
{
	memset(section, 0, 24);
	section[1] = -1;
}

void DeleteCriticalSection(int32_t *section)
{
	memset(section, 0, 24);
}

/* Events local to the process: a handle is a block holding the signalled state and the
 * manual-reset flag, read by the wait as a 32-bit int. */

#define INFINITE 0xFFFFFFFFu
#define WAIT_TIMEOUT 258u

static pthread_mutex_t event_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t event_changed = PTHREAD_COND_INITIALIZER;

static int32_t *event_at(const int32_t *handles, uint32_t index)
{
	return (int32_t *) (uintptr_t) (uint32_t) handles[index];
}

void *CreateEventA(void *attributes, int32_t manualReset, int32_t initialState, const char *name)
{
	int32_t *event = new(8);
	if (event != NULL) {
		event[0] = initialState != 0;
		event[1] = manualReset != 0;
	}
	return event;
}

int32_t ResetEvent(int32_t *event)
{
	if (event == NULL)
		return 0;
	pthread_mutex_lock(&event_lock);
	event[0] = 0;
	pthread_mutex_unlock(&event_lock);
	return 1;
}

int32_t CloseHandle(void *handle)
{
	if (handle == NULL)
		return 0;
	delete(handle);
	return 1;
}

/* There is no message queue, so this returns the index of the first signalled handle (0 for
 * all of them when asked to wait for all), or WAIT_TIMEOUT. */
uint32_t MsgWaitForMultipleObjects(uint32_t count, const int32_t *handles, int32_t waitAll, uint32_t milliseconds, uint32_t wakeMask)
{
	struct timespec until;
	uint32_t result = WAIT_TIMEOUT;
	clock_gettime(CLOCK_REALTIME, &until);
	until.tv_sec += milliseconds / 1000u;
	until.tv_nsec += (long) (milliseconds % 1000u) * 1000000L;
	if (until.tv_nsec >= 1000000000L) {
		until.tv_sec++;
		until.tv_nsec -= 1000000000L;
	}
	pthread_mutex_lock(&event_lock);
	for (;;) {
		uint32_t index, ready = 0, first = count;
		for (index = 0; index < count; index++) {
			if (event_at(handles, index)[0] != 0) {
				ready++;
				if (first == count)
					first = index;
			}
		}
		if (waitAll ? ready == count : ready > 0) {
			result = waitAll ? 0 : first;
			for (index = 0; index < count; index++) {
				if (event_at(handles, index)[1] == 0 && (waitAll || index == first))
					event_at(handles, index)[0] = 0;
			}
			break;
		}
		if (milliseconds == 0)
			break;
		if (milliseconds == INFINITE)
			pthread_cond_wait(&event_changed, &event_lock);
		else if (pthread_cond_timedwait(&event_changed, &event_lock, &until) == ETIMEDOUT)
			break;
	}
	pthread_mutex_unlock(&event_lock);
	return result;
}

void *GetDesktopWindow(void)
{
	static void *desktop;
	void *window = __atomic_load_n(&desktop, __ATOMIC_ACQUIRE);
	void *expected = NULL;
	if (window != NULL)
		return window;
	window = new(4);
	if (!__atomic_compare_exchange_n(&desktop, &expected, window, 0, __ATOMIC_ACQ_REL, __ATOMIC_ACQUIRE))
		return expected;
	return window;
}

/* No window here has a procedure to answer. */
int32_t SendMessageA(void *window, uint32_t message, uint32_t wParam, int32_t lParam)
{
	return 0;
}

/* The registry: a key is a folder under the root folder that WIN32_REGISTRY names, a value is a
 * file in it holding the 4-byte type and then the data. An open key's handle is a block holding
 * its folder's path. */

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6

static const char *const root_keys[] = {
	"HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS",
	"HKEY_PERFORMANCE_DATA", "HKEY_CURRENT_CONFIG", "HKEY_DYN_DATA"
};

/* The folder of the subkey under the key; the predefined keys are told by their low 32 bits. */
static int32_t key_folder(void *key, const char *subkey, char *folder)
{
	uint32_t low = (uint32_t) (uintptr_t) key;
	const char *root = getenv("WIN32_REGISTRY");
	char *end;
	if (low >= 0x80000000u && low <= 0x80000006u) {
		if (root == NULL)
			return ERROR_FILE_NOT_FOUND;
		snprintf(folder, PATH_MAX, "%s/%s", root, root_keys[low - 0x80000000u]);
	} else if (key != NULL) {
		snprintf(folder, PATH_MAX, "%s", (const char *) key);
	} else {
		return ERROR_INVALID_HANDLE;
	}
	if (subkey != NULL && *subkey != 0) {
		end = folder + strlen(folder);
		snprintf(end, PATH_MAX - (end - folder), "/%s", subkey);
		for (; *end != 0; end++)
			if (*end == '\\')
				*end = '/';
	}
	return 0;
}

static int32_t open_key(const char *folder, void **result)
{
	char *handle = new(strlen(folder) + 1);
	if (handle == NULL)
		return ERROR_ACCESS_DENIED;
	*result = strcpy(handle, folder);
	return 0;
}

int32_t RegOpenKeyExA(void *key, const char *subkey, uint32_t options, uint32_t access, void **result)
{
	char folder[PATH_MAX];
	struct stat status;
	int32_t error = key_folder(key, subkey, folder);
	if (error != 0)
		return error;
	if (stat(folder, &status) != 0 || !S_ISDIR(status.st_mode))
		return ERROR_FILE_NOT_FOUND;
	return open_key(folder, result);
}

/* Creates the key and every missing key above it; the disposition is 1 for a new key, 2 for one
 * that was there. */
int32_t RegCreateKeyExA(void *key, const char *subkey, uint32_t reserved, const char *className, uint32_t options, uint32_t access, void *security, void **result, uint32_t *disposition)
{
	char folder[PATH_MAX];
	char *slash;
	struct stat status;
	int32_t error = key_folder(key, subkey, folder);
	if (error != 0)
		return error;
	if (disposition != NULL)
		*disposition = stat(folder, &status) == 0 ? 2 : 1;
	for (slash = strchr(folder + 1, '/'); slash != NULL; slash = strchr(slash + 1, '/')) {
		*slash = 0;
		mkdir(folder, 0777);
		*slash = '/';
	}
	if (mkdir(folder, 0777) != 0 && errno != EEXIST)
		return ERROR_ACCESS_DENIED;
	return open_key(folder, result);
}

/* A null or empty name is the key's default value. */
int32_t RegSetValueExA(void *key, const char *name, uint32_t reserved, uint32_t type, const unsigned char *data, uint32_t size)
{
	char file[PATH_MAX];
	FILE *value;
	int32_t error = key_folder(key, name != NULL && *name != 0 ? name : "(Default)", file);
	if (error != 0)
		return error;
	value = fopen(file, "wb");
	if (value == NULL)
		return errno == ENOENT ? ERROR_FILE_NOT_FOUND : ERROR_ACCESS_DENIED;
	fwrite(&type, 4, 1, value);
	fwrite(data, 1, size, value);
	return fclose(value) == 0 ? 0 : ERROR_ACCESS_DENIED;
}

int32_t RegCloseKey(void *key)
{
	uint32_t low = (uint32_t) (uintptr_t) key;
	if (key == NULL)
		return ERROR_INVALID_HANDLE;
	if (low < 0x80000000u)
		delete(key);
	return 0;
}

static int is_entry(const struct dirent *entry)
{
	return strcmp(entry->d_name, ".") != 0 && strcmp(entry->d_name, "..") != 0;
}

/* Deletes the key with its values; a key that still has subkeys stays, as on Windows. */
int32_t RegDeleteKeyA(void *key, const char *subkey)
{
	char folder[PATH_MAX];
	struct dirent *entry;
	struct stat status;
	DIR *listing;
	int32_t error = key_folder(key, subkey, folder);
	if (error != 0)
		return error;
	listing = opendir(folder);
	if (listing == NULL)
		return ERROR_FILE_NOT_FOUND;
	while ((entry = readdir(listing)) != NULL) {
		if (is_entry(entry) && fstatat(dirfd(listing), entry->d_name, &status, 0) == 0 && S_ISDIR(status.st_mode)) {
			closedir(listing);
			return ERROR_ACCESS_DENIED;
		}
	}
	rewinddir(listing);
	while ((entry = readdir(listing)) != NULL)
		if (is_entry(entry))
			unlinkat(dirfd(listing), entry->d_name, 0);
	closedir(listing);
	return rmdir(folder) == 0 ? 0 : ERROR_ACCESS_DENIED;
}

/* Errors thrown into the managed caller as the native error does on Windows, through the Mono
 * runtime that loaded this library: a new exception of the class, built by the constructor with
 * the signature. */
static void raise_managed(const char *name, const char *constructor, const char *message, void *argument)
{
	void *(*get_corlib)(void) = dlsym(RTLD_DEFAULT, "mono_get_corlib");
	void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
	void *(*get_domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
	void *(*new_string)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_string_new");
	void *(*new_object)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_object_new");
	void *(*new_description)(const char *, int) = dlsym(RTLD_DEFAULT, "mono_method_desc_new");
	void *(*find_method)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_class");
	void (*free_description)(void *) = dlsym(RTLD_DEFAULT, "mono_method_desc_free");
	void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
	void (*raise)(void *) = dlsym(RTLD_DEFAULT, "mono_raise_exception");
	void *class = class_from_name(get_corlib(), "System.Runtime.InteropServices", name);
	void *description = new_description(constructor, 0);
	void *exception = new_object(get_domain(), class);
	void *arguments[2] = { new_string(get_domain(), message), argument };
	invoke(find_method(description, class), exception, arguments, NULL);
	free_description(description);
	raise(exception);
}

/* Throws a COMException whose ErrorCode is the HRESULT. */
void _com_issue_error(int32_t result)
{
	char message[32];
	snprintf(message, sizeof message, "HRESULT 0x%08X", (unsigned) result);
	raise_managed("COMException", ":.ctor(string,int)", message, &result);
}

/* Throws an SEHException naming the code. */
void RaiseException(uint32_t code, uint32_t flags, uint32_t count, const uint32_t *arguments)
{
	char message[40];
	snprintf(message, sizeof message, "Exception 0x%08X", code);
	raise_managed("SEHException", ":.ctor(string)", message, NULL);
}

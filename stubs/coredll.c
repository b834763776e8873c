/*
 * Stand-in for the Pocket PC's system library coredll.dll, built as libcoredll.so so that
 * Mono loads it for DllImport("coredll.dll"). It is not the device: the performance counter
 * reads a monotonic clock, LocalAlloc and LocalFree allocate for real, and ShellExecuteEx and
 * CreateProcess start nothing; they print on standard output the program and the parameters
 * they were asked to start, and report success. CreateProcess gives no handles, so CloseHandle
 * has none to close.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

typedef uint16_t WCHAR;

typedef struct {
	uint32_t cbSize;
	uint32_t fMask;
	void *hwnd;
	const WCHAR *lpVerb;
	const WCHAR *lpFile;
	const WCHAR *lpParameters;
	const WCHAR *lpDirectory;
	int32_t nShow;
	void *hInstApp;
	void *lpIDList;
	const WCHAR *lpClass;
	void *hkeyClass;
	uint32_t dwHotKey;
	void *hIcon;
	void *hProcess;
} SHELLEXECUTEINFO;

/* Writes a UTF-16 string to standard output as UTF-8, after a space; an empty one not at all. */
static void PutWide(const WCHAR *s)
{
	if (s == NULL || *s == 0)
	{
		return;
	}
	putchar(' ');
	for (; *s != 0; s++)
	{
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
		{
			c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
			s++;
		}
		if (c < 0x80)
		{
			putchar(c);
		}
		else if (c < 0x800)
		{
			putchar(0xC0 | (c >> 6));
			putchar(0x80 | (c & 0x3F));
		}
		else if (c < 0x10000)
		{
			putchar(0xE0 | (c >> 12));
			putchar(0x80 | ((c >> 6) & 0x3F));
			putchar(0x80 | (c & 0x3F));
		}
		else
		{
			putchar(0xF0 | (c >> 18));
			putchar(0x80 | ((c >> 12) & 0x3F));
			putchar(0x80 | ((c >> 6) & 0x3F));
			putchar(0x80 | (c & 0x3F));
		}
	}
}

int32_t QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000;
	return 1;
}

int32_t QueryPerformanceCounter(int64_t *count)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	*count = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
	return 1;
}

void *LocalAlloc(int32_t flags, int32_t size)
{
	return (flags & 0x40) ? calloc(1, size) : malloc(size);
}

void *LocalFree(void *ptr)
{
	free(ptr);
	return NULL;
}

int32_t ShellExecuteEx(SHELLEXECUTEINFO *info)
{
	fputs("ShellExecuteEx:", stdout);
	PutWide(info->lpFile);
	PutWide(info->lpParameters);
	putchar('\n');
	fflush(stdout);
	return 1;
}

int32_t CreateProcess(const WCHAR *imageName, const WCHAR *cmdLine, void *process, void *thread, int32_t inheritHandles, uint32_t create, void *environment, const WCHAR *curDir, void *startInfo, void *processInfo)
{
	fputs("CreateProcess:", stdout);
	PutWide(imageName);
	PutWide(cmdLine);
	putchar('\n');
	fflush(stdout);
	return 1;
}

int32_t CloseHandle(void *handle)
{
	return handle != NULL;
}

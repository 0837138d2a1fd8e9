/*
 * win32stub.c - stands in, on Linux/Mono, for the Windows DLLs that BelsaVo calls through [DllImport]
 * (Kernel32.dll, User32.dll, winmm.dll). Mono finds no such libraries off Windows, so the dllmap
 * entries in BelsaVo.dll.config send those imports here. Each function does on Linux what the code
 * relies on it for on Windows; where Linux has nothing alike (screen saver, menu bitmaps, cursor
 * handles, PC speaker, PlaySound) it gives the plain "success" answer so the caller carries on.
 * Strings arrive as Mono marshals CharSet.Ansi: UTF-8 char*.  Exports exactly the imported names.
 * Build: gcc -shared -fPIC -O2 -o libwin32stub.so win32stub.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef int BOOL;                        /* Mono marshals a C# bool as a 4-byte Win32 BOOL */

/* ---- Kernel32 ---- */
/* Performance counter: nanoseconds of the monotonic clock, frequency 1e9. */
BOOL QueryPerformanceFrequency(int64_t *f) { *f = 1000000000LL; return 1; }
BOOL QueryPerformanceCounter(int64_t *c)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    *c = (int64_t)t.tv_sec * 1000000000LL + t.tv_nsec;
    return 1;
}

/* Win32's Sleep(DWORD ms): a 32-bit millisecond count, as the C# side declares it. A signal ends the sleep early (the callers
 * wait out the rest themselves): Mono suspends a thread for Environment.Exit only when a signal lands in its
 * managed code, which never happens to a thread that goes straight back to sleep. */
void Sleep(uint32_t ms)
{
    struct timespec t = { ms / 1000, (ms % 1000) * 1000000L };
    nanosleep(&t, NULL);
}

/* No PC speaker: report success without a sound. */
BOOL Beep(int freq, int duration) { (void)freq; (void)duration; return 1; }

/* "dir/X.dll" loads "dir/libX.so". TorraNia loads extra engine instances from copies named X_<n>.dll
 * (copied from X.dll so each has its own state); when libX_<n>.so is missing it is copied from
 * libX.so the same way. A path without .dll, or a .dll that is itself ELF, is dlopen'ed as given. */
static void copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    char buf[65536];
    size_t n;
    while (out && (n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    if (out) fclose(out);
    if (in) fclose(in);
}

void *LoadLibrary(const char *winpath)
{
    char path[4096];
    size_t n, i;
    if (!winpath) return NULL;
    /* A Windows path: its backslashes are separators. */
    snprintf(path, sizeof path, "%s", winpath);
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
    n = strlen(path);
    if (n > 4 && strcasecmp(path + n - 4, ".dll") == 0) {
        const char *base = strrchr(path, '/'), *end = path + n - 4, *u;
        char so[4096], orig[4096];
        void *h;
        base = base ? base + 1 : path;
        snprintf(so, sizeof so, "%.*slib%.*s.so", (int)(base - path), path, (int)(end - base), base);
        u = memrchr(base, '_', end - base);
        if (access(so, F_OK) != 0 && u && u + 1 < end && strspn(u + 1, "0123456789") == (size_t)(end - u - 1)) {
            snprintf(orig, sizeof orig, "%.*slib%.*s.so", (int)(base - path), path, (int)(u - base), base);
            copy_file(orig, so);
        }
        if ((h = dlopen(so, RTLD_NOW | RTLD_LOCAL)) != NULL) return h;
    }
    return dlopen(path, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *lib, const char *name) { return lib ? dlsym(lib, name) : NULL; }
BOOL FreeLibrary(void *lib) { return lib && dlclose(lib) == 0; }

/* ---- User32 ---- */
/* Screen size from the real X display; libX11 is dlopen'ed so this library does not link X11.
 * Every other index (touch digitizer, ...) answers 0: no such device. */
intptr_t GetSystemMetrics(int index)
{
    static int w = -1, h = -1;
    if (w < 0) {
        void *x = dlopen("libX11.so.6", RTLD_NOW | RTLD_LOCAL), *d = NULL;
        void *(*xopen)(const char *) = x ? (void *(*)(const char *))dlsym(x, "XOpenDisplay") : NULL;
        int (*scr)(void *) = x ? (int (*)(void *))dlsym(x, "XDefaultScreen") : NULL;
        int (*dw)(void *, int) = x ? (int (*)(void *, int))dlsym(x, "XDisplayWidth") : NULL;
        int (*dh)(void *, int) = x ? (int (*)(void *, int))dlsym(x, "XDisplayHeight") : NULL;
        int (*xclose)(void *) = x ? (int (*)(void *))dlsym(x, "XCloseDisplay") : NULL;
        w = h = 0;
        if (xopen && scr && dw && dh && xclose && (d = xopen(NULL)) != NULL) {
            w = dw(d, scr(d));
            h = dh(d, scr(d));
            xclose(d);
        }
    }
    switch (index) {
    case 0: case 16: case 78: return w;  /* SM_CXSCREEN, SM_CXFULLSCREEN, SM_CXVIRTUALSCREEN */
    case 1: case 17: case 79: return h;  /* SM_CYSCREEN, SM_CYFULLSCREEN, SM_CYVIRTUALSCREEN */
    default: return 0;
    }
}

/* Not a touch/pen-synthesized mouse message. */
intptr_t GetMessageExtraInfo(void) { return 0; }

/* Windows cursor handles do not exist here: no handle (the window keeps its default cursor). */
void *LoadCursorFromFile(const char *file) { (void)file; return NULL; }
void *SetCursor(void *cursor) { (void)cursor; return NULL; }
uint32_t DestroyCursor(void *cursor) { (void)cursor; return 1; }

/* Screen saver on/off: nothing to switch here; success. */
BOOL SystemParametersInfo(uint32_t action, uint32_t param, char *pv, uint32_t winIni)
{ (void)action; (void)param; (void)pv; (void)winIni; return 1; }

int SetMenuItemBitmaps(void *menu, int pos, int flags, void *unchecked, void *checked)
{ (void)menu; (void)pos; (void)flags; (void)unchecked; (void)checked; return 1; }

/* ---- winmm ---- */
/* No sound played; TRUE as if it had been. */
int64_t PlaySound(const char *name, int64_t module, int64_t flags) { (void)name; (void)module; (void)flags; return 1; }

/*
 * dshow.c - stands in, on Linux/Mono, for DirectShow's filter graph (CLSID_FilterGraph, created through
 * ole32's CoCreateInstance), which VideoPlayerX (001_BelsaVo/src/VideoPlayer) drives through COM. Neither
 * DirectShow nor a video renderer can be had here, so this library exports CoCreateInstance under the name
 * Mono's COM interop loads (libole32.so for "ole32.dll") and hands out a graph object whose interfaces have
 * the slot order of 001_BelsaVo/src/VideoPlayer/DirectShow.cs (dual interfaces after IDispatch's four slots):
 * RenderFile takes an existing AVI file and reads its length and frame size from the AVI main header
 * ("avih"); Run, Pause and Stop keep the graph's state and clock; the position follows the clock while it
 * runs; once it reaches the clip's end GetEvent gives EC_COMPLETE, once, the notify window is posted its
 * message, and SetPositions seeks. Nothing is drawn: the video window only keeps its owner, style, place and
 * visibility. Methods VideoPlayerX does not call answer E_NOTIMPL.
 * Build (the library's build): gcc -shared -fPIC -O2 -o libole32.so dshow.c -lpthread -lxcb
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <xcb/xcb.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_ABORT ((HRESULT)0x80004004)
#define E_FILE_NOT_FOUND ((HRESULT)0x80070002)          /* HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND) */
#define VFW_E_UNSUPPORTED_STREAM ((HRESULT)0x80040265)
#define VFW_E_WRONG_STATE ((HRESULT)0x80040227)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define EC_COMPLETE 1

enum { GRAPH, CONTROL, EVENT, SEEKING, POSITION, WINDOW, VIDEO, AUDIO, STEP, NITF };
/* IID of each interface, in the order above; IUnknown's last. */
static const char *iids[NITF + 1] = {
    "56a868a9-0ad4-11ce-b03a-0020af0ba770", "56a868b1-0ad4-11ce-b03a-0020af0ba770",
    "56a868c0-0ad4-11ce-b03a-0020af0ba770", "36b73880-c2c8-11cf-8b46-00805f6cef60",
    "56a868b2-0ad4-11ce-b03a-0020af0ba770", "56a868b4-0ad4-11ce-b03a-0020af0ba770",
    "329bb360-f6ea-11d1-9038-00a0c9697298", "56a868b3-0ad4-11ce-b03a-0020af0ba770",
    "e46a9787-2b71-444d-a4b5-1fab7b708d6a", "00000000-0000-0000-c000-000000000046" };
static const char *filtergraph = "e436ebb3-524f-11ce-9f53-0020af0ba770";

struct graph;
typedef struct { void **vtbl; struct graph *g; } itf;   /* what an interface pointer points at */
enum { STOPPED, PAUSED, RUNNING };
struct graph {
    itf itfs[NITF];
    int refs, state, rendered, completed, posted, watching;
    int64_t length, pos, since;    /* 100 ns units; pos at 'since' (monotonic clock) */
    int width, height;
    intptr_t owner, notify_hwnd; int notify_msg, style, visible, left, top, w, h;
    pthread_mutex_t lock;
};

static int64_t now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (int64_t)t.tv_sec * 10000000 + t.tv_nsec / 100;
}

static void guid_text(const GUID *g, char *s)
{
    sprintf(s, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x", g->d1, g->d2, g->d3, g->d4[0], g->d4[1],
            g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
}

/* The position now, stopped at the clip's end; under the lock. */
static int64_t position(struct graph *g)
{
    int64_t p = g->pos + (g->state == RUNNING ? now() - g->since : 0);
    return p < g->length ? p : g->length;
}

static void set_position(struct graph *g, int64_t p)
{
    g->pos = p < 0 ? 0 : p;
    g->since = now();
    g->completed = g->posted = 0;
}

/* IUnknown, shared by every interface. */
static HRESULT QueryInterface(itf *self, const GUID *iid, void **out)
{
    char s[40];
    if (!out) return E_POINTER;
    guid_text(iid, s);
    for (int i = 0; i <= NITF; i++)
        if (strcasecmp(s, iids[i]) == 0) {
            *out = &self->g->itfs[i == NITF ? GRAPH : i];
            __sync_add_and_fetch(&self->g->refs, 1);
            return S_OK;
        }
    *out = NULL;
    return E_NOINTERFACE;
}
static uint32_t AddRef(itf *self) { return __sync_add_and_fetch(&self->g->refs, 1); }
static uint32_t Release(itf *self)
{
    struct graph *g = self->g;
    int n = __sync_sub_and_fetch(&g->refs, 1);
    if (n == 0) { pthread_mutex_destroy(&g->lock); free(g); }
    return n;
}
static HRESULT NotImpl(void) { return E_NOTIMPL; }

#define LOCKED(body) { struct graph *g = self->g; HRESULT hr = S_OK; pthread_mutex_lock(&g->lock); body; pthread_mutex_unlock(&g->lock); return hr; }

/* IGraphBuilder.RenderFile: an existing AVI file, its length from the main header. */
static HRESULT RenderFile(itf *self, const uint16_t *file, const uint16_t *playlist)
{
    char path[4096], *p = path;
    uint8_t h[88];
    if (!file) return E_POINTER;
    for (; *file && p < path + sizeof path - 4; file++) {        /* UTF-16 to UTF-8 */
        uint32_t c = *file;
        if (c >= 0xd800 && c < 0xdc00 && file[1] >= 0xdc00 && file[1] < 0xe000)
            c = 0x10000 + ((c - 0xd800) << 10) + (*++file - 0xdc00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xc0 | c >> 6; *p++ = 0x80 | (c & 0x3f); }
        else if (c < 0x10000) { *p++ = 0xe0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3f); *p++ = 0x80 | (c & 0x3f); }
        else { *p++ = 0xf0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3f); *p++ = 0x80 | (c >> 6 & 0x3f); *p++ = 0x80 | (c & 0x3f); }
    }
    *p = 0;
    FILE *f = fopen(path, "rb");
    if (!f) return E_FILE_NOT_FOUND;
    size_t n = fread(h, 1, sizeof h, f);
    fclose(f);
    /* RIFF size "AVI " LIST size "hdrl" "avih" size, then MainAVIHeader: µs per frame ... total frames
       (offset 16 of it) ... width, height (offsets 32, 36). */
    if (n < 88 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "AVI ", 4) || memcmp(h + 24, "avih", 4))
        return VFW_E_UNSUPPORTED_STREAM;
#define U32(o) ((uint32_t)h[o] | (uint32_t)h[o + 1] << 8 | (uint32_t)h[o + 2] << 16 | (uint32_t)h[o + 3] << 24)
    LOCKED(
        g->length = (int64_t)U32(32) * U32(48) * 10;
        g->width = U32(64); g->height = U32(68);
        g->rendered = 1; g->state = STOPPED;
        set_position(g, 0))
}

/* IMediaControl */
static HRESULT change(itf *self, int state)
LOCKED(
    if (!g->rendered) { hr = VFW_E_WRONG_STATE; }
    else { g->pos = position(g); g->since = now(); g->state = state; })
static HRESULT Run(itf *self) { return change(self, RUNNING); }
static HRESULT Pause(itf *self) { return change(self, PAUSED); }
static HRESULT Stop(itf *self) { return change(self, STOPPED); }
static HRESULT GetState(itf *self, int timeout, int *fs) LOCKED(*fs = g->state)

/* Posts msg to the notify window. Under Mono's Windows Forms a form's handle is its X window, and a message
   posted to it is an X ClientMessage of type _SWF_PostMessageAtom holding window, message, wParam, lParam,
   which the form's message loop takes as a posted message. */
static void post(uint32_t window, uint32_t msg)
{
    xcb_connection_t *c = xcb_connect(NULL, NULL);
    xcb_intern_atom_reply_t *a = xcb_intern_atom_reply(c, xcb_intern_atom(c, 0, 20, "_SWF_PostMessageAtom"), NULL);
    if (a) {
        xcb_client_message_event_t e = { .response_type = XCB_CLIENT_MESSAGE, .format = 32, .window = window,
                                         .type = a->atom, .data.data32 = { window, msg } };
        xcb_send_event(c, 0, window, 0, (const char *)&e);
        free(xcb_get_input_focus_reply(c, xcb_get_input_focus(c), NULL));    /* a round trip: sent before the close */
        free(a);
    }
    xcb_disconnect(c);
}

/* While a notify window is set, the running clip's end is posted to it, once, as DirectShow does with its
   event; the watch holds a reference to the graph and ends when it holds the last one. */
static void *watch(void *arg)
{
    struct graph *g = arg;
    while (g->refs > 1) {
        usleep(20000);
        pthread_mutex_lock(&g->lock);
        if (g->notify_hwnd && g->state == RUNNING && !g->posted && position(g) >= g->length) {
            g->posted = 1;
            post(g->notify_hwnd, g->notify_msg);
        }
        pthread_mutex_unlock(&g->lock);
    }
    Release(&g->itfs[GRAPH]);
    return NULL;
}

/* IMediaEventEx: EC_COMPLETE once the running clip reaches its end; otherwise nothing waits. */
static HRESULT GetEvent(itf *self, int *code, intptr_t *p1, intptr_t *p2, int timeout)
LOCKED(
    *p1 = *p2 = 0;
    if (g->rendered && !g->completed && position(g) >= g->length) { g->completed = 1; *code = EC_COMPLETE; }
    else { *code = 0; hr = E_ABORT; })
static HRESULT FreeEventParams(itf *self, int code, intptr_t p1, intptr_t p2) { return S_OK; }
static HRESULT SetNotifyWindow(itf *self, intptr_t hwnd, int msg, intptr_t data)
LOCKED(
    g->notify_hwnd = hwnd; g->notify_msg = msg;
    pthread_t t;
    if (hwnd && !g->watching && pthread_create(&t, NULL, watch, g) == 0) {
        g->watching = 1; __sync_add_and_fetch(&g->refs, 1); pthread_detach(t);
    })

/* IMediaSeeking */
static HRESULT GetDuration(itf *self, int64_t *d) LOCKED(*d = g->length)
static HRESULT GetCurrentPosition(itf *self, int64_t *p) LOCKED(*p = position(g))
static HRESULT SetPositions(itf *self, int64_t *cur, int curFlags, int64_t *stop, int stopFlags)
LOCKED(
    switch (curFlags & 3) {
    case 1: set_position(g, *cur); break;                           /* absolute */
    case 2: set_position(g, position(g) + *cur); break;             /* relative */
    })

/* IMediaPosition (seconds) */
static HRESULT get_Duration(itf *self, double *d) LOCKED(*d = g->length / 1e7)
static HRESULT get_CurrentPosition(itf *self, double *p) LOCKED(*p = position(g) / 1e7)

/* IVideoWindow */
static HRESULT put_WindowStyle(itf *self, int style) LOCKED(g->style = style)
static HRESULT put_Visible(itf *self, int v) LOCKED(g->visible = v)
static HRESULT get_Visible(itf *self, int *v) LOCKED(*v = g->visible ? -1 : 0)
static HRESULT put_Owner(itf *self, intptr_t owner) LOCKED(g->owner = owner)
static HRESULT SetWindowPosition(itf *self, int l, int t, int w, int h)
LOCKED(g->left = l; g->top = t; g->w = w; g->h = h)

/* IBasicVideo2 */
static HRESULT GetVideoSize(itf *self, int *w, int *h) LOCKED(*w = g->width; *h = g->height)

/* IVideoFrameStep: frames are not stepped. */
static HRESULT CanStep(itf *self, int multiple, void *obj) { return 1; /* S_FALSE */ }

/* Slot tables: IUnknown's three, IDispatch's four for the dual interfaces, then each method by its place. */
#define N 64
static void *vt[NITF][N];
#define SLOT(i, dual, k, f) vt[i][3 + ((dual) ? 4 : 0) + (k)] = (void *)(f)

static pthread_once_t once = PTHREAD_ONCE_INIT;
static void tables(void)
{
    for (int i = 0; i < NITF; i++) {
        for (int k = 0; k < N; k++) vt[i][k] = (void *)NotImpl;
        vt[i][0] = (void *)QueryInterface; vt[i][1] = (void *)AddRef; vt[i][2] = (void *)Release;
    }
    SLOT(GRAPH, 0, 10, RenderFile);
    SLOT(CONTROL, 1, 0, Run); SLOT(CONTROL, 1, 1, Pause); SLOT(CONTROL, 1, 2, Stop);
    SLOT(CONTROL, 1, 3, GetState); SLOT(CONTROL, 1, 8, Stop);                 /* StopWhenReady */
    SLOT(EVENT, 1, 1, GetEvent); SLOT(EVENT, 1, 5, FreeEventParams); SLOT(EVENT, 1, 6, SetNotifyWindow);
    SLOT(SEEKING, 0, 7, GetDuration); SLOT(SEEKING, 0, 9, GetCurrentPosition); SLOT(SEEKING, 0, 11, SetPositions);
    SLOT(POSITION, 1, 0, get_Duration); SLOT(POSITION, 1, 2, get_CurrentPosition);
    SLOT(WINDOW, 1, 2, put_WindowStyle); SLOT(WINDOW, 1, 12, put_Visible); SLOT(WINDOW, 1, 13, get_Visible);
    SLOT(WINDOW, 1, 22, put_Owner); SLOT(WINDOW, 1, 32, SetWindowPosition);
    SLOT(VIDEO, 1, 27, GetVideoSize);
    SLOT(STEP, 0, 1, CanStep);
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t ctx, const GUID *iid, void **out)
{
    char s[40];
    guid_text(clsid, s);
    *out = NULL;
    if (strcasecmp(s, filtergraph) != 0) return REGDB_E_CLASSNOTREG;
    pthread_once(&once, tables);
    struct graph *g = calloc(1, sizeof *g);
    for (int i = 0; i < NITF; i++) { g->itfs[i].vtbl = vt[i]; g->itfs[i].g = g; }
    g->visible = 1;
    pthread_mutex_init(&g->lock, NULL);
    g->refs = 1;
    HRESULT hr = QueryInterface(&g->itfs[GRAPH], iid, out);
    Release(&g->itfs[GRAPH]);
    return hr;
}

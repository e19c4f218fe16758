/*
 * win32.c - stand-in for the Win32 user32/gdi32/kernel32 and WGL calls the
 * game makes.  Each call does its work on the X display through Xlib/GLX
 * (keyboard and mouse state via XInput2 raw events, synthetic keys via XTest),
 * so the Windows program runs under Mono on Linux.  Mono's dllmap (App.config)
 * routes user32/gdi32/kernel32 and opengl32's wgl* entries to this library.
 *
 * Build:
 *   gcc -shared -fPIC -O2 -o libwin32stub.so stubs/win32.c \
 *       -lX11 -lXi -lXtst -lGL -ldl -lpthread
 *
 * Handles are 32-bit on the C# side (a library's is pointer-sized): a window
 * id is its own HWND and HDC, pixel formats, GL contexts and libraries are
 * 1-based indexes into tables.
 */
#include <X11/Xlib.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XInput2.h>
#include <X11/extensions/XTest.h>
#include <GL/glx.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define VK_SHIFT   0x10
#define VK_CONTROL 0x11
#define VK_MENU    0x12
#define MAXTAB     64

static Display *dpy;            /* calls from the game's threads */
static Display *evdpy;          /* owned by the input listener thread */
static int have_xtest;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t seen_cond = PTHREAD_COND_INITIALIZER;

static unsigned char keys[256]; /* 0x80 held, 0x01 toggle, as GetKeyState */
static unsigned int seen[256];  /* events applied per VK, for keybd_event */

static GLXFBConfig formats[MAXTAB];   static int nformats;
static struct { unsigned int win; int fmt; } dcfmt[MAXTAB]; static int ndcfmt;
static GLXContext contexts[MAXTAB];   static int ncontexts;
static void *libs[MAXTAB];            static int nlibs;

/* Keysym <-> virtual key; 'generic' is the side-less VK of a modifier. */
static const struct { KeySym sym; unsigned char vk, generic; } keymap[] = {
    { XK_BackSpace, 0x08 }, { XK_Tab, 0x09 }, { XK_ISO_Left_Tab, 0x09 },
    { XK_Return, 0x0D }, { XK_KP_Enter, 0x0D }, { XK_Pause, 0x13 },
    { XK_Caps_Lock, 0x14 }, { XK_Escape, 0x1B }, { XK_space, 0x20 },
    { XK_Prior, 0x21 }, { XK_Next, 0x22 }, { XK_End, 0x23 }, { XK_Home, 0x24 },
    { XK_Left, 0x25 }, { XK_Up, 0x26 }, { XK_Right, 0x27 }, { XK_Down, 0x28 },
    { XK_Insert, 0x2D }, { XK_Delete, 0x2E },
    { XK_Shift_L, 0xA0, VK_SHIFT }, { XK_Shift_R, 0xA1, VK_SHIFT },
    { XK_Control_L, 0xA2, VK_CONTROL }, { XK_Control_R, 0xA3, VK_CONTROL },
    { XK_Alt_L, 0xA4, VK_MENU }, { XK_Alt_R, 0xA5, VK_MENU },
    { XK_Meta_L, 0xA4, VK_MENU }, { XK_ISO_Level3_Shift, 0xA5, VK_MENU },
    { XK_semicolon, 0xBA }, { XK_equal, 0xBB }, { XK_comma, 0xBC },
    { XK_minus, 0xBD }, { XK_period, 0xBE }, { XK_slash, 0xBF },
    { XK_grave, 0xC0 }, { XK_bracketleft, 0xDB }, { XK_backslash, 0xDC },
    { XK_bracketright, 0xDD }, { XK_apostrophe, 0xDE },
};
#define NKEYMAP (sizeof keymap / sizeof keymap[0])

static int vk_of_keysym(KeySym s, int *generic)
{
    *generic = 0;
    if (s >= XK_a && s <= XK_z) return 'A' + (s - XK_a);
    if (s >= XK_A && s <= XK_Z) return 'A' + (s - XK_A);
    if (s >= XK_0 && s <= XK_9) return '0' + (s - XK_0);
    if (s >= XK_KP_0 && s <= XK_KP_9) return 0x60 + (s - XK_KP_0);
    if (s >= XK_F1 && s <= XK_F24) return 0x70 + (s - XK_F1);
    for (size_t i = 0; i < NKEYMAP; i++)
        if (keymap[i].sym == s) { *generic = keymap[i].generic; return keymap[i].vk; }
    return 0;
}

static KeySym keysym_of_vk(int vk)
{
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 0x60 && vk <= 0x69) return XK_KP_0 + (vk - 0x60);
    if (vk >= 0x70 && vk <= 0x87) return XK_F1 + (vk - 0x70);
    if (vk == VK_SHIFT) return XK_Shift_L;
    if (vk == VK_CONTROL) return XK_Control_L;
    if (vk == VK_MENU) return XK_Alt_L;
    for (size_t i = 0; i < NKEYMAP; i++)
        if (keymap[i].vk == vk) return keymap[i].sym;
    return NoSymbol;
}

/* Set one VK up or down; the toggle bit flips on each up->down change. */
static void set_key(int vk, int down)
{
    if (down && !(keys[vk] & 0x80)) keys[vk] ^= 0x01;
    keys[vk] = (keys[vk] & 0x01) | (down ? 0x80 : 0);
    seen[vk]++;
}

/* Apply a press/release; caller holds the lock. */
static void apply(int vk, int generic, int down)
{
    set_key(vk, down);
    if (generic) {            /* VK_SHIFT is held while either shift is */
        int l = generic == VK_SHIFT ? 0xA0 : generic == VK_CONTROL ? 0xA2 : 0xA4;
        set_key(generic, (keys[l] | keys[l + 1]) & 0x80);
    }
    pthread_cond_broadcast(&seen_cond);
}

static int vk_of_button(int b)
{
    switch (b) {
    case 1: return 0x01;  case 3: return 0x02;  case 2: return 0x04;
    case 8: return 0x05;  case 9: return 0x06;  default: return 0;
    }
}

/* Listener thread: raw key/button events from every device, whoever has focus. */
static void *listen_input(void *arg)
{
    (void)arg;
    for (;;) {
        XEvent ev;
        XNextEvent(evdpy, &ev);
        if (ev.type == MappingNotify) { XRefreshKeyboardMapping(&ev.xmapping); continue; }
        if (ev.type != GenericEvent || !XGetEventData(evdpy, &ev.xcookie)) continue;
        XIRawEvent *re = ev.xcookie.data;
        int vk = 0, generic = 0, down = 0;
        switch (ev.xcookie.evtype) {
        case XI_RawKeyPress:   down = 1; /* fall through */
        case XI_RawKeyRelease:
            vk = vk_of_keysym(XkbKeycodeToKeysym(evdpy, re->detail, 0, 0), &generic);
            break;
        case XI_RawButtonPress:   down = 1; /* fall through */
        case XI_RawButtonRelease: vk = vk_of_button(re->detail); break;
        }
        XFreeEventData(evdpy, &ev.xcookie);
        if (vk) {
            pthread_mutex_lock(&lock);
            apply(vk, generic, down);
            pthread_mutex_unlock(&lock);
        }
    }
    return NULL;
}

/* Run once, on first use of any call. */
static void init(void)
{
    int op, evb, err, major = 2, minor = 2, xtmaj, xtmin;
    pthread_t th;

    XInitThreads();
    dpy = XOpenDisplay(NULL);
    evdpy = XOpenDisplay(NULL);
    if (!dpy || !evdpy) return;
    if (!XQueryExtension(evdpy, "XInputExtension", &op, &evb, &err) ||
        XIQueryVersion(evdpy, &major, &minor) != Success)
        return;

    unsigned char bits[XIMaskLen(XI_LASTEVENT)] = { 0 };
    XIEventMask mask = { XIAllMasterDevices, sizeof bits, bits };
    XISetMask(bits, XI_RawKeyPress);    XISetMask(bits, XI_RawKeyRelease);
    XISetMask(bits, XI_RawButtonPress); XISetMask(bits, XI_RawButtonRelease);
    XISelectEvents(evdpy, DefaultRootWindow(evdpy), &mask, 1);

    /* Seed what is already held (no toggle) before events start arriving. */
    char km[32];
    Window rw, cw; int rx, ry, wx, wy; unsigned int bm;
    XQueryKeymap(evdpy, km);
    XQueryPointer(evdpy, DefaultRootWindow(evdpy), &rw, &cw, &rx, &ry, &wx, &wy, &bm);
    XSync(evdpy, False);
    for (int kc = 8; kc < 256; kc++) {
        int generic, vk = vk_of_keysym(XkbKeycodeToKeysym(evdpy, kc, 0, 0), &generic);
        if (vk && (km[kc / 8] >> (kc % 8) & 1)) {
            keys[vk] |= 0x80;
            if (generic) keys[generic] |= 0x80;
        }
    }
    if (bm & Button1Mask) keys[0x01] |= 0x80;
    if (bm & Button3Mask) keys[0x02] |= 0x80;
    if (bm & Button2Mask) keys[0x04] |= 0x80;
    if (pthread_create(&th, NULL, listen_input, NULL) == 0) {
        pthread_detach(th);
        /* synthetic keys go through X only when the listener will see them */
        have_xtest = XTestQueryExtension(dpy, &evb, &err, &xtmaj, &xtmin);
    }
}

static int ready(void) { pthread_once(&once, init); return dpy != NULL; }

/* ---- user32 ---- */

unsigned char GetKeyState(unsigned char vk)
{
    unsigned char s;
    ready();
    pthread_mutex_lock(&lock);
    s = keys[vk];
    pthread_mutex_unlock(&lock);
    return s;
}

/* Injects the key through XTest and waits until the listener has applied it,
   so the table is current on return.  Keys without a keycode (or no XTest,
   no XInput2, no display) are applied to the table directly. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, unsigned int extra)
{
    int down = !(flags & 0x0002);
    KeyCode kc = 0;
    (void)scan; (void)extra;
    ready();
    if (have_xtest) {
        KeySym s = keysym_of_vk(vk);
        if (s != NoSymbol) kc = XKeysymToKeycode(dpy, s);
    }
    pthread_mutex_lock(&lock);
    if (!kc) {
        int generic, side = vk_of_keysym(keysym_of_vk(vk), &generic);
        apply(vk, side == vk ? generic : 0, down);   /* VK_LSHIFT also sets VK_SHIFT */
        pthread_mutex_unlock(&lock);
        return;
    }
    unsigned int before = seen[vk];
    pthread_mutex_unlock(&lock);

    XTestFakeKeyEvent(dpy, kc, down, CurrentTime);
    XSync(dpy, False);

    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_nsec += 250000000;            /* give up after 250 ms */
    if (until.tv_nsec >= 1000000000) { until.tv_sec++; until.tv_nsec -= 1000000000; }
    pthread_mutex_lock(&lock);
    while (seen[vk] == before &&
           pthread_cond_timedwait(&seen_cond, &lock, &until) == 0)
        ;
    pthread_mutex_unlock(&lock);
}

int GetCursorPos(int *pt)
{
    Window rw, cw; int x = 0, y = 0, wx, wy; unsigned int m;
    if (ready())
        XQueryPointer(dpy, DefaultRootWindow(dpy), &rw, &cw, &x, &y, &wx, &wy, &m);
    pt[0] = x; pt[1] = y;
    return 1;
}

int SetCursorPos(int x, int y)
{
    if (!ready()) return 0;
    XWarpPointer(dpy, None, DefaultRootWindow(dpy), 0, 0, 0, 0, x, y);
    XFlush(dpy);
    return 1;
}

intptr_t GetDesktopWindow(void)
{
    return ready() ? (intptr_t)DefaultRootWindow(dpy) : 0;
}

/* rect = {left, top, right, bottom}; for the root that is {0, 0, W, H}. */
int GetWindowRect(intptr_t hwnd, int *rect)
{
    XWindowAttributes wa; Window child; int x = 0, y = 0;
    if (!ready() || !XGetWindowAttributes(dpy, (Window)hwnd, &wa)) return 0;
    if ((Window)hwnd != wa.root)
        XTranslateCoordinates(dpy, (Window)hwnd, wa.root, 0, 0, &x, &y, &child);
    rect[0] = x; rect[1] = y; rect[2] = x + wa.width; rect[3] = y + wa.height;
    return 1;
}

unsigned int GetDC(unsigned int hwnd) { return hwnd; }

/* ---- gdi32 / WGL ---- */

/* Among the FBConfigs with the window's own visual, prefer the requested
   double buffering, then enough depth bits, then stencil bits. */
int ChoosePixelFormat(unsigned int hdc, const void *pfd)
{
    const unsigned char *p = pfd;
    XWindowAttributes wa;
    int n, best = -1, bestscore = -1, idx = 0;
    if (!ready() || !p || !XGetWindowAttributes(dpy, hdc, &wa)) return 0;
    int want_db = (p[4] & 0x01) != 0, want_depth = p[23], want_stencil = p[24];
    GLXFBConfig *cfg = glXGetFBConfigs(dpy, DefaultScreen(dpy), &n);
    for (int i = 0; i < n; i++) {
        int vid, db, depth, stencil, rt, dt, score;
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_VISUAL_ID, &vid);
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_RENDER_TYPE, &rt);
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_DRAWABLE_TYPE, &dt);
        if ((VisualID)vid != XVisualIDFromVisual(wa.visual) ||
            !(rt & GLX_RGBA_BIT) || !(dt & GLX_WINDOW_BIT))
            continue;
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_DOUBLEBUFFER, &db);
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_DEPTH_SIZE, &depth);
        glXGetFBConfigAttrib(dpy, cfg[i], GLX_STENCIL_SIZE, &stencil);
        score = (db == want_db) * 4 + (depth >= want_depth) * 2 + (stencil >= want_stencil);
        if (score > bestscore) { best = i; bestscore = score; }
    }
    pthread_mutex_lock(&lock);
    if (best >= 0) {
        for (idx = 1; idx <= nformats && formats[idx - 1] != cfg[best]; idx++)
            ;
        if (idx > nformats) {
            if (nformats < MAXTAB) formats[nformats++] = cfg[best];
            else idx = 0;
        }
    }
    pthread_mutex_unlock(&lock);
    if (cfg) XFree(cfg);
    return idx;
}

unsigned int SetPixelFormat(unsigned int hdc, int format, const void *pfd)
{
    int i, ok = 0;
    (void)pfd;
    pthread_mutex_lock(&lock);
    if (format >= 1 && format <= nformats) {
        for (i = 0; i < ndcfmt && dcfmt[i].win != hdc; i++)
            ;
        if (i < MAXTAB) {
            dcfmt[i].win = hdc; dcfmt[i].fmt = format;
            if (i == ndcfmt) ndcfmt++;
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

unsigned int wglCreateContext(unsigned int hdc)
{
    GLXFBConfig cfg = NULL;
    GLXContext ctx;
    unsigned int h = 0;
    if (!ready()) return 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < ndcfmt; i++)
        if (dcfmt[i].win == hdc) cfg = formats[dcfmt[i].fmt - 1];
    pthread_mutex_unlock(&lock);
    if (!cfg || !(ctx = glXCreateNewContext(dpy, cfg, GLX_RGBA_TYPE, NULL, True)))
        return 0;
    pthread_mutex_lock(&lock);
    if (ncontexts < MAXTAB) { contexts[ncontexts++] = ctx; h = ncontexts; }
    pthread_mutex_unlock(&lock);
    if (!h) glXDestroyContext(dpy, ctx);
    return h;
}

unsigned int wglMakeCurrent(unsigned int hdc, unsigned int hglrc)
{
    GLXContext ctx = NULL;
    if (!ready()) return 0;
    if (hglrc == 0) return glXMakeCurrent(dpy, None, NULL) ? 1 : 0;
    pthread_mutex_lock(&lock);
    if (hglrc <= (unsigned int)ncontexts) ctx = contexts[hglrc - 1];
    pthread_mutex_unlock(&lock);
    return ctx && glXMakeCurrent(dpy, hdc, ctx) ? 1 : 0;
}

unsigned int SwapBuffers(unsigned int hdc)
{
    if (!ready()) return 0;
    glXSwapBuffers(dpy, hdc);
    return 1;
}

/* ---- kernel32 ---- */

/* The Windows GL libraries are served by Mesa; other names load as given. */
uintptr_t LoadLibrary(const char *name)
{
    const char *path = name;
    void *h;
    uintptr_t id = 0;
    if (!name) return 0;
    if (!strcasecmp(name, "opengl32.dll") || !strcasecmp(name, "opengl32")) path = "libGL.so.1";
    else if (!strcasecmp(name, "glu32.dll") || !strcasecmp(name, "glu32")) path = "libGLU.so.1";
    if (!(h = dlopen(path, RTLD_NOW)))
        return 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nlibs && !id; i++)
        if (libs[i] == h) id = i + 1;
    if (id || nlibs == MAXTAB) dlclose(h);     /* already held, or no room */
    else { libs[nlibs++] = h; id = nlibs; }
    pthread_mutex_unlock(&lock);
    return id;
}

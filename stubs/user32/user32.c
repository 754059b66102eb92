/* Stand-in for Windows' user32.dll, which Mono has not got: the four calls the programs make, done on the X window of
 * the Mono WinForms handle (Mono's handle is the window's X id) through libX11, loaded when first needed.
 *   GetSystemMenu/RemoveMenu (002's tray window removes its Close item): a window's system menu is the standard list
 *   Restore, Move, Size, Minimize, Maximize, separator, Close; removing an item takes that function off the toplevel
 *   window's _MOTIF_WM_HINTS, so the window manager offers it no more.
 *   ReleaseCapture/SendMessage(WM_SYSCOMMAND, SC_MOVE) (003's TitleForm drags a window without a title bar): the
 *   pointer grab is released and the window follows the pointer until the button is let go, as Windows' move loop. */
#include <dlfcn.h>
#include <string.h>
#include <unistd.h>

typedef unsigned long XID;
typedef void *(*XOpenDisplay_t)(const char *);
typedef XID (*XInternAtom_t)(void *, const char *, int);
typedef int (*XGetWindowProperty_t)(void *, XID, XID, long, long, int, XID, XID *, int *, unsigned long *,
                                   unsigned long *, unsigned char **);
typedef int (*XChangeProperty_t)(void *, XID, XID, XID, int, int, const unsigned char *, int);
typedef int (*XFree_t)(void *);
typedef int (*XQueryTree_t)(void *, XID, XID *, XID *, XID **, unsigned int *);
typedef int (*XQueryPointer_t)(void *, XID, XID *, XID *, int *, int *, int *, int *, unsigned int *);
typedef int (*XTranslateCoordinates_t)(void *, XID, XID, int, int, int *, int *, XID *);
typedef int (*XMoveWindow_t)(void *, XID, int, int);
typedef int (*XFlush_t)(void *);
typedef int (*XUngrabPointer_t)(void *, unsigned long);

static void *dpy;
static XOpenDisplay_t XOpenDisplay_;
static XInternAtom_t XInternAtom_;
static XGetWindowProperty_t XGetWindowProperty_;
static XChangeProperty_t XChangeProperty_;
static XFree_t XFree_;
static XQueryTree_t XQueryTree_;
static XQueryPointer_t XQueryPointer_;
static XTranslateCoordinates_t XTranslateCoordinates_;
static XMoveWindow_t XMoveWindow_;
static XFlush_t XFlush_;
static XUngrabPointer_t XUngrabPointer_;

static int x11(void)
{
    void *lib;
    if (dpy) return 1;
    lib = dlopen("libX11.so.6", RTLD_NOW);
    if (!lib) return 0;
#define LOAD(name) if (!(name##_ = (name##_t)dlsym(lib, #name))) return 0
    LOAD(XOpenDisplay); LOAD(XInternAtom); LOAD(XGetWindowProperty); LOAD(XChangeProperty); LOAD(XFree);
    LOAD(XQueryTree); LOAD(XQueryPointer); LOAD(XTranslateCoordinates); LOAD(XMoveWindow); LOAD(XFlush);
    LOAD(XUngrabPointer);
    dpy = XOpenDisplay_(NULL);
    return dpy != NULL;
}

/* The toplevel window the window manager manages: the ancestor with WM_STATE, else the child of the root. */
static XID toplevel(XID w)
{
    XID root, parent, *children, type, wm_state = XInternAtom_(dpy, "WM_STATE", 0);
    unsigned int n;
    int format;
    unsigned long count, after;
    unsigned char *data;
    for (;;)
    {
        if (XGetWindowProperty_(dpy, w, wm_state, 0, 0, 0, 0, &type, &format, &count, &after, &data) == 0)
        {
            if (data) XFree_(data);
            if (type) return w;
        }
        if (!XQueryTree_(dpy, w, &root, &parent, &children, &n)) return w;
        if (children) XFree_(children);
        if (parent == root) return w;
        w = parent;
    }
}

/* System menus: up to 64 windows, each its list of SC_ command ids (0 = separator). */
#define SC_SIZE 0xF000
#define SC_MOVE 0xF010
#define SC_MINIMIZE 0xF020
#define SC_MAXIMIZE 0xF030
#define SC_CLOSE 0xF060
#define SC_RESTORE 0xF120
#define MF_BYPOSITION 0x400
#define WM_SYSCOMMAND 0x0112
static const int standard[] = { SC_RESTORE, SC_MOVE, SC_SIZE, SC_MINIMIZE, SC_MAXIMIZE, 0, SC_CLOSE };
static struct { int hwnd; int count; int items[8]; } menus[64];

int GetSystemMenu(int hwnd, int revert)
{
    int i, free = -1;
    for (i = 0; i < 64; i++)
    {
        if (menus[i].hwnd == hwnd) break;
        if (!menus[i].hwnd && free < 0) free = i;
    }
    if (i == 64)
    {
        if (free < 0) return 0;
        i = free;
        menus[i].hwnd = hwnd;
        revert = 1;
    }
    if (revert)
    {
        menus[i].count = 7;
        memcpy(menus[i].items, standard, sizeof standard);
    }
    return i + 1;
}

/* Motif function bits of the SC_ commands. */
static long mwm_function(int sc)
{
    switch (sc)
    {
    case SC_SIZE: return 2;
    case SC_MOVE: return 4;
    case SC_MINIMIZE: return 8;
    case SC_MAXIMIZE: return 16;
    case SC_CLOSE: return 32;
    }
    return 0;
}

/* Takes the function off the window's _MOTIF_WM_HINTS (flags, functions, decorations, input mode, status). */
static void remove_function(int hwnd, long function)
{
    XID atom, type, w;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;
    long hints[5] = { 0, 1, 1, 0, 0 };
    if (!function || !x11()) return;
    w = toplevel((XID)(unsigned int)hwnd);
    atom = XInternAtom_(dpy, "_MOTIF_WM_HINTS", 0);
    if (XGetWindowProperty_(dpy, w, atom, 0, 5, 0, atom, &type, &format, &count, &after, &data) == 0 && data)
    {
        memcpy(hints, data, (count < 5 ? count : 5) * sizeof(long));
        XFree_(data);
    }
    if (!(hints[0] & 1)) hints[1] = 1;  /* no functions given: all */
    hints[0] |= 1;
    if (hints[1] & 1) hints[1] |= function;  /* "all" lists the ones taken off */
    else hints[1] &= ~function;
    XChangeProperty_(dpy, w, atom, atom, 32, 0, (unsigned char *)hints, 5);
    XFlush_(dpy);
}

int RemoveMenu(int hmenu, int position, int flags)
{
    int m = hmenu - 1, sc;
    if (m < 0 || m >= 64 || !menus[m].hwnd) return 0;
    if (!(flags & MF_BYPOSITION))
    {
        int id = position;
        for (position = 0; position < menus[m].count && menus[m].items[position] != id; position++) ;
    }
    if (position < 0 || position >= menus[m].count) return 0;
    sc = menus[m].items[position];
    memmove(&menus[m].items[position], &menus[m].items[position + 1], (menus[m].count - position - 1) * sizeof(int));
    menus[m].count--;
    remove_function(menus[m].hwnd, mwm_function(sc));
    return 1;
}

/* Mono holds its pointer grab on its own X connection; the move loop below follows the pointer by querying it, which
 * works under any grab. This releases any grab of this library's connection. */
int ReleaseCapture(void)
{
    if (!x11()) return 0;
    XUngrabPointer_(dpy, 0);
    XFlush_(dpy);
    return 1;
}

/* Only WM_SYSCOMMAND SC_MOVE (any hit-test code in the low bits) is handled: while the left button is held the
 * toplevel window follows the pointer; returns once it is let go. */
int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    XID w, root, child, parent, *children = NULL;
    int rx, ry, x, y, x0, y0, lx, ly, dummy;
    unsigned int mask, n;
    if (msg != WM_SYSCOMMAND || (wparam & 0xFFF0) != SC_MOVE || !x11()) return 0;
    w = toplevel((XID)(unsigned long)hwnd);
    if (!XQueryPointer_(dpy, w, &root, &child, &rx, &ry, &dummy, &dummy, &mask) || !(mask & (1 << 8))) return 0;
    /* A window manager places a moved window's frame (its parent) where the window is asked to go. */
    if (!XQueryTree_(dpy, w, &root, &parent, &children, &n) || parent == root) parent = w;
    if (children) XFree_(children);
    XTranslateCoordinates_(dpy, parent, root, 0, 0, &x0, &y0, &child);
    lx = rx;
    ly = ry;
    while (XQueryPointer_(dpy, w, &root, &child, &x, &y, &dummy, &dummy, &mask) && (mask & (1 << 8)))
    {
        if (x != lx || y != ly)
        {
            XMoveWindow_(dpy, w, x0 + x - rx, y0 + y - ry);
            XFlush_(dpy);
            lx = x;
            ly = y;
        }
        usleep(10000);
    }
    return 1;
}

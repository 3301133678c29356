/*
 * Stand-in for the three functions of Windows' user32.dll that the program's borderless
 * windows call (ReleaseCapture, SendMessage, AnimateWindow). Mono looks for user32.dll as
 * libuser32.so beside the program. A window sent WM_SYSCOMMAND with SC_MOVE or SC_SIZE
 * (bottom-right) follows the pointer until the mouse button is released, as Windows' own move
 * and size loops do; everything else answers as Windows would and does nothing. X11 is opened
 * at run time, so building needs no X11 headers.
 */
#include <dlfcn.h>
#include <unistd.h>

typedef unsigned long Window;
typedef struct _XDisplay Display;

#define WM_SYSCOMMAND 0x0112
#define SC_SIZE 0xF000
#define SC_MOVE 0xF010
#define WMSZ_BOTTOMRIGHT 8
#define Button1Mask (1 << 8)

static struct {
    Display *(*OpenDisplay)(const char *);
    int (*CloseDisplay)(Display *);
    int (*QueryTree)(Display *, Window, Window *, Window *, Window **, unsigned int *);
    int (*QueryPointer)(Display *, Window, Window *, Window *, int *, int *, int *, int *, unsigned int *);
    int (*GetGeometry)(Display *, Window, Window *, int *, int *, unsigned int *, unsigned int *, unsigned int *, unsigned int *);
    int (*MoveWindow)(Display *, Window, int, int);
    int (*ResizeWindow)(Display *, Window, unsigned int, unsigned int);
    int (*Flush)(Display *);
    int (*Free)(void *);
} x;

static int load_x11(void)
{
    void *lib = dlopen("libX11.so.6", RTLD_LAZY);
    if (!lib)
        return 0;
    x.OpenDisplay = dlsym(lib, "XOpenDisplay");
    x.CloseDisplay = dlsym(lib, "XCloseDisplay");
    x.QueryTree = dlsym(lib, "XQueryTree");
    x.QueryPointer = dlsym(lib, "XQueryPointer");
    x.GetGeometry = dlsym(lib, "XGetGeometry");
    x.MoveWindow = dlsym(lib, "XMoveWindow");
    x.ResizeWindow = dlsym(lib, "XResizeWindow");
    x.Flush = dlsym(lib, "XFlush");
    x.Free = dlsym(lib, "XFree");
    return x.OpenDisplay && x.QueryTree && x.QueryPointer && x.GetGeometry && x.MoveWindow && x.ResizeWindow;
}

/* The window's ancestor that is a child of the root: the one that moves on screen. */
static Window top_level(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned int count;
    while (x.QueryTree(d, w, &root, &parent, &children, &count)) {
        if (children)
            x.Free(children);
        if (parent == root || parent == 0)
            return w;
        w = parent;
    }
    return w;
}

static void follow_pointer(Window hwnd, int resize)
{
    Display *d;
    Window top, root, child;
    int x0, y0, px0, py0, px, py, wx, wy;
    unsigned int w0, h0, border, depth, mask;
    if (!load_x11() || !(d = x.OpenDisplay(NULL)))
        return;
    top = top_level(d, hwnd);
    x.GetGeometry(d, top, &root, &x0, &y0, &w0, &h0, &border, &depth);
    x.QueryPointer(d, top, &root, &child, &px0, &py0, &wx, &wy, &mask);
    while (x.QueryPointer(d, top, &root, &child, &px, &py, &wx, &wy, &mask) && (mask & Button1Mask)) {
        if (resize)
            x.ResizeWindow(d, top, (int)w0 + px - px0 > 1 ? w0 + px - px0 : 1, (int)h0 + py - py0 > 1 ? h0 + py - py0 : 1);
        else
            x.MoveWindow(d, top, x0 + px - px0, y0 + py - py0);
        x.Flush(d);
        usleep(10000);
    }
    x.CloseDisplay(d);
}

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    if (msg == WM_SYSCOMMAND && (wparam & 0xFFF0) == SC_MOVE)
        follow_pointer((Window)hwnd, 0);
    else if (msg == WM_SYSCOMMAND && (wparam & 0xFFF0) == SC_SIZE && (wparam & 0xF) == WMSZ_BOTTOMRIGHT)
        follow_pointer((Window)hwnd, 1);
    return 0;
}

int AnimateWindow(void *hwnd, int time, int flags)
{
    return 1;
}

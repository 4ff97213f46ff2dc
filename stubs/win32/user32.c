/* Stands in for user32.dll (libuser32.so): the window, DC, hot-key and title calls the program makes
   through P/Invoke (AlvoNex.Win32, BrowserThreadChecker). Each succeeds without doing anything,
   except the hot keys: RegisterHotKey grabs the key on the X display's root window through a
   connection of its own, whose thread posts WM_HOTKEY to the window (as Mono's PostMessage does)
   on each press; UnregisterHotKey releases the grab. */
#include <stdint.h>
#include <pthread.h>
#include <X11/Xlib.h>

#define DUMMY ((void *)0x10)

int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint) { return 1; }
int UpdateWindow(void *hwnd) { return 1; }
int ShowWindow(void *hwnd, int cmd) { return 1; }
void *GetDC(void *hwnd) { return DUMMY; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
int UpdateLayeredWindow(void *hwnd, void *dst, void *pt, void *size, void *src, void *srcpt,
                        int key, void *blend, int flags) { return 1; }

#define WM_HOTKEY 0x0312
#define MAX_HOTKEYS 16

static Display *display;
static struct { Window hwnd; int id, keycode; unsigned mods; } hotkeys[MAX_HOTKEYS];
static int hotkey_count;
static pthread_mutex_t hotkeys_lock = PTHREAD_MUTEX_INITIALIZER;

/* Reads the grabbed key presses and posts WM_HOTKEY (wParam: the id) to their windows. */
static void *hotkey_thread(void *arg)
{
    Atom post = XInternAtom(display, "_SWF_PostMessageAtom", False);
    XEvent ev;
    for (;;) {
        XNextEvent(display, &ev);
        if (ev.type != KeyPress)
            continue;
        pthread_mutex_lock(&hotkeys_lock);
        for (int i = 0; i < hotkey_count; i++) {
            if (hotkeys[i].keycode != ev.xkey.keycode
                || hotkeys[i].mods != (ev.xkey.state & (ControlMask | Mod1Mask | ShiftMask)))
                continue;
            XEvent msg = { 0 };
            msg.xclient.type = ClientMessage;
            msg.xclient.window = hotkeys[i].hwnd;
            msg.xclient.message_type = post;
            msg.xclient.format = 32;
            msg.xclient.data.l[0] = hotkeys[i].hwnd;
            msg.xclient.data.l[1] = WM_HOTKEY;
            msg.xclient.data.l[2] = hotkeys[i].id;
            XSendEvent(display, hotkeys[i].hwnd, False, 0, &msg);
            XFlush(display);
        }
        pthread_mutex_unlock(&hotkeys_lock);
    }
    return NULL;
}

/* The VK codes of the letters are the X keysyms of the capitals; MOD_ALT 1, MOD_CONTROL 2,
   MOD_SHIFT 4. */
int RegisterHotKey(void *hwnd, int id, unsigned mods, unsigned vk)
{
    if (!display) {
        XInitThreads();
        if (!(display = XOpenDisplay(NULL)))
            return 0;
        pthread_t thread;
        pthread_create(&thread, NULL, hotkey_thread, NULL);
    }
    int keycode = XKeysymToKeycode(display, vk);
    if (!keycode || hotkey_count == MAX_HOTKEYS)
        return 0;
    unsigned xmods = (mods & 2 ? ControlMask : 0) | (mods & 1 ? Mod1Mask : 0) | (mods & 4 ? ShiftMask : 0);
    XGrabKey(display, keycode, xmods, DefaultRootWindow(display), False, GrabModeAsync, GrabModeAsync);
    XFlush(display);
    pthread_mutex_lock(&hotkeys_lock);
    hotkeys[hotkey_count].hwnd = (Window)hwnd;
    hotkeys[hotkey_count].id = id;
    hotkeys[hotkey_count].keycode = keycode;
    hotkeys[hotkey_count].mods = xmods;
    hotkey_count++;
    pthread_mutex_unlock(&hotkeys_lock);
    return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int found = 0;
    pthread_mutex_lock(&hotkeys_lock);
    for (int i = 0; i < hotkey_count && !found; i++) {
        if (hotkeys[i].hwnd == (Window)hwnd && hotkeys[i].id == id) {
            XUngrabKey(display, hotkeys[i].keycode, hotkeys[i].mods, DefaultRootWindow(display));
            XFlush(display);
            hotkeys[i] = hotkeys[--hotkey_count];
            found = 1;
        }
    }
    pthread_mutex_unlock(&hotkeys_lock);
    return found;
}
void *GetForegroundWindow(void) { return DUMMY; }

/* No title: an empty UTF-16 string. */
int GetWindowTextW(void *hwnd, uint16_t *text, int max)
{
    if (text && max > 0)
        text[0] = 0;
    return 0;
}
int GetWindowText(void *hwnd, uint16_t *text, int max) { return GetWindowTextW(hwnd, text, max); }

/* Stands in for user32.dll (libuser32.so): the window, DC, hot-key and title calls the program makes
   through P/Invoke (AlvoNex.Win32, BrowserThreadChecker). Each succeeds without doing anything. */
#include <stdint.h>

#define DUMMY ((void *)0x10)

int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint) { return 1; }
int UpdateWindow(void *hwnd) { return 1; }
int ShowWindow(void *hwnd, int cmd) { return 1; }
void *GetDC(void *hwnd) { return DUMMY; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
int UpdateLayeredWindow(void *hwnd, void *dst, void *pt, void *size, void *src, void *srcpt,
                        int key, void *blend, int flags) { return 1; }
int RegisterHotKey(void *hwnd, int id, unsigned mods, unsigned vk) { return 1; }
int UnregisterHotKey(void *hwnd, int id) { return 1; }
void *GetForegroundWindow(void) { return DUMMY; }

/* No title: an empty UTF-16 string. */
int GetWindowTextW(void *hwnd, uint16_t *text, int max)
{
    if (text && max > 0)
        text[0] = 0;
    return 0;
}
int GetWindowText(void *hwnd, uint16_t *text, int max) { return GetWindowTextW(hwnd, text, max); }

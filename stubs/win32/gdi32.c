/* Stands in for gdi32.dll (libgdi32.so, mapped by the Mono config that stubs/run writes): the memory
   DC calls of AlvoNex.Win32. Each succeeds without doing anything. */
#define DUMMY ((void *)0x20)

void *CreateCompatibleDC(void *hdc) { return DUMMY; }
void *SelectObject(void *hdc, void *obj) { return DUMMY; }
int DeleteObject(void *obj) { return 1; }
int DeleteDC(void *hdc) { return 1; }

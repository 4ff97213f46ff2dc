/* Stands in for uxtheme.dll (libuxtheme.so): SetWindowTheme succeeds (S_OK) and changes nothing. */
int SetWindowTheme(void *hwnd, const void *app, const void *idlist) { return 0; }

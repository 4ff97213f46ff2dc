/* Stands in for dwmapi.dll (libdwmapi.so): no desktop composition. Mono ignores PreserveSig = false,
   so the toolbar calls this as a plain function returning a 4-byte bool. */
int DwmIsCompositionEnabled(void) { return 0; }

/*
 * Stand-in for keybd_event from Windows' user32.dll, for running under Mono on Linux. The editor
 * (UC_MoBanRichText) calls it after a combo edit to send a key; here it does nothing.
 * Build: gcc -shared -fPIC -O2 -o libuser32.so user32.c
 * Mono resolves DllImport("user32.dll") to libuser32.so found beside the calling assembly (or on
 * LD_LIBRARY_PATH), so the file is copied next to the program's exe.
 */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, int dwExtraInfo)
{
    (void)bVk;
    (void)bScan;
    (void)dwFlags;
    (void)dwExtraInfo;
}

/*
 * Stand-in for Windows' user32.dll under Mono, which has none. It holds just the functions the
 * program imports; none of them touches a window, each answers so that its caller goes on: there
 * is no foreground, desktop window or caret to work on, and no system-wide hot key to register.
 * The program's build compiles it into libuser32.so and User32.dll beside the program, where
 * Mono finds them for the names the code imports ("user32.dll", "User32.dll", "user32").
 */
#include <stddef.h>

void *GetFocus(void) { return NULL; }
int SetForegroundWindow(void *hWnd) { return 1; }
int ShowWindowAsync(void *hWnd, int cmdShow) { return 1; }
int ShowWindow(void *hWnd, int cmdShow) { return 1; }
void *FindWindow(const char *className, const char *windowName) { return NULL; }
void *SetParent(void *child, void *parent) { return NULL; }
int SendMessage(void *hWnd, int msg, int wParam, int lParam) { return 0; }
int ReleaseCapture(void) { return 1; }
int SetWindowPos(void *hWnd, int insertAfter, int x, int y, int cx, int cy, int flags) { return 1; }
int HideCaret(void *hWnd) { return 1; }
int RegisterHotKey(void *hWnd, int id, int modifiers, int vk) { return 1; }
int UnregisterHotKey(void *hWnd, int id) { return 1; }

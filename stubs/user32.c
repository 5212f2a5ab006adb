/* Stand-in for the user32.dll calls that drag the trainer's borderless window. On X11 moving
 * the window is the window manager's part, so each call only answers success. Mono finds this
 * library as libuser32.so on LD_LIBRARY_PATH. */
#include <stdint.h>

int ReleaseCapture(void)
{
    return 1;
}

intptr_t SendMessage(void *window, int message, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

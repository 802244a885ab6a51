/* Stand-in for Windows' user32.dll: only SendMessage with WM_COPYDATA, where a window is a file descriptor. */
#include <stdint.h>
#include <unistd.h>

typedef struct { intptr_t dwData; int cbData; void *lpData; } COPYDATASTRUCT;

int SendMessage(intptr_t hWnd, int msg, intptr_t wParam, COPYDATASTRUCT *lParam)
{
    if (msg != 0x004A) /* WM_COPYDATA */
        return 0;
    return write((int)hWnd, lParam->lpData, lParam->cbData) == lParam->cbData;
}

/*
 * Stand-in for Windows' user32.dll and kernel32.dll, for running Evraro on Linux under Mono.
 * It is not Windows: it never acts on this machine (no clock is set, no cursor moved, no window touched).
 * SetLocalTime answers success, GetDesktopWindow gives a handle that is not NULL, and the other calls
 * answer as Windows does when there is nothing to act on. Evraro.dll.config sends the DllImports here.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct
{
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

typedef struct
{
    void *dwData;
    int cbData;
    char *lpData;
} COPYDATASTRUCT;

int SetLocalTime(const SYSTEMTIME *sysTime)
{
    return sysTime != NULL;
}

int SetCursorPos(int x, int y)
{
    return 0;
}

int PostMessage(void *hwnd, int wMsg, int wParam, int lParam)
{
    return 0;
}

/* registered message ids lie in 0xC000..0xFFFF; the same name (any case) gives the same id */
#define FIRST_MESSAGE 0xC000
#define MESSAGE_COUNT 0x4000
static char *messageNames[MESSAGE_COUNT];
static int messageCount;

int RegisterWindowMessage(const char *lpString)
{
    int i;
    if (lpString == NULL || *lpString == '\0') return 0;
    for (i = 0; i < messageCount; i++)
    {
        if (strcasecmp(messageNames[i], lpString) == 0) return FIRST_MESSAGE + i;
    }
    if (messageCount == MESSAGE_COUNT) return 0;
    messageNames[messageCount] = strdup(lpString);
    return FIRST_MESSAGE + messageCount++;
}

int SendMessage(int hWnd, int Msg, int wParam, COPYDATASTRUCT *lParam)
{
    return 0;
}

int GetWindowText(void *hWnd, void *lpString, int nMaxCount)
{
    return 0;
}

int PaintDesktop(int hdc)
{
    return 0;
}

void *GetDesktopWindow(void)
{
    return (void *)0x10010;
}

int IsWindowVisible(void *hWnd)
{
    return 0;
}

void *FindWindowEx(void *hwndParent, void *hwndChildAfter, const char *lpszClass, const char *lpszWindow)
{
    return NULL;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
    return 0;
}

int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    return 0;
}

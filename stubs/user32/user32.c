/* Stand-in for the two Windows user32.dll functions the add-in calls through P/Invoke
 * (IcToolbox.Custom.NativeMethods); Mono's own user32 mapping lacks them. Mapped by the
 * <dllmap> in IcToolbox.Addin.dll.config. There is no desktop window here, and a message box
 * is written to standard error and answered with OK. */
#include <stdio.h>
#include <wchar.h>

void *GetDesktopWindow(void) { return 0; }

static void put(const unsigned short *s)
{
    for (; s && *s; s++) fputc(*s < 128 ? (int)*s : '?', stderr);
}

int MessageBoxW(void *hwnd, const unsigned short *text, const unsigned short *title, unsigned int type)
{
    put(title); fputs(": ", stderr); put(text); fputc('\n', stderr);
    return 1; /* IDOK */
}

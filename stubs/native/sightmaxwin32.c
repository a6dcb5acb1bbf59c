/* Stand-in for the Windows DLLs the project calls (Kernel32, User32, winmm, UserActivityHook),
 * which Mono on Linux does not have. Mapped by <dllmap> in the assemblies' .config files.
 * Each function does the nearest real thing here: a monotonic tick count; idle seconds from
 * X11 (XScreenSaver extension) when it can be loaded, else seconds since tracking started;
 * a sound or a window flash is a device, so it is logged and reported as done. */
#include <dlfcn.h>
#include <stdio.h>
#include <time.h>

unsigned int GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (unsigned int)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}

int FlashWindow(void *hWnd, int bInvert)
{
    fprintf(stderr, "FlashWindow(%p, %d)\n", hWnd, bInvert);
    return 1;
}

long long PlaySound(const char *szSound, void *hMod, int flags)
{
    fprintf(stderr, "PlaySound(%s, %d)\n", szSound ? szSound : "(null)", flags);
    return 1;
}

typedef struct { unsigned long window; int state, kind; unsigned long til_or_since, idle, eventMask; } XScreenSaverInfo;
static unsigned int trackingStart;

int StartIdleTracking(void)
{
    trackingStart = GetTickCount();
    return 1;
}

int StopIdleTracking(void)
{
    return 1;
}

int SecondsSinceLastUserAction(void)
{
    static void *x11, *xss, *display;
    static void *(*openDisplay)(const char *);
    static unsigned long (*rootWindow)(void *);
    static int (*queryInfo)(void *, unsigned long, XScreenSaverInfo *);
    static int tried;
    XScreenSaverInfo info;
    if (!tried) {
        tried = 1;
        x11 = dlopen("libX11.so.6", RTLD_LAZY);
        xss = dlopen("libXss.so.1", RTLD_LAZY);
        if (x11 && xss) {
            openDisplay = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
            rootWindow = (unsigned long (*)(void *))dlsym(x11, "XDefaultRootWindow");
            queryInfo = (int (*)(void *, unsigned long, XScreenSaverInfo *))dlsym(xss, "XScreenSaverQueryInfo");
            if (openDisplay && rootWindow && queryInfo)
                display = openDisplay(NULL);
        }
    }
    if (display && queryInfo(display, rootWindow(display), &info))
        return (int)(info.idle / 1000);
    if (!trackingStart)
        StartIdleTracking();
    return (int)((GetTickCount() - trackingStart) / 1000);
}

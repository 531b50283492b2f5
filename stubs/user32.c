/*
 * Stand-in for user32.dll (the display): EnumDisplaySettings reports the current mode, at first the
 * X screen's size and depth; ChangeDisplaySettings with CDS_TEST accepts any positive size and with
 * CDS_UPDATEREGISTRY (or 0) makes it the current mode of this process. GetDesktopWindow, GetDC,
 * ReleaseDC and UpdateWindow hand on the X root window, whose pixels gdi32's stand-in reads.
 */
#include <X11/Xlib.h>
#include <string.h>

#define CDS_TEST 2
#define DISP_CHANGE_SUCCESSFUL 0
#define DISP_CHANGE_FAILED -1

/* The Win32 DEVMODEA, display part. */
typedef struct {
    char dmDeviceName[32];
    unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    unsigned int dmFields;
    short dmPrinterFields[8];
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    unsigned short dmLogPixels;
    unsigned int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA;

static int iWidth, iHeight, iDepth;

static void ReadScreen(void)
{
    Display *display;
    if (iWidth > 0)
        return;
    display = XOpenDisplay(NULL);
    if (display == NULL)
        return;
    iWidth = DisplayWidth(display, DefaultScreen(display));
    iHeight = DisplayHeight(display, DefaultScreen(display));
    iDepth = DefaultDepth(display, DefaultScreen(display));
    XCloseDisplay(display);
}

int EnumDisplaySettings(const char *deviceName, int modeNum, DEVMODEA *devMode)
{
    (void)deviceName; (void)modeNum;
    ReadScreen();
    if (iWidth <= 0)
        return 0;
    devMode->dmPelsWidth = iWidth;
    devMode->dmPelsHeight = iHeight;
    devMode->dmBitsPerPel = iDepth;
    devMode->dmDisplayFrequency = 60;
    return 1;
}

int ChangeDisplaySettings(DEVMODEA *devMode, int flags)
{
    if ((int)devMode->dmPelsWidth <= 0 || (int)devMode->dmPelsHeight <= 0)
        return DISP_CHANGE_FAILED;
    if (flags != CDS_TEST) {
        ReadScreen();
        iWidth = devMode->dmPelsWidth;
        iHeight = devMode->dmPelsHeight;
    }
    return DISP_CHANGE_SUCCESSFUL;
}

void *GetDesktopWindow(void)
{
    Display *display = XOpenDisplay(NULL);
    Window root;
    if (display == NULL)
        return NULL;
    root = DefaultRootWindow(display);
    XCloseDisplay(display);
    return (void *)root;
}

void *GetDC(void *windowHandle)
{
    return windowHandle;
}

int ReleaseDC(void *windowHandle, void *hdc)
{
    (void)windowHandle; (void)hdc;
    return 1;
}

void UpdateWindow(void *hwnd)
{
    (void)hwnd;
}

/*
 * Stand-in for gdi32.dll (the screen): GetCurrentObject takes the window that user32's stand-in
 * hands on as the device context and returns its real pixels (XGetImage) as a libgdiplus bitmap,
 * which is what an HBITMAP is to Bitmap.FromHbitmap under Mono. Mono maps gdi32.dll to libgdiplus,
 * so External.dll.config points it here.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <stdlib.h>

#define PixelFormat32bppRGB 0x00022009

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);

void *GetCurrentObject(void *hdc, unsigned short objectType)
{
    Display *display = XOpenDisplay(NULL);
    XWindowAttributes attributes;
    XImage *image;
    unsigned int *pixels;
    void *bitmap = NULL;
    int x, y;
    (void)objectType;
    if (display == NULL)
        return NULL;
    XGetWindowAttributes(display, (Window)hdc, &attributes);
    image = XGetImage(display, (Window)hdc, 0, 0, attributes.width, attributes.height, AllPlanes, ZPixmap);
    if (image != NULL) {
        /* The bitmap keeps using these pixels, so they are not freed. */
        pixels = malloc((size_t)attributes.width * attributes.height * 4);
        for (y = 0; y < attributes.height; y++)
            for (x = 0; x < attributes.width; x++)
                pixels[y * attributes.width + x] = (unsigned int)XGetPixel(image, x, y) | 0xFF000000u; /* opaque, as on Windows */
        GdipCreateBitmapFromScan0(attributes.width, attributes.height, attributes.width * 4, PixelFormat32bppRGB, (unsigned char *)pixels, &bitmap);
        XDestroyImage(image);
    }
    XCloseDisplay(display);
    return bitmap;
}

/*
 * Takes a screenshot of the whole desktop by getting the desktop window's device context, taking
 * the bitmap currently selected into that context, and turning it into a GDI+ Bitmap. The steps
 * depend on their order: the context must be obtained first, the bitmap handle is read and
 * converted while the context is held, and the context is released only after the Bitmap exists.
 * The Win32 functions are declared directly from user32.dll and gdi32.dll.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace External.LocalMachine
{
    /// <summary>
    /// GDI object types that GetCurrentObject takes.
    /// </summary>
    public enum ObjectType
    {
        OBJ_BITMAP = 7
    }

    /// <summary>
    /// A sealed class holding only static members; it keeps no state between captures.
    /// </summary>
    public sealed class CDeskTopCapture
    {
        #region Dll Members

        #region GetDesktopWindow

        /// <summary>
        /// Retrieves the handle to the desktop window. The desktop window covers the entire desktop and is the area on top of which other windows are painted.
        /// </summary>
        /// <returns>The return value is the handle of the desktop window.</returns>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/aboutwindows.asp
        /// </remarks>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDesktopWindow();

        #endregion

        #region GetDC

        /// <summary>
        /// The GetDC function retrieves a handle to a display device context (DC) for the client area of a specified window or for the entire screen. You can use the returned handle in subsequent GDI functions to draw in the DC.
        /// </summary>
        /// <param name="windowHandle">[in] Handle to the window whose DC is to be retrieved. If this value is NULL, GetDC retrieves the DC for the entire screen.</param>
        /// <returns>If the function succeeds, the return value is the handle to the DC for the specified window's client area.</returns>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/devcons_6z60.asp
        /// </remarks>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr windowHandle);

        #endregion

        #region GetCurrentObject

        /// <summary>
        /// The GetCurrentObject function retrieves a handle to an object of the specified type that has been selected into the specified device context (DC). The object can be a bitmap, brush, font, palette, or pen.
        /// </summary>
        /// <param name="hdc">[in] Handle to the DC.</param>
        /// <param name="objectType">[in] Specifies the object type. This parameter can be one of the following values.</param>
        /// <returns>If the function succeeds, the return value is the handle to the bitmap that is currently selected into the specified DC.</returns>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_856w.asp
        /// </remarks>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr GetCurrentObject(IntPtr hdc, UInt16 objectType);

        #endregion

        #region ReleaseDC

        /// <summary>
        /// The ReleaseDC function releases a device context (DC), freeing it for use by other applications. The effect of the ReleaseDC function depends on the type of DC. It frees only common and window DCs. It has no effect on class or private DCs.
        /// </summary>
        /// <param name="windowHandle">[in] Handle to the window whose DC is to be released.</param>
        /// <param name="hdc">[in] Handle to the DC to be released.</param>
        /// <returns>The return value indicates whether the DC was released. The return value is 1 if the DC was released. It is zero if the DC was not released.</returns>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/devcons_6z60.asp
        /// </remarks>
        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr windowHandle, IntPtr hdc);

        #endregion

        #region UpdateWindow

        /// <summary>
        /// The UpdateWindow function updates the client area of the specified window by sending a WM_PAINT message to the window if the window's update region is not NULL. The function sends a WM_PAINT message directly to the window procedure of the specified window, bypassing the application queue. If the update region is NULL, no message is sent.
        /// </summary>
        /// <param name="hwnd">[in] Handle to the window to be updated.</param>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/messagesandmessagequeues/aboutmessagesandmessagequeues.asp
        /// </remarks>
        [DllImport("user32.dll")]
        internal static extern void UpdateWindow(IntPtr hwnd);

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Each call takes a new screen capture and returns a new Bitmap, which the caller owns and
        /// should dispose because Bitmap is IDisposable.
        /// </summary>
        public static Bitmap Capture()
        {
            IntPtr windowHandle = GetDesktopWindow();

            // This context is borrowed and must be handed back through ReleaseDC, which happens
            // below.
            IntPtr windowContext = GetDC(windowHandle);
            // Asks for the bitmap object selected into the desktop context; the returned handle
            // belongs to that context, not to this method.
            IntPtr bitmapHandle=GetCurrentObject(windowContext, (ushort) ObjectType.OBJ_BITMAP);
            // The Bitmap is built while the context is still held, so the handle is still valid
            // when it is read.
            Bitmap bitmap = Bitmap.FromHbitmap(bitmapHandle);
            // The context is released with the same window handle it was obtained for; the
            // returned Bitmap does not depend on the context after this point.
            ReleaseDC(windowHandle, windowContext);
            return bitmap;

        }

        #endregion
    }
}

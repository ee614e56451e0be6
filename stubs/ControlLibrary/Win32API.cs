// Replaces the maker's ControlLibrary: window styles, messages, saved window positions and
// screen DPI.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace ControlLibrary
{
    /// <summary>
    /// Win32 API
    /// </summary>
    public static class Win32API
    {
        public const int  GWL_STYLE      = -16;
        public const uint WS_MAXIMIZEBOX = 0x00010000;
        public const uint WS_MINIMIZEBOX = 0x00020000;
        public const int  SC_SIZE        = 0xF000;
        public const int  SC_MOVE        = 0xF010;
        private const int SC_KEYMENU     = 0xF100;
        public const int  WM_SYSCOMMAND  = 0x0112;
        private const int WM_NCRBUTTONUP = 0x00A5;
        private const int HTCAPTION      = 2;

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Sends a window message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Reads a window value such as GWL_STYLE.
        /// </summary>
        public static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex)
        {
            return (IntPtr.Size == 8) ? GetWindowLongPtr64(hWnd, nIndex) : GetWindowLong32(hWnd, nIndex);
        }

        /// <summary>
        /// Writes a window value such as GWL_STYLE.
        /// </summary>
        public static IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, uint dwNewLong)
        {
            return (IntPtr.Size == 8) ? SetWindowLongPtr64(hWnd, nIndex, (IntPtr)dwNewLong) : SetWindowLong32(hWnd, nIndex, (int)dwNewLong);
        }

        /// <summary>
        /// The window's restored rectangle in device pixels as "left,top,right,bottom".
        /// </summary>
        /// <param name="window">the window</param>
        /// <param name="fallback">returned while the window has no handle</param>
        public static string GetWindowPosition(Window window, string fallback = "")
        {
            CompositionTarget? target = PresentationSource.FromVisual(window)?.CompositionTarget;
            Rect rect = window.RestoreBounds;
            if (target == null || rect.IsEmpty) return fallback;

            Matrix m = target.TransformToDevice;
            return string.Join(",", (int)(rect.Left * m.M11), (int)(rect.Top * m.M22), (int)(rect.Right * m.M11), (int)(rect.Bottom * m.M22));
        }

        /// <summary>
        /// Puts the window at a position from GetWindowPosition, kept on screen; "" or bad text
        /// leaves it as it is.
        /// </summary>
        public static void SetWindowPosition(string csv, Window window)
        {
            WINDOWPLACEMENT wp = WINDOWPLACEMENT.CreateFromCsv(csv);
            CompositionTarget? target = PresentationSource.FromVisual(window)?.CompositionTarget;
            if (wp.rcNormalPosition_left >= wp.rcNormalPosition_right || target == null) return;

            CheckScreen(ref wp.rcNormalPosition_left, ref wp.rcNormalPosition_top, ref wp.rcNormalPosition_right, ref wp.rcNormalPosition_bottom);
            Matrix m = target.TransformFromDevice;
            window.Left   = wp.rcNormalPosition_left * m.M11;
            window.Top    = wp.rcNormalPosition_top * m.M22;
            window.Width  = (wp.rcNormalPosition_right - wp.rcNormalPosition_left) * m.M11;
            window.Height = (wp.rcNormalPosition_bottom - wp.rcNormalPosition_top) * m.M22;
        }

        /// <summary>
        /// Moves a rectangle in device pixels back onto the work area of its nearest screen.
        /// </summary>
        public static void CheckScreen(ref int left, ref int top, ref int right, ref int bottom)
        {
            System.Drawing.Rectangle area = Screen.FromRectangle(System.Drawing.Rectangle.FromLTRB(left, top, right, bottom)).WorkingArea;
            int dx = (right > area.Right) ? area.Right - right : 0;
            int dy = (bottom > area.Bottom) ? area.Bottom - bottom : 0;
            if (left + dx < area.Left) dx = area.Left - left;
            if (top + dy < area.Top) dy = area.Top - top;
            left += dx; right += dx;
            top += dy; bottom += dy;
        }

        /// <summary>
        /// Calls show instead of the native system menu (Alt key menu, right click on the caption).
        /// </summary>
        public static void SystemMenu(Action show, int msg, IntPtr wParam, ref bool handled)
        {
            bool keyMenu = (msg == WM_SYSCOMMAND) && ((wParam.ToInt64() & 0xFFF0) == SC_KEYMENU);
            bool caption = (msg == WM_NCRBUTTONUP) && (wParam.ToInt64() == HTCAPTION);
            if (!keyMenu && !caption) return;
            show();
            handled = true;
        }
    }

    /// <summary>
    /// A saved window rectangle, in the CSV text of Win32API.GetWindowPosition.
    /// </summary>
    public struct WINDOWPLACEMENT
    {
        public int rcNormalPosition_left;
        public int rcNormalPosition_top;
        public int rcNormalPosition_right;
        public int rcNormalPosition_bottom;

        /// <summary>
        /// Reads "left,top,right,bottom"; all zero for "" or bad text.
        /// </summary>
        public static WINDOWPLACEMENT CreateFromCsv(string csv)
        {
            string[] values = (csv ?? string.Empty).Split(',');
            int[] n = new int[4];
            if (values.Length != 4) return new WINDOWPLACEMENT();
            for (int i = 0; i < 4; i++)
            {
                if (!int.TryParse(values[i], out n[i])) return new WINDOWPLACEMENT();
            }
            return new WINDOWPLACEMENT { rcNormalPosition_left = n[0], rcNormalPosition_top = n[1], rcNormalPosition_right = n[2], rcNormalPosition_bottom = n[3] };
        }
    }

    /// <summary>
    /// DPI
    /// </summary>
    public static class DpiHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(System.Drawing.Point pt, uint dwFlags);
        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr hmonitor, int dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// The screen's scale (1.0 at 96 dpi).
        /// </summary>
        public static DpiScale GetDpi(Screen? screen)
        {
            if (screen == null) return new DpiScale(1.0, 1.0);
            // 2: MONITOR_DEFAULTTONEAREST, 0: MDT_EFFECTIVE_DPI
            IntPtr monitor = MonitorFromPoint(screen.Bounds.Location, 2);
            if (GetDpiForMonitor(monitor, 0, out uint x, out uint y) != 0) return new DpiScale(1.0, 1.0);
            return new DpiScale(x / 96.0, y / 96.0);
        }
    }
}

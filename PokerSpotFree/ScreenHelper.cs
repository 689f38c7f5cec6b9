/*
 * Lists the monitors through Win32. EnumDisplayMonitors calls the callback once per monitor before
 * it returns, and each call asks GetMonitorInfo for that monitor's full bounds and adds them to
 * the list. The list order is the enumeration order, which the rest of the program uses as screen
 * numbers 1, 2 and so on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PokerSpotFree
{
    public static class ScreenHelper
    {
        private delegate bool MonitorEnumDelegate(
            IntPtr hMonitor,
            IntPtr hdc,
            ref RECT lprcMonitor,
            IntPtr dwData);

        [DllImport("user32.dll")]
        private static extern bool EnumDisplayMonitors(
            IntPtr hdc,
            IntPtr lprcClip,
            MonitorEnumDelegate lpfnEnum,
            IntPtr dwData);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool GetMonitorInfo(
            IntPtr hMonitor,
            ref MONITORINFOEX info);

        // --- méthode simple, qui renvoie les écrans ---
        public static List<ScreenInfo> GetScreens()
        {
            var list = new List<ScreenInfo>();

            MonitorEnumDelegate cb = (IntPtr hMonitor, IntPtr hdc, ref RECT rc, IntPtr data) =>
            {
                MONITORINFOEX mi = new MONITORINFOEX();
                // GetMonitorInfo reads cbSize to know which structure it was given; if the call
                // fails, that monitor is left out.
                mi.cbSize = Marshal.SizeOf(typeof(MONITORINFOEX));

                if (GetMonitorInfo(hMonitor, ref mi))
                {
                    // Uses the full monitor rectangle, not the work area; a monitor spanning Left
                    // -1920 to Right 0 gives Width 1920.
                    list.Add(new ScreenInfo
                    {
                        Left = mi.rcMonitor.Left,
                        Top = mi.rcMonitor.Top,
                        Width = mi.rcMonitor.Right - mi.rcMonitor.Left,
                        Height = mi.rcMonitor.Bottom - mi.rcMonitor.Top
                    });
                }

                // Returning true keeps the enumeration going.
                return true;
            };

            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, cb, IntPtr.Zero);
            return list;
        }
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        /// <summary>
        /// Sequential layout so the fields line up with the native structure; the device name is a
        /// fixed buffer of 32 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct MONITORINFOEX
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWorkArea;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDevice;
        }
    }
}

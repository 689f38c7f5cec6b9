/*
 * Declares the user32 EnumDisplayMonitors import, which calls a delegate once for each display
 * monitor.
 */
using System.Runtime.InteropServices;

public static class DisplayInterop
{
    #region WinAPI DLL import
    [DllImport( "user32.dll" )]
    private static extern bool EnumDisplayMonitors( IntPtr hdc, IntPtr lprcClip, MonitorEnumDelegate lpfnEnum, IntPtr dwData );
    #endregion
}

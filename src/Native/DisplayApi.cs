using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UngodlyGFX.Native
{
    /// <summary>
    /// Monitors and their modes straight from user32 (EnumDisplayDevices / EnumDisplaySettingsEx),
    /// so every display is listed, not only the one Unity reports. Where user32 cannot be loaded
    /// each call records the reason in LastError and returns an empty answer.
    /// </summary>
    internal static class DisplayApi
    {
        internal static string LastError = string.Empty;

        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left, Top, Right, Bottom;
            public int Width { get { return Right - Left; } }
            public int Height { get { return Bottom - Top; } }
        }

        internal struct DisplayMode
        {
            public int Width, Height, RefreshHz;
        }

        internal sealed class MonitorInfo
        {
            public string DeviceName, Label;
            /// <summary>Desktop bounds in virtual-screen pixels.</summary>
            public int X, Y, Width, Height;
            public int CurrentWidth, CurrentHeight, CurrentRefreshHz;
            public bool IsPrimary;
            public List<DisplayMode> Modes = new List<DisplayMode>();
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string DeviceKey;
        }

        /// <summary>DEVMODEW with the display branch of its union.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmDeviceName;
            public short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
            public int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
            public short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
            public int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor, rcWork;
            public int dwFlags;
        }

        private const int AttachedToDesktop = 0x1, PrimaryDevice = 0x4;
        private const int EnumCurrentSettings = -1;
        private const int MonitorDefaultToNearest = 2;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumDisplayDevices(string lpDevice, int iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, int dwFlags);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumDisplaySettingsEx(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode, int dwFlags);
        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        /// <summary>The reason a user32 call failed, worded for the Display tab.</summary>
        internal static string Reason(Exception e)
        {
            // The loader's message runs on with diagnosis hints; its first sentence is the reason.
            string message = e.Message.Split('\n')[0];
            int stop = message.IndexOf(". ", StringComparison.Ordinal);
            if (stop > 0) message = message.Substring(0, stop + 1);
            return e is DllNotFoundException || e is EntryPointNotFoundException
                ? "user32.dll unavailable: " + message
                : e.GetType().Name + ": " + message;
        }

        /// <summary>Every monitor attached to the desktop with its distinct modes; empty on failure.</summary>
        internal static List<MonitorInfo> EnumerateMonitors()
        {
            var monitors = new List<MonitorInfo>();
            try
            {
                var device = new DISPLAY_DEVICE { cb = Marshal.SizeOf<DISPLAY_DEVICE>() };
                for (int d = 0; EnumDisplayDevices(null, d, ref device, 0); d++, device.cb = Marshal.SizeOf<DISPLAY_DEVICE>())
                {
                    if ((device.StateFlags & AttachedToDesktop) == 0) continue;
                    var dm = new DEVMODE { dmSize = (short)Marshal.SizeOf<DEVMODE>() };
                    if (!EnumDisplaySettingsEx(device.DeviceName, EnumCurrentSettings, ref dm, 0)) continue;

                    var mon = new MonitorInfo
                    {
                        DeviceName = device.DeviceName,
                        Label = device.DeviceName + "  " + device.DeviceString,
                        X = dm.dmPositionX, Y = dm.dmPositionY,
                        Width = dm.dmPelsWidth, Height = dm.dmPelsHeight,
                        CurrentWidth = dm.dmPelsWidth, CurrentHeight = dm.dmPelsHeight,
                        CurrentRefreshHz = dm.dmDisplayFrequency,
                        IsPrimary = (device.StateFlags & PrimaryDevice) != 0
                    };
                    // The driver lists each size once per colour depth and scaling option; one entry per size and rate is kept.
                    var seen = new HashSet<long>();
                    for (int m = 0; EnumDisplaySettingsEx(device.DeviceName, m, ref dm, 0); m++)
                    {
                        if (seen.Add(((long)dm.dmPelsWidth << 40) ^ ((long)dm.dmPelsHeight << 20) ^ dm.dmDisplayFrequency))
                            mon.Modes.Add(new DisplayMode { Width = dm.dmPelsWidth, Height = dm.dmPelsHeight, RefreshHz = dm.dmDisplayFrequency });
                    }
                    monitors.Add(mon);
                }
                LastError = monitors.Count > 0 ? string.Empty : "no display attached to the desktop was reported";
            }
            catch (Exception e)
            {
                monitors.Clear();
                LastError = Reason(e);
            }
            return monitors;
        }

        /// <summary>Bounds of the monitor that holds most of the window.</summary>
        internal static bool TryGetMonitorRectForWindow(IntPtr hwnd, out RECT rect, out string error)
        {
            rect = default(RECT);
            error = string.Empty;
            try
            {
                var info = new MONITORINFO { cbSize = Marshal.SizeOf<MONITORINFO>() };
                IntPtr monitor = MonitorFromWindow(hwnd, MonitorDefaultToNearest);
                if (monitor == IntPtr.Zero || !GetMonitorInfo(monitor, ref info))
                {
                    error = "GetMonitorInfo failed (Win32 error " + Marshal.GetLastWin32Error() + ")";
                    return false;
                }
                rect = info.rcMonitor;
                return true;
            }
            catch (Exception e)
            {
                error = LastError = Reason(e);
                return false;
            }
        }
    }
}

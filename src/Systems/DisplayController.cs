/*
 * Turns the configured resolution choice and window mode into Unity and Win32 window changes.
 * Apply is the entry point: it asks ResolveTargetResolution for a target size and refresh rate,
 * then branches on the window mode to ApplyUnityResolution, ApplyBorderlessFullscreen or
 * ApplyWindowed. Each path reads the monitor chosen by ResolvedMonitorIndex from DisplayCatalog.
 * The borderless and windowed paths first call Screen.SetResolution in windowed form, then let
 * WindowApi restyle and place the window. Outcomes land in the shared LastStatus and LastError
 * strings.
 */
using System;
using UngodlyGFX.Native;
using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Applies the configured window mode and resolution. Resolution
    /// changes go through Screen.SetResolution; borderless and windowed
    /// placement are Win32 style/position tweaks applied after Unity's
    /// change.
    /// </summary>
    internal static class DisplayController
    {
        /// <summary>
        /// LastStatus holds a one-line summary of the last Apply that finished without throwing.
        /// LastError is cleared at the start of each Apply and set by an exception or a failed
        /// Win32 step, so it can be non-empty even after LastStatus was updated.
        /// </summary>
        internal static string LastStatus = "not applied yet";
        internal static string LastError = string.Empty;

        /// <summary>
        /// Resolves the configured index against the catalog. With no monitors known it returns 0.
        /// An out-of-range value, such as -1 or 5 when three monitors exist, falls back to the
        /// primary monitor; an in-range value is used as is.
        /// </summary>
        internal static int ResolvedMonitorIndex
        {
            get
            {
                int idx = Plugin.Cfg.MonitorIndex.Value;
                if (DisplayCatalog.Monitors.Count == 0) return 0;
                if (idx < 0 || idx >= DisplayCatalog.Monitors.Count)
                    return DisplayCatalog.PrimaryMonitorIndex;
                return idx;
            }
        }

        /// <summary>Resolve the configured target resolution for Apply.</summary>
        internal static bool ResolveTargetResolution(out int width, out int height, out int refreshHz)
        {
            // Returns false when the resolution should stay as it is: for Untouched, or when the
            // highest and pixel-perfect choices find no catalog modes. The outputs start as the
            // current screen size and configured refresh, so every path leaves them assigned.
            var cfg = Plugin.Cfg;
            int mi = ResolvedMonitorIndex;
            var monitor = DisplayCatalog.GetMonitor(mi);

            width = Screen.width;
            height = Screen.height;
            // A refresh of zero or below means choose automatically. A branch may fill it in, and
            // anything still unset is resolved at the end through BestRefreshFor.
            refreshHz = cfg.RefreshRateHz.Value;

            switch (cfg.ResolutionPick.Value)
            {
                case ResolutionSelection.Untouched:
                    return false;

                // Native prefers the catalog's current desktop mode for the monitor. It falls back
                // to Unity's current resolution when the monitor is unknown or reports no width.
                case ResolutionSelection.MonitorNative:
                    if (monitor != null && monitor.CurrentWidth > 0)
                    {
                        width = monitor.CurrentWidth;
                        height = monitor.CurrentHeight;
                        if (refreshHz <= 0) refreshHz = monitor.CurrentRefreshHz;
                    }
                    else
                    {
                        var cur = Screen.currentResolution;
                        width = cur.width;
                        height = cur.height;
                        if (refreshHz <= 0) refreshHz = cur.refreshRate;
                    }
                    break;

                case ResolutionSelection.MonitorHighest:
                {
                    var entries = DisplayCatalog.DistinctForMonitor(mi);
                    if (entries.Count == 0) return false;
                    var best = entries[0];
                    // Areas are compared as long so large modes cannot overflow int, and ties keep
                    // the earlier entry. For example, 3840x2160 (8,294,400) beats 2560x1440
                    // (3,686,400).
                    for (int i = 1; i < entries.Count; i++)
                        if ((long)entries[i].Width * entries[i].Height >
                            (long)best.Width * best.Height) best = entries[i];
                    width = best.Width;
                    height = best.Height;
                    break;
                }

                case ResolutionSelection.BestPixelPerfect:
                {
                    var entries = DisplayCatalog.DistinctForMonitor(mi);
                    if (entries.Count == 0) return false;

                    ResolutionEntry best = null;
                    // The first pass keeps the largest-area entry flagged IsExactMultiple. With
                    // 1280x720, 1920x1080 and 2560x1440 all flagged, 2560x1440 wins.
                    for (int i = 0; i < entries.Count; i++)
                    {
                        if (!entries[i].IsExactMultiple) continue;
                        if (best == null ||
                            (long)entries[i].Width * entries[i].Height >
                            (long)best.Width * best.Height) best = entries[i];
                    }
                    if (best == null)
                    {
                        // No exact multiple available; fall back to the
                        // highest integer scale, then the largest area.
                        best = entries[0];
                        for (int i = 1; i < entries.Count; i++)
                        {
                            // The fallback ranks by IntegerScale first and uses area only to break
                            // ties between equal scales.
                            if (entries[i].IntegerScale > best.IntegerScale ||
                                (entries[i].IntegerScale == best.IntegerScale &&
                                 (long)entries[i].Width * entries[i].Height >
                                 (long)best.Width * best.Height)) best = entries[i];
                        }
                    }
                    width = best.Width;
                    height = best.Height;
                    break;
                }

                case ResolutionSelection.Manual:
                    // Manual sizes are clamped between the 640x360 base and 15360x8640. For
                    // example, 500x9000 becomes 640x8640.
                    width = Mathf.Clamp(cfg.ResolutionWidth.Value, VirtualScreen.BaseWidth, 15360);
                    height = Mathf.Clamp(cfg.ResolutionHeight.Value, VirtualScreen.BaseHeight, 8640);
                    break;
            }

            if (refreshHz <= 0)
                refreshHz = DisplayCatalog.BestRefreshFor(mi, width, height);
            // Success needs only positive dimensions, so a native lookup reporting zero height
            // yields false.
            return width > 0 && height > 0;
        }

        internal static void Apply()
        {
            var cfg = Plugin.Cfg;
            // Returns early when there is no config or the master switch is off, leaving
            // LastStatus and LastError untouched.
            if (cfg == null || !cfg.MasterEnabled.Value) return;
            LastError = string.Empty;

            int w, h, hz;
            // Resolution runs before the try block, so an exception thrown while resolving reaches
            // the caller instead of LastError.
            bool resolutionWanted = ResolveTargetResolution(out w, out h, out hz);
            var window = cfg.Window.Value;

            try
            {
                switch (window)
                {
                    case WindowMode.Untouched:
                        // Untouched keeps the current fullscreen flag and resizes only when a
                        // target was resolved.
                        if (resolutionWanted) ApplyUnityResolution(w, h, Screen.fullScreen, hz);
                        break;

                    case WindowMode.ExclusiveFullscreen:
                        // Without a resolved target, the current size is reused, so only the
                        // fullscreen flag and the refresh rate change.
                        if (!resolutionWanted) { w = Screen.width; h = Screen.height; }
                        ApplyUnityResolution(w, h, true, hz);
                        break;

                    case WindowMode.BorderlessFullscreen:
                        // This mode ignores the resolved width and height and sizes the window to
                        // the monitor instead; hz appears only in the status text.
                        ApplyBorderlessFullscreen();
                        break;

                    case WindowMode.Windowed:
                    case WindowMode.BorderlessWindowed:
                        if (!resolutionWanted) { w = Screen.width; h = Screen.height; }
                        ApplyWindowed(w, h, window == WindowMode.BorderlessWindowed);
                        break;
                }

                // Example output: "BorderlessFullscreen  1920x1080 @60Hz  on monitor 0"; the
                // refresh part is omitted when hz is zero or below.
                LastStatus = string.Format("{0}  {1}x{2}{3}  on monitor {4}",
                    window, Screen.width, Screen.height,
                    hz > 0 ? " @" + hz + "Hz" : string.Empty, ResolvedMonitorIndex);
                if (cfg.VerboseLogging.Value) Plugin.Log.LogInfo("[Display] " + LastStatus);
            }
            catch (Exception ex)
            {
                // Only the exception type name and message are kept.
                LastError = ex.GetType().Name + ": " + ex.Message;
                Plugin.Log.LogError("Display apply failed: " + LastError);
            }
        }

        private static void ApplyUnityResolution(int w, int h, bool fullscreen, int hz)
        {
            // Skips the call when size and fullscreen flag already match, even if the requested
            // refresh differs.
            if (Screen.width == w && Screen.height == h && Screen.fullScreen == fullscreen)
                return;
            // The refresh is passed only when it is positive; otherwise the three-argument
            // overload is used.
            if (hz > 0) Screen.SetResolution(w, h, fullscreen, hz);
            else Screen.SetResolution(w, h, fullscreen);
        }

        /// <summary>
        /// Borderless window covering the target monitor: windowed per
        /// Unity, stripped of decorations and sized/placed to the
        /// monitor's bounds.
        /// </summary>
        private static void ApplyBorderlessFullscreen()
        {
            var cfg = Plugin.Cfg;
            // Bounds come from the catalog monitor first, then from the monitor holding the game
            // window via Win32, and last from Unity's current resolution placed at the origin.
            var monitor = DisplayCatalog.GetMonitor(ResolvedMonitorIndex);

            int x, y, w, h;
            if (monitor != null && monitor.Width > 0 && monitor.Height > 0)
            {
                x = monitor.X; y = monitor.Y; w = monitor.Width; h = monitor.Height;
            }
            else
            {
                var hwnd = WindowApi.GetGameWindow();
                DisplayApi.RECT r;
                string err;
                if (hwnd != IntPtr.Zero && DisplayApi.TryGetMonitorRectForWindow(hwnd, out r, out err))
                {
                    x = r.Left; y = r.Top; w = r.Width; h = r.Height;
                }
                else
                {
                    var cur = Screen.currentResolution;
                    x = 0; y = 0; w = cur.width; h = cur.height;
                }
            }

            // Unity is switched to windowed at the monitor size, then WindowApi strips the
            // decorations and places the window. A MakeBorderless failure goes to LastError
            // without throwing.
            Screen.SetResolution(w, h, false);
            if (!WindowApi.MakeBorderless(x, y, w, h, cfg.AlwaysOnTop.Value))
                LastError = "Borderless failed: " + WindowApi.LastError;
        }

        private static void ApplyWindowed(int w, int h, bool borderless)
        {
            var cfg = Plugin.Cfg;
            var monitor = DisplayCatalog.GetMonitor(ResolvedMonitorIndex);

            // Unity resizes the window before WindowApi positions and styles it.
            Screen.SetResolution(w, h, false);

            int x = cfg.WindowPositionX.Value;
            int y = cfg.WindowPositionY.Value;
            // Centring overrides the configured X and Y. For example, a 1280x720 window on a
            // 1920x1080 monitor at X=1920 gives x = 1920 + 320 = 2240 and y = monitor.Y + 180. A
            // window larger than the monitor gets a negative offset.
            if (cfg.CenterWindow.Value)
            {
                if (monitor != null && monitor.Width > 0)
                {
                    x = monitor.X + (monitor.Width - w) / 2;
                    y = monitor.Y + (monitor.Height - h) / 2;
                }
                else
                {
                    // The fallback centres on Unity's current resolution with its origin at 0,0,
                    // without any monitor offset.
                    var cur = Screen.currentResolution;
                    x = (cur.width - w) / 2;
                    y = (cur.height - h) / 2;
                }
            }

            if (!WindowApi.MakeWindowed(x, y, w, h, cfg.AlwaysOnTop.Value, borderless))
                LastError = "Window placement failed: " + WindowApi.LastError;
        }

        /// <summary>Restore the captured original window style (disable/unload).</summary>
        internal static void RestoreWindowStyles()
        {
            // Any exception from the restore is swallowed.
            try { WindowApi.RestoreOriginalStyles(); } catch { }
        }
    }
}

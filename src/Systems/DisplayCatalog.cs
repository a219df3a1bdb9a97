/*
 * Builds the list of usable display modes and the aspect and fit math that is shown for them.
 * Refresh fills Monitors and AllResolutions, first from DisplayApi's per-monitor modes and, if
 * that yields no monitors, from Unity's resolution list tagged with monitor index -1. It then
 * sorts them, and DistinctForMonitor and BestRefreshFor filter that sorted list. Modes smaller
 * than the VirtualScreen base in either dimension are dropped. ResolutionEntry's scale properties
 * and the FitScale and ComputeBars helpers share one rule: the base is scaled by the smaller of
 * the width and height ratios.
 */
using System.Collections.Generic;
using UngodlyGFX.Native;
using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// One usable mode, with enough context to show "2560 x 1440  16:9  @144Hz".
    /// </summary>
    internal sealed class ResolutionEntry
    {
        /// <summary>
        /// Mode width in pixels; Refresh only creates entries at least VirtualScreen.BaseWidth
        /// wide.
        /// </summary>
        public int Width;
        public int Height;
        public int RefreshHz;
        public int MonitorIndex = -1;   // -1: came from the Unity fallback

        /// <summary>
        /// Guards against division by zero, returning 0 for a mode with no height.
        /// </summary>
        public float Aspect { get { return Height <= 0 ? 0f : (float)Width / Height; } }
        public string AspectLabel { get { return DisplayCatalog.DescribeAspect(Width, Height); } }

        /// <summary>The largest integer multiple of the native 640x360 canvas
        /// that fits on this mode. At exactly this factor every canvas pixel is
        /// the same number of display pixels — the image is pixel-perfect.</summary>
        public int IntegerScale
        {
            get
            {
                // The limiting axis decides the scale: with a 640x360 base, 1920x1200 gives min(3,
                // 3.33) = 3.
                float scale = Mathf.Min(Width / (float)VirtualScreen.BaseWidth, Height / (float)VirtualScreen.BaseHeight);
                // Floored and clamped to at least 1; Refresh already filters out modes below the
                // base, so the clamp only matters for entries built elsewhere.
                return Mathf.Max(1, Mathf.FloorToInt(scale));
            }
        }

        /// <summary>True when the canvas fits onto this resolution at a
        /// whole-number scale.</summary>
        public bool IsExactMultiple
        {
            get
            {
                float scale = Mathf.Min(Width / (float)VirtualScreen.BaseWidth, Height / (float)VirtualScreen.BaseHeight);
                // Only the limiting axis has to be whole, so 1920x1200 counts as exact at 3x even
                // though 120 spare rows become letterbox bars.
                return Mathf.Abs(scale - Mathf.Floor(scale)) <= 0.0001f;
            }
        }

        public string Describe()
        {
            string hz = RefreshHz > 0 ? " @" + RefreshHz + "Hz" : string.Empty;
            // The scale tag is shown only for exact multiples.
            string perfect = IsExactMultiple ? "  [pixel-perfect " + IntegerScale + "x]" : string.Empty;
            return Width + " x " + Height + hz + "   " + AspectLabel + perfect;
        }

        public override string ToString() { return Describe(); }
    }

    /// <summary>
    /// Everything we know about the machine's displays and how the game will be
    /// fitted onto them. All of this is pure data + math, kept out of the GUI so
    /// the same answers can go into the log, the overlay and the config file.
    /// </summary>
    internal static class DisplayCatalog
    {
        /// <summary>
        /// Replaced, not cleared, on each Refresh, so callers holding the old list keep a stale
        /// snapshot.
        /// </summary>
        internal static List<DisplayApi.MonitorInfo> Monitors = new List<DisplayApi.MonitorInfo>();
        internal static List<ResolutionEntry> AllResolutions = new List<ResolutionEntry>();
        internal static bool UsingNativeEnumeration { get; private set; }

        internal static string SourceDescription
        {
            get
            {
                // In the fallback case the last native error, if any, is added so the log shows
                // why enumeration fell back.
                return UsingNativeEnumeration
                    ? "Win32 EnumDisplayDevices / EnumDisplaySettingsEx — " + Monitors.Count + " monitor(s)"
                    : "UnityEngine.Screen.resolutions (primary display only)" +
                      (string.IsNullOrEmpty(DisplayApi.LastError) ? string.Empty : " — native failed: " + DisplayApi.LastError);
            }
        }

        internal static void Refresh()
        {
            Monitors = DisplayApi.EnumerateMonitors();
            AllResolutions = new List<ResolutionEntry>();

            // An empty monitor list is the only trigger for the Unity fallback; a monitor whose
            // modes are all too small still counts as native.
            if (Monitors.Count > 0)
            {
                UsingNativeEnumeration = true;
                for (int m = 0; m < Monitors.Count; m++)
                {
                    DisplayApi.MonitorInfo mon = Monitors[m];
                    for (int i = 0; i < mon.Modes.Count; i++)
                    {
                        DisplayApi.DisplayMode dm = mon.Modes[i];
                        // Native modes are not deduplicated here; duplicates are collapsed later
                        // by DistinctForMonitor.
                        if (dm.Width < VirtualScreen.BaseWidth || dm.Height < VirtualScreen.BaseHeight) continue; // below the source canvas
                        AllResolutions.Add(new ResolutionEntry
                        {
                            Width     = dm.Width,
                            Height    = dm.Height,
                            RefreshHz = dm.RefreshHz,
                            MonitorIndex = m
                        });
                    }
                }
            }
            else
            {
                // Native call failed entirely. Unity still knows the primary
                // monitor's list, which is far better than offering nothing.
                UsingNativeEnumeration = false;
                Resolution[] rs = Screen.resolutions;
                HashSet<long> seen = new HashSet<long>();
                for (int i = 0; i < rs.Length; i++)
                {
                    Resolution r = rs[i];
                    if (r.width < VirtualScreen.BaseWidth || r.height < VirtualScreen.BaseHeight) continue;
                    // Packs width, height and refresh rate into one key so repeated entries from
                    // Screen.resolutions are added only once.
                    long key = ((long)r.width << 40) ^ ((long)r.height << 20) ^ r.refreshRate;
                    if (!seen.Add(key)) continue;
                    AllResolutions.Add(new ResolutionEntry
                    {
                        Width = r.width,
                        Height = r.height,
                        RefreshHz = r.refreshRate,
                        MonitorIndex = -1
                    });
                }
            }

            // Sort: monitor order first, then by pixel count, then refresh.
            AllResolutions.Sort(delegate (ResolutionEntry a, ResolutionEntry b)
            {
                // Fallback entries have index -1, so they sort ahead of any native monitor.
                if (a.MonitorIndex != b.MonitorIndex) return a.MonitorIndex.CompareTo(b.MonitorIndex);
                long pa = (long)a.Width * a.Height, pb = (long)b.Width * b.Height;
                // Within a monitor, fewer total pixels come first; width breaks ties between
                // equal-area modes, and refresh is compared last.
                if (pa != pb) return pa.CompareTo(pb);
                if (a.Width != b.Width) return a.Width.CompareTo(b.Width);
                return a.RefreshHz.CompareTo(b.RefreshHz);
            });
        }

        /// <summary>Distinct resolutions for one monitor; a negative index takes all.</summary>
        internal static List<ResolutionEntry> DistinctForMonitor(int monitorIndex)
        {
            List<ResolutionEntry> list = new List<ResolutionEntry>();
            HashSet<long> seen = new HashSet<long>();
            for (int i = 0; i < AllResolutions.Count; i++)
            {
                ResolutionEntry e = AllResolutions[i];
                // Entries with index -1 match every monitor, so the fallback list still shows up
                // when a specific monitor is asked for.
                if (monitorIndex >= 0 && e.MonitorIndex >= 0 && e.MonitorIndex != monitorIndex) continue;
                long key = ((long)e.Width << 20) ^ e.Height;
                // Keyed on size only; because the list is sorted by ascending refresh, the entry
                // kept for each size is the one with the lowest rate.
                if (!seen.Add(key)) continue;
                list.Add(e);
            }
            return list;
        }

        internal static int BestRefreshFor(int monitorIndex, int width, int height)
        {
            // Stays 0 when no entry matches the size, which Describe treats as unknown refresh.
            int best = 0;
            for (int i = 0; i < AllResolutions.Count; i++)
            {
                ResolutionEntry e = AllResolutions[i];
                if (monitorIndex >= 0 && e.MonitorIndex >= 0 && e.MonitorIndex != monitorIndex) continue;
                if (e.Width != width || e.Height != height) continue;
                if (e.RefreshHz > best) best = e.RefreshHz;
            }
            return best;
        }

        internal static DisplayApi.MonitorInfo GetMonitor(int index)
        {
            // Out-of-range indexes, including -1 from fallback entries, give null instead of
            // throwing.
            if (index < 0 || index >= Monitors.Count) return null;
            return Monitors[index];
        }

        internal static int PrimaryMonitorIndex
        {
            get
            {
                for (int i = 0; i < Monitors.Count; i++) if (Monitors[i].IsPrimary) return i;
                // Falls back to 0 when no monitor is flagged primary or the list is empty.
                return 0;
            }
        }

        // ------------------------------------------------------------------
        // Aspect-ratio knowledge
        // ------------------------------------------------------------------

        private struct NamedRatio
        {
            public float Value;
            public string Name;
            public NamedRatio(float v, string n) { Value = v; Name = n; }
        }

        private static readonly NamedRatio[] CommonRatios =
        {
            new NamedRatio(1.0f,        "1:1"),
            new NamedRatio(1.25f,       "5:4"),
            new NamedRatio(4f / 3f,     "4:3"),
            new NamedRatio(1.5f,        "3:2"),
            new NamedRatio(16f / 10f,   "16:10"),
            new NamedRatio(16f / 9f,    "16:9"),
            new NamedRatio(64f / 27f,   "21:9"),
            new NamedRatio(43f / 18f,   "21:9"),
            new NamedRatio(12f / 5f,    "12:5"),
            new NamedRatio(32f / 9f,    "32:9"),
            new NamedRatio(32f / 10f,   "32:10"),
        };

        /// <summary>
        /// Euclid's algorithm; the result is mapped from 0 to 1 so ExactRatio never divides by
        /// zero.
        /// </summary>
        private static int Gcd(int a, int b)
        {
            while (b != 0) { int t = b; b = a % b; a = t; }
            return a == 0 ? 1 : a;
        }

        /// <summary>Exact reduced ratio, e.g. 1920x1200 -> "8:5", 5120x1440 -> "32:9".</summary>
        internal static string ExactRatio(int width, int height)
        {
            if (width <= 0 || height <= 0) return "?:?";
            int g = Gcd(width, height);
            return (width / g) + ":" + (height / g);
        }

        /// <summary>Human label: "16:10 (8:5)" or an honest decimal for odd panels.</summary>
        internal static string DescribeAspect(int width, int height)
        {
            if (width <= 0 || height <= 0) return "?";
            float aspect = (float)width / height;

            string best = null;
            float bestErr = float.MaxValue;
            for (int i = 0; i < CommonRatios.Length; i++)
            {
                // Relative error, so one tolerance fits both narrow and wide ratios; on a tie the
                // earlier table entry wins.
                float err = Mathf.Abs(aspect - CommonRatios[i].Value) / CommonRatios[i].Value;
                if (err < bestErr) { bestErr = err; best = CommonRatios[i].Name; }
            }

            // A 1% tolerance: 1366x768 (1.7786) is within 0.05% of 16:9 and reads "16:9
            // (683:384)", while 1920x1200 matches exactly and reads "16:10 (8:5)".
            if (best != null && bestErr <= 0.010f)
            {
                string exact = ExactRatio(width, height);
                // When the reduced ratio already equals the name, as 2560x1440 reduces to 16:9,
                // the bracket is left out.
                return exact == best ? best : (best + " (" + exact + ")");
            }
            // Panels outside the tolerance get their reduced ratio with a two-decimal ratio to
            // one.
            return ExactRatio(width, height) + " (" + aspect.ToString("0.00") + ":1)";
        }

        // ------------------------------------------------------------------
        // Fit-to-screen math
        // ------------------------------------------------------------------

        internal static float FitScale(int screenWidth, int screenHeight)
        {
            // Same uniform scale as ResolutionEntry.IntegerScale but not floored, so it gives the
            // largest fit, fractional or not.
            return Mathf.Min(screenWidth / (float)VirtualScreen.BaseWidth, screenHeight / (float)VirtualScreen.BaseHeight);
        }

        /// <summary>Pillar/letterbox sizes in window pixels.</summary>
        internal static void ComputeBars(int screenWidth, int screenHeight, float scale,
                                         out int horizontalBar, out int verticalBar)
        {
            float targetW = VirtualScreen.BaseWidth * scale;
            float targetH = VirtualScreen.BaseHeight * scale;
            // Each bar is half the leftover space, so both sides are equal; the clamp to 0 covers
            // scales that overflow the screen. With a 640x360 base, 1920x1200 at scale 3 gives 0
            // side bars and 60-pixel top and bottom bars.
            horizontalBar = Mathf.Max(0, Mathf.RoundToInt((screenWidth  - targetW) * 0.5f));
            verticalBar   = Mathf.Max(0, Mathf.RoundToInt((screenHeight - targetH) * 0.5f));
        }

        /// <summary>Render buffer size for a given height: at least 360 tall, 16:9 wide.</summary>
        internal static void RenderTargetSizeForHeight(int height, out int rtWidth, out int rtHeight)
        {
            // Heights below the base are raised to it, so the buffer is never smaller than the
            // canvas.
            rtHeight = Mathf.Max(VirtualScreen.BaseHeight, height);
            int rtW = Mathf.RoundToInt(rtHeight * VirtualScreen.BaseAspect);
            // An odd rounded width is bumped up by one.
            if ((rtW & 1) != 0) rtW++;   // keep the width even
            rtWidth = rtW;
        }
    }
}

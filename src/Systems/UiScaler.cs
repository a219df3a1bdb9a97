/*
 * Scales the root canvases rendered by the UI camera to the UI render texture height and the
 * configured UI scale. Tick scans when marked dirty or when the rescan interval has passed. It
 * derives a buffer factor from the camera's target texture and lets Discover snapshot each new
 * canvas's scaling once. It then rewrites every record from those stored baselines, so repeated
 * passes do not compound. Tick, Discover and RestoreAll share the Records map; RestoreAll writes
 * the baselines back.
 */
using System;
using System.Collections.Generic;
using Framework.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Keeps every root canvas drawn by the UI camera scaled to the UI
    /// render buffer (a multiple of the game's native 360-line buffer)
    /// times the configured UI scale.
    ///
    /// Idempotent and reactive: re-discovers and re-targets each tick so
    /// canvases added later stay in step.
    /// </summary>
    internal static class UiScaler
    {
        /// <summary>
        /// Snapshot of one canvas taken at discovery; Tick computes every later scale from these
        /// base values, not from the live ones.
        /// </summary>
        private sealed class CanvasRecord
        {
            public Canvas Canvas;
            public CanvasScaler Scaler;
            public float BaseCanvasScaleFactor;
            public float BaseScalerScaleFactor;
            public Vector2 BaseReferenceResolution;
            public CanvasScaler.ScaleMode BaseMode;
            public bool HasScaler;
        }

        /// <summary>
        /// Keyed by Unity instance ID, so each canvas is recorded once. Reset clears the map, and
        /// the next Discover reads the canvases' current values as new baselines.
        /// </summary>
        private static readonly Dictionary<int, CanvasRecord> Records =
            new Dictionary<int, CanvasRecord>();

        /// <summary>
        /// _nextScan is the unscaled time of the next periodic scan, and _dirty forces a scan on
        /// the next Tick regardless of that timer.
        /// </summary>
        private static float _nextScan;
        private static bool _dirty = true;

        internal static string LastStatus = "not applied yet";
        internal static int TrackedCanvasCount => Records.Count;

        internal static void MarkDirty()
        {
            _dirty = true;
        }

        internal static void Reset()
        {
            Records.Clear();
            _dirty = true;
            _nextScan = 0f;
        }

        internal static float EffectiveUiScale
        {
            get
            {
                var cfg = Plugin.Cfg;
                // Overscan shrink is clamped to 0..20 percent. For example, UiScale 1.5 with 10%
                // overscan gives 1.5 * 0.9 = 1.35; the result never drops below 0.05.
                var overscan = 1f - Mathf.Clamp(cfg.UiOverscanShrinkPercent.Value, 0f, 20f) / 100f;
                return Mathf.Max(0.05f, cfg.UiScale.Value * overscan);
            }
        }

        internal static void Tick()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;
            if (!cfg.NormalizeCanvases.Value) return;

            float now = Time.unscaledTime;
            bool needsScan = _dirty || now >= _nextScan;
            if (!needsScan) return;
            // The interval is at least 0.25 s. Timer and dirty flag are reset before the screen
            // and camera checks, so a missing camera waits for the next interval.
            _nextScan = now + Mathf.Max(0.25f, cfg.CanvasRescanSeconds.Value);
            _dirty = false;

            var screen = Core.Screen;
            if (screen == null) return;
            var uiCam = screen.UICamera;
            if (uiCam == null) return;

            // Buffer factor: the UI render texture height relative to the
            // game's 360-line base buffer.
            int uiRtHeight = uiCam.targetTexture != null
                ? uiCam.targetTexture.height
                : VirtualScreen.BaseHeight;
            // For example, a 1080-high UI texture gives 1080 / 360 = 3; with no target texture the
            // factor is 1.
            float bufferFactor = uiRtHeight / (float)VirtualScreen.BaseHeight;
            float effectiveUiScale = EffectiveUiScale;

            Discover(uiCam);

            int changed = 0;
            // Removals are collected here and applied after the loop, because a Dictionary cannot
            // be modified while it is being enumerated.
            var stale = new List<int>();
            foreach (var kv in Records)
            {
                var rec = kv.Value;
                if (rec.Canvas == null)
                {
                    stale.Add(kv.Key);
                    continue;
                }

                try
                {
                    // A missing or disabled scaler falls through to the else branch, which writes
                    // Canvas.scaleFactor directly.
                    if (rec.HasScaler && rec.Scaler != null && rec.Scaler.enabled)
                    {
                        switch (rec.BaseMode)
                        {
                            case CanvasScaler.ScaleMode.ConstantPixelSize:
                            {
                                // Constant pixel size: scale the scaler's own factor.
                                rec.Scaler.scaleFactor =
                                    rec.BaseScalerScaleFactor * bufferFactor * effectiveUiScale;
                                changed++;
                                break;
                            }
                            // This mode ignores the buffer factor. For example, a 640x360
                            // reference with scale 2 becomes 320x180.
                            case CanvasScaler.ScaleMode.ScaleWithScreenSize:
                            {
                                // Dividing the reference resolution by the
                                // effective scale enlarges the widgets by
                                // that scale.
                                rec.Scaler.referenceResolution = new Vector2(
                                    Mathf.Max(1f, rec.BaseReferenceResolution.x / effectiveUiScale),
                                    Mathf.Max(1f, rec.BaseReferenceResolution.y / effectiveUiScale));
                                changed++;
                                break;
                            }
                            case CanvasScaler.ScaleMode.ConstantPhysicalSize:
                                // Physical-size canvases are left alone.
                                break;
                        }
                    }
                    else
                    {
                        // For example, base 1, buffer factor 3 and UI scale 1.35 give 4.05.
                        rec.Canvas.scaleFactor =
                            rec.BaseCanvasScaleFactor * bufferFactor * effectiveUiScale;
                        changed++;
                    }
                }
                catch
                {
                    // A canvas that throws is dropped from tracking, and a later scan rediscovers
                    // it with fresh baselines if it still qualifies.
                    stale.Add(kv.Key);
                }
            }

            for (int i = 0; i < stale.Count; i++) Records.Remove(stale[i]);

            LastStatus = string.Format("{0} canvas(es), buffer x{1:0.##}, ui x{2:0.##}",
                changed, bufferFactor, effectiveUiScale);
            if (cfg.VerboseLogging.Value) Plugin.Log.LogInfo("[UI] " + LastStatus);
        }

        private static void Discover(Camera uiCam)
        {
            Canvas[] canvases;
            try { canvases = UnityEngine.Object.FindObjectsOfType<Canvas>(); }
            catch { return; }

            for (int i = 0; i < canvases.Length; i++)
            {
                var c = canvases[i];
                if (c == null || !c.isRootCanvas) continue;
                // Only root canvases whose world camera is the UI camera itself are kept; overlay
                // canvases and those bound to another camera are skipped.
                if (c.renderMode == RenderMode.ScreenSpaceOverlay) continue;
                if (!ReferenceEquals(c.worldCamera, uiCam)) continue;

                int id = c.GetInstanceID();
                if (Records.ContainsKey(id)) continue;

                var scaler = c.GetComponent<CanvasScaler>();
                var rec = new CanvasRecord
                {
                    Canvas = c,
                    Scaler = scaler,
                    HasScaler = scaler != null,
                    BaseCanvasScaleFactor = c.scaleFactor <= 0f ? 1f : c.scaleFactor
                };
                if (scaler != null)
                {
                    rec.BaseMode = scaler.uiScaleMode;
                    // Zero or negative factors become 1, and a reference width of zero or less
                    // becomes 640x360, so later products and divisions start from usable values.
                    rec.BaseScalerScaleFactor = scaler.scaleFactor <= 0f ? 1f : scaler.scaleFactor;
                    rec.BaseReferenceResolution = scaler.referenceResolution.x <= 0f
                        ? new Vector2(VirtualScreen.BaseWidth, VirtualScreen.BaseHeight)
                        : scaler.referenceResolution;
                }
                Records[id] = rec;
                if (Plugin.Cfg.VerboseLogging.Value)
                    Plugin.Log.LogInfo(string.Format(
                        "[UI] tracking canvas '{0}' mode={1} scaler={2} baseScale={3:0.###} baseRef={4}",
                        c.name, c.renderMode,
                        rec.HasScaler ? rec.BaseMode.ToString() : "none",
                        rec.BaseCanvasScaleFactor,
                        rec.HasScaler ? rec.BaseReferenceResolution.ToString() : "-"));
            }
        }

        /// <summary>Restore every tracked canvas to its discovered baseline.</summary>
        internal static void RestoreAll()
        {
            foreach (var kv in Records)
            {
                var rec = kv.Value;
                if (rec.Canvas == null) continue;
                try
                {
                    if (rec.HasScaler && rec.Scaler != null)
                    {
                        // Writes both scaler fields and the canvas factor regardless of mode,
                        // skipping destroyed canvases. Records are kept, so a later scan scales
                        // them again.
                        rec.Scaler.scaleFactor = rec.BaseScalerScaleFactor;
                        rec.Scaler.referenceResolution = rec.BaseReferenceResolution;
                    }
                    rec.Canvas.scaleFactor = rec.BaseCanvasScaleFactor;
                }
                catch { }
            }
            LastStatus = "restored to shipped values";
        }
    }
}

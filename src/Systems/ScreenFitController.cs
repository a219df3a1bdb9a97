using System;
using System.Reflection;
using Framework.Managers;
using Gameplay.GameControllers.Camera;
using HarmonyLib;
using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Owns the fit maths. It performs the whole job that <c>ScreenManager.FitScreenCamera</c>
    /// does, but reads every private field with reflection by name.
    ///
    /// It never writes into the Virtual/UI camera gate rects. The game camera renders the whole
    /// off-screen target; orthographic sizing and optional quad scaling decide how that target is
    /// laid over the display.
    /// </summary>
    internal static class ScreenFitController
    {
        // --- cached reflection handles -------------------------------------
        private static FieldInfo _currentWidth;
        private static FieldInfo _currentHeight;
        private static FieldInfo _fitScale;
        private static FieldInfo _realFitScale;
        private static FieldInfo _fitDimension;
        private static FieldInfo _mode;

        private static bool _reflectionReady;
        private static string _reflectionError = string.Empty;

        // --- quad management (used by Stretch mode only) --------------------
        private static Transform _gameQuad;
        private static Transform _uiQuad;
        private static Vector3 _gameQuadBaseScale = Vector3.one;
        private static Vector3 _uiQuadBaseScale = Vector3.one;
        private static bool _quadsCaptured;

        // --- the game's own fit state, kept from before the first write --
        private static object _gameMode;
        private static CameraClearFlags? _gameClearFlags;
        private static Color _gameBackground;

        // --- live readouts for the menu (none of these are settings) --------
        internal static float LastAppliedScale { get; private set; }
        internal static float LastVirtualOrtho { get; private set; }
        internal static float LastUiOrtho { get; private set; }
        internal static int LastBarH { get; private set; }   // left + right, physical pixels
        internal static int LastBarV { get; private set; }   // top + bottom, physical pixels
        internal static string LastFitDescription = "not applied yet";
        internal static bool ReflectionReady => _reflectionReady;

        /// <summary>
        /// Keeps the shipped presentation but applies only the interface-camera overscan
        /// correction.
        /// </summary>
        internal static void ApplyUiCameraFixOnly(ScreenManager sm)
        {
            // Only runs in Untouched mode; every other mode already sets the interface ortho in
            // Apply.
            PluginConfig cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;
            if (cfg.FitMode.Value != ScreenFitMode.Untouched) return;
            if (!cfg.FixUiCameraOrtho.Value) return;
            if (sm == null) return;

            Camera ui = sm.UICamera;
            if (ui == null) return;

            float buildScale = Mathf.Max(0.05f, cfg.UiScale.Value);
            // Shrink is clamped to 0..20 percent, so the factor stays between 0.8 and 1; e.g. 10
            // percent gives 0.9.
            float shrink = 1f - (Mathf.Clamp(cfg.UiOverscanShrinkPercent.Value, 0f, 20f) / 100f);
            // 180 is half of the 360-line picture; with build scale 1 and shrink 0.9 this is 200,
            // widening the view about 11 percent.
            LastUiOrtho = ui.orthographicSize = 180f / Mathf.Max(0.05f, buildScale * shrink);
            LastAppliedScale = DisplayCatalog.FitScale(Screen.width, Screen.height);
            LastFitDescription = "shipped fit + interface aspect fix";
        }

        internal static string ReflectionError => _reflectionError;

        internal static void Initialise()
        {
            try
            {
                _currentWidth = AccessTools.Field(typeof(ScreenManager), "currentWidth");
                _currentHeight = AccessTools.Field(typeof(ScreenManager), "currentHeight");
                _fitScale = AccessTools.Field(typeof(ScreenManager), "fitScale");
                _realFitScale = AccessTools.Field(typeof(ScreenManager), "realFitScale");
                _fitDimension = AccessTools.Field(typeof(ScreenManager), "fitDimension");
                _mode = AccessTools.Field(typeof(ScreenManager), "mode");

                // All six fields must exist, otherwise Apply leaves the original fit untouched.
                if (_currentWidth == null || _currentHeight == null || _fitScale == null
                    || _realFitScale == null || _fitDimension == null || _mode == null)
                {
                    throw new MissingFieldException("ScreenManager is missing one or more expected private fields.");
                }

                _reflectionReady = true;
                _reflectionError = string.Empty;
            }
            catch (Exception e)
            {
                _reflectionReady = false;
                _reflectionError = e.GetType().Name + ": " + e.Message;
            }
        }

        /// <summary>Call this whenever ScreenManager.InitializeManager rebuilds the gate rects.</summary>
        internal static void InvalidateQuads()
        {
            // The quads may have been recreated, so old transforms and base scales must not be
            // reused.
            _quadsCaptured = false;
            _gameQuad = null;
            _uiQuad = null;
        }

        private static void CaptureQuads()
        {
            if (_quadsCaptured) return;
            try
            {
                CameraManager cm = CameraManager.Instance;
                if (cm == null) return;
                if (cm.gameQuadRenderer != null)
                {
                    _gameQuad = cm.gameQuadRenderer.transform;
                    _gameQuadBaseScale = _gameQuad.localScale;
                }
                if (cm.uiQuadRenderer != null)
                {
                    _uiQuad = cm.uiQuadRenderer.transform;
                    _uiQuadBaseScale = _uiQuad.localScale;
                }
                // Counted as captured if either quad was found, so a later call will not look for
                // the missing one again until invalidated.
                _quadsCaptured = _gameQuad != null || _uiQuad != null;
            }
            catch
            {
                _quadsCaptured = false;
            }
        }

        internal static void RestoreQuadScales()
        {
            try
            {
                if (_gameQuad != null) _gameQuad.localScale = _gameQuadBaseScale;
                if (_uiQuad != null) _uiQuad.localScale = _uiQuadBaseScale;
            }
            catch { }
        }

        private static bool GiveBackGameFit(ScreenManager sm)
        {
            if (sm == null) return true;
            if (_gameMode != null) { _mode.SetValue(sm, _gameMode); _gameMode = null; }
            GiveBackBars(sm.VirtualCamera);
            RestoreQuadScales();
            return true;
        }

        private static void GiveBackBars(Camera vcam)
        {
            if (_gameClearFlags == null || vcam == null) return;
            vcam.clearFlags = _gameClearFlags.Value;
            vcam.backgroundColor = _gameBackground;
            _gameClearFlags = null;
        }

        /// <summary>
        /// The actual fit. Returns false if the prefix should STOP the original method from
        /// running (we handled everything), true if the original should still run.
        /// </summary>
        internal static bool Apply(ScreenManager sm)
        {
            PluginConfig cfg = Plugin.Cfg;
            if (cfg == null) return true;
            // Switched off or Untouched: the game gets its own mode, clear flags, colour and quad
            // scales back, then its own fit runs.
            if (!cfg.MasterEnabled.Value || cfg.FitMode.Value == ScreenFitMode.Untouched) return GiveBackGameFit(sm);
            if (!_reflectionReady) return true;
            if (sm == null) return true;

            Camera vcam = sm.VirtualCamera;
            Camera ui = sm.UICamera;
            if (vcam == null || ui == null) return true;

            int sw = Screen.width, sh = Screen.height;
            if (sw <= 0 || sh <= 0) return true;

            float baseW = VirtualScreen.BaseWidth;
            float baseH = VirtualScreen.BaseHeight;
            // The fit maths is measured against the game's fixed 640x360 picture, so 1920x1080
            // gives fit 3 and 2560x1080 gives fitW 4, fitH 3, fit 3.
            float fitW = sw / baseW;
            float fitH = sh / baseH;
            float fit = Mathf.Min(fitW, fitH);

            // --- choose the fit scale for the requested mode ---------------
            float appliedScale;            // what fitScale / realFitScale / bar maths use
            float quadHorizontalStretch = 1f;   // only used by Stretch
            string description;

            switch (cfg.FitMode.Value)
            {
                case ScreenFitMode.PixelPerfectInteger:
                {
                    // The small epsilon keeps a fit such as 2.99999 from a float division from
                    // flooring to 2; at least 1x is always kept, even below 640x360.
                    int whole = Mathf.Max(1, Mathf.FloorToInt(fit + 0.0001f));
                    // The user cap also never drops below 1, so a cap of 0 or less still gives 1x.
                    whole = Mathf.Min(whole, Mathf.Max(1, cfg.MaxIntegerScale.Value));
                    appliedScale = whole;
                    description = "Pixel perfect " + whole + "x";
                    break;
                }
                case ScreenFitMode.AspectFit:
                {
                    appliedScale = fit;
                    description = "Aspect fit " + fit.ToString("0.###") + "x";
                    break;
                }
                case ScreenFitMode.FillCrop:
                {
                    // Cover uses the larger axis, so the picture overflows the other axis and is
                    // cropped there instead of showing bars.
                    float cover = Mathf.Max(fitW, fitH);
                    appliedScale = cover;
                    description = "Fill + crop " + cover.ToString("0.###") + "x";
                    break;
                }
                case ScreenFitMode.Stretch:
                {
                    // Vertical scale is what defines world size (ortho size depends on height).
                    // Horizontal is then stretched by quad-scaling to fill the full width, which
                    // deliberately distorts proportions.
                    appliedScale = fitH;
                    // On 2560x1080 this gives 4/3, about 1.333, applied later to the quad x scale
                    // only.
                    quadHorizontalStretch = fitH <= 0.0001f ? 1f : (fitW / fitH);
                    description = "Stretch to fill (x" + quadHorizontalStretch.ToString("0.###") + " horizontal distortion)";
                    break;
                }
                case ScreenFitMode.Custom:
                {
                    // The floor of 0.01 keeps a zero or negative custom scale from producing an
                    // infinite or negative ortho size.
                    appliedScale = Mathf.Max(0.01f, fit * cfg.CustomScreenScale.Value);
                    description = "Custom " + appliedScale.ToString("0.###") + "x";
                    break;
                }
                default:
                    return true;
            }

            // Returning true hands the frame back to the original method rather than dividing by a
            // near-zero scale.
            if (appliedScale <= 0.0001f) return true;

            // Half the visible height in world units; at 1080 lines and 3x this is 180, the same
            // 180 the interface fix divides.
            float virtualOrtho = (sh / appliedScale) * 0.5f;

            // The virtual (game) camera shows exactly virtualOrtho world units vertically.
            vcam.orthographicSize = virtualOrtho;

            // Without the fix, the interface camera tracks the world camera exactly.
            float uiOrtho = virtualOrtho;
            if (cfg.FixUiCameraOrtho.Value)
            {
                // Widening the interface camera by its build scale keeps interface elements
                // inside the display. The optional shrink gives a modest margin.
                float buildScale = Mathf.Max(0.05f, cfg.UiScale.Value);
                float shrink = 1f - (Mathf.Clamp(cfg.UiOverscanShrinkPercent.Value, 0f, 20f) / 100f);
                uiOrtho = 180f / Mathf.Max(0.05f, buildScale * shrink);
            }
            ui.orthographicSize = uiOrtho;

            // Quads are captured lazily because they only exist after InitializeManager; a missed
            // capture is retried on the next call.
            CaptureQuads();

            if (cfg.FitMode.Value == ScreenFitMode.Stretch)
            {
                if (_gameQuad != null)
                {
                    _gameQuad.localScale = new Vector3(_gameQuadBaseScale.x * quadHorizontalStretch,
                                                       _gameQuadBaseScale.y, _gameQuadBaseScale.z);
                }
                if (_uiQuad != null)
                {
                    _uiQuad.localScale = new Vector3(_uiQuadBaseScale.x * quadHorizontalStretch,
                                                     _uiQuadBaseScale.y, _uiQuadBaseScale.z);
                }
            }
            else
            {
                // Leaving a mode other than Stretch must undo any earlier horizontal stretch,
                // since the same quad transforms persist.
                RestoreQuadScales();
            }

            // --- own the external bars -------------------------------------
            if (cfg.OverrideLetterboxColor.Value)
            {
                // Solid colour clearing is needed for the background colour to show in the
                // uncovered bar areas.
                if (_gameClearFlags == null) { _gameClearFlags = vcam.clearFlags; _gameBackground = vcam.backgroundColor; }
                vcam.clearFlags = CameraClearFlags.SolidColor;
                vcam.backgroundColor = new Color(
                    Mathf.Clamp01(cfg.LetterboxR.Value),
                    Mathf.Clamp01(cfg.LetterboxG.Value),
                    Mathf.Clamp01(cfg.LetterboxB.Value),
                    1f);
            }
            else GiveBackBars(vcam);

            // --- write back the state the rest of the game reads -----------
            _currentWidth.SetValue(sm, sw);
            _currentHeight.SetValue(sm, sh);
            _fitScale.SetValue(sm, appliedScale);
            // realFitScale stays a whole number of at least 1 even when the applied scale is
            // fractional or below 1, e.g. 2.7 stores 2.
            _realFitScale.SetValue(sm, Mathf.Max(1, Mathf.FloorToInt(appliedScale)));
            // Records which axis limited the fit: a width-limited display reports Width.
            _fitDimension.SetValue(sm, fitW < fitH ? Dimensions.Width : Dimensions.Height);
            // Every non-integer mode is reported to the game as aspect scaling.
            if (_gameMode == null) _gameMode = _mode.GetValue(sm);
            _mode.SetValue(sm, cfg.FitMode.Value == ScreenFitMode.PixelPerfectInteger
                ? ScalingMode.IntegerScale : ScalingMode.AspectScale);

            int bh, bv;
            DisplayCatalog.ComputeBars(sw, sh, appliedScale, out bh, out bv);
            // Stretch fills the whole display, so no bars are reported whatever the bar maths
            // says.
            if (cfg.FitMode.Value == ScreenFitMode.Stretch) { bh = 0; bv = 0; }
            LastAppliedScale = appliedScale;
            LastVirtualOrtho = virtualOrtho;
            LastUiOrtho = uiOrtho;
            LastBarH = bh;
            LastBarV = bv;
            LastFitDescription = description;

            // The interface scaler has to recompute after the ortho sizes change.
            UiScaler.MarkDirty();

            if (cfg.VerboseLogging.Value)
            {
                Plugin.Log.LogInfo(string.Format(
                    "[Fit] {0}  output {1}x{2} ({3})  ortho virtual {4:0.###} / ui {5:0.###}  bars {6}px side, {7}px top",
                    description, sw, sh, DisplayCatalog.DescribeAspect(sw, sh),
                    virtualOrtho, uiOrtho, LastBarH, LastBarV));
            }

            // False tells the Harmony prefix to skip the original FitScreenCamera.
            return false;
        }
    }

    // =====================================================================
    //  PATCHES
    // =====================================================================

    /// <summary>
    /// Replaces ScreenManager.FitScreenCamera when a non-vanilla fit mode is selected.
    /// </summary>
    [HarmonyPatch(typeof(ScreenManager), "FitScreenCamera")]
    internal static class Patch_FitScreenCamera
    {
        [HarmonyPrefix]
        private static bool Prefix(ScreenManager __instance)
        {
            try
            {
                // Returning false = skip the original entirely, because we did the whole job.
                return ScreenFitController.Apply(__instance);
            }
            catch (Exception e)
            {
                Plugin.Log.LogError("FitScreenCamera override failed, falling back to vanilla: " + e);
                // Any exception lets the original method run so the screen is still fitted.
                return true;
            }
        }

        [HarmonyPostfix]
        private static void Postfix(ScreenManager __instance)
        {
            try
            {
                // Runs after the original even when the prefix skipped it; ApplyUiCameraFixOnly
                // itself returns early outside Untouched mode.
                ScreenFitController.ApplyUiCameraFixOnly(__instance);
            }
            catch (Exception e)
            {
                Plugin.Log.LogError("Interface camera fix failed: " + e);
            }
        }
    }

    /// <summary>
    /// InitializeManager builds the two gate rects and calls FitScreenCamera at the end.
    /// Run after it so the quad renderers the game just recreated are re-seated and every
    /// cached state is refreshed.
    /// </summary>
    [HarmonyPatch(typeof(ScreenManager), "InitializeManager")]
    internal static class Patch_InitializeManager
    {
        [HarmonyPostfix]
        private static void Postfix()
        {
            try
            {
                // Dropped quad references force a fresh capture of the new renderers on the next
                // fit.
                ScreenFitController.InvalidateQuads();
                RenderScaler.MarkDirty();
                UiScaler.MarkDirty();
                PostFxController.InvalidateCache();
            }
            catch (Exception e)
            {
                Plugin.Log.LogError("InitializeManager postfix failed: " + e);
            }
        }
    }
}

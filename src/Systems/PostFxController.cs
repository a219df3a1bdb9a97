/*
 * Drives the scene's CRT and scanline effect components from config once per Tick. Locate finds
 * and caches the two components and, the first time it finds the CRT, saves their enabled flags.
 * Untouched restores those flags. GamePreset loads one of the effect's own presets and only
 * re-runs when the mode, preset index or dirty flag changes. Custom and ForceDisabled write their
 * values every frame. InvalidateCache drops the cached components and the saved flags, so the next
 * Locate searches the scene and captures them again.
 */
using System;
using System.Collections.Generic;
using Gameplay.GameControllers.Camera;
using Plugins.UltimateCRT.Scripts;
using UnityEngine;

namespace UngodlyGFX.Systems
{
    // ------------------------------------------------------------------
    // Post-processing (Ultimate CRT + scanline).
    //
    // CRTEffect and CRTScanlineEffect are regular MonoBehaviours found
    // through CameraManager or FindObjectOfType, their presets come from
    // the effect's own preset list, and they are configured through
    // public fields + public methods only.
    // ------------------------------------------------------------------
    internal static class PostFxController
    {
        /// <summary>
        /// Cached across frames; Found and Locate both treat a non-null value as meaning the scene
        /// has the effect.
        /// </summary>
        private static CRTEffect _crt;
        private static CRTScanlineEffect _scanline;
        /// <summary>
        /// Starts at int.MinValue so the first comparison in Tick always sees a change.
        /// </summary>
        private static int _lastPresetIndex = int.MinValue;

        private static bool _capturedOriginal;
        private static bool _origCrtEnabled;
        private static bool _origScanlineEnabled;
        private static PostFxMode _lastMode;
        /// <summary>
        /// Starts true so the first successful Tick applies the mode even if nothing else changed.
        /// </summary>
        private static bool _dirty = true;

        internal static string LastStatus = "not applied yet";

        internal static bool Found { get { return _crt != null; } }

        internal static void MarkDirty() { _dirty = true; }

        internal static void InvalidateCache()
        {
            _crt = null;
            _scanline = null;
            _capturedOriginal = false;
            _dirty = true;
        }

        /// <summary>Names of the shipped presets, in index order. Empty if the
        /// effect isn't in the scene yet.</summary>
        internal static List<string> PresetNames()
        {
            var names = new List<string>();
            // Locate may search the scene, so calling this before the effect exists returns an
            // empty list.
            if (!Locate()) return names;
            try
            {
                if (_crt.CRTEffectPresets != null)
                {
                    for (int i = 0; i < _crt.CRTEffectPresets.Count; i++)
                    {
                        var p = _crt.CRTEffectPresets[i];
                        // Null slots keep their place so names still line up with preset indexes.
                        names.Add(p != null ? p.name : "(missing)");
                    }
                }
            }
            catch { }
            return names;
        }

        private static bool Locate()
        {
            // Once the CRT is cached, no lookup runs, including the scanline search below.
            if (_crt != null) return true;
            try
            {
                var cm = CameraManager.Instance;
                // CameraManager's reference is tried first; the scene-wide search is only the
                // fallback.
                if (cm != null && cm.CrtEffect != null) _crt = cm.CrtEffect;
                if (_crt == null)
                    _crt = UnityEngine.Object.FindObjectOfType<CRTEffect>();
                if (_scanline == null)
                    _scanline = UnityEngine.Object.FindObjectOfType<CRTScanlineEffect>();

                // Captured once, before any mode writes to the components, so Untouched can
                // put back the game's own state.
                if (_crt != null && !_capturedOriginal)
                {
                    _origCrtEnabled = _crt.enabled;
                    // A missing scanline counts as disabled, so restoring it later has nothing to
                    // switch on.
                    _origScanlineEnabled = _scanline != null && _scanline.enabled;
                    _capturedOriginal = true;
                }
            }
            catch { return false; }
            return _crt != null;
        }

        internal static void Tick()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;

            PostFxMode mode = cfg.PostFx.Value;

            // Untouched is handled before Locate, so returning to it restores the saved state
            // without a scene search. The restore runs once, on the switch into this mode.
            if (mode == PostFxMode.Untouched)
            {
                // _lastMode changes only here or after a successful apply, so this block runs once
                // per switch into Untouched.
                if (_lastMode != PostFxMode.Untouched)
                {
                    RestoreOriginalEnableState();
                    _lastMode = mode;
                    LastStatus = "not interfering";
                }
                return;
            }

            if (!Locate())
            {
                LastStatus = "CRT components not present in this scene yet";
                return;
            }

            // Lightweight change detection instead of a per-frame compare of
            // hundreds of fields per effect.
            bool modeChanged = mode != _lastMode || cfg.PostFxPresetIndex.Value != _lastPresetIndex;

            // Custom and ForceDisabled re-apply every frame, so live config edits and anything the
            // game writes to the fields are overwritten each frame.
            if (!_dirty && !modeChanged && mode != PostFxMode.Custom && mode != PostFxMode.ForceDisabled)
                return;

            try
            {
                switch (mode)
                {
                    case PostFxMode.ForceDisabled:
                        _crt.enabled = false;
                        if (_scanline != null) _scanline.enabled = false;
                        LastStatus = "forced off";
                        break;

                    case PostFxMode.GamePreset:
                        ApplyGamePreset(cfg.PostFxPresetIndex.Value);
                        break;

                    case PostFxMode.Custom:
                        ApplyCustom();
                        break;
                }

                // These are updated only after the switch succeeds; if it throws, _dirty and the
                // old mode stay, and the next Tick tries again.
                _lastMode = mode;
                _lastPresetIndex = cfg.PostFxPresetIndex.Value;
                _dirty = false;
                // Only logged on an actual change, because Custom and ForceDisabled reach this
                // point every frame.
                if (cfg.VerboseLogging.Value && modeChanged)
                    Plugin.Log.LogInfo("[PostFX] " + LastStatus);
            }
            catch (Exception ex)
            {
                LastStatus = "failed: " + ex.Message;
                Plugin.Log.LogError("Post-processing apply failed: " + ex);
            }
        }

        private static void ApplyGamePreset(int index)
        {
            if (_crt.CRTEffectPresets == null || _crt.CRTEffectPresets.Count == 0)
            {
                // No shipped presets to choose from; behave like ForceDisabled.
                LastStatus = "no shipped presets found";
                _crt.enabled = false;
                if (_scanline != null) _scanline.enabled = false;
                return;
            }

            // A negative index means off: both components are disabled and no preset is loaded.
            if (index < 0)
            {
                _crt.enabled = false;
                if (_scanline != null) _scanline.enabled = false;
                LastStatus = "preset -1 (off)";
                return;
            }

            // Indexes past the end use the last preset: with 5 presets, 9 becomes 4.
            index = Mathf.Clamp(index, 0, _crt.CRTEffectPresets.Count - 1);
            var preset = _crt.CRTEffectPresets[index];
            // Enabled flags are left as they were; Tick still records the mode and index, so this
            // is not retried until one of them changes.
            if (preset == null)
            {
                LastStatus = "preset " + index + " is missing";
                return;
            }

            _crt.enabled = true;
            if (_scanline != null) _scanline.enabled = true;
            // The components are enabled before the preset is loaded into them; the scanline
            // argument may be null.
            preset.Load(_crt, _scanline);
            LastStatus = "shipped preset " + index + " (" + preset.name + ")";
        }

        private static void ApplyCustom()
        {
            var cfg = Plugin.Cfg;

            // Custom mode fully takes over, so it needs to own the model selection.
            _crt.predefinedModel = CRTEffect.Preset.Custom;
            // Setting the model to Custom before the fields are written is what this code does so
            // the fields below are what the effect uses.
            _crt.enabled = true;

            _crt.blurSize = cfg.FxBlurSize.Value;
            _crt.blurStrength = cfg.FxBlurStrength.Value;
            _crt.bleedingSize = cfg.FxBleedSize.Value;
            _crt.bleedingStrength = cfg.FxBleedStrength.Value;
            _crt.chromaticAberrationOffset = cfg.FxChromaticAberration.Value;

            _crt.RGBMaskIntensivity = cfg.FxRgbMaskIntensity.Value;
            _crt.RGBMaskStrength = cfg.FxRgbMaskStrength.Value;
            _crt.RGBMaskBleeding = cfg.FxRgbMaskBleeding.Value;

            _crt.colorNoiseMode = cfg.FxColorNoiseMode.Value;
            _crt.colorNoiseStrength = cfg.FxColorNoiseStrength.Value;
            _crt.whiteNoiseMode = cfg.FxWhiteNoiseMode.Value;
            _crt.whiteNoiseStrength = cfg.FxWhiteNoiseStrength.Value;

            _crt.brightness = cfg.FxBrightness.Value;
            _crt.contrast = cfg.FxContrast.Value;
            _crt.saturation = cfg.FxSaturation.Value;
            // Each level and point is a single grey value turned into a grey colour by Grey.
            _crt.darkestLevel = Grey(cfg.FxBlackLevel.Value);
            _crt.brightestLevel = Grey(cfg.FxWhiteLevel.Value);
            _crt.darkestColor = Grey(cfg.FxBlackPoint.Value);
            _crt.brightestColor = Grey(cfg.FxWhitePoint.Value);

            _crt.interferenceWidth = cfg.FxInterferenceWidth.Value;
            _crt.interferenceSpeed = cfg.FxInterferenceSpeed.Value;
            _crt.interferenceStrength = cfg.FxInterferenceStrength.Value;
            _crt.interferenceSplit = cfg.FxInterferenceSplit.Value;

            _crt.maskMode = cfg.FxMaskPattern.Value;
            _crt.maskStrength = cfg.FxMaskStrength.Value;

            _crt.curvatureX = cfg.FxCurvatureX.Value;
            _crt.curvatureY = cfg.FxCurvatureY.Value;
            _crt.overscan = cfg.FxOverscan.Value;

            _crt.vignetteSize = cfg.FxVignetteSize.Value;
            _crt.vignetteStrength = cfg.FxVignetteStrength.Value;

            // The CRT's scanline flag is set even when no scanline component was found.
            _crt.useScanlineEffect = cfg.FxScanlineEnabled.Value;

            // Without a scanline component, its settings are skipped and only the CRT is
            // configured.
            if (_scanline != null)
            {
                _scanline.enabled = cfg.FxScanlineEnabled.Value;
                _scanline.scanlineAmount = cfg.FxScanlineAmount.Value;
                _scanline.scanlineEffectResolution = cfg.FxScanlineResolution.Value;
                _scanline.scanlineGamma = cfg.FxScanlineGamma.Value;
                _scanline.scanlineMonitorGamma = cfg.FxScanlineMonitorGamma.Value;
                _scanline.scanlineBrightness = cfg.FxScanlineBrightness.Value;
                _scanline.scanlineIntensity = cfg.FxScanlineIntensity.Value;
                _scanline.scanlineOverscan = cfg.FxScanlineOverscan.Value;
                _scanline.scanlineCornerSize = cfg.FxScanlineCornerSize.Value;
            }

            LastStatus = "custom grading active";
        }

        private static Color Grey(float v)
        {
            // Values are clamped to 0..1 first, so 1.4 gives white and -0.2 gives black; alpha is
            // always 1.
            float c = Mathf.Clamp01(v);
            return new Color(c, c, c, 1f);
        }

        internal static void RestoreOriginalEnableState()
        {
            // Does nothing until Locate has captured the game's flags, so nothing is written when
            // the originals are unknown.
            if (!_capturedOriginal) return;
            try
            {
                // Each component is checked on its own, so a scene with only the CRT still gets
                // its flag back.
                if (_crt != null) _crt.enabled = _origCrtEnabled;
                if (_scanline != null) _scanline.enabled = _origScanlineEnabled;
            }
            catch { }
        }
    }
}

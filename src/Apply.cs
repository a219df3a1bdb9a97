/*
 * Pushes configuration values into the game's rendering: URP pipeline assets, URP camera data and
 * cameras, volume components in both URP and PostProcessing v2 profiles, HBAO settings, terrain,
 * water, texture and quality settings, frame pacing, and environment lighting, fog, skybox and
 * wind. All is the one-shot pass: it first rebuilds the per-type lists of volume components from
 * the profiles Scan collected, then writes absolute values for each enabled config section.
 * PerFrameCamera and PerFrameTrim are the per-frame halves; PerFrameTrim indexes the TrimCh arrays
 * that Rebind sizes to the lists, so it relies on All having run at least once. Sentinel fields
 * keep the texture sweep from repeating until a value changes, and ResetTrims clears them. Most
 * writes to game objects sit in try/catch blocks, so a failing object is skipped and some failures
 * are logged only with verbose logging on.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.InteropTypes;

namespace UngodlyGFX
{
    /// <summary>
    /// Holds only static state shared by All, PerFrameCamera, PerFrameTrim and ResetTrims; nothing
    /// here is instance data, so every caller sees the same cached lists and trim state.
    /// </summary>
    internal static class Apply
    {
        // ---------------- cached URP overrides ----------------
        private static readonly List<Bloom> _bloom = new();
        /// <summary>
        /// These lists are cleared and refilled by each Rebind; each scanned component lands in at
        /// most one list, because Rebind's type checks stop at the first match.
        /// </summary>
        private static readonly List<Vignette> _vig = new();
        private static readonly List<ColorAdjustments> _color = new();
        private static readonly List<WhiteBalance> _wb = new();
        private static readonly List<Tonemapping> _tone = new();
        private static readonly List<LiftGammaGain> _lgg = new();
        private static readonly List<DepthOfField> _dof = new();
        private static readonly List<MotionBlur> _mb = new();
        private static readonly List<FilmGrain> _grain = new();
        private static readonly List<ChromaticAberration> _ca = new();
        private static readonly List<LensDistortion> _ld = new();
        private static readonly List<PaniniProjection> _panini = new();

        // PostProcessing v2 overrides found in the game's old PP profiles.
        private static readonly List<global::UnityEngine.Rendering.PostProcessing.Bloom> _ppBloom = new();
        /// <summary>
        /// Filled by the second loop in Rebind and written by PostFxAbsolute and PerFrameTrim
        /// through SetPp, since the v2 parameter types differ from the URP ones.
        /// </summary>
        private static readonly List<global::UnityEngine.Rendering.PostProcessing.Vignette> _ppVig = new();
        private static readonly List<global::UnityEngine.Rendering.PostProcessing.ColorGrading> _ppColor = new();

        // per-volume-component trim step (one per index so repeated binds do
        // not fight each other)
        private static TrimCh[] _bloomTrim = new TrimCh[0];
        /// <summary>
        /// Index i of each array belongs to index i of the matching list (for example _bloomTrim[i]
        /// to _bloom[i]); Rebind keeps the lengths equal, and _tempTrim and _tintTrim both pair
        /// with _wb.
        /// </summary>
        private static TrimCh[] _vigTrim = new TrimCh[0];
        private static TrimCh[] _ppBloomTrim = new TrimCh[0];
        private static TrimCh[] _ppVigTrim = new TrimCh[0];
        private static TrimCh[] _tempTrim = new TrimCh[0];
        private static TrimCh[] _tintTrim = new TrimCh[0];
        private static TrimCh[] _windTrim = new TrimCh[0];

        /// <summary>
        /// Single trim states for scene-wide values (sun light, ambient, fog density, start and
        /// end, skybox exposure), used only by PerFrameTrim.
        /// </summary>
        private static TrimCh _sunTrim, _ambTrim, _fogDensTrim, _fogStartTrim, _fogEndTrim, _skyTrim;

        // The FOV last written to each camera, by instance id.
        private static readonly Dictionary<int, float> _fovWritten = new();

        /// <summary>
        /// Sentinels of -999 never match a real setting, so the first Quality call always writes
        /// the texture limit and, where enabled, sweeps textures; ResetTrims puts the aniso and mip
        /// bias sentinels back to force another sweep.
        /// </summary>
        private static int _lastAniso = -999;
        private static float _lastMipBias = -999f;
        private static int _lastTexLimit = -999;

        /// <summary>
        /// Runs the full absolute pass; PostFxAbsolute runs every time because each of its sections
        /// checks its own enable flag inside.
        /// </summary>
        internal static void All()
        {
            // Rebind has to come first: PostFxAbsolute walks the cached lists, and a profile
            // change since the last pass would otherwise leave stale or missing components.
            Rebind();
            // The pipeline asset carries pipeline, shadow and lighting settings together, so any
            // one of the three sections enables the pass and Pipeline checks each flag again per
            // block.
            if (Cfg.PipeEnabled.Value || Cfg.ShadowEnabled.Value || Cfg.LightEnabled.Value) Pipeline();
            if (Cfg.CamEnabled.Value || Cfg.AaEnabled.Value) CameraSetup();
            PostFxAbsolute();
            if (Cfg.HbaoEnabled.Value) Hbao();
            if (Cfg.TerrainEnabled.Value) TerrainSetup();
            if (Cfg.WaterEnabled.Value) WaterSetup();
            if (Cfg.QualEnabled.Value) Quality();
            // Where the display half has applied, its frame pacing and LOD bias stand.
            if (Cfg.PerfEnabled.Value && !Plugin.Applied) Performance();
            if (Cfg.EnvEnabled.Value) EnvironmentAbsolute();
            // Called unconditionally and outside any try block; the HUD scale is handled by HudCtl
            // itself.
            HudCtl.ApplyScale();
        }

        // Rediscover and rebind the volume components of all scanned profiles.
        private static void Rebind()
        {
            // Clearing first means a component whose profile was unloaded or no longer scanned
            // drops out instead of being written again.
            _bloom.Clear(); _vig.Clear(); _color.Clear(); _wb.Clear(); _tone.Clear(); _lgg.Clear();
            _dof.Clear(); _mb.Clear(); _grain.Clear(); _ca.Clear(); _ld.Clear(); _panini.Clear();
            _ppBloom.Clear(); _ppVig.Clear(); _ppColor.Clear();
            for (int i = 0; i < Scan.Profiles.Count; i++)
            {
                var prof = Scan.Profiles[i];
                if (prof == null) continue;
                Il2CppSystem.Collections.Generic.List<VolumeComponent> comps;
                // Each interop access sits in its own try so a profile whose native side is gone
                // is skipped rather than aborting the whole rebind.
                try { comps = prof.components; } catch { continue; }
                if (comps == null) continue;
                int n;
                try { n = comps.Count; } catch { continue; }
                for (int k = 0; k < n; k++)
                {
                    VolumeComponent c;
                    try { c = comps[k]; } catch { continue; }
                    if (c == null) continue;
                    // TryCast returns null when the component is not of that type, so the chain
                    // tries each URP override type in turn and stops at the first that fits;
                    // components of other types are ignored.
                    Bloom b = c.TryCast<Bloom>();
                    if (b != null) { _bloom.Add(b); continue; }
                    Vignette v = c.TryCast<Vignette>();
                    if (v != null) { _vig.Add(v); continue; }
                    ColorAdjustments ca = c.TryCast<ColorAdjustments>();
                    if (ca != null) { _color.Add(ca); continue; }
                    WhiteBalance wb = c.TryCast<WhiteBalance>();
                    if (wb != null) { _wb.Add(wb); continue; }
                    Tonemapping tm = c.TryCast<Tonemapping>();
                    if (tm != null) { _tone.Add(tm); continue; }
                    LiftGammaGain lgg = c.TryCast<LiftGammaGain>();
                    if (lgg != null) { _lgg.Add(lgg); continue; }
                    DepthOfField dof = c.TryCast<DepthOfField>();
                    if (dof != null) { _dof.Add(dof); continue; }
                    MotionBlur mb = c.TryCast<MotionBlur>();
                    if (mb != null) { _mb.Add(mb); continue; }
                    FilmGrain fg = c.TryCast<FilmGrain>();
                    if (fg != null) { _grain.Add(fg); continue; }
                    ChromaticAberration chroma = c.TryCast<ChromaticAberration>();
                    if (chroma != null) { _ca.Add(chroma); continue; }
                    LensDistortion ld = c.TryCast<LensDistortion>();
                    if (ld != null) { _ld.Add(ld); continue; }
                    PaniniProjection pp = c.TryCast<PaniniProjection>();
                    if (pp != null) { _panini.Add(pp); continue; }
                }
            }
            // Old PostProcessing v2 profiles: bloom, vignette, color grading.
            for (int i = 0; i < Scan.PpProfiles.Count; i++)
            {
                // Same pattern for PostProcessing v2 profiles, whose effects live in settings
                // rather than components; only bloom, vignette and color grading are collected.
                var prof = Scan.PpProfiles[i];
                if (prof == null) continue;
                Il2CppSystem.Collections.Generic.List<global::UnityEngine.Rendering.PostProcessing.PostProcessEffectSettings> settings;
                try { settings = prof.settings; } catch { continue; }
                if (settings == null) continue;
                int n;
                try { n = settings.Count; } catch { continue; }
                for (int k = 0; k < n; k++)
                {
                    global::UnityEngine.Rendering.PostProcessing.PostProcessEffectSettings s;
                    try { s = settings[k]; } catch { continue; }
                    if (s == null) continue;
                    global::UnityEngine.Rendering.PostProcessing.Bloom pb = s.TryCast<global::UnityEngine.Rendering.PostProcessing.Bloom>();
                    if (pb != null) { _ppBloom.Add(pb); continue; }
                    global::UnityEngine.Rendering.PostProcessing.Vignette pv = s.TryCast<global::UnityEngine.Rendering.PostProcessing.Vignette>();
                    if (pv != null) { _ppVig.Add(pv); continue; }
                    global::UnityEngine.Rendering.PostProcessing.ColorGrading pcg = s.TryCast<global::UnityEngine.Rendering.PostProcessing.ColorGrading>();
                    if (pcg != null) { _ppColor.Add(pcg); continue; }
                }
            }
            // An array is replaced only when its list length changed; the new array holds default
            // entries, so every index of that array loses its trim state, while an unchanged count
            // keeps each index's state across rebinds.
            if (_bloomTrim.Length != _bloom.Count) _bloomTrim = new TrimCh[_bloom.Count];
            if (_vigTrim.Length != _vig.Count) _vigTrim = new TrimCh[_vig.Count];
            if (_ppBloomTrim.Length != _ppBloom.Count) _ppBloomTrim = new TrimCh[_ppBloom.Count];
            if (_ppVigTrim.Length != _ppVig.Count) _ppVigTrim = new TrimCh[_ppVig.Count];
            // Temperature and tint trims are sized together from the white balance count, with the
            // check made on _tempTrim alone, so both always have the same length.
            if (_tempTrim.Length != _wb.Count) { _tempTrim = new TrimCh[_wb.Count]; _tintTrim = new TrimCh[_wb.Count]; }
        }

        // ---- parameter writers that cope with every wrapper flavor ----
        // With Unleash on, the clamped parameters are written through their
        // value field directly, bypassing the clamp of the property setter.
        private static bool Unleash => Cfg.UnleashClamps.Value;

        /// <summary>
        /// Every Set overload skips a null parameter and marks the parameter overridden after the
        /// write so the volume's value takes effect; any exception is swallowed, and a failing
        /// write also leaves overrideState untouched because both sit in one try.
        /// </summary>
        private static void Set(ClampedFloatParameter p, float v)
        {
            if (p == null) return;
            // With Unleash on, the value goes into m_Value so a setting outside the parameter's
            // min and max survives; with it off, the property setter applies the clamp.
            try { if (Unleash) p.m_Value = v; else p.value = v; p.overrideState = true; } catch { }
        }
        private static void Set(MinFloatParameter p, float v)
        {
            if (p == null) return;
            try { if (Unleash) p.m_Value = v; else p.value = v; p.overrideState = true; } catch { }
        }
        private static void Set(FloatParameter p, float v)
        {
            if (p == null) return;
            // Plain float, bool and Vector4 parameters have no clamp to bypass, so these overloads
            // always use the property.
            try { p.value = v; p.overrideState = true; } catch { }
        }
        private static void Set(ClampedIntParameter p, int v)
        {
            if (p == null) return;
            try { if (Unleash) p.m_Value = v; else p.value = v; p.overrideState = true; } catch { }
        }
        private static void Set(BoolParameter p, bool v)
        {
            if (p == null) return;
            try { p.value = v; p.overrideState = true; } catch { }
        }
        private static void Set(Vector4Parameter p, Vector4 v)
        {
            if (p == null) return;
            try { p.value = v; p.overrideState = true; } catch { }
        }
        /// <summary>
        /// Writer for PostProcessing v2 float parameters, with the same null guard, override flag
        /// and swallowed exceptions as Set.
        /// </summary>
        private static void SetPp(global::UnityEngine.Rendering.PostProcessing.FloatParameter p, float v)
        {
            if (p == null) return;
            try { p.value = v; p.overrideState = true; } catch { }
        }

        /// <summary>
        /// Reads a parameter's current value for trimming; a null parameter or a failing read
        /// yields the fallback, which every caller passes as 0.
        /// </summary>
        private static float ReadC(ClampedFloatParameter p, float fallback)
        {
            if (p == null) return fallback;
            try { return p.value; } catch { return fallback; }
        }
        private static float ReadM(MinFloatParameter p, float fallback)
        {
            if (p == null) return fallback;
            try { return p.value; } catch { return fallback; }
        }

        // ---------------- pipeline asset build ----------------
        private static void Pipeline()
        {
            // Each pipeline asset is patched in its own try, so one failing asset does not stop
            // the rest.
            for (int i = 0; i < Scan.Pipelines.Count; i++)
            {
                var a = Scan.Pipelines[i];
                if (a == null) continue;
                try
                {
                    if (Cfg.PipeEnabled.Value)
                    {
                        // Render scale is held to 0.1 to 2 whatever the config holds; for example
                        // 3 becomes 2 and 0 becomes 0.1.
                        a.m_RenderScale = Mathf.Clamp(Cfg.RenderScale.Value, 0.1f, 2f);
                        a.m_MSAA = (MsaaQuality)Cfg.Msaa.Value;
                        a.m_SupportsHDR = Cfg.Hdr.Value;
                        a.m_UseSRPBatcher = Cfg.SrpBatcher.Value;
                        a.m_SupportsDynamicBatching = Cfg.DynamicBatching.Value;
                        // The depth texture is forced on whenever a feature that reads depth is
                        // active: HBAO, depth of field with a mode other than 0, or motion blur
                        // with intensity above 0, even when DepthTexture itself is off.
                        bool needDepth =
                            Cfg.DepthTexture.Value ||
                            (Cfg.HbaoEnabled.Value && Cfg.HbaoOn.Value) ||
                            (Cfg.DofEnabled.Value && Cfg.DofMode.Value != 0) ||
                            (Cfg.MbEnabled.Value && Cfg.MbIntensity.Value > 0f);
                        a.m_RequireDepthTexture = needDepth;
                        a.m_RequireOpaqueTexture = Cfg.OpaqueTexture.Value;
                        a.m_OpaqueDownsampling = (Downsampling)Cfg.OpaqueDownsampling.Value;
                        a.m_ColorGradingMode = (ColorGradingMode)Cfg.ColorGradingMode.Value;
                        // The LUT size is held to 16 to 65; a config value of 8 is written as 16.
                        a.m_ColorGradingLutSize = Mathf.Clamp(Cfg.ColorGradingLutSize.Value, 16, 65);
                        a.m_SupportsTerrainHoles = Cfg.TerrainHoles.Value;
                    }
                    if (Cfg.ShadowEnabled.Value)
                    {
                        a.m_ShadowDistance = Cfg.ShadowDistance.Value;
                        int casc = Cfg.ShadowCascades.Value;
                        // A config value of 2 selects two cascades, 1 selects none, and anything
                        // else, including 0 or 4, selects four cascades.
                        a.m_ShadowCascades = casc == 2 ? ShadowCascadesOption.TwoCascades
                            : (casc == 1 ? ShadowCascadesOption.NoCascades : ShadowCascadesOption.FourCascades);
                        a.m_Cascade2Split = Mathf.Clamp(Cfg.Cascade2Split.Value, 0.001f, 0.999f);
                        // The four-cascade splits are forced strictly increasing: each lower bound
                        // is the previous split plus 0.001. With splits 0.5, 0.4 and 0.45, s2
                        // becomes 0.501 and s3 becomes 0.502.
                        float s1 = Mathf.Clamp(Cfg.Cascade4Split1.Value, 0.001f, 0.997f);
                        float s2 = Mathf.Clamp(Cfg.Cascade4Split2.Value, s1 + 0.001f, 0.998f);
                        float s3 = Mathf.Clamp(Cfg.Cascade4Split3.Value, s2 + 0.001f, 0.999f);
                        a.m_Cascade4Split = new Vector3(s1, s2, s3);
                        a.m_MainLightShadowmapResolution = (UnityEngine.Rendering.Universal.ShadowResolution)Cfg.MainShadowRes.Value;
                        a.m_SoftShadowsSupported = Cfg.SoftShadows.Value;
                        a.m_ShadowDepthBias = Cfg.ShadowDepthBias.Value;
                        a.m_ShadowNormalBias = Cfg.ShadowNormalBias.Value;
                        // Main light shadows are always enabled when the shadow section runs; no
                        // config value can turn them off here.
                        a.m_MainLightShadowsSupported = true;
                        a.m_AdditionalLightShadowsSupported = Cfg.AdditionalShadows.Value;
                        a.m_AdditionalLightsShadowmapResolution = (UnityEngine.Rendering.Universal.ShadowResolution)Cfg.AdditionalShadowRes.Value;
                    }
                    if (Cfg.LightEnabled.Value)
                    {
                        a.m_MainLightRenderingMode = (LightRenderingMode)Cfg.MainLightMode.Value;
                        a.m_AdditionalLightsRenderingMode = (LightRenderingMode)Cfg.AdditionalLightMode.Value;
                        // Per-object additional light count is held to 0 to 8; a value of 12
                        // becomes 8.
                        a.m_AdditionalLightsPerObjectLimit = Mathf.Clamp(Cfg.AdditionalLightsPerObject.Value, 0, 8);
                        a.m_MixedLightingSupported = Cfg.MixedLighting.Value;
                    }
                }
                catch (System.Exception e)
                {
                    // Failures are only reported with verbose logging on; otherwise the asset is
                    // silently left as far as it got before the exception.
                    if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("Pipeline patch: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Two passes: URP camera data takes the anti-aliasing and camera flags, then the Unity
        /// cameras take culling, HDR and MSAA permissions.
        /// </summary>
        private static void CameraSetup()
        {
            for (int i = 0; i < Scan.CameraData.Count; i++)
            {
                var d = Scan.CameraData[i];
                if (d == null) continue;
                try
                {
                    if (Cfg.AaEnabled.Value)
                    {
                        d.m_Antialiasing = (AntialiasingMode)Cfg.AaMode.Value;
                        d.m_AntialiasingQuality = (AntialiasingQuality)Cfg.AaQuality.Value;
                    }
                    if (Cfg.CamEnabled.Value)
                    {
                        d.m_RenderPostProcessing = Cfg.RenderPostProcessing.Value;
                        d.m_StopNaN = Cfg.StopNaN.Value;
                        d.m_Dithering = Cfg.Dithering.Value;
                        d.m_RenderShadows = true; // never strip shadows from a camera
                    }
                }
                catch (System.Exception e)
                {
                    if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("Camera data: " + e.Message);
                }
            }
            // The second loop only carries camera settings, so it is skipped when only
            // anti-aliasing is enabled.
            if (!Cfg.CamEnabled.Value) return;
            for (int i = 0; i < Scan.Cameras.Count; i++)
            {
                var c = Scan.Cameras[i];
                if (c == null) continue;
                try
                {
                    c.useOcclusionCulling = Cfg.OcclusionCulling.Value;
                    c.allowHDR = Cfg.Hdr.Value;
                    // MSAA is allowed only for a sample setting above 1; a value of 1 means off,
                    // and 4 gives true.
                    c.allowMSAA = Cfg.Msaa.Value > 1;
                }
                catch { }
            }
        }

        // per-frame perspective shaping. Guarded no-op at neutral values.
        internal static void PerFrameCamera()
        {
            // Called every frame; it returns before touching any camera unless at least one of
            // FOV, near clip or far clip differs from its neutral value.
            if (!Cfg.CamEnabled.Value) return;
            // Neutral FOV means multiplier 1 and offset 0; clip settings count as active only when
            // above 0, so 0 leaves the game's clip planes alone.
            bool fov = Cfg.FovMultiplier.Value != 1f || Cfg.FovOffset.Value != 0f;
            bool nc = Cfg.NearClip.Value > 0f;
            bool fc = Cfg.FarClip.Value > 0f;
            if (!fov && !nc && !fc) return;
            for (int i = 0; i < Scan.Cameras.Count; i++)
            {
                var c = Scan.Cameras[i];
                if (c == null) continue;
                try
                {
                    // The instance id keys both _fovWritten and Scan.BaseFov, so each camera keeps
                    // its own base and last written FOV.
                    int id = c.GetInstanceID();
                    // A FOV the game wrote since our last write becomes the base, so the
                    // multiplier follows the game's own FOV changes without compounding.
                    if (_fovWritten.TryGetValue(id, out float w) && Mathf.Abs(c.fieldOfView - w) > 0.0001f) Scan.BaseFov[id] = c.fieldOfView;
                    // Relies on Scan.BaseFov holding an entry for this camera's id; without one
                    // the lookup throws and the catch skips the camera. Example: base 60,
                    // multiplier 1.2, offset 5 gives 77, and the result is held to 30 to 150, so
                    // base 100 with multiplier 2 gives 150.
                    if (fov) c.fieldOfView = _fovWritten[id] = Mathf.Clamp(Scan.BaseFov[id] * Cfg.FovMultiplier.Value + Cfg.FovOffset.Value, 30f, 150f);
                    if (nc) c.nearClipPlane = Cfg.NearClip.Value;
                    // The far plane is kept at least 1 unit past the near plane; near 0.3 with far
                    // 0.5 writes 1.3.
                    if (fc) c.farClipPlane = Mathf.Max(Cfg.FarClip.Value, c.nearClipPlane + 1f);
                }
                catch { }
            }
        }

        // ---------------- post-processing absolute values ----------------
        private static void PostFxAbsolute()
        {
            // Writes the absolute values of the URP overrides; bloom and vignette intensity are
            // left out here because PerFrameTrim seizes or trims them every frame.
            if (Cfg.ColorEnabled.Value)
            {
                for (int i = 0; i < _tone.Count; i++)
                {
                    var t = _tone[i];
                    if (t == null) continue;
                    // The mode parameter is an enum parameter, so it is set and flagged overridden
                    // directly instead of through a Set overload.
                    try { t.active = true; t.mode.value = (TonemappingMode)Cfg.TonemapMode.Value; t.mode.overrideState = true; }
                    catch { }
                }
                for (int i = 0; i < _color.Count; i++)
                {
                    var ca = _color[i];
                    if (ca == null) continue;
                    try
                    {
                        // Each override is forced active so the written values take effect even
                        // where the game shipped the component disabled.
                        ca.active = true;
                        Set(ca.postExposure, Cfg.PostExposure.Value);
                        Set(ca.contrast, Cfg.Contrast.Value);
                        Set(ca.saturation, Cfg.Saturation.Value);
                        Set(ca.hueShift, Cfg.HueShift.Value);
                    }
                    catch { }
                }
                for (int i = 0; i < _lgg.Count; i++)
                {
                    var l = _lgg[i];
                    if (l == null) continue;
                    try
                    {
                        // Only the w component of each lift, gamma or gain vector is replaced,
                        // keeping the color components from the current value; a setting of
                        // exactly 0 leaves the parameter untouched.
                        if (Cfg.ShadowsLift.Value != 0f) { var v = l.lift.value; v.w = Cfg.ShadowsLift.Value; Set(l.lift, v); }
                        if (Cfg.MidtonesGamma.Value != 0f) { var v = l.gamma.value; v.w = Cfg.MidtonesGamma.Value; Set(l.gamma, v); }
                        if (Cfg.HighlightsGain.Value != 0f) { var v = l.gain.value; v.w = Cfg.HighlightsGain.Value; Set(l.gain, v); }
                    }
                    catch { }
                }
            }
            // Threshold, scatter, clamp, high quality filtering and dirt are written as absolutes;
            // bloom intensity is written per frame instead.
            if (Cfg.BloomEnabled.Value)
            {
                for (int i = 0; i < _bloom.Count; i++)
                {
                    var b = _bloom[i];
                    if (b == null) continue;
                    try
                    {
                        b.active = true;
                        Set(b.threshold, Cfg.BloomThreshold.Value);
                        Set(b.scatter, Cfg.BloomScatter.Value);
                        Set(b.clamp, Cfg.BloomClamp.Value);
                        Set(b.highQualityFiltering, Cfg.BloomHQ.Value);
                        Set(b.dirtIntensity, Cfg.BloomDirtIntensity.Value);
                    }
                    catch { }
                }
            }
            // Only smoothness and roundness are absolute; vignette intensity goes through
            // PerFrameTrim.
            if (Cfg.VigEnabled.Value)
            {
                for (int i = 0; i < _vig.Count; i++)
                {
                    var v = _vig[i];
                    if (v == null) continue;
                    try { v.active = true; Set(v.smoothness, Cfg.VigSmoothness.Value); Set(v.rounded, Cfg.VigRounded.Value); }
                    catch { }
                }
            }
            // Turn off the game's automatic depth of field on the weather system.
            if (Cfg.DisableGameAutoDof.Value && Scan.Weather != null)
            {
                // Runs independently of DofEnabled, so the game's auto depth of field can be
                // turned off while its own settings stay untouched.
                try { Scan.Weather.m_enableAutoDOF = false; } catch { }
            }
            if (Cfg.DofEnabled.Value)
            {
                for (int i = 0; i < _dof.Count; i++)
                {
                    var d = _dof[i];
                    if (d == null) continue;
                    try
                    {
                        // Mode 0 deactivates the component while the remaining parameters are
                        // still written, so switching the mode back on restores the configured
                        // values.
                        d.active = Cfg.DofMode.Value != 0;
                        d.mode.value = (DepthOfFieldMode)Cfg.DofMode.Value;
                        d.mode.overrideState = true;
                        Set(d.focusDistance, Cfg.DofFocusDistance.Value);
                        Set(d.aperture, Cfg.DofAperture.Value);
                        Set(d.focalLength, Cfg.DofFocalLength.Value);
                        Set(d.bladeCount, Cfg.DofBladeCount.Value);
                        Set(d.bladeCurvature, Cfg.DofBladeCurvature.Value);
                        Set(d.bladeRotation, Cfg.DofBladeRotation.Value);
                        Set(d.gaussianStart, Cfg.DofGaussStart.Value);
                        Set(d.gaussianEnd, Cfg.DofGaussEnd.Value);
                        Set(d.gaussianMaxRadius, Cfg.DofGaussMaxRadius.Value);
                        Set(d.highQualitySampling, Cfg.DofHQ.Value);
                    }
                    catch { }
                }
            }
            if (Cfg.MbEnabled.Value)
            {
                for (int i = 0; i < _mb.Count; i++)
                {
                    var m = _mb[i];
                    if (m == null) continue;
                    try
                    {
                        // Motion blur is active only for intensity above 0; an intensity of 0
                        // disables the effect rather than running it at zero strength.
                        m.active = Cfg.MbIntensity.Value > 0f;
                        m.mode.value = (MotionBlurMode)Cfg.MbMode.Value; m.mode.overrideState = true;
                        m.quality.value = (MotionBlurQuality)Cfg.MbQuality.Value; m.quality.overrideState = true;
                        Set(m.intensity, Cfg.MbIntensity.Value);
                        Set(m.clamp, Cfg.MbClamp.Value);
                    }
                    catch { }
                }
            }
            if (Cfg.LensEnabled.Value)
            {
                for (int i = 0; i < _ca.Count; i++)
                {
                    var c = _ca[i];
                    if (c == null) continue;
                    // Each lens effect switches itself off at its neutral value: chromatic
                    // aberration and Panini at 0 or below, lens distortion only at exactly 0,
                    // since negative distortion is a valid setting.
                    try { c.active = Cfg.ChromaticAberration.Value > 0f; Set(c.intensity, Cfg.ChromaticAberration.Value); }
                    catch { }
                }
                for (int i = 0; i < _ld.Count; i++)
                {
                    var l = _ld[i];
                    if (l == null) continue;
                    try { l.active = Cfg.LensDistortion.Value != 0f; Set(l.intensity, Cfg.LensDistortion.Value); Set(l.scale, Cfg.LensDistortionScale.Value); }
                    catch { }
                }
                for (int i = 0; i < _panini.Count; i++)
                {
                    var pp = _panini[i];
                    if (pp == null) continue;
                    // Panini distance above 0 activates the effect; crop to fit is written
                    // regardless.
                    try { pp.active = Cfg.PaniniDistance.Value > 0f; Set(pp.distance, Cfg.PaniniDistance.Value); Set(pp.cropToFit, Cfg.PaniniCrop.Value); }
                    catch { }
                }
            }
            if (Cfg.GrainEnabled.Value)
            {
                for (int i = 0; i < _grain.Count; i++)
                {
                    var g = _grain[i];
                    if (g == null) continue;
                    // Grain intensity above 0 activates it; the response value is written even
                    // when the effect is off.
                    try { g.active = Cfg.GrainIntensity.Value > 0f; Set(g.intensity, Cfg.GrainIntensity.Value); Set(g.response, Cfg.GrainResponse.Value); }
                    catch { }
                }
            }

            // PostProcessing v2 stack: color grading and bloom.
            if (Cfg.ColorEnabled.Value)
            {
                // The v2 color grading takes the same post exposure, contrast, saturation and hue
                // shift settings as the URP Color Adjustments.
                for (int i = 0; i < _ppColor.Count; i++)
                {
                    var cg = _ppColor[i];
                    if (cg == null) continue;
                    try
                    {
                        cg.active = true;
                        SetPp(cg.postExposure, Cfg.PostExposure.Value);
                        SetPp(cg.contrast, Cfg.Contrast.Value);
                        SetPp(cg.saturation, Cfg.Saturation.Value);
                        SetPp(cg.hueShift, Cfg.HueShift.Value);
                    }
                    catch { }
                }
            }
            if (Cfg.BloomEnabled.Value)
            {
                for (int i = 0; i < _ppBloom.Count; i++)
                {
                    var b = _ppBloom[i];
                    if (b == null) continue;
                    try
                    {
                        b.active = true;
                        // The v2 bloom gets only threshold, clamp and dirt intensity here; its
                        // intensity is handled per frame like the URP bloom.
                        SetPp(b.threshold, Cfg.BloomThreshold.Value);
                        SetPp(b.clamp, Cfg.BloomClamp.Value);
                        SetPp(b.dirtIntensity, Cfg.BloomDirtIntensity.Value);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Called every frame, after All has run Rebind at least once, because _bloomTrim[i],
        /// _vigTrim[i] and the others are indexed in step with their lists; a missing entry throws
        /// and the catch skips that component.
        /// </summary>
        internal static void PerFrameTrim()
        {
            if (Cfg.BloomEnabled.Value)
            {
                for (int i = 0; i < _bloom.Count; i++)
                {
                    var b = _bloom[i];
                    if (b == null) continue;
                    try
                    {
                        // Seize writes the configured intensity outright every frame; otherwise
                        // the current value and the trim setting go to this component's own
                        // TrimCh, whose result is written back.
                        if (Cfg.SeizeBloom.Value) Set(b.intensity, Cfg.BloomIntensity.Value);
                        else
                        {
                            // A failing read yields 0 as the value handed to the trim step.
                            float cur = ReadM(b.intensity, 0f);
                            Set(b.intensity, _bloomTrim[i].Step(cur, Cfg.BloomTrim.Value));
                        }
                    }
                    catch { }
                }
                for (int i = 0; i < _ppBloom.Count; i++)
                {
                    var b = _ppBloom[i];
                    if (b == null) continue;
                    try
                    {
                        if (Cfg.SeizeBloom.Value) SetPp(b.intensity, Cfg.BloomIntensity.Value);
                        else
                        {
                            // The v2 read has its own inner try so a failing read leaves cur at 0
                            // instead of skipping the component.
                            float cur = 0f;
                            try { cur = b.intensity.value; } catch { }
                            SetPp(b.intensity, _ppBloomTrim[i].Step(cur, Cfg.BloomTrim.Value));
                        }
                    }
                    catch { }
                }
            }
            if (Cfg.VigEnabled.Value)
            {
                for (int i = 0; i < _vig.Count; i++)
                {
                    var v = _vig[i];
                    if (v == null) continue;
                    try
                    {
                        // Vignette follows the same seize-or-trim rule as bloom, on URP and v2
                        // vignettes alike.
                        if (Cfg.SeizeVignette.Value) Set(v.intensity, Cfg.VigIntensity.Value);
                        else
                        {
                            float cur = ReadC(v.intensity, 0f);
                            Set(v.intensity, _vigTrim[i].Step(cur, Cfg.VigTrim.Value));
                        }
                    }
                    catch { }
                }
                for (int i = 0; i < _ppVig.Count; i++)
                {
                    var v = _ppVig[i];
                    if (v == null) continue;
                    try
                    {
                        if (Cfg.SeizeVignette.Value) SetPp(v.intensity, Cfg.VigIntensity.Value);
                        else
                        {
                            float cur = 0f;
                            try { cur = v.intensity.value; } catch { }
                            SetPp(v.intensity, _ppVigTrim[i].Step(cur, Cfg.VigTrim.Value));
                        }
                    }
                    catch { }
                }
            }
            // Seize writes absolute white balance values. Without seize, the settings are added
            // once as offsets to the value the game wrote: a temperature of 10 plus 5 gives 15,
            // frame after frame.
            if (Cfg.ColorEnabled.Value && Cfg.SeizeColor.Value)
            {
                // Seized white balance is forced active and given the configured temperature and
                // tint as absolutes.
                for (int i = 0; i < _wb.Count; i++)
                {
                    var w = _wb[i];
                    if (w == null) continue;
                    try { w.active = true; Set(w.temperature, Cfg.Temperature.Value); Set(w.tint, Cfg.Tint.Value); }
                    catch { }
                }
            }
            else if (Cfg.ColorEnabled.Value)
            {
                for (int i = 0; i < _wb.Count; i++)
                {
                    var w = _wb[i];
                    if (w == null) continue;
                    try
                    {
                        // A zero offset skips the write entirely, and the result is held to -100
                        // to 100: a game temperature of 90 with an offset of 20 writes 100, not
                        // 110.
                        if (Cfg.Temperature.Value != 0f) Set(w.temperature, Mathf.Clamp(_tempTrim[i].Step(ReadC(w.temperature, 0f), 1f, Cfg.Temperature.Value), -100f, 100f));
                        if (Cfg.Tint.Value != 0f) Set(w.tint, Mathf.Clamp(_tintTrim[i].Step(ReadC(w.tint, 0f), 1f, Cfg.Tint.Value), -100f, 100f));
                    }
                    catch { }
                }
            }
            if (Cfg.EnvEnabled.Value && Scan.SunLight != null)
            {
                try
                {
                    // Seize sets the configured intensity; without seize, a trim of exactly 1 is
                    // neutral and leaves the game's sun intensity alone.
                    if (Cfg.SeizeSun.Value) Scan.SunLight.intensity = Cfg.SunIntensity.Value;
                    else if (Cfg.SunIntensityTrim.Value != 1f) Scan.SunLight.intensity = _sunTrim.Step(Scan.SunLight.intensity, Cfg.SunIntensityTrim.Value);
                    // Shadow strength is written every frame whenever the environment section is
                    // on, with no seize or trim check.
                    Scan.SunLight.shadowStrength = Cfg.SunShadowStrength.Value;
                }
                catch { }
            }
            if (Cfg.EnvEnabled.Value)
            {
                try
                {
                    // Ambient follows the sun's rule: seize writes the absolute value, and a trim
                    // of 1 leaves the game's value.
                    if (Cfg.SeizeAmbient.Value) RenderSettings.ambientIntensity = Cfg.AmbientIntensity.Value;
                    else if (Cfg.AmbientTrim.Value != 1f) RenderSettings.ambientIntensity = _ambTrim.Step(RenderSettings.ambientIntensity, Cfg.AmbientTrim.Value);
                }
                catch { }
            }
            if (Cfg.FogEnabled.Value)
            {
                try
                {
                    // Seize writes fog on, fog mode and density; start and end distances are only
                    // touched by the trim path.
                    if (Cfg.SeizeFog.Value)
                    {
                        RenderSettings.fog = Cfg.FogOn.Value;
                        RenderSettings.fogMode = (FogMode)Cfg.FogMode.Value;
                        RenderSettings.fogDensity = Cfg.FogDensity.Value;
                    }
                    else
                    {
                        // Each fog value has its own trim state and is skipped at the neutral trim
                        // of 1.
                        if (Cfg.FogDensityTrim.Value != 1f) RenderSettings.fogDensity = _fogDensTrim.Step(RenderSettings.fogDensity, Cfg.FogDensityTrim.Value);
                        if (Cfg.FogStartTrim.Value != 1f) RenderSettings.fogStartDistance = _fogStartTrim.Step(RenderSettings.fogStartDistance, Cfg.FogStartTrim.Value);
                        if (Cfg.FogEndTrim.Value != 1f) RenderSettings.fogEndDistance = _fogEndTrim.Step(RenderSettings.fogEndDistance, Cfg.FogEndTrim.Value);
                    }
                }
                catch { }
            }
            // The block runs only when seizing or when the trim differs from 1, so a neutral setup
            // never touches the skybox material.
            if (Cfg.EnvEnabled.Value && (Cfg.SeizeSkybox.Value || Cfg.SkyboxExposureTrim.Value != 1f))
            {
                try
                {
                    var mat = RenderSettings.skybox;
                    if (mat != null && mat.HasProperty("_Exposure"))
                    {
                        float cur = mat.GetFloat("_Exposure");
                        // When seizing, SkyboxExposureTrim is used as the absolute exposure, so a
                        // value of 1.5 sets _Exposure to 1.5; otherwise it goes through the trim
                        // step with the current exposure. Skyboxes whose shader lacks _Exposure
                        // are skipped.
                        mat.SetFloat("_Exposure", Cfg.SeizeSkybox.Value ? Cfg.SkyboxExposureTrim.Value : _skyTrim.Step(cur, Cfg.SkyboxExposureTrim.Value));
                    }
                }
                catch { }
            }
            if (Cfg.TerrainEnabled.Value && Scan.Weather != null)
            {
                // Wind is handled under the terrain section and needs the weather object, even
                // though it writes to the scanned wind zones.
                if (Cfg.SeizeWind.Value || Cfg.WindTrim.Value != 1f)
                {
                    try
                    {
                        // Seizing wind only stops the weather system from changing it; the
                        // trim below still runs.
                        if (Cfg.SeizeWind.Value) Scan.Weather.m_modifyWind = false;
                        // The trim array is resized whenever the zone count changes, resetting
                        // every zone's trim state.
                        if (_windTrim.Length != Scan.WindZones.Count) _windTrim = new TrimCh[Scan.WindZones.Count];
                        for (int i = 0; i < Scan.WindZones.Count; i++)
                        {
                            var wz = Scan.WindZones[i];
                            if (wz == null) continue;
                            // Each zone keeps its own TrimCh, so the trim applies once to the
                            // wind the game or weather wrote.
                            wz.windMain = _windTrim[i].Step(wz.windMain, Cfg.WindTrim.Value);
                        }
                    }
                    catch { }
                }
            }
        }

        // ---- weather modification kill switches (the game's own m_modify* flags)
        private static void EnvironmentAbsolute()
        {
            // Without a weather object there is nothing to switch off.
            if (Scan.Weather == null) return;
            try
            {
                // These writes only ever set the game's modify flags to false; turning a seize off
                // in the config does not set them back to true. Fog also needs the fog section on.
                if (Cfg.SeizeFog.Value && Cfg.FogEnabled.Value) Scan.Weather.m_modifyFog = false;
                if (Cfg.SeizeSun.Value) Scan.Weather.m_modifySun = false;
                if (Cfg.SeizeAmbient.Value) Scan.Weather.m_modifyAmbient = false;
                if (Cfg.SeizeSkybox.Value) Scan.Weather.m_modifySkybox = false;
                // A single flag covers all post-processing, so seizing any one of color, bloom or
                // vignette stops the weather from modifying all of it.
                if (Cfg.SeizeColor.Value || Cfg.SeizeBloom.Value || Cfg.SeizeVignette.Value)
                    Scan.Weather.m_modifyPostProcessing = false;
            }
            catch { }
        }

        // ---- HBAO settings structs ----
        private static void Hbao()
        {
            // Each settings group of each HBAO object sits in its own try, so a failure in one
            // group, logged with verbose logging on, does not block the others.
            for (int i = 0; i < Scan.Hbao.Count; i++)
            {
                var s = Scan.Hbao[i];
                if (s == null) continue;
                try
                {
                    // The group is read, changed and assigned back as a whole, which the writes
                    // need when the property hands out a copy.
                    var g = s.general;
                    g.enable = Cfg.HbaoOn.Value;
                    g.quality = (HBAORendererFeature.Quality)Cfg.HbaoQuality.Value;
                    g.resolution = (HBAORendererFeature.Resolution)Cfg.HbaoResolution.Value;
                    g.deinterleaving = (HBAORendererFeature.Deinterleaving)Cfg.HbaoDeinterleaving.Value;
                    g.noiseType = (HBAORendererFeature.NoiseType)Cfg.HbaoNoiseType.Value;
                    // Debug output is forced off whatever the config says.
                    g.debugMode = HBAORendererFeature.DebugMode.Disabled;
                    s.general = g;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("HBAO general: " + e.Message); }
                // Radius, bias, intensity, distance and normal settings all come straight from
                // config with no clamping.
                try
                {
                    var a = s.ao;
                    a.radius = Cfg.HbaoRadius.Value;
                    a.maxRadiusPixels = Cfg.HbaoMaxRadiusPixels.Value;
                    a.bias = Cfg.HbaoBias.Value;
                    a.intensity = Cfg.HbaoIntensity.Value;
                    a.useMultiBounce = Cfg.HbaoMultiBounce.Value;
                    a.multiBounceInfluence = Cfg.HbaoMultiBounceInfluence.Value;
                    a.offscreenSamplesContribution = Cfg.HbaoOffscreenSamples.Value;
                    a.maxDistance = Cfg.HbaoMaxDistance.Value;
                    a.distanceFalloff = Cfg.HbaoDistanceFalloff.Value;
                    a.perPixelNormals = (HBAORendererFeature.PerPixelNormals)Cfg.HbaoPerPixelNormals.Value;
                    s.ao = a;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("HBAO ao: " + e.Message); }
                try
                {
                    var t = s.temporalFilter;
                    t.enabled = Cfg.HbaoTemporalFilter.Value;
                    t.varianceClipping = (HBAORendererFeature.VarianceClipping)Cfg.HbaoVarianceClipping.Value;
                    s.temporalFilter = t;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("HBAO temporal: " + e.Message); }
                try
                {
                    var b = s.blur;
                    b.type = (HBAORendererFeature.BlurType)Cfg.HbaoBlurType.Value;
                    b.sharpness = Cfg.HbaoBlurSharpness.Value;
                    s.blur = b;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("HBAO blur: " + e.Message); }
                try
                {
                    var cb = s.colorBleeding;
                    cb.enabled = Cfg.HbaoColorBleed.Value;
                    cb.saturation = Cfg.HbaoColorBleedSaturation.Value;
                    cb.brightnessMask = Cfg.HbaoColorBleedBrightnessMask.Value;
                    s.colorBleeding = cb;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("HBAO bleed: " + e.Message); }
            }
        }

        // ---- terrain: detail, trees, instancing and shadow casting ----
        private static void TerrainSetup()
        {
            for (int i = 0; i < Scan.Terrains.Count; i++)
            {
                var t = Scan.Terrains[i];
                if (t == null) continue;
                try
                {
                    t.detailObjectDensity = Cfg.DetailDensity.Value;
                    t.detailObjectDistance = Cfg.DetailDistance.Value;
                    t.treeDistance = Cfg.TreeDistance.Value;
                    t.treeBillboardDistance = Cfg.BillboardStart.Value;
                    t.treeCrossFadeLength = Cfg.FadeLength.Value;
                    t.treeMaximumFullLODCount = Cfg.MaxMeshTrees.Value;
                    t.heightmapPixelError = Cfg.HeightmapPixelError.Value;
                    t.basemapDistance = Cfg.BasemapDistance.Value;
                    // The terrain's original instancing and shadow settings are looked up by
                    // instance id; hasOrig is false when none were recorded.
                    bool hasOrig = Scan.TerrainOriginals.TryGetValue(t.GetInstanceID(), out Scan.TerrainOrig orig);
                    int di = Cfg.TerrainDrawInstanced.Value;
                    // 0 restores the recorded original, leaving the terrain as it is when none
                    // exists; 2 turns instancing on and any other value turns it off.
                    if (di == 0)
                    {
                        if (hasOrig) t.drawInstanced = orig.DrawInstanced;
                    }
                    else
                    {
                        t.drawInstanced = di == 2;
                    }
                    // Shadow casting uses the same coding: 0 restores the original, 2 casts
                    // shadows, anything else switches them off.
                    int csCfg = Cfg.TerrainCastShadows.Value;
                    if (csCfg == 0)
                    {
                        if (hasOrig) t.shadowCastingMode = orig.Shadows;
                    }
                    else
                    {
                        t.shadowCastingMode = csCfg == 2 ? ShadowCastingMode.On : ShadowCastingMode.Off;
                    }
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("Terrain: " + e.Message); }
            }
        }

        /// <summary>
        /// Reflection settings go to each water object, then the same refraction size setting is
        /// cast to the render size enum of both the water controls and the refraction cameras.
        /// </summary>
        private static void WaterSetup()
        {
            for (int i = 0; i < Scan.Water.Count; i++)
            {
                var w = Scan.Water[i];
                if (w == null) continue;
                try
                {
                    w.m_renderTextureSize = Cfg.WaterReflectionRes.Value;
                    w.m_renderDistance = Cfg.WaterReflectionDistance.Value;
                    w.m_HDR = Cfg.WaterReflectionHdr.Value;
                    w.m_MSAA = Cfg.WaterReflectionMsaa.Value;
                    w.m_shadowRender = Cfg.WaterReflectionShadows.Value;
                    w.m_skyboxOnly = Cfg.WaterSkyboxOnly.Value;
                    // A refresh rate above 0 turns on timed refreshing; the rate is written even
                    // when it is 0 and unused.
                    w.m_useRefreshTime = Cfg.WaterRefreshRate.Value > 0f;
                    w.m_refreshRate = Cfg.WaterRefreshRate.Value;
                }
                catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("Water: " + e.Message); }
            }
            for (int i = 0; i < Scan.WaterControls.Count; i++)
            {
                var w = Scan.WaterControls[i];
                if (w == null) continue;
                try { w.renderSize = (PW_Water_Control.PW_RENDER_SIZE)Cfg.WaterRefractionSize.Value; }
                catch { }
            }
            for (int i = 0; i < Scan.Refractions.Count; i++)
            {
                var r = Scan.Refractions[i];
                if (r == null) continue;
                try { r.renderSize = (PW_Camera_Refraction.PW_RENDER_SIZE)Cfg.WaterRefractionSize.Value; }
                catch { }
            }
        }

        // ---- quality: live re-apply, no per-frame spam ----
        private static void Quality()
        {
            // LOD bias is written on every pass unless the display half has applied, in which case
            // its value stands.
            if (!Plugin.Applied) try { QualitySettings.lodBias = Cfg.LodBias.Value; } catch { }
            // The texture limit is written only when the config differs from the last written
            // value.
            if (_lastTexLimit != Cfg.TextureLimit.Value)
            {
                _lastTexLimit = Cfg.TextureLimit.Value;
                try { QualitySettings.masterTextureLimit = _lastTexLimit; } catch { }
            }
            // Anisotropy counts as changed only while ForceAniso is on, so with it off aniChg
            // stays false and _lastAniso keeps its old value.
            bool aniChg = Cfg.ForceAniso.Value && _lastAniso != Cfg.AnisoLevel.Value;
            // Mip bias changes smaller than 0.0001 are ignored so float noise does not trigger a
            // sweep.
            bool mipChg = Mathf.Abs(_lastMipBias - Cfg.MipMapBias.Value) > 0.0001f;
            if (aniChg || mipChg)
            {
                // The sentinels are updated before the sweep, so a sweep that throws is not
                // retried until a value changes again or ResetTrims clears them.
                if (aniChg) _lastAniso = Cfg.AnisoLevel.Value;
                if (mipChg) _lastMipBias = Cfg.MipMapBias.Value;
                // Texture sweep: only when a value changed.  Protected
                // textures and textures without mipmaps are skipped.
                try
                {
                    // FindObjectsOfTypeAll also returns loaded assets not in any scene, which is
                    // why this pass runs only on change rather than every call.
                    var textures = Resources.FindObjectsOfTypeAll(Il2CppType.Of<Texture>());
                    if (textures != null)
                    {
                        int done = 0, skip = 0;
                        for (int i = 0; i < textures.Length; i++)
                        {
                            var tx = textures[i];
                            if (tx == null) continue;
                            // Any texture that is not a Texture2D, such as a render texture, is
                            // counted as skipped.
                            Texture2D t2 = tx.TryCast<Texture2D>();
                            if (t2 == null) { skip++; continue; }
                            if (Scan.ProtectedTextures.Contains(t2.GetInstanceID())) { skip++; continue; }
                            try
                            {
                                // A texture with one mip level or none has no mip chain for the
                                // bias to act on, so it is skipped; a texture whose reads throw is
                                // counted as skipped too.
                                if (t2.mipmapCount <= 1) { skip++; continue; }
                                if (aniChg) t2.anisoLevel = _lastAniso;
                                if (mipChg) t2.mipMapBias = _lastMipBias;
                                done++;
                            }
                            catch { skip++; }
                        }
                        if (Cfg.VerboseLog.Value) Plugin.L.LogInfo($"Texture pass: aniso {_lastAniso}, mip bias {_lastMipBias:F2} -> {done} applied, {skip} skipped (render targets, terrain data, no mips).");
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Frame pacing settings, applied from All only when the display half has not applied.
        /// </summary>
        private static void Performance()
        {
            try
            {
                // A negative vsync count leaves the game's vsync setting untouched; 0 or above is
                // written.
                if (Cfg.VSyncCount.Value >= 0) QualitySettings.vSyncCount = Cfg.VSyncCount.Value;
                // Target frame rate and background running are written on every call with no
                // neutral value skipped.
                Application.targetFrameRate = Cfg.TargetFrameRate.Value;
                Application.runInBackground = Cfg.RunInBackground.Value;
            }
            catch (System.Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning("Performance: " + e.Message); }
        }

        /// <summary>
        /// Clears the texture sentinels and the HUD state so the next pass sweeps textures and
        /// scales the HUD again. The texture limit sentinel is not reset. The trims keep their
        /// state: TrimCh already adopts any new value the game writes, and forgetting its own
        /// write would trim the trimmed value again.
        /// </summary>
        internal static void ResetTrims()
        {
            // With both sentinels at -999 the next Quality call sees a change and sweeps textures
            // again; aniso is only rewritten if ForceAniso is on.
            _lastAniso = -999; _lastMipBias = -999f;
            HudCtl.Release();
        }
    }
}

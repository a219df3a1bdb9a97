/*
 * Swaps the game and interface cameras' render targets for textures sized and configured from the
 * plug-in settings, then reruns the screen fit so camera sizes match. Initialise finds two private
 * ScreenManager texture fields by reflection, and Tick does nothing until that has succeeded. Each
 * Tick builds a Spec per layer and compares it with the camera's current target. When a layer
 * differs, or a refit is flagged, ApplyTarget builds a new texture and points the camera, the
 * manager field and the display quad at it. The fields _ourGameRt, _ourUiRt, _dirty and _failed
 * carry state between calls. RestoreVanilla pushes the base-size spec through the same ApplyTarget
 * path.
 */
using System;
using System.Reflection;
using Framework.Managers;
using Gameplay.GameControllers.Camera;
using HarmonyLib;
using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Gives the game and interface layers their own render target dimensions.
    ///
    /// Vanilla uses 640x360 targets for both layers. Each layer here can be its own
    /// size, its own filter, its own anisotropy and its own MSAA. The textures are replaced
    /// on the cameras and the fit is then rerun so the camera math matches the new surface.
    /// </summary>
    internal static class RenderScaler
    {
        /// <summary>
        /// ApplyTarget writes the new texture through this handle and the UI one below, so
        /// ScreenManager's stored reference follows the camera's target.
        /// </summary>
        private static FieldInfo _gameRtField;
        private static FieldInfo _uiRtField;
        /// <summary>
        /// Tick returns straight away while this is false, so no target is touched until Initialise
        /// has found both fields.
        /// </summary>
        private static bool _reflectionReady;
        private static string _reflectionError = string.Empty;

        // Targets this mod created or adopted.
        private static RenderTexture _ourGameRt;
        /// <summary>
        /// Tick counts a camera target as already applied only if it is the same object as the one
        /// recorded here and it also matches the wanted spec.
        /// </summary>
        private static RenderTexture _ourUiRt;
        /// <summary>
        /// Starts true so the first Tick that gets past its checks runs the refit even when both
        /// targets already match.
        /// </summary>
        private static bool _dirty = true;
        /// <summary>
        /// Once a layer's target cannot be created, Tick stops retrying on every call and waits
        /// until MarkDirty sets the dirty flag again.
        /// </summary>
        private static bool _failed;

        /// <summary>
        /// These sizes change only for layers whose target was applied, so they stay at zero until
        /// the first successful Tick.
        /// </summary>
        internal static int CurrentGameWidth { get; private set; }
        internal static int CurrentGameHeight { get; private set; }
        internal static int CurrentUiWidth { get; private set; }
        internal static int CurrentUiHeight { get; private set; }
        internal static string LastStatus = "not applied yet";
        internal static bool ReflectionReady => _reflectionReady;
        internal static string ReflectionError => _reflectionError;

        internal static void Initialise()
        {
            try
            {
                _gameRtField = AccessTools.Field(typeof(ScreenManager), "gameRenderTexture");
                _uiRtField = AccessTools.Field(typeof(ScreenManager), "uiRenderTexture");
                // AccessTools.Field returns null for a missing field, so that case is turned into
                // an exception and recorded by the same catch as any other failure.
                if (_gameRtField == null || _uiRtField == null)
                    throw new MissingFieldException("ScreenManager is missing its render texture fields.");
                _reflectionReady = true;
                _reflectionError = string.Empty;
            }
            catch (Exception e)
            {
                _reflectionReady = false;
                // The error is stored as the exception type and message and is not rethrown.
                _reflectionError = e.GetType().Name + ": " + e.Message;
            }
        }

        /// <summary>
        /// The next Tick will rebuild and refit even if both targets match, and it gets one more
        /// attempt after a failure.
        /// </summary>
        internal static void MarkDirty() { _dirty = true; }

        internal static void Tick()
        {
            PluginConfig cfg = Plugin.Cfg;
            if (cfg == null || !cfg.MasterEnabled.Value) return;
            // Without the reflection handles, ApplyTarget could not update ScreenManager's texture
            // fields, so the whole pass is skipped.
            if (!_reflectionReady) return;

            ScreenManager sm = Core.Screen;
            if (sm == null) return;
            Camera gameCam = sm.GameCamera;
            Camera uiCam = sm.UICamera;
            if (gameCam == null || uiCam == null) return;

            Spec game = BuildGameSpec();
            Spec ui = BuildUiSpec(game.Height);

            // Both conditions are needed: the target must be the same object as the recorded one
            // and must have exactly the wanted properties.
            bool gameMatches = ReferenceEquals(gameCam.targetTexture, _ourGameRt) && game.Matches(gameCam.targetTexture);
            bool uiMatches = ReferenceEquals(uiCam.targetTexture, _ourUiRt) && ui.Matches(uiCam.targetTexture);

            // A target already on the camera that matches the wanted spec is adopted
            // instead of being replaced.
            if (!gameMatches && game.Matches(gameCam.targetTexture) && game.Format == RenderTextureFormat.Default && !game.Mipmaps)
            {
                // Game-layer adoption is limited to specs with the Default format and no mipmaps,
                // even when every property already matches.
                gameMatches = true;
                _ourGameRt = gameCam.targetTexture;
            }
            if (!uiMatches && ui.Matches(uiCam.targetTexture) && !ui.Mipmaps)
            {
                uiMatches = true;
                _ourUiRt = uiCam.targetTexture;
            }

            // Nothing is rebuilt while both targets match, or since a target could not be made,
            // unless a dirty flag asks for a refit anyway.
            if ((gameMatches && uiMatches || _failed) && !_dirty) return;
            // The flag is cleared before any allocation, so a failed layer is not retried until
            // MarkDirty is called again.
            _dirty = false;

            // A layer whose new target could not be made keeps the old one and its size.
            bool gameOk = gameMatches || ApplyTarget(sm, gameCam, game, isGameLayer: true);
            bool uiOk = uiMatches || ApplyTarget(sm, uiCam, ui, isGameLayer: false);
            // This is true if either layer failed, which makes the early return above skip later
            // calls until the next MarkDirty.
            _failed = !gameOk || !uiOk;

            if (gameOk)
            {
                CurrentGameWidth = game.Width;
                CurrentGameHeight = game.Height;
            }
            if (uiOk)
            {
                CurrentUiWidth = ui.Width;
                CurrentUiHeight = ui.Height;
            }

            // The scale shown is height divided by the base height. For example, 720 lines over a
            // 360-line base prints as 2x.
            LastStatus = string.Format("world {0}x{1} ({2:0.##}x)   interface {3}x{4} ({5:0.##}x)",
                CurrentGameWidth, CurrentGameHeight, CurrentGameHeight / (float)VirtualScreen.BaseHeight,
                CurrentUiWidth, CurrentUiHeight, CurrentUiHeight / (float)VirtualScreen.BaseHeight);

            // Refit so the camera sizes match the new surface.
            UiScaler.MarkDirty();
            // FitScreenCamera has a Harmony prefix, so this call reaches ScreenFitController.Apply
            // first. Any exception from the fit is swallowed here.
            try { sm.FitScreenCamera(); } catch { }

            if (cfg.VerboseLogging.Value) Plugin.Log.LogInfo("[RenderScale] " + LastStatus);
        }

        /// <summary>
        /// Describes one wanted render target. A difference in any single field makes Tick treat
        /// the camera's target as stale.
        /// </summary>
        private struct Spec
        {
            public int Width;
            public int Height;
            public FilterMode Filter;
            public int Aniso;
            public int Msaa;
            public RenderTextureFormat Format;
            public int Depth;
            public bool Mipmaps;

            /// <summary>
            /// A null texture never matches, so a camera with no target is always rebuilt and never
            /// adopted.
            /// </summary>
            public bool Matches(RenderTexture rt)
            {
                if (rt == null) return false;
                if (rt.width != Width || rt.height != Height) return false;
                if (rt.filterMode != Filter) return false;
                if (rt.antiAliasing != Msaa) return false;
                if (rt.anisoLevel != Aniso) return false;
                if (rt.useMipMap != Mipmaps) return false;
                if (rt.depth != Depth) return false;
                if (rt.format != Format) return false;
                return true;
            }
        }

        /// <summary>
        /// Any value other than Bilinear or Trilinear falls back to Point filtering.
        /// </summary>
        private static FilterMode ToUnity(RtFilterMode m)
        {
            switch (m)
            {
                case RtFilterMode.Bilinear: return FilterMode.Bilinear;
                case RtFilterMode.Trilinear: return FilterMode.Trilinear;
                default: return FilterMode.Point;
            }
        }

        /// <summary>
        /// Any value outside the listed cases maps to the Default format.
        /// </summary>
        private static RenderTextureFormat ToUnity(RtFormat f)
        {
            switch (f)
            {
                case RtFormat.ARGB32: return RenderTextureFormat.ARGB32;
                case RtFormat.ARGBHalf: return RenderTextureFormat.ARGBHalf;
                case RtFormat.ARGB2101010: return RenderTextureFormat.ARGB2101010;
                case RtFormat.DefaultHDR: return RenderTextureFormat.DefaultHDR;
                default: return RenderTextureFormat.Default;
            }
        }

        /// <summary>
        /// Rounds the request down to 1, 2, 4 or 8. For example, 6 becomes 4, 16 becomes 8, and 0
        /// or a negative value becomes 1.
        /// </summary>
        private static int LegalMsaa(int requested)
        {
            if (requested >= 8) return 8;
            if (requested >= 4) return 4;
            if (requested >= 2) return 2;
            return 1;
        }

        /// <summary>
        /// The cap is never below the base height. For example, a maximum of 200 against a base of
        /// 360 makes the cap 360, so every result is the base height.
        /// </summary>
        private static int ClampHeight(int h)
        {
            int cap = Mathf.Max(VirtualScreen.BaseHeight, Plugin.Cfg.MaxInternalHeight.Value);
            return Mathf.Clamp(h, VirtualScreen.BaseHeight, cap);
        }

        private static int DesiredGameHeight()
        {
            PluginConfig cfg = Plugin.Cfg;
            switch (cfg.GameRenderScale.Value)
            {
                case RenderScaleMode.Multiplier:
                    // For example, a base of 360 with a multiplier of 1.5 gives 540, which is then
                    // clamped to the configured maximum.
                    return ClampHeight(Mathf.RoundToInt(VirtualScreen.BaseHeight * cfg.RenderScaleMultiplier.Value));
                case RenderScaleMode.MatchDisplay:
                    return ClampHeight(Screen.height);
                case RenderScaleMode.MatchDisplayInteger:
                {
                    // Integer division keeps only whole multiples. A 1080-line display gives 3 and
                    // 1080 lines, 1000 gives 2 and 720 lines, and anything shorter than the base
                    // gives 1.
                    int whole = Mathf.Max(1, Screen.height / VirtualScreen.BaseHeight);
                    return ClampHeight(VirtualScreen.BaseHeight * whole);
                }
                case RenderScaleMode.CustomHeight:
                    return ClampHeight(cfg.CustomInternalHeight.Value);
                default:
                    // Unrecognised modes return the base height without clamping.
                    return VirtualScreen.BaseHeight;
            }
        }

        private static int DesiredUiHeight(int gameHeight)
        {
            PluginConfig cfg = Plugin.Cfg;
            switch (cfg.UiRenderScale.Value)
            {
                case UiRenderScaleMode.Off:
                    return VirtualScreen.BaseHeight;
                case UiRenderScaleMode.Multiplier:
                    // Judged against the vanilla 360-line interface, not the scaled world under it.
                    return ClampHeight(Mathf.RoundToInt(VirtualScreen.BaseHeight * cfg.UiRenderScaleMultiplier.Value));
                case UiRenderScaleMode.CustomHeight:
                    return ClampHeight(cfg.UiCustomInternalHeight.Value);
                default:
                    // Any other mode follows the game layer's height, which DesiredGameHeight has
                    // already clamped.
                    return gameHeight;
            }
        }

        private static Spec BuildGameSpec()
        {
            PluginConfig cfg = Plugin.Cfg;
            int height = DesiredGameHeight();
            DisplayCatalog.RenderTargetSizeForHeight(height, out int w, out int h);
            // The Spec uses the width and height returned by DisplayCatalog, not the raw desired
            // height. Depth bits snap to 24, 16 or 0: for example, 20 becomes 16 and 8 becomes 0.
            return new Spec
            {
                Width = w,
                Height = h,
                Filter = ToUnity(cfg.GameFilter.Value),
                Aniso = Mathf.Clamp(cfg.GameAniso.Value, 0, 16),
                Msaa = LegalMsaa(cfg.GameMsaa.Value),
                Format = ToUnity(cfg.GameFormat.Value),
                Depth = cfg.GameDepthBits.Value >= 24 ? 24 : (cfg.GameDepthBits.Value >= 16 ? 16 : 0),
                Mipmaps = cfg.GameMipmaps.Value
            };
        }

        private static Spec BuildUiSpec(int gameHeight)
        {
            PluginConfig cfg = Plugin.Cfg;
            int height = DesiredUiHeight(gameHeight);
            DisplayCatalog.RenderTargetSizeForHeight(height, out int w, out int h);
            // The interface layer always uses no anisotropy, the Default format, a 24-bit depth
            // and no mipmaps, so only its size, filter and MSAA follow the settings.
            return new Spec
            {
                Width = w,
                Height = h,
                Filter = ToUnity(cfg.UiFilter.Value),
                Aniso = 0,
                Msaa = LegalMsaa(cfg.UiMsaa.Value),
                Format = RenderTextureFormat.Default,
                Depth = 24,
                Mipmaps = false
            };
        }

        /// <summary>
        /// Caches the shader property id once rather than looking up the name on every rebind.
        /// </summary>
        private static readonly int MainTexId = Shader.PropertyToID("_MainTex");

        /// <summary>
        /// On failure it returns false and leaves the camera's target as it was. On success it
        /// updates the camera, the manager field, the quad material and the recorded texture, in
        /// that order, and only then handles the old texture.
        /// </summary>
        private static bool ApplyTarget(ScreenManager sm, Camera cam, Spec spec, bool isGameLayer)
        {
            RenderTexture old = cam.targetTexture;

            RenderTexture rt;
            try
            {
                rt = new RenderTexture(spec.Width, spec.Height, spec.Depth, spec.Format)
                {
                    name = isGameLayer ? "Ungodly Game Texture" : "Ungodly UI Texture",
                    filterMode = spec.Filter,
                    anisoLevel = spec.Aniso,
                    antiAliasing = spec.Msaa,
                    useMipMap = spec.Mipmaps,
                    autoGenerateMips = spec.Mipmaps,
                    wrapMode = TextureWrapMode.Clamp
                };
                // Create is called explicitly so an allocation failure is caught here, before the
                // texture is assigned to anything.
                if (!rt.Create())
                {
                    Plugin.Log.LogWarning(string.Format(
                        "Could not create a {0}x{1} {2} buffer (MSAA {3}). Keeping the existing one.",
                        spec.Width, spec.Height, spec.Format, spec.Msaa));
                    // The texture that could not be created is destroyed so it is not left behind.
                    UnityEngine.Object.Destroy(rt);
                    return false;
                }
            }
            catch (Exception e)
            {
                Plugin.Log.LogError("Render target allocation failed: " + e.Message);
                return false;
            }

            cam.targetTexture = rt;
            try
            {
                // Errors from the reflective write are swallowed, so the camera keeps its new
                // target even if the manager field was not updated.
                if (isGameLayer) _gameRtField.SetValue(sm, rt);
                else _uiRtField.SetValue(sm, rt);
            }
            catch { }

            // Point the display quad for this layer at the new texture.
            try
            {
                CameraManager cm = CameraManager.Instance;
                if (cm != null)
                {
                    MeshRenderer quad = isGameLayer ? cm.gameQuadRenderer : cm.uiQuadRenderer;
                    // The texture is rebound only when CameraManager, the quad and its material
                    // all exist. Otherwise the quad keeps its previous texture.
                    if (quad != null && quad.material != null)
                        quad.material.SetTexture(MainTexId, rt);
                }
            }
            catch (Exception e)
            {
                Plugin.Log.LogWarning("Could not rebind the display quad material: " + e.Message);
            }

            // Recording the texture here lets the next Tick's identity check pass, so the layer is
            // not rebuilt again.
            if (isGameLayer) _ourGameRt = rt;
            else _ourUiRt = rt;

            // The previous target is released and destroyed only when the setting allows it and it
            // differs from the new one. Otherwise it stays allocated.
            if (Plugin.Cfg.ReleaseOrphanedTargets.Value && old != null && old != rt)
            {
                try { old.Release(); UnityEngine.Object.Destroy(old); } catch { }
            }
            return true;
        }

        /// <summary>Put the vanilla 640x360 targets back on both cameras.</summary>
        internal static void RestoreVanilla()
        {
            try
            {
                ScreenManager sm = Core.Screen;
                if (sm == null) return;
                Camera gameCam = sm.GameCamera;
                Camera uiCam = sm.UICamera;
                if (gameCam == null || uiCam == null) return;

                Spec vanilla = new Spec
                {
                    Width = VirtualScreen.BaseWidth, Height = VirtualScreen.BaseHeight,
                    Filter = FilterMode.Point, Aniso = 0, Msaa = 1,
                    Format = RenderTextureFormat.Default, Depth = 24, Mipmaps = false
                };
                // Both layers get the base spec even if their current targets already match, and
                // the return values are ignored.
                ApplyTarget(sm, gameCam, vanilla, true);
                ApplyTarget(sm, uiCam, vanilla, false);
                // The reported sizes and status are set to base values whatever ApplyTarget
                // returned.
                CurrentGameWidth = CurrentUiWidth = VirtualScreen.BaseWidth;
                CurrentGameHeight = CurrentUiHeight = VirtualScreen.BaseHeight;
                LastStatus = "restored to shipped 640x360";
                // Flagging the UI scaler before the fit lets it recompute against the restored
                // targets.
                UiScaler.MarkDirty();
                // With the plug-in off, this runs the game's own fit for its 640x360 targets.
                sm.FitScreenCamera();
            }
            catch (Exception e)
            {
                // Any failure during the restore is logged rather than thrown back to the caller.
                Plugin.Log.LogError("Restore to vanilla render targets failed: " + e.Message);
            }
        }
    }
}

/*
 * Finds and caches the scene and asset objects that the graphics settings act on: render pipeline
 * assets, cameras, volumes and post-process profiles, HBAO settings, terrains, water, wind, the
 * sun light and the HUD canvas. Refresh rebuilds most lists from scratch on each call, in a fixed
 * order, and finally records the sun, ambient and fog baseline once. Invalidate marks the cache
 * dirty, so the next Refresh drops the game manager, weather and HUD references, searches for them
 * again and re-records the baseline. The per-instance originals (FOV, terrain settings, HUD scale)
 * persist across refreshes so that values already changed are not taken as originals. Summary only
 * reports what the last Refresh found.
 */
using System;
using System.Collections.Generic;
using Gaia;
using ProcedualWorlds.WaterSystem;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

namespace UngodlyGFX
{
    internal static class Scan
    {
        /// <summary>
        /// Rebuilt on every Refresh; when the current pipeline asset is URP it is added first, so
        /// it sits at index 0.
        /// </summary>
        internal static readonly List<UniversalRenderPipelineAsset> Pipelines = new List<UniversalRenderPipelineAsset>();
        internal static UniversalRenderPipelineAsset ActivePipeline;

        internal static readonly List<Camera> Cameras = new List<Camera>();
        internal static readonly List<UniversalAdditionalCameraData> CameraData = new List<UniversalAdditionalCameraData>();
        /// <summary>
        /// Keyed by camera instance id; nothing in this class removes entries, so ids from earlier
        /// scenes stay.
        /// </summary>
        internal static readonly Dictionary<int, float> BaseFov = new Dictionary<int, float>();
        internal static Camera MainCamera;

        internal static readonly List<VolumeProfile> Profiles = new List<VolumeProfile>();
        internal static readonly List<Volume> Volumes = new List<Volume>();
        internal static readonly List<PostProcessProfile> PpProfiles = new List<PostProcessProfile>();
        internal static readonly List<PostProcessLayer> PpLayers = new List<PostProcessLayer>();

        internal static readonly List<HBAORendererSettings> Hbao = new List<HBAORendererSettings>();
        internal static readonly List<Terrain> Terrains = new List<Terrain>();
        internal static readonly List<WindZone> WindZones = new List<WindZone>();
        /// <summary>
        /// Instance ids of terrain alphamap and holes textures, cleared and rebuilt by each
        /// RefreshWorld.
        /// </summary>
        internal static readonly HashSet<int> ProtectedTextures = new HashSet<int>();

        /// <summary>
        /// Keyed by terrain instance id and written only the first time an id is seen, so later
        /// changes to the terrain never replace these values.
        /// </summary>
        internal static readonly Dictionary<int, TerrainOrig> TerrainOriginals = new Dictionary<int, TerrainOrig>();
        internal struct TerrainOrig
        {
            public bool DrawInstanced;
            public ShadowCastingMode Shadows;
        }
        internal static readonly List<PWS_WaterSystem> Water = new List<PWS_WaterSystem>();
        internal static readonly List<PW_Water_Control> WaterControls = new List<PW_Water_Control>();
        internal static readonly List<PW_Camera_Refraction> Refractions = new List<PW_Camera_Refraction>();

        internal static ProceduralWorldsGlobalWeather Weather;
        internal static GameManager Game;
        internal static Light SunLight;

        internal static HUD Hud;
        internal static readonly List<AwarenessIndicator> Awareness = new List<AwarenessIndicator>();
        internal static Canvas HudCanvas;
        internal static CanvasScaler HudScaler;
        /// <summary>
        /// The HUD defaults below stay in effect until RefreshHud captures real values; HudOrigId
        /// is 0 when neither a scaler nor a canvas was found.
        /// </summary>
        internal static float HudOrigScaleFactor = 1f;
        internal static Vector2 HudOrigRefRes = new Vector2(1920f, 1080f);
        internal static float HudOrigCanvasScale = 1f;
        internal static bool HudOrigCaptured;
        internal static int HudOrigId;

        /// <summary>
        /// Defaults used until CaptureBaseline succeeds; after that they change only after
        /// Invalidate clears BaselineCaptured.
        /// </summary>
        internal static float BaseSunIntensity = 1f;
        internal static float BaseAmbientIntensity = 1f;
        internal static float BaseFogDensity = 0.01f;
        internal static float BaseFogStart = 0f;
        internal static float BaseFogEnd = 300f;
        internal static bool BaselineCaptured;

        /// <summary>
        /// Starts true, so the first Refresh takes the same path as one after Invalidate.
        /// </summary>
        private static bool _dirty = true;

        /// <summary>
        /// Forces the next Refresh to re-find the cached game objects and to re-record the sun and
        /// fog baselines. The FOV bases, TerrainOriginals and the HUD originals are not reset, so
        /// the plug-in's own writes are never read back as the game's values.
        /// </summary>
        internal static void Invalidate()
        {
            _dirty = true;
            BaselineCaptured = false;
        }

        /// <summary>
        /// Resources.FindObjectsOfTypeAll returns loaded objects including inactive ones and
        /// assets, not only active scene objects. Entries that are null or fail TryCast to T are
        /// skipped. On an exception the items gathered so far are returned, and a warning is logged
        /// only with verbose logging on; a null result gives an empty list.
        /// </summary>
        private static List<T> FindAll<T>() where T : UnityEngine.Object
        {
            var list = new List<T>();
            try
            {
                var arr = UnityEngine.Resources.FindObjectsOfTypeAll(Il2CppInterop.Runtime.Il2CppType.Of<T>());
                if (arr == null) return list;
                for (int i = 0; i < arr.Length; i++)
                {
                    var o = arr[i];
                    if (o == null) continue;
                    var t = o.TryCast<T>();
                    if (t != null) list.Add(t);
                }
            }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogWarning($"FindAll<{typeof(T).Name}>: {e.Message}");
            }
            return list;
        }

        /// <summary>
        /// If any step throws, the remaining steps are skipped and _dirty stays set, so the next
        /// call clears the references again.
        /// </summary>
        internal static void Refresh()
        {
            try
            {
                // Only the references that later steps search for only while they are null are
                // reset here; the lists are cleared inside each step anyway.
                if (_dirty)
                {
                    Game = null; Weather = null; Hud = null;
                    HudCanvas = null; HudScaler = null;
                }

                // RefreshPipelines and RefreshHbao read Game before RefreshWorld looks it up, so
                // on a dirty pass the game's own pipeline and HBAO assets are added on the
                // following Refresh.
                RefreshPipelines();
                RefreshCameras();
                RefreshPostFx();
                RefreshHbao();
                RefreshWorld();
                RefreshHud();
                // Runs last so the SunLight chosen by RefreshWorld is available for the sun
                // intensity baseline.
                CaptureBaseline();
                _dirty = false;
            }
            catch (Exception e) { Plugin.L.LogError("Scan.Refresh: " + e); }
        }

        private static void RefreshPipelines()
        {
            Pipelines.Clear();
            ActivePipeline = null;
            try
            {
                var active = GraphicsSettings.renderPipelineAsset;
                if (active != null)
                {
                    var u = active.TryCast<UniversalRenderPipelineAsset>();
                    if (u != null) { ActivePipeline = u; Pipelines.Add(u); }
                }
            } catch {}

            // With the option off, Pipelines holds at most the active asset.
            if (!Cfg.PatchAllPipelineAssets.Value) return;

            // The game's four shadow-quality assets are added before the global search; the
            // Contains checks keep each asset listed once.
            if (Game != null)
            {
                AddPipe(Game.shadowQualityHighRPA);
                AddPipe(Game.shadowQualityMediumRPA);
                AddPipe(Game.shadowQualityLowRPA);
                AddPipe(Game.shadowQualityOffRPA);
            }
            foreach (var p in FindAll<UniversalRenderPipelineAsset>())
                if (!Pipelines.Contains(p)) Pipelines.Add(p);
        }

        private static void AddPipe(RenderPipelineAsset a)
        {
            if (a == null) return;
            var u = a.TryCast<UniversalRenderPipelineAsset>();
            if (u != null && !Pipelines.Contains(u)) Pipelines.Add(u);
        }

        private static void RefreshCameras()
        {
            Cameras.Clear(); CameraData.Clear(); MainCamera = null;
            try
            {
                // The buffer is sized to the current camera count, and GetAllCameras fills it with
                // the enabled cameras.
                int count = Camera.allCamerasCount;
                if (count > 0)
                {
                    var arr = new Il2CppInterop.Runtime.InteropTypes.Arrays.Il2CppReferenceArray<Camera>(count);
                    Camera.GetAllCameras(arr);
                    for (int i = 0; i < count; i++)
                    {
                        var c = arr[i];
                        if (c == null) continue;
                        Cameras.Add(c);
                        int id = c.GetInstanceID();
                        // Only the first seen FOV per camera is recorded here, so later FOV tweaks
                        // are never recorded as the base; PerFrameCamera follows the game's writes.
                        if (!BaseFov.ContainsKey(id)) BaseFov[id] = c.fieldOfView;
                        try
                        {
                            var d = c.GetComponent<UniversalAdditionalCameraData>();
                            if (d != null) CameraData.Add(d);
                        } catch {}
                    }
                }
                // Camera.main depends on the MainCamera tag; without a tagged camera, the first
                // camera in the list is used.
                MainCamera = Camera.main;
                if (MainCamera == null && Cameras.Count > 0) MainCamera = Cameras[0];
            }
            catch (Exception e) { if (Cfg.VerboseLog.Value) Plugin.L.LogWarning($"RefreshCameras: {e.Message}"); }
        }

        private static void RefreshPostFx()
        {
            Profiles.Clear(); Volumes.Clear();
            PpProfiles.Clear(); PpLayers.Clear();

            // Each Volume is kept even when it has no profile; sharedProfile is read so that no
            // per-volume profile copy is created.
            foreach (var v in FindAll<Volume>())
            {
                Volumes.Add(v);
                try
                {
                    var p = v.sharedProfile;
                    if (p != null && !Profiles.Contains(p)) Profiles.Add(p);
                } catch {}
            }

            // Also picks up loaded profiles that no found Volume references.
            if (Cfg.AggressiveVolumeSearch.Value)
                foreach (var p in FindAll<VolumeProfile>())
                    if (p != null && !Profiles.Contains(p)) Profiles.Add(p);

            foreach (var l in FindAll<PostProcessLayer>()) PpLayers.Add(l);
            foreach (var p in FindAll<PostProcessProfile>())
                if (p != null && !PpProfiles.Contains(p)) PpProfiles.Add(p);
        }

        private static void RefreshHbao()
        {
            Hbao.Clear();
            // The game's own HBAO asset goes first; the global search then adds any others once.
            if (Game != null && Game.HBAOSettingsAsset != null) Hbao.Add(Game.HBAOSettingsAsset);
            foreach (var s in FindAll<HBAORendererSettings>())
                if (!Hbao.Contains(s)) Hbao.Add(s);
        }

        private static void RefreshWorld()
        {
            Terrains.Clear(); WindZones.Clear(); Water.Clear(); WaterControls.Clear(); Refractions.Clear();

            try
            {
                // Terrains active in the scene are preferred; the fallback search can also return
                // inactive ones.
                var at = Terrain.activeTerrains;
                if (at != null)
                    for (int i = 0; i < at.Length; i++)
                        if (at[i] != null) Terrains.Add(at[i]);
            } catch {}
            if (Terrains.Count == 0)
                foreach (var t in FindAll<Terrain>()) Terrains.Add(t);

            // protect splat/holes maps
            ProtectedTextures.Clear();
            for (int i = 0; i < Terrains.Count; i++)
            {
                var t = Terrains[i];
                if (t == null) continue;
                try { int id = t.GetInstanceID();
                      if (!TerrainOriginals.ContainsKey(id))
                          TerrainOriginals[id] = new TerrainOrig { DrawInstanced = t.drawInstanced, Shadows = t.shadowCastingMode };
                } catch {}
                try
                {
                    var td = t.terrainData;
                    // continue here skips only the texture step for this terrain; its originals
                    // were already recorded above.
                    if (td == null) continue;
                    var maps = td.alphamapTextures;
                    if (maps != null) for (int j = 0; j < maps.Length; j++)
                        if (maps[j] != null) ProtectedTextures.Add(maps[j].GetInstanceID());
                    var h = td.holesTexture;
                    if (h != null) ProtectedTextures.Add(h.GetInstanceID());
                } catch {}
            }
            foreach (var w in FindAll<WindZone>()) WindZones.Add(w);
            foreach (var w in FindAll<PWS_WaterSystem>()) Water.Add(w);
            foreach (var w in FindAll<PW_Water_Control>()) WaterControls.Add(w);
            foreach (var w in FindAll<PW_Camera_Refraction>()) Refractions.Add(w);

            // Searched only while null, which after Invalidate means once per dirty pass;
            // otherwise the cached reference is kept.
            if (Game == null)
            {
                var gs = FindAll<GameManager>();
                if (gs.Count > 0) Game = gs[0];
            }
            if (Weather == null)
            {
                var ws = FindAll<ProceduralWorldsGlobalWeather>();
                if (ws.Count > 0) Weather = ws[0];
            }

            // Priority is Game.sunLight, then the weather system's sun, then the scan below.
            // Example: active directional lights of intensity 1.2 and 0.8 give the 1.2 light; with
            // equal intensities the first found wins, since the test is strictly greater.
            SunLight = null;
            try { if (Game != null) SunLight = Game.sunLight; } catch {}
            if (SunLight == null && Weather != null)
                try { SunLight = Weather.m_sunLight; } catch {}
            if (SunLight == null)
            {
                // fall back to the strongest active directional light
                float best = -1f;
                foreach (var l in FindAll<Light>())
                {
                    if (l == null || l.type != LightType.Directional) continue;
                    if (!l.isActiveAndEnabled) continue;
                    if (l.intensity > best) { best = l.intensity; SunLight = l; }
                }
            }
        }

        private static void RefreshHud()
        {
            Awareness.Clear();
            // Cached across refreshes like Game, so the HUD search runs only after Invalidate or
            // while none has been found.
            if (Hud == null)
            {
                var hs = FindAll<HUD>();
                if (hs.Count > 0) Hud = hs[0];
            }
            if (Hud == null) return;

            // The canvas comes from the HUD's parents; the scaler is taken from that canvas first,
            // otherwise from the nearest parent that has one.
            if (HudCanvas == null)
                try { HudCanvas = Hud.GetComponentInParent<Canvas>(); } catch {}
            if (HudScaler == null && HudCanvas != null)
            {
                try { HudScaler = HudCanvas.GetComponent<CanvasScaler>(); } catch {}
                if (HudScaler == null) try { HudScaler = Hud.GetComponentInParent<CanvasScaler>(); } catch {}
            }
            // Original HUD scale values are recorded once per scaler (or canvas) found, by instance
            // id, so the scaled values are never read back as vanilla. The defaults (scale 1,
            // reference 1920x1080) stay in effect when no scaler or canvas is found.
            int origId = HudScaler != null ? HudScaler.GetInstanceID() : HudCanvas != null ? HudCanvas.GetInstanceID() : 0;
            // Example: capture reads scaler A's id; if a later Refresh finds scaler B, the ids
            // differ and B's values replace the originals, while refreshes that keep finding A
            // leave them alone.
            if (!HudOrigCaptured || origId != HudOrigId)
            {
                try
                {
                    if (HudScaler != null) { HudOrigScaleFactor = HudScaler.m_ScaleFactor; HudOrigRefRes = HudScaler.m_ReferenceResolution; }
                    if (HudCanvas != null) HudOrigCanvasScale = HudCanvas.scaleFactor;
                    HudOrigCaptured = true; HudOrigId = origId;
                } catch {}
            }

            // The list is filled only when the indicators are set to be hidden; otherwise it stays
            // empty after the Clear above.
            if (!Cfg.ShowAwarenessIndicators.Value)
                foreach (var a in FindAll<AwarenessIndicator>()) Awareness.Add(a);
        }

        private static void CaptureBaseline()
        {
            // Runs once per Invalidate. If a read throws, BaselineCaptured stays false and the
            // next Refresh tries again, although fields assigned before the throw keep their new
            // values.
            if (BaselineCaptured) return;
            try
            {
                if (SunLight != null) BaseSunIntensity = SunLight.intensity;
                BaseAmbientIntensity = RenderSettings.ambientIntensity;
                BaseFogDensity = RenderSettings.fogDensity;
                BaseFogStart = RenderSettings.fogStartDistance;
                BaseFogEnd = RenderSettings.fogEndDistance;
                BaselineCaptured = true;
            }
            catch {}
        }

        /// <summary>
        /// Reads only the cached state and does not call Refresh; "no active!" means the current
        /// pipeline asset was not found as URP.
        /// </summary>
        internal static string Summary()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"---- Ungodly GFX discovery ----");
            sb.AppendLine($"  Pipeline assets : {Pipelines.Count}" + (ActivePipeline != null ? " (active found)" : " (no active!)"));
            sb.AppendLine($"  Cameras         : {Cameras.Count} ({CameraData.Count} with URP data)");
            sb.AppendLine($"  Volume profiles : {Profiles.Count} (URP integrated)");
            sb.AppendLine($"  PPv2 profiles   : {PpProfiles.Count} / layers {PpLayers.Count}");
            sb.AppendLine($"  HBAO settings   : {Hbao.Count}");
            sb.AppendLine($"  Terrains        : {Terrains.Count} ({ProtectedTextures.Count} protected textures)");
            sb.AppendLine($"  Water systems   : {Water.Count} (controls {WaterControls.Count})");
            sb.AppendLine($"  Wind zones      : {WindZones.Count}");
            sb.AppendLine($"  Weather ctrl    : {(Weather != null ? "found" : "not found")}");
            sb.AppendLine($"  GameManager     : {(Game != null ? "found" : "not found")}");
            sb.AppendLine($"  Sun light       : {(SunLight != null ? "found" : "not found")}");
            sb.AppendLine("  HUD             : " + (Hud != null ? "found" : "not found") + (HudScaler != null ? " (scaler)" : HudCanvas != null ? " (canvas)" : ""));
            sb.Append("-------------------------------");
            return sb.ToString();
        }
    }
}

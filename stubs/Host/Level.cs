// The game's level, as plain data: for the URP game its pipeline assets, cameras, volumes, post-processing profile, HBAO
// settings, terrain, wind, water, weather, sun and HUD; for the 640x360 game its screen system, display quads, CRT
// effect, interface canvases and cursor writers. Assets are made once and outlive scene changes, as in Unity.
using System.Linq;
using Framework.Managers;
using Gaia;
using Gameplay.GameControllers.Camera;
using Gameplay.UI.Widgets;
using Plugins.UltimateCRT.Scripts;
using ProcedualWorlds.WaterSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Pp = UnityEngine.Rendering.PostProcessing;

namespace Host
{
    public static class Level
    {
        static UniversalRenderPipelineAsset[] _urp;
        static VolumeProfile _global, _local;
        static Pp.PostProcessProfile _pp;
        static HBAORendererSettings _hbao;
        static Material _skybox;

        public static void Build()
        {
            if (_urp == null || _urp[0] == null) MakeAssets();
            GraphicsSettings.renderPipelineAsset = _urp[0];
            RenderSettings.skybox = _skybox;
            RenderSettings.fog = true;
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogStartDistance = 20f;
            RenderSettings.fogEndDistance = 400f;
            RenderSettings.ambientIntensity = 1f;

            // The URP game
            var sun = Add<Light>("Sun");
            sun.type = LightType.Directional;
            var gm = Add<GameManager>("GameManager");
            (gm.shadowQualityHighRPA, gm.shadowQualityMediumRPA, gm.shadowQualityLowRPA, gm.shadowQualityOffRPA) = (_urp[0], _urp[1], _urp[2], _urp[3]);
            gm.HBAOSettingsAsset = _hbao;
            gm.sunLight = sun;
            Add<ProceduralWorldsGlobalWeather>("Weather").m_sunLight = sun;
            var main = Add<Camera>("Main Camera");
            main.tag = "MainCamera";
            main.gameObject.AddComponent<UniversalAdditionalCameraData>();
            main.gameObject.AddComponent<Pp.PostProcessLayer>();
            main.gameObject.AddComponent<PW_Camera_Refraction>();
            var scope = Add<Camera>("Scope Camera");
            scope.fieldOfView = 20f;
            scope.gameObject.AddComponent<UniversalAdditionalCameraData>();
            Add<Volume>("Global Volume").sharedProfile = _global;
            Add<Volume>("Local Volume").sharedProfile = _local;
            Add<Terrain>("Terrain").terrainData = new TerrainData { name = "TerrainData", alphamapTextures = new[] { new Texture2D(512, 512) { name = "Splatmap" } } };
            Add<WindZone>("Wind Zone");
            Add<PWS_WaterSystem>("Water").gameObject.AddComponent<PW_Water_Control>();
            BuildHud();

            // The 640x360 game
            var cm = Add<CameraManager>("CameraManager");
            cm.gameQuadRenderer = Add<MeshRenderer>("Game Quad");
            cm.uiQuadRenderer = Add<MeshRenderer>("UI Quad");
            cm.gameQuadRenderer.material = new Material(Shader.Find("Unlit/Texture")) { name = "Game Quad Material" };
            cm.uiQuadRenderer.material = new Material(Shader.Find("Unlit/Transparent")) { name = "UI Quad Material" };
            var crt = cm.CrtEffect = Add<CRTEffect>("CRT");
            var scanline = crt.gameObject.AddComponent<CRTScanlineEffect>();
            crt.CRTEffectPresets.Add(new CRTEffectPreset { name = "Arcade", blurSize = 0.7f, curvatureX = 0.1f, curvatureY = 0.1f, vignetteSize = 0.3f, useScanlineEffect = true, scanlineAmount = 360f, scanlineIntensity = 0.4f });
            crt.CRTEffectPresets.Add(new CRTEffectPreset { name = "Sharp", blurSize = 0.1f, vignetteSize = 0.1f });
            crt.CRTEffectPresets[0].Load(crt, scanline);
            var sm = Add<ScreenManager>("ScreenManager");
            sm.GameCamera = Add<Camera>("Game Camera");
            sm.UICamera = Add<Camera>("UI Camera");
            sm.VirtualCamera = Add<Camera>("Virtual Camera");
            var menu = Add<Canvas>("Menu Canvas");
            var scaler = menu.gameObject.AddComponent<CanvasScaler>();
            (scaler.uiScaleMode, scaler.referenceResolution) = (CanvasScaler.ScaleMode.ScaleWithScreenSize, new Vector2(640f, 360f));
            var dialog = Add<Canvas>("Dialog Canvas");
            foreach (var c in new[] { menu, dialog }) (c.renderMode, c.worldCamera) = (RenderMode.ScreenSpaceCamera, sm.UICamera);
            Add<DebugInformation>("DebugInformation");
            Add<PlayMakerGUI>("PlayMakerGUI");
            sm.InitializeManager();
        }

        static void MakeAssets()
        {
            _urp = new[] { "High", "Medium", "Low", "Off" }.Select(q => new UniversalRenderPipelineAsset
            {
                name = "URP " + q, m_SupportsHDR = true, m_ShadowDistance = 80f, m_ShadowCascades = ShadowCascadesOption.TwoCascades,
                m_Cascade2Split = 0.25f, m_Cascade4Split = new Vector3(0.067f, 0.2f, 0.467f), m_MainLightShadowsSupported = q != "Off",
                m_MainLightRenderingMode = LightRenderingMode.PerPixel, m_AdditionalLightsRenderingMode = LightRenderingMode.PerPixel
            }).ToArray();
            _global = Profile("Global Profile", new Bloom { intensity = { m_Value = 0.6f } }, new Vignette { intensity = { m_Value = 0.3f } }, new ColorAdjustments(), new WhiteBalance(), new Tonemapping(), new LiftGammaGain(),
                new DepthOfField(), new MotionBlur(), new FilmGrain(), new ChromaticAberration(), new LensDistortion(), new PaniniProjection());
            _local = Profile("Local Profile", new Bloom(), new Vignette(), new ColorAdjustments());
            _pp = new Pp.PostProcessProfile { name = "PPv2 Profile" };
            _pp.settings.Add(new Pp.Bloom { name = "PPv2 Bloom" });
            _pp.settings.Add(new Pp.Vignette { name = "PPv2 Vignette" });
            _pp.settings.Add(new Pp.ColorGrading { name = "PPv2 ColorGrading" });
            _hbao = new HBAORendererSettings { name = "HBAO Settings" };
            _hbao.ao.radius = 0.8f;
            _hbao.ao.intensity = 1f;
            _skybox = new Material(Shader.Find("Skybox/Procedural")) { name = "Skybox" };
            _skybox.SetFloat("_Exposure", 1.3f);
            new Texture2D(1024, 1024) { name = "Rock Albedo" };
        }

        static VolumeProfile Profile(string name, params VolumeComponent[] overrides)
        {
            var p = new VolumeProfile { name = name };
            foreach (var o in overrides) { o.name = name.Split(' ')[0] + " " + o.GetType().Name; p.components.Add(o); }
            return p;
        }

        /// <summary>The HUD on its canvas: every element field gets an object of its own under the HUD.</summary>
        static void BuildHud()
        {
            var canvas = Add<Canvas>("HUD Canvas");
            canvas.gameObject.AddComponent<CanvasScaler>();
            var hud = Add<HUD>("HUD");
            hud.transform.SetParent(canvas.transform);
            foreach (var f in typeof(HUD).GetFields())
            {
                var t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(hud, Child(hud, f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(hud, Child(hud, f.Name).gameObject.AddComponent(t));
            }
            hud.objectivesText = new[] { Text(hud, "Objective 1"), Text(hud, "Objective 2") };
            hud.objectivesPrefixText = new[] { Text(hud, "Prefix 1"), Text(hud, "Prefix 2") };
            for (int i = 0; i < 4; i++) hud.damageArrows.Add(Child(hud, "Damage Arrow " + i).gameObject.AddComponent<Image>());
            Add<AwarenessIndicator>("Awareness Indicator").arrowImage = Child(hud, "Awareness Arrow").gameObject.AddComponent<Image>();
        }

        static TextMeshProUGUI Text(HUD hud, string name) => Child(hud, name).gameObject.AddComponent<TextMeshProUGUI>();

        static Transform Child(Component parent, string name)
        {
            var t = new GameObject(name).transform;
            t.SetParent(parent.transform);
            return t;
        }

        static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
    }
}

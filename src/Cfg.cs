/*
 * Declares the user-tunable settings for a graphics and HUD plugin as static BepInEx ConfigEntry
 * fields, and binds all of them in one pass. Init takes the plugin's ConfigFile and works section
 * by section. For each entry it calls Bind with a section name, a key, a default and a
 * description. Where the description carries an AcceptableValueRange or AcceptableValueList,
 * BepInEx checks stored values against it. Every field is null until Init runs, so Init has to be
 * called before anything reads an entry. After that the fields are shared, process-wide state,
 * each holding the value loaded from the file or its default when the key was absent.
 */
using BepInEx.Configuration;
using UnityEngine;

namespace UngodlyGFX;

/// <summary>
/// The class is static, so one set of entries is shared by all callers without passing an instance
/// around. There is no constructor, so the fields stay null until Init assigns them, and reading
/// .Value before then throws a NullReferenceException.
/// </summary>
internal static class Cfg
{
    /// <summary>
    /// A section name is half of each entry's identity in the config file, because Bind finds
    /// entries by section plus key. Renaming any of these strings hides values users have already
    /// saved, and the defaults come back. The zero-padded two-digit prefixes make plain string
    /// order match numeric order, so "10 - Depth of Field" sorts after "09 - Vignette" rather than
    /// right after "01 - General".
    /// </summary>
    private const string S_GEN    = "01 - General";
    private const string S_PIPE   = "02 - Render Pipeline";
    private const string S_SHAD   = "03 - Shadows";
    private const string S_LIGHT  = "04 - Lights";
    private const string S_CAM    = "05 - Camera";
    private const string S_AA     = "06 - Anti-Aliasing";
    private const string S_TONE   = "07 - Tonemapping & Color";
    private const string S_BLOOM  = "08 - Bloom";
    private const string S_VIG    = "09 - Vignette";
    private const string S_DOF    = "10 - Depth of Field";
    private const string S_MB     = "11 - Motion Blur";
    private const string S_LENS   = "12 - Lens FX";
    private const string S_GRAIN  = "13 - Film Grain";
    private const string S_HBAO   = "14 - Ambient Occlusion (HBAO)";
    private const string S_ENV    = "15 - Lighting & Ambient";
    private const string S_FOG    = "16 - Fog";
    private const string S_TERR   = "17 - Terrain & Vegetation";
    private const string S_WATER  = "18 - Water";
    private const string S_QUAL   = "19 - Quality & Textures";
    private const string S_PERF   = "20 - Performance & Frame Pacing";
    private const string S_HUD    = "21 - HUD";
    /// <summary>
    /// The Advanced section holds the entries whose descriptions warn of breakage or extra scanning
    /// cost. Its prefix 22 is the highest, so it comes last in any lexical ordering of the section
    /// names.
    /// </summary>
    private const string S_ADV    = "22 - Advanced / Unleashed";

    /// <summary>
    /// ShowHud is the plugin's own overlay toggle, stored under key "ShowHud" in the General
    /// section. It is a different entry from HudMaster, which is stored under key "ShowHUD" in the
    /// HUD section and hides the game's own interface.
    /// </summary>
    public static ConfigEntry<bool>    Enabled, PauseGameInMenu, VerboseLog, ShowHud;
    public static ConfigEntry<KeyCode> MenuKey;
    /// <summary>
    /// ApplyInterval is in seconds. BepInEx clamps it into 0.02 to 2, so a file value of 0.01 reads
    /// back as 0.02 and a value of 5 reads back as 2.
    /// </summary>
    public static ConfigEntry<float>   ApplyInterval;

    /// <summary>
    /// Field names and keys are not always the same. Msaa is stored as "MSAA", SrpBatcher as
    /// "SRPBatcher" and Hdr as "HDR". To find a setting in the config file, use the key string from
    /// Init, not the field name.
    /// </summary>
    public static ConfigEntry<bool>  PipeEnabled, Hdr, SrpBatcher, DynamicBatching, DepthTexture, OpaqueTexture, TerrainHoles;
    public static ConfigEntry<float> RenderScale;
    /// <summary>
    /// Msaa is limited to the list 1, 2, 4, 8, so 3 or 6 is not a legal stored value. Off is 1
    /// here, not 0.
    /// </summary>
    public static ConfigEntry<int>   Msaa;
    public static ConfigEntry<int>   OpaqueDownsampling;
    /// <summary>
    /// ColorGradingMode is a plain integer rather than an enum: 0 is low and 1 high dynamic range,
    /// per its description. The range 0 to 1 is its only guard.
    /// </summary>
    public static ConfigEntry<int>   ColorGradingMode;
    public static ConfigEntry<int>   ColorGradingLutSize;

    /// <summary>
    /// Which cascade split entries mean anything depends on ShadowCascades, per their descriptions.
    /// Cascade2Split applies with two cascades, and the Cascade4Split trio with four.
    /// </summary>
    public static ConfigEntry<bool>  ShadowEnabled, AdditionalShadows, SoftShadows;
    /// <summary>
    /// ShadowDistance is in metres, and the split values are fractions of it. With the 150 m
    /// default, Cascade4Split1 0.067, Split2 0.2 and Split3 0.467 put the boundaries near 10 m, 30
    /// m and 70 m. That leaves the coarsest slice covering about 70 m to 150 m.
    /// </summary>
    public static ConfigEntry<float> ShadowDistance, Cascade2Split, Cascade4Split1, Cascade4Split2, Cascade4Split3;
    /// <summary>
    /// ShadowCascades accepts only 1, 2 or 4, so three cascades cannot be stored. Both shadow
    /// resolutions are limited to the powers of two from 256 to 4096.
    /// </summary>
    public static ConfigEntry<int>   ShadowCascades, MainShadowRes, AdditionalShadowRes;
    public static ConfigEntry<float> ShadowDepthBias, ShadowNormalBias;

    /// <summary>
    /// MainLightMode and AdditionalLightMode are integer indexes whose meanings are listed in their
    /// descriptions. Their ranges differ: the main light stops at 1, while additional lights go up
    /// to 2 for per-vertex lighting.
    /// </summary>
    public static ConfigEntry<bool> LightEnabled, MixedLighting;
    public static ConfigEntry<int>  MainLightMode, AdditionalLightMode, AdditionalLightsPerObject;

    /// <summary>
    /// NearClip and FarClip use 0 as a "leave the game's value alone" marker. Both ranges start at
    /// 0, so that marker survives clamping.
    /// </summary>
    public static ConfigEntry<bool>  CamEnabled, OcclusionCulling, RenderPostProcessing, StopNaN, Dithering;
    /// <summary>
    /// Per their descriptions, FovMultiplier and FovOffset apply in a fixed order: multiplier
    /// first, then offset, then a clamp to 30 to 150 degrees. A game FOV of 60 with multiplier 1.25
    /// and offset 5 gives 60 × 1.25 + 5 = 80. A FOV of 90 with multiplier 2 and offset 30 gives
    /// 210, which the clamp cuts to 150.
    /// </summary>
    public static ConfigEntry<float> FovMultiplier, FovOffset, NearClip, FarClip;

    /// <summary>
    /// AaQuality is stored under key "SMAAQuality". Per its description it only has an effect when
    /// AaMode is 2.
    /// </summary>
    public static ConfigEntry<bool> AaEnabled;
    public static ConfigEntry<int>  AaMode, AaQuality;

    /// <summary>
    /// SeizeColor selects between two behaviours, per its description. Off adds this section's
    /// values on top of what the weather writes each frame; on replaces them outright.
    /// </summary>
    public static ConfigEntry<bool>  ColorEnabled, SeizeColor;
    public static ConfigEntry<int>   TonemapMode;
    /// <summary>
    /// The colour adjusters use different scales. PostExposure runs from -5 to 5 stops; Contrast,
    /// Saturation, Temperature and Tint from -100 to 100; HueShift from -180 to 180 degrees. Lift,
    /// gamma and gain on the next line stay within -1 to 1.
    /// </summary>
    public static ConfigEntry<float> PostExposure, Contrast, Saturation, HueShift, Temperature, Tint;
    public static ConfigEntry<float> ShadowsLift, MidtonesGamma, HighlightsGain;

    /// <summary>
    /// Bloom uses a trim-or-seize pair, per the descriptions. BloomTrim is the multiplier used
    /// while SeizeBloom is off, and BloomIntensity is the absolute value used only while it is on.
    /// </summary>
    public static ConfigEntry<bool>  BloomEnabled, SeizeBloom, BloomHQ;
    public static ConfigEntry<float> BloomTrim, BloomIntensity, BloomThreshold, BloomScatter, BloomClamp;
    /// <summary>
    /// BloomDirtIntensity defaults to 0, so the lens-dirt overlay stays off until the user raises
    /// it.
    /// </summary>
    public static ConfigEntry<float> BloomDirtIntensity;

    /// <summary>
    /// Vignette follows the same pattern. VigTrim scales the game's value while SeizeVignette is
    /// off, and VigIntensity replaces it while SeizeVignette is on.
    /// </summary>
    public static ConfigEntry<bool>  VigEnabled, SeizeVignette, VigRounded;
    public static ConfigEntry<float> VigTrim, VigIntensity, VigSmoothness;

    /// <summary>
    /// DofEnabled and DisableGameAutoDof are separate boolean entries in the same section, both
    /// defaulting to false. The game's auto-focus switch has its own key rather than hanging off
    /// the plugin's DoF switch.
    /// </summary>
    public static ConfigEntry<bool>  DofEnabled, DofHQ, DisableGameAutoDof;
    /// <summary>
    /// DofMode indexes Off, Gaussian and Bokeh. Per their descriptions, the focus, aperture,
    /// focal-length and blade entries belong to Bokeh, and the three Gauss entries to Gaussian.
    /// DofBladeCount is limited to 3 through 9.
    /// </summary>
    public static ConfigEntry<int>   DofMode, DofBladeCount;
    public static ConfigEntry<float> DofFocusDistance, DofAperture, DofFocalLength, DofBladeCurvature, DofBladeRotation;
    public static ConfigEntry<float> DofGaussStart, DofGaussEnd, DofGaussMaxRadius;

    /// <summary>
    /// Motion blur is left alone by default, because MbEnabled defaults to false.
    /// </summary>
    public static ConfigEntry<bool>  MbEnabled;
    public static ConfigEntry<int>   MbMode, MbQuality;
    public static ConfigEntry<float> MbIntensity, MbClamp;

    /// <summary>
    /// Lens effects are also off by default. Per their descriptions, a value of 0 for
    /// ChromaticAberration or PaniniDistance means no effect, and LensDistortion 0 bends nothing.
    /// </summary>
    public static ConfigEntry<bool>  LensEnabled;
    public static ConfigEntry<float> ChromaticAberration, LensDistortion, LensDistortionScale, PaniniDistance, PaniniCrop;

    public static ConfigEntry<bool>  GrainEnabled;
    public static ConfigEntry<float> GrainIntensity, GrainResponse;

    /// <summary>
    /// HbaoEnabled and HbaoOn are two different booleans. Per their descriptions, HbaoEnabled
    /// decides whether the plugin controls ambient occlusion at all, and HbaoOn is the on/off state
    /// of the effect itself.
    /// </summary>
    public static ConfigEntry<bool>  HbaoEnabled, HbaoOn, HbaoMultiBounce, HbaoTemporalFilter, HbaoColorBleed;
    /// <summary>
    /// Each integer HBAO entry indexes an option list written out in its description. The ranges 0
    /// to 1, 0 to 2 and 0 to 4 match the number of options each list has.
    /// </summary>
    public static ConfigEntry<int>   HbaoQuality, HbaoResolution, HbaoDeinterleaving, HbaoNoiseType, HbaoPerPixelNormals, HbaoVarianceClipping, HbaoBlurType;
    public static ConfigEntry<float> HbaoRadius, HbaoMaxRadiusPixels, HbaoBias, HbaoIntensity, HbaoMultiBounceInfluence;
    public static ConfigEntry<float> HbaoOffscreenSamples, HbaoMaxDistance, HbaoDistanceFalloff, HbaoBlurSharpness;
    public static ConfigEntry<float> HbaoColorBleedSaturation, HbaoColorBleedBrightnessMask;

    /// <summary>
    /// Sun, ambient and sky each have their own seize switch, so the channels can be mixed. For
    /// example, the sun can be pinned while ambient still follows the weather, scaled by
    /// AmbientTrim.
    /// </summary>
    public static ConfigEntry<bool>  EnvEnabled, SeizeSun, SeizeAmbient, SeizeSkybox;
    public static ConfigEntry<float> SunIntensityTrim, SunIntensity, SunShadowStrength;
    public static ConfigEntry<float> AmbientTrim, AmbientIntensity;
    /// <summary>
    /// SkyboxExposureTrim is the only skybox value bound. Unlike the sun and ambient channels, the
    /// skybox has no absolute counterpart alongside its trim.
    /// </summary>
    public static ConfigEntry<float> SkyboxExposureTrim;

    /// <summary>
    /// Per their descriptions, FogOn, FogMode and FogDensity are only obeyed while SeizeFog is on.
    /// FogDensityTrim is the multiplier used while it is off.
    /// </summary>
    public static ConfigEntry<bool>  FogEnabled, SeizeFog, FogOn;
    public static ConfigEntry<int>   FogMode;
    public static ConfigEntry<float> FogDensityTrim, FogDensity, FogStartTrim, FogEndTrim;

    /// <summary>
    /// The terrain distances are floats with ranges reaching 5000 m for trees and 20000 m for the
    /// basemap. MaxMeshTrees, the only count here, is an int.
    /// </summary>
    public static ConfigEntry<bool>  TerrainEnabled;
    public static ConfigEntry<float> DetailDensity, DetailDistance, TreeDistance, BillboardStart, FadeLength;
    public static ConfigEntry<int>   MaxMeshTrees;
    public static ConfigEntry<float> HeightmapPixelError, BasemapDistance;
    /// <summary>
    /// These two entries share a three-way encoding: 0 leaves the game's value alone, 1 forces off,
    /// and 2 forces on. A bool could not express the first state.
    /// </summary>
    public static ConfigEntry<int>   TerrainCastShadows, TerrainDrawInstanced;
    /// <summary>
    /// SeizeWind and WindTrim are declared beside the terrain entries because Init binds them into
    /// the terrain section, not into a wind section of their own.
    /// </summary>
    public static ConfigEntry<bool>  SeizeWind;
    public static ConfigEntry<float> WindTrim;

    /// <summary>
    /// WaterRefractionSize uses negative codes, per its description: -1 is full, -2 half and -3
    /// quarter. The list allows exactly those three values.
    /// </summary>
    public static ConfigEntry<bool>  WaterEnabled, WaterReflectionHdr, WaterReflectionMsaa, WaterReflectionShadows, WaterSkyboxOnly;
    public static ConfigEntry<int>   WaterReflectionRes, WaterRefractionSize;
    public static ConfigEntry<float> WaterReflectionDistance, WaterRefreshRate;

    /// <summary>
    /// ForceAniso and AnisoLevel work as a pair. Per its description, the 1 to 16 level only
    /// matters while forcing is on.
    /// </summary>
    public static ConfigEntry<bool>  QualEnabled, ForceAniso;
    public static ConfigEntry<int>   TextureLimit, AnisoLevel;
    public static ConfigEntry<float> MipMapBias, LodBias;

    /// <summary>
    /// VSyncCount and TargetFrameRate both reserve -1 as a special value, meaning "don't touch" and
    /// "uncapped" respectively. Each range starts at -1 so that value is accepted.
    /// </summary>
    public static ConfigEntry<bool> PerfEnabled;
    public static ConfigEntry<int>  VSyncCount, TargetFrameRate;
    public static ConfigEntry<bool> RunInBackground;

    /// <summary>
    /// Each HUD visibility toggle defaults to true, so the game's interface looks unchanged until a
    /// user switches something off. HudEnabled decides whether the plugin touches the HUD at all.
    /// </summary>
    public static ConfigEntry<bool> HudEnabled, ShowCrosshair, ShowUseCrosshair, ShowReloadProgress;
    public static ConfigEntry<bool> ShowCompass, ShowHealthPanel, ShowHealthText, ShowAmmoText, ShowGrenades;
    public static ConfigEntry<bool> ShowSquadPortraits, ShowSquadMemberInfo, ShowSquadWheel, ShowFormationIcons;
    public static ConfigEntry<bool> ShowObjectiveMarkers, ShowObjectivesList;
    public static ConfigEntry<bool> ShowEnemyIndicators, ShowAwarenessIndicators, ShowDamageArrows;
    public static ConfigEntry<bool> ShowScopeOverlay, ShowScopePillarboxes;
    public static ConfigEntry<bool> ShowInventory, ShowMessages, ShowTutorialPrompts, ShowLootableName;
    public static ConfigEntry<bool> ShowGameFpsCounter, ShowVehicleHud, ShowVehicleControls, ShowMg42Controls;
    /// <summary>
    /// HudMaster is stored under key "ShowHUD". HudScale resizes the interface as a whole, within
    /// 0.4 to 2.5, where 1.0 is the shipped size.
    /// </summary>
    public static ConfigEntry<bool> HudMaster;
    public static ConfigEntry<float> HudScale;

    /// <summary>
    /// UnleashClamps defaults to false. PatchAllPipelineAssets, ReapplyOnSceneLoad and
    /// AggressiveVolumeSearch all default to true.
    /// </summary>
    public static ConfigEntry<bool> UnleashClamps, PatchAllPipelineAssets, ReapplyOnSceneLoad;
    /// <summary>
    /// RescanInterval is in seconds, limited to 0.5 to 30, and is separate from ApplyInterval. Per
    /// their descriptions, one sets how often the scene is searched for new objects and the other
    /// how often settings are re-asserted.
    /// </summary>
    public static ConfigEntry<float> RescanInterval;
    public static ConfigEntry<bool> AggressiveVolumeSearch;

    /// <summary>
    /// Init binds every entry against the given ConfigFile, one section at a time, in the order of
    /// the section constants. Bind returns the entry holding any value already saved in the file,
    /// or creates it from the default and description when the key is absent. A file value outside
    /// a declared range is clamped by BepInEx. A null argument fails at the first Bind call.
    /// Calling Init again with another file reassigns every static field to entries from that file.
    /// </summary>
    public static void Init(ConfigFile c)
    {
        // This "Enabled" lives in "01 - General". Twenty other sections also bind a key named
        // "Enabled", and they do not collide because each is scoped by its section name. Only the
        // section-plus-key pair has to be unique.
        Enabled         = c.Bind(S_GEN, "Enabled", true,
            "Master switch for the entire plugin. Turn this off and the game renders exactly as it shipped -- nothing is touched, no cost, no risk. Useful for A/B comparisons: flip it and watch the difference.");
        // MenuKey is a Unity KeyCode entry with F7 as its default. No acceptable-value list is
        // supplied, so any KeyCode member can be stored.
        MenuKey         = c.Bind(S_GEN, "MenuKey", KeyCode.F7,
            "Key that opens and closes the in-game settings window. Pick something you don't use in combat -- F7 is the default because nothing in Deadly Dozen is bound to it.");
        PauseGameInMenu = c.Bind(S_GEN, "PauseGameInMenu", false,
            "When ON, opening the settings window freezes the game so you can tune things without being shot. When OFF, the world keeps running behind the window so you can watch effects change live. Leave OFF while dialing in bloom or fog; turn ON if you're mid-firefight and just want to fix something.");
        // Attaching the range through ConfigDescription is what lets BepInEx clamp the stored
        // value. The "MIN ... MAX" text in the description is typed by hand, so it must be updated
        // together with the AcceptableValueRange arguments whenever either changes.
        ApplyInterval   = c.Bind(S_GEN, "ApplyInterval", 0.25f, new ConfigDescription(
            "MIN 0.02  MAX 2.0 (seconds). How often the plugin re-asserts settings that the game's weather system overwrites every frame. Lower = tighter grip but slightly more CPU. 0.25 is invisible to the eye and essentially free. Only go below 0.1 if you see values drifting during heavy storms.",
            new AcceptableValueRange<float>(0.02f, 2f)));
        VerboseLog      = c.Bind(S_GEN, "VerboseLog", false,
            "Writes a detailed report to the BepInEx console -- what it found, what it patched, what it couldn't. Turn this ON if something isn't working and you want to know why. Leave OFF otherwise; it spams the log.");
        ShowHud         = c.Bind(S_GEN, "ShowHud", false,
            "Draws a small live readout in the corner: FPS, frame time, and which subsystems the plugin has hold of. Handy while you're tuning, distracting while you're playing.");

        // ---------------- Render pipeline ----------------
        PipeEnabled       = c.Bind(S_PIPE, "Enabled", true,
            "Enables the render-pipeline section below. Off = the game's own pipeline settings are left alone.");
        // RenderScale is a fraction of screen resolution, applied to each axis. At 1.5 the pixel
        // count grows by 1.5 × 1.5 = 2.25, and at 2.0 by 2 × 2 = 4. That matches the rough
        // doubling and quadrupling of GPU time quoted in its description.
        RenderScale       = c.Bind(S_PIPE, "RenderScale", 1f, new ConfigDescription(
            "MIN 0.5  MAX 2.0. The single biggest performance/quality lever there is. The game renders at this fraction of your screen resolution, then scales to fit. 1.0 = native. Below 1.0 is a huge FPS win at the cost of softness (0.75 is a good rescue setting on weak GPUs). Above 1.0 is supersampling -- razor-sharp edges and no shimmer on distant foliage, but 1.5 costs roughly double the GPU time and 2.0 costs about four times. If you have headroom, this makes the game look better than any other setting here.",
            new AcceptableValueRange<float>(0.5f, 2.0f)));
        // A list is used here rather than a range because a range of 1 to 8 would also admit 3, 5,
        // 6 and 7.
        Msaa              = c.Bind(S_PIPE, "MSAA", 1, new ConfigDescription(
            "1 = off, 2 = 2x, 4 = 4x, 8 = 8x. Hardware anti-aliasing on geometry edges. Cleans up the hard edges of buildings, fences and weapon silhouettes without blurring textures the way FXAA does. Costs memory bandwidth -- 4x is the sweet spot on modern cards, 8x is usually wasted. Note MSAA does not smooth alpha-tested foliage; that's what render scale or SMAA are for.",
            new AcceptableValueList<int>(1, 2, 4, 8)));
        // ColorGradingMode's description says HDR grading needs this entry on. Init binds the two
        // entries independently and makes no check between them.
        Hdr               = c.Bind(S_PIPE, "HDR", true,
            "Lets the renderer hold brightness values above pure white before tonemapping. This is what makes sunlight glint off metal and bloom look like light instead of grey fog. Turning it OFF saves a little memory bandwidth but flattens the whole image and breaks bloom. Keep it ON unless you're desperate.");
        SrpBatcher        = c.Bind(S_PIPE, "SRPBatcher", true,
            "Batches draw calls that share a shader, which cuts CPU overhead substantially in scenes full of similar objects -- exactly what this game's villages and forests are. Almost always a straight win. Turn OFF only if you're debugging a rendering glitch.");
        DynamicBatching   = c.Bind(S_PIPE, "DynamicBatching", false,
            "Merges small moving meshes on the CPU each frame. It was a win on old hardware; on anything modern it usually costs more CPU than it saves. Leave OFF unless you're CPU-bound on a very old machine.");
        DepthTexture      = c.Bind(S_PIPE, "DepthTexture", true,
            "Makes the scene's depth buffer available to shaders. Required by ambient occlusion, depth of field, soft particles and the water edge-foam effect. If you turn this OFF, several effects silently stop working. The plugin turns it ON automatically when you enable anything that needs it.");
        OpaqueTexture     = c.Bind(S_PIPE, "OpaqueTexture", true,
            "Takes a copy of the scene after opaque geometry so transparent shaders can read it -- this is what makes water refraction and heat-haze work. Costs one full-screen copy per frame. Turn OFF for a few free frames if you don't care about water distortion.");
        // OpaqueDownsampling stores a position from 0 to 3, in the order given in its description:
        // none, 2x bilinear, 4x box, 4x bilinear. Higher numbers mean a smaller copy.
        OpaqueDownsampling = c.Bind(S_PIPE, "OpaqueDownsampling", 1, new ConfigDescription(
            "0 = none (full resolution), 1 = 2x bilinear, 2 = 4x box, 3 = 4x bilinear. How much the opaque copy above is shrunk before transparent shaders read it. Higher numbers are cheaper but make refraction through water look chunky. 1 is a good balance; use 0 if you want crisp water and have the bandwidth.",
            new AcceptableValueRange<int>(0, 3)));
        // The range 0 to 1 makes this a two-state integer. 0 is low dynamic range and 1 high, per
        // the description.
        ColorGradingMode  = c.Bind(S_PIPE, "ColorGradingMode", 1, new ConfigDescription(
            "0 = Low Dynamic Range, 1 = High Dynamic Range. HDR grading does the color work before tonemapping, which preserves highlight detail -- sunlit snow and muzzle flashes keep their shape instead of clipping to flat white. Requires HDR above to be ON. LDR is cheaper and fine on very weak hardware.",
            new AcceptableValueRange<int>(0, 1)));
        // LUT size is clamped to 16 through 65. A file value of 128 reads back as 65, and 8 reads
        // back as 16.
        ColorGradingLutSize = c.Bind(S_PIPE, "ColorGradingLutSize", 32, new ConfigDescription(
            "MIN 16  MAX 65. Resolution of the color-grading lookup table. Low values cause visible banding in smooth gradients -- dawn skies are where you'll notice it first. 32 is the standard. 48 or 64 removes the last traces of banding for a very small cost. Values above 33 use noticeably more memory.",
            new AcceptableValueRange<int>(16, 65)));
        TerrainHoles      = c.Bind(S_PIPE, "TerrainHoles", true,
            "Allows the terrain shader to punch holes -- used for cave mouths, trenches and bunker entrances. Turning it OFF gains a fraction of a frame and can make holes render as solid ground. Leave ON.");

        // ---------------- Shadows ----------------
        ShadowEnabled     = c.Bind(S_SHAD, "Enabled", true,
            "Enables the shadow section. Off = the game's own shadow settings are left alone.");
        // Because cascade splits are fractions of this distance, raising it from 150 to 450 with
        // the default splits stretches the sharpest slice from about 10 m to about 30 m (450 ×
        // 0.067). That is the near-shadow blockiness the description warns about when the distance
        // grows alone.
        ShadowDistance    = c.Bind(S_SHAD, "ShadowDistance", 150f, new ConfigDescription(
            "MIN 10  MAX 2000 (metres). How far from the camera shadows are still drawn. The game ships with a fairly short distance, which is why distant tree lines look flat and pasted-on. Pushing this to 300-500 dramatically improves how the landscape reads at range. Costs real performance -- the shadow map has to cover more ground -- and if you raise it a long way without raising cascade count too, nearby shadows get blocky. Raise both together.",
            new AcceptableValueRange<float>(10f, 2000f)));
        // Only 1, 2 or 4 cascades are accepted. The count decides whether Cascade2Split or the
        // Cascade4Split trio below is the set that applies.
        ShadowCascades    = c.Bind(S_SHAD, "ShadowCascades", 4, new ConfigDescription(
            "1, 2 or 4. Splits the shadow map into slices so close objects get more resolution than far ones. More cascades = crisper shadows at every distance, at the cost of extra shadow-map draws. 4 is correct for an outdoor game like this. Drop to 2 if you're shadow-map bound, 1 only for very enclosed indoor missions.",
            new AcceptableValueList<int>(1, 2, 4)));
        // With the default 150 m shadow distance, 0.25 puts the two-cascade boundary at 37.5 m.
        Cascade2Split     = c.Bind(S_SHAD, "Cascade2Split", 0.25f, new ConfigDescription(
            "MIN 0.001  MAX 0.999. When cascade count is 2, this is where the near slice ends as a fraction of shadow distance. Lower = more resolution concentrated right around you. Only used when cascades = 2.",
            new AcceptableValueRange<float>(0.001f, 0.999f)));
        // Each split is clamped on its own to 0.001 to 0.999. The ranges do not tie the three
        // together, so keeping Split1 < Split2 < Split3 is up to the user, as the Split2 and
        // Split3 descriptions state.
        Cascade4Split1    = c.Bind(S_SHAD, "Cascade4Split1", 0.067f, new ConfigDescription(
            "MIN 0.001  MAX 0.999. First split point for 4-cascade mode. This governs the sharpest slice, the one covering your own weapon and the ground at your feet. Lower values make near shadows crisper but push the visible cascade seam closer to you.",
            new AcceptableValueRange<float>(0.001f, 0.999f)));
        Cascade4Split2    = c.Bind(S_SHAD, "Cascade4Split2", 0.2f, new ConfigDescription(
            "MIN 0.001  MAX 0.999. Second split point for 4-cascade mode. Covers roughly combat range. Must be larger than Split1.",
            new AcceptableValueRange<float>(0.001f, 0.999f)));
        Cascade4Split3    = c.Bind(S_SHAD, "Cascade4Split3", 0.467f, new ConfigDescription(
            "MIN 0.001  MAX 0.999. Third split point for 4-cascade mode. Everything past this is the coarse distant slice. Must be larger than Split2.",
            new AcceptableValueRange<float>(0.001f, 0.999f)));
        // The size is pixels per side. 4096 therefore holds four times the texels of 2048 (4096²
        // against 2048²), which is the VRAM and fill-rate step its description mentions.
        MainShadowRes     = c.Bind(S_SHAD, "MainLightShadowResolution", 2048, new ConfigDescription(
            "256 / 512 / 1024 / 2048 / 4096. Pixel size of the sun's shadow map. This is the difference between shadows with clean edges and shadows that look like stair-steps. 2048 is a solid default; 4096 is visibly better on foliage and costs meaningful VRAM and fill rate. Below 1024 looks rough outdoors.",
            new AcceptableValueList<int>(256, 512, 1024, 2048, 4096)));
        SoftShadows       = c.Bind(S_SHAD, "SoftShadows", true,
            "Filters shadow edges so they fade instead of ending in a hard jagged line. Costs a few percent of GPU time and is worth every bit of it outdoors. Turn OFF only if you're chasing the last few frames.");
        // Depth bias and normal bias share the range 0 to 10 with a default of 1.0. Per their
        // descriptions, raising either trades shadow acne for shadows that float away from their
        // casters.
        ShadowDepthBias   = c.Bind(S_SHAD, "ShadowDepthBias", 1f, new ConfigDescription(
            "MIN 0  MAX 10. Pushes shadows away from the surface casting them to stop a surface shadowing itself (that shimmering stripe pattern called acne). Too low = acne. Too high = shadows detach and float, leaving a bright gap at the base of walls and soldiers' feet (called peter-panning). If you raise shadow resolution you can usually lower this. 1.0 is a safe starting point.",
            new AcceptableValueRange<float>(0f, 10f)));
        ShadowNormalBias  = c.Bind(S_SHAD, "ShadowNormalBias", 1f, new ConfigDescription(
            "MIN 0  MAX 10. Same idea as depth bias, but it offsets along the surface direction instead. It fixes acne on angled surfaces with less floating than depth bias causes. Tune this before you tune depth bias.",
            new AcceptableValueRange<float>(0f, 10f)));
        AdditionalShadows = c.Bind(S_SHAD, "AdditionalLightShadows", true,
            "Lets lights other than the sun cast shadows -- lamps, fires, muzzle flashes, interior lighting. Adds a lot of atmosphere inside buildings and at night. Each shadow-casting light costs a full extra render pass, so this is expensive in lamp-heavy scenes. Turn OFF for a big win in interiors.");
        // Non-sun lights divide this one atlas between them. At 1024 with four shadowed lights in
        // view, an even split would leave each light roughly 512 × 512. That is why its
        // description links blockiness to the number of lights on screen.
        AdditionalShadowRes = c.Bind(S_SHAD, "AdditionalLightShadowResolution", 1024, new ConfigDescription(
            "256 / 512 / 1024 / 2048 / 4096. Shadow map size shared by all non-sun lights. They divide this atlas between them, so with several lights in view each one gets only a slice. 1024 is a reasonable balance; raise it if lamp shadows look blocky, lower it if interiors tank your frame rate.",
            new AcceptableValueList<int>(256, 512, 1024, 2048, 4096)));

        // ---------------- Lights ----------------
        LightEnabled          = c.Bind(S_LIGHT, "Enabled", true,
            "Enables the light-handling section below.");
        // The main light has no per-vertex option, so its range stops at 1, while
        // AdditionalLightMode runs to 2.
        MainLightMode         = c.Bind(S_LIGHT, "MainLightMode", 1, new ConfigDescription(
            "0 = Disabled, 1 = Per Pixel. The sun. Per Pixel is the only sensible choice for an outdoor game -- Disabled removes directional sunlight entirely and leaves the world lit only by ambient. Included for completeness and for stylised looks.",
            new AcceptableValueRange<int>(0, 1)));
        AdditionalLightMode   = c.Bind(S_LIGHT, "AdditionalLightMode", 1, new ConfigDescription(
            "0 = Disabled, 1 = Per Pixel, 2 = Per Vertex. How lamps, fires and flares are lit. Per Pixel looks correct and is what you want. Per Vertex is much cheaper but light pools become blocky and crawl as you move. Disabled kills all secondary lighting -- night missions become very dark.",
            new AcceptableValueRange<int>(0, 2)));
        // The limit runs from 0 to 8 lights per object. In the description's example of four
        // lights on one wall with a limit of 2, two of those lights do not light it.
        AdditionalLightsPerObject = c.Bind(S_LIGHT, "AdditionalLightsPerObject", 4, new ConfigDescription(
            "MIN 0  MAX 8. How many non-sun lights can affect a single object at once. In a room with a fire, two lamps and a muzzle flash, a limit of 2 means some of those lights simply won't light the wall. Raising it fixes popping light as you turn, at a per-object shading cost. 4 handles most scenes; 8 is for heavy interior firefights.",
            new AcceptableValueRange<int>(0, 8)));
        MixedLighting         = c.Bind(S_LIGHT, "MixedLighting", true,
            "Allows baked lightmaps and real-time lights to combine on the same surface. This is how static level geometry keeps its pre-baked bounce light while soldiers and vehicles still cast live shadows onto it. Turning it OFF makes interiors look flat and disconnected. Leave ON.");

        // ---------------- Camera ----------------
        CamEnabled        = c.Bind(S_CAM, "Enabled", true,
            "Enables the camera section below.");
        // Per its description, the multiplier applies to the game's current FOV rather than
        // replacing it, so it follows zoom. An aim-down-sights FOV of 40 with multiplier 1.5
        // becomes 60 instead of jumping to a fixed wide angle.
        FovMultiplier     = c.Bind(S_CAM, "FOVMultiplier", 1f, new ConfigDescription(
            "MIN 0.5  MAX 2.0. Scales the game's field of view. 1.0 leaves it alone. Above 1.0 widens your view, which helps enormously with situational awareness and reduces motion sickness for a lot of people, at the cost of some fish-eye distortion at the screen edges and slightly more to render. This is a multiplier, so it follows the game's own FOV changes (aiming down sights, sprinting) instead of fighting them.",
            new AcceptableValueRange<float>(0.5f, 2.0f)));
        // Per the description, the offset is added after the multiplier and the sum is clamped to
        // 30 to 150 degrees. A FOV of 70 with multiplier 1 and offset -30 gives 40. A FOV of 35
        // with the same settings would give 5, which is raised to 30.
        FovOffset         = c.Bind(S_CAM, "FOVOffset", 0f, new ConfigDescription(
            "MIN -30  MAX 30 (degrees). A flat number added to field of view after the multiplier. Use this for fine adjustment -- '+5 degrees always' -- rather than a proportional change. Applied after the multiplier, and the result is clamped to a sane 30-150 degrees.",
            new AcceptableValueRange<float>(-30f, 30f)));
        // Since 0 means "don't touch", a real override lives just above 0, up to 1 m. The
        // description suggests 0.02 to 0.05.
        NearClip          = c.Bind(S_CAM, "NearClipPlane", 0f, new ConfigDescription(
            "MIN 0  MAX 1 (metres, 0 = don't touch). The closest distance the camera will draw. Lowering it stops your own weapon and hands clipping through walls when you press up against cover. Set it too low and you lose depth-buffer precision, which shows up as z-fighting (flickering stripes) on distant surfaces. 0.02-0.05 is usually the fix. Leave at 0 to keep the game's value.",
            new AcceptableValueRange<float>(0f, 1f)));
        // FarClip uses the same zero marker as NearClip, with an upper bound of 20000 m. Depth
        // precision depends on the far-to-near ratio, and 20000 m over 0.02 m is a million to one,
        // which is the z-fighting combination the description warns of.
        FarClip           = c.Bind(S_CAM, "FarClipPlane", 0f, new ConfigDescription(
            "MIN 0  MAX 20000 (metres, 0 = don't touch). The furthest distance the camera draws. Raising it lets you see distant mountains and skylines that the game currently cuts off. Costs very little on its own, but combined with a very low near clip it worsens z-fighting. Leave at 0 to keep the game's value.",
            new AcceptableValueRange<float>(0f, 20000f)));
        OcclusionCulling  = c.Bind(S_CAM, "OcclusionCulling", true,
            "Skips drawing objects hidden behind walls. This is a large CPU and GPU saving in built-up areas and should essentially always be ON. Only turn it OFF if you see objects vanishing that shouldn't.");
        // The individual post-processing entries stay bound whatever this switch holds. Per its
        // description, turning it off removes their visible effect for the camera as a whole.
        RenderPostProcessing = c.Bind(S_CAM, "RenderPostProcessing", true,
            "Master switch for the camera's whole post-processing chain -- bloom, colour grading, vignette, depth of field, the lot. Turning it OFF is the single fastest way to see what post-processing is costing you, and gives a raw, untreated image.");
        StopNaN           = c.Bind(S_CAM, "StopNaN", true,
            "Catches corrupted pixels before they reach the screen. Without it a single bad value can smear a huge black or white blotch across the image through the bloom pass. Costs a fraction of a millisecond and prevents an ugly, hard-to-diagnose failure. Leave ON.");
        Dithering         = c.Bind(S_CAM, "Dithering", true,
            "Adds an almost invisible noise pattern to break up banding in smooth gradients -- most visible in dawn and dusk skies and in fog. Essentially free. Leave ON.");

        // ---------------- Anti-aliasing ----------------
        AaEnabled   = c.Bind(S_AA, "Enabled", true,
            "Enables plugin control of post-process anti-aliasing.");
        // Index 0 is None, so post-process anti-aliasing can be turned off here while MSAA is
        // still governed by its own entry in the pipeline section.
        AaMode      = c.Bind(S_AA, "Mode", 2, new ConfigDescription(
            "0 = None, 1 = FXAA, 2 = SMAA. This is separate from MSAA and works on the finished image. FXAA is cheap and catches everything including foliage, but softens the whole picture -- distant text and fine detail go mushy. SMAA is smarter: it finds real edges and leaves texture detail alone, for a modest extra cost. SMAA is the right default. Set to None if you're using high render scale or MSAA and want maximum sharpness.",
            new AcceptableValueRange<int>(0, 2)));
        // AaQuality only changes SMAA, so it has no effect when AaMode is 0 or 1.
        AaQuality   = c.Bind(S_AA, "SMAAQuality", 2, new ConfigDescription(
            "0 = Low, 1 = Medium, 2 = High. Only affects SMAA. High catches more edge cases -- particularly the near-horizontal edges of distant roofs and fences that shimmer as you walk. The cost difference between Low and High is small. Use High.",
            new AcceptableValueRange<int>(0, 2)));

        // ---------------- Tonemapping & color ----------------
        ColorEnabled = c.Bind(S_TONE, "Enabled", true,
            "Enables the tonemapping and colour section below.");
        // The default 2 selects ACES. The description recommends PostExposure as the compensation
        // for darker midtones. Since exposure is in stops, +0.5 multiplies brightness by 2^0.5,
        // about 1.41.
        TonemapMode  = c.Bind(S_TONE, "TonemappingMode", 2, new ConfigDescription(
            "0 = None, 1 = Neutral, 2 = ACES. How bright values above white get compressed into what your monitor can show. None clips harshly -- skies blow out to flat white. Neutral is gentle and preserves the original colours. ACES is the filmic look: deeper contrast, richer shadows, highlights that roll off like real film. ACES makes this game look dramatically more modern, though it does darken midtones, so you may want to nudge PostExposure up slightly to compensate.",
            new AcceptableValueRange<int>(0, 2)));
        // Seize defaults to false, so the weather keeps driving colour. Temperature and Tint from
        // this section are then added on top of whatever the weather writes.
        SeizeColor   = c.Bind(S_TONE, "SeizeColorChannel", false,
            "TRIM vs SEIZE. The game's weather system rewrites colour temperature, tint and colour filter every frame to sell storms and time of day. Left OFF (trim), your settings are added on top of whatever the weather is doing, so storms still feel like storms. Turned ON (seize), the plugin takes hard control and locks the weather system out of colour entirely -- you get one consistent look in every condition. Use seize if you want a deliberate cinematic grade; use trim if you like the game's dynamic weather mood.");
        // A stop is a power of two: +1 doubles and -1 halves. The full range of -5 to 5 therefore
        // spans 1/32 to 32 times the brightness.
        PostExposure = c.Bind(S_TONE, "PostExposure", 0f, new ConfigDescription(
            "MIN -5  MAX 5 (stops). Overall brightness, applied after tonemapping so it doesn't blow out highlights the way a gamma slider does. Each whole number doubles or halves the light. If ACES tonemapping makes things feel murky, +0.3 to +0.5 here is the correct fix. Free.",
            new AcceptableValueRange<float>(-5f, 5f)));
        // Contrast and Saturation share the range -100 to 100, with 0 as neutral. Their defaults
        // of 0 mean nothing changes until they are edited.
        Contrast     = c.Bind(S_TONE, "Contrast", 0f, new ConfigDescription(
            "MIN -100  MAX 100. Separation between darks and brights. Positive values give a punchier, more dramatic image and help the WW2 setting read with more weight; push too far and you lose detail in shadows, which matters when you're trying to spot a sniper in a tree line. +10 to +20 is a safe lift.",
            new AcceptableValueRange<float>(-100f, 100f)));
        Saturation   = c.Bind(S_TONE, "Saturation", 0f, new ConfigDescription(
            "MIN -100  MAX 100. Colour intensity. Negative values move toward the desaturated period-film look a lot of WW2 shooters use; -15 to -25 reads as authentic without going full black-and-white. Positive values make foliage and uniforms pop. Free.",
            new AcceptableValueRange<float>(-100f, 100f)));
        HueShift     = c.Bind(S_TONE, "HueShift", 0f, new ConfigDescription(
            "MIN -180  MAX 180 (degrees). Rotates every colour around the wheel. Small amounts (a few degrees) can warm or cool a scene subtly; large amounts are a stylistic effect and will turn grass blue. Mostly here for people who want an unusual look.",
            new AcceptableValueRange<float>(-180f, 180f)));
        Temperature  = c.Bind(S_TONE, "WhiteBalanceTemperature", 0f, new ConfigDescription(
            "MIN -100  MAX 100. Warm/cool balance. Positive pushes toward orange (golden afternoon light, dust, summer). Negative pushes toward blue (overcast, winter, dawn). This is the most effective single control for setting the mood of a mission. Respects the trim/seize toggle above.",
            new AcceptableValueRange<float>(-100f, 100f)));
        Tint         = c.Bind(S_TONE, "WhiteBalanceTint", 0f, new ConfigDescription(
            "MIN -100  MAX 100. Green/magenta balance, the other half of white balance. Negative adds green (useful for dense forest missions), positive adds magenta. Use in small amounts to correct a colour cast rather than to create one.",
            new AcceptableValueRange<float>(-100f, 100f)));
        // Per its description, this value is added to the game's own use of the same channel for
        // its brightness slider. A game lift of 0.03 with 0.02 here gives 0.05 in total.
        ShadowsLift   = c.Bind(S_TONE, "ShadowsLift", 0f, new ConfigDescription(
            "MIN -1  MAX 1. Raises or lowers the darkest parts of the image only. A small positive lift (0.02-0.05) reveals detail hiding in shadow -- genuinely useful for spotting enemies in undergrowth. Negative crushes blacks for a moodier, higher-contrast look at the cost of visibility. NOTE: the game already uses this channel for its own brightness slider, so the plugin adds to it rather than replacing it.",
            new AcceptableValueRange<float>(-1f, 1f)));
        MidtonesGamma = c.Bind(S_TONE, "MidtonesGamma", 0f, new ConfigDescription(
            "MIN -1  MAX 1. Brightens or darkens midtones without moving black or white points. This is the gentlest brightness control available -- if the image feels slightly too dark but the blacks look right, adjust this rather than exposure.",
            new AcceptableValueRange<float>(-1f, 1f)));
        HighlightsGain = c.Bind(S_TONE, "HighlightsGain", 0f, new ConfigDescription(
            "MIN -1  MAX 1. Adjusts the brightest parts only. Positive makes sunlit surfaces and sky glare more intense; negative tames blown-out skies. Pair a small positive gain with ACES tonemapping for convincing harsh daylight.",
            new AcceptableValueRange<float>(-1f, 1f)));

        // ---------------- Bloom ----------------
        BloomEnabled  = c.Bind(S_BLOOM, "Enabled", true,
            "Enables plugin control of bloom.");
        // With trim, bloom follows the weather's curves multiplied by BloomTrim: a weather
        // intensity of 1.2 with trim 0.5 becomes 0.6. With seize, BloomIntensity replaces the
        // weather's value and BloomTrim no longer applies, per the two entries' descriptions.
        SeizeBloom    = c.Bind(S_BLOOM, "SeizeBloomChannel", false,
            "TRIM vs SEIZE. The weather system drives bloom intensity from animation curves -- it swells during rain and fades at night. OFF (trim) multiplies whatever the weather asked for by your trim value, keeping that dynamic behaviour. ON (seize) locks bloom to your fixed Intensity below in all weather. Trim is recommended; seize is for when you want a guaranteed consistent look.");
        BloomTrim     = c.Bind(S_BLOOM, "BloomTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 5. Multiplier applied to the game's own bloom when SEIZE is OFF. 1.0 = unchanged. 0.5 halves the game's rather heavy bloom, which many players prefer -- it's the fastest way to clean up the hazy look without losing the effect entirely. 0 removes bloom while leaving the weather system otherwise intact. Above 2.0 gets dreamy fast.",
            new AcceptableValueRange<float>(0f, 5f)));
        // BloomIntensity is only consulted while SeizeBloom is on. Its range is 0 to 10, with a
        // default of 0.6.
        BloomIntensity = c.Bind(S_BLOOM, "BloomIntensity", 0.6f, new ConfigDescription(
            "MIN 0  MAX 10. Absolute bloom strength, used only when SEIZE is ON. This is how much bright things bleed light into their surroundings. Around 0.3-0.8 is realistic; above 2 is a heavy stylised glow. Bloom is one of the cheaper post effects, so this is mostly a taste decision rather than a performance one.",
            new AcceptableValueRange<float>(0f, 10f)));
        // Threshold runs from 0 to 10. With HDR on, scene values above 1.0 exist, so thresholds
        // above 1 are reachable and limit glow to the brightest sources.
        BloomThreshold = c.Bind(S_BLOOM, "BloomThreshold", 0.9f, new ConfigDescription(
            "MIN 0  MAX 10. How bright a pixel must be before it starts glowing. Low values make everything glow and wash the image out; high values restrict glow to genuinely bright things like the sun, muzzle flashes and fire, which looks far more convincing. If your bloom looks like fog, raise this.",
            new AcceptableValueRange<float>(0f, 10f)));
        BloomScatter   = c.Bind(S_BLOOM, "BloomScatter", 0.7f, new ConfigDescription(
            "MIN 0  MAX 1. How far the glow spreads. Low = a tight halo hugging bright objects. High = a wide soft atmospheric haze. 0.7 is a natural default. This barely affects performance.",
            new AcceptableValueRange<float>(0f, 1f)));
        // The default equals the top of the range, so out of the box the clamp sits at its loosest
        // setting. Lowering it to 8 to 64 is what the description suggests for flickering specks.
        BloomClamp     = c.Bind(S_BLOOM, "BloomClamp", 65472f, new ConfigDescription(
            "MIN 0  MAX 65472. Ceiling on how bright a single pixel can be before it contributes to bloom. Lowering it (try 8-64) stops tiny ultra-bright specks -- sun glints on water, a single hot pixel on a helmet -- from producing enormous flickering blooms. This is the fix for bloom that pops and crawls as you move.",
            new AcceptableValueRange<float>(0f, 65472f)));
        BloomHQ        = c.Bind(S_BLOOM, "HighQualityFiltering", true,
            "Uses better filtering when building the bloom. Removes the blocky, flickering artefacts you get on small bright objects at distance. Costs a little GPU time and is well worth it -- this is the difference between bloom that looks like light and bloom that looks like compression artefacts.");
        BloomDirtIntensity = c.Bind(S_BLOOM, "DirtIntensity", 0f, new ConfigDescription(
            "MIN 0  MAX 10. Strength of the lens-dirt overlay that smears across the screen when you look at something bright. It's a strong cinematic effect and a divisive one -- some find it immersive, others find it distracting in a game where you need to see clearly. 0 disables it. Only does anything if the game's profile actually has a dirt texture assigned.",
            new AcceptableValueRange<float>(0f, 10f)));

        // ---------------- Vignette ----------------
        VigEnabled     = c.Bind(S_VIG, "Enabled", true,
            "Enables plugin control of the vignette (screen-edge darkening).");
        // Trim scales the game's storm-driven vignette, and seize substitutes VigIntensity for it.
        SeizeVignette  = c.Bind(S_VIG, "SeizeVignetteChannel", false,
            "TRIM vs SEIZE. The weather system pushes vignette up during storms. OFF (trim) scales that; ON (seize) locks it to your fixed Intensity regardless of weather.");
        // Under trim, a weather vignette of 0.3 with trim 0.5 gives 0.15, and trim 0 gives
        // nothing. Trim 5 would give 1.5, above the 0 to 1 range that VigIntensity itself is
        // limited to.
        VigTrim        = c.Bind(S_VIG, "VignetteTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 5. Multiplier on the game's own vignette when SEIZE is OFF. Set to 0 to remove edge darkening entirely -- a popular change, since vignette eats visibility in your peripheral vision exactly where you're trying to spot movement.",
            new AcceptableValueRange<float>(0f, 5f)));
        VigIntensity   = c.Bind(S_VIG, "VignetteIntensity", 0.2f, new ConfigDescription(
            "MIN 0  MAX 1. Absolute darkening at the screen edges, used when SEIZE is ON. Subtle amounts (0.1-0.25) focus the eye toward the centre and feel cinematic. Above 0.5 it becomes a tunnel and actively hurts your ability to see flanking enemies.",
            new AcceptableValueRange<float>(0f, 1f)));
        // A lower bound of 0.01 rather than 0 keeps smoothness from reaching zero. The description
        // advises staying above 0.3.
        VigSmoothness  = c.Bind(S_VIG, "VignetteSmoothness", 0.4f, new ConfigDescription(
            "MIN 0.01  MAX 1. How gradually the darkening fades in. Low values give a hard-edged ring that looks artificial; high values blend softly into the image. Keep this above 0.3.",
            new AcceptableValueRange<float>(0.01f, 1f)));
        VigRounded     = c.Bind(S_VIG, "VignetteRounded", false,
            "ON makes the vignette a perfect circle regardless of your monitor shape. OFF stretches it to match your aspect ratio, which looks more natural on ultrawide displays.");

        // ---------------- Depth of field ----------------
        DofEnabled       = c.Bind(S_DOF, "Enabled", false,
            "Enables plugin control of depth of field. OFF by default because the game already runs its own automatic DoF and most players prefer a fully sharp image in a shooter.");
        // The key is spelled "DisableGameAutoDoF" with a capital F, unlike the field name. The
        // entry is bound separately from DofEnabled, with its own default of false.
        DisableGameAutoDof = c.Bind(S_DOF, "DisableGameAutoDoF", false,
            "The game has an auto-focus depth-of-field system that blurs whatever you aren't looking at. It can feel cinematic, or it can feel like your eyes won't focus -- and it costs performance. Turn this ON to shut it off completely and get a permanently sharp image. This alone recovers a few frames.");
        // The default Mode 2 selects Bokeh. Because DofEnabled defaults to false, this mode is
        // stored while plugin DoF control is still off.
        DofMode          = c.Bind(S_DOF, "Mode", 2, new ConfigDescription(
            "0 = Off, 1 = Gaussian, 2 = Bokeh. Gaussian is a cheap uniform blur for distant objects only -- fast, but it doesn't look like a camera. Bokeh simulates a real lens aperture with proper circular highlights, and looks far better, especially on point lights at night. Bokeh costs noticeably more.",
            new AcceptableValueRange<int>(0, 2)));
        // Focus distance is only used in Bokeh mode and runs from 0.1 to 500 m.
        DofFocusDistance = c.Bind(S_DOF, "FocusDistance", 10f, new ConfigDescription(
            "MIN 0.1  MAX 500 (metres). Bokeh mode only. How far away the sharp plane sits. Everything nearer or further blurs. Set this to roughly your typical engagement range or it will fight you constantly.",
            new AcceptableValueRange<float>(0.1f, 500f)));
        // Aperture is an f-number from 1 to 32. Each full stop multiplies it by about √2, so 5.6
        // to 8 to 11 is two stops, the span its description recommends.
        DofAperture      = c.Bind(S_DOF, "Aperture", 5.6f, new ConfigDescription(
            "MIN 1  MAX 32 (f-stop). Bokeh mode only. Low numbers = wide aperture = shallow focus and heavy background blur (dramatic, cinematic, and disorienting in gameplay). High numbers = nearly everything sharp. f/5.6 to f/11 keeps the effect visible without hurting playability.",
            new AcceptableValueRange<float>(1f, 32f)));
        DofFocalLength   = c.Bind(S_DOF, "FocalLength", 50f, new ConfigDescription(
            "MIN 1  MAX 300 (mm). Bokeh mode only. Longer lenses compress distance and blur backgrounds more aggressively. 50mm approximates human vision. 85mm+ gives a strong telephoto look.",
            new AcceptableValueRange<float>(1f, 300f)));
        DofBladeCount    = c.Bind(S_DOF, "BladeCount", 5, new ConfigDescription(
            "MIN 3  MAX 9. Bokeh mode only. Number of aperture blades, which sets the shape of out-of-focus highlights. 5-6 gives the pentagon/hexagon shapes of period cameras; 9 approaches a circle. Purely aesthetic, no real cost.",
            new AcceptableValueRange<int>(3, 9)));
        DofBladeCurvature = c.Bind(S_DOF, "BladeCurvature", 1f, new ConfigDescription(
            "MIN 0  MAX 1. Bokeh mode only. 0 = hard-edged polygon highlights, 1 = fully rounded. Lower values look more like vintage optics.",
            new AcceptableValueRange<float>(0f, 1f)));
        DofBladeRotation = c.Bind(S_DOF, "BladeRotation", 0f, new ConfigDescription(
            "MIN -180  MAX 180 (degrees). Bokeh mode only. Rotates the highlight shape. Cosmetic only.",
            new AcceptableValueRange<float>(-180f, 180f)));
        // The Start and End ranges are independent, so keeping End above Start is up to the user.
        // The defaults of 10 and 30 give a 20 m blur ramp.
        DofGaussStart    = c.Bind(S_DOF, "GaussianStart", 10f, new ConfigDescription(
            "MIN 0  MAX 500 (metres). Gaussian mode only. Distance at which blur begins.",
            new AcceptableValueRange<float>(0f, 500f)));
        DofGaussEnd      = c.Bind(S_DOF, "GaussianEnd", 30f, new ConfigDescription(
            "MIN 0  MAX 1000 (metres). Gaussian mode only. Distance at which blur reaches maximum. A wide gap between start and end gives a gentle falloff; a narrow gap looks like a wall of blur.",
            new AcceptableValueRange<float>(0f, 1000f)));
        DofGaussMaxRadius = c.Bind(S_DOF, "GaussianMaxRadius", 1f, new ConfigDescription(
            "MIN 0.5  MAX 1.5. Gaussian mode only. Maximum blur radius. Higher is blurrier and slightly slower.",
            new AcceptableValueRange<float>(0.5f, 1.5f)));
        DofHQ            = c.Bind(S_DOF, "HighQualitySampling", true,
            "Uses more samples for the blur. Removes the ring-shaped banding artefacts you otherwise get in heavily blurred areas. Costs GPU time; turn OFF if depth of field is hurting your frame rate.");

        // ---------------- Motion blur ----------------
        MbEnabled        = c.Bind(S_MB, "Enabled", false,
            "Enables plugin control of camera motion blur. OFF by default -- motion blur is the single most divisive effect in gaming and many players disable it on sight.");
        // Index 0 is Camera and Object and 1 is Camera Only. The default 0 is the variant that
        // also blurs moving soldiers and vehicles.
        MbMode           = c.Bind(S_MB, "Mode", 0, new ConfigDescription(
            "0 = Camera and Object, 1 = Camera Only. Camera Only blurs when you turn but leaves moving soldiers and vehicles sharp, which keeps targets readable while still smoothing camera motion. That's usually the better compromise for a shooter.",
            new AcceptableValueRange<int>(0, 1)));
        MbQuality        = c.Bind(S_MB, "Quality", 1, new ConfigDescription(
            "0 = Low, 1 = Medium, 2 = High. Sample count for the blur. Low can show visible streaking steps during fast turns; High is smooth but costs more. Medium is a fine default.",
            new AcceptableValueRange<int>(0, 2)));
        MbIntensity      = c.Bind(S_MB, "Intensity", 0.3f, new ConfigDescription(
            "MIN 0  MAX 1. Blur strength. Small amounts (0.1-0.3) smooth out fast turns and genuinely help low frame rates feel less choppy. Above 0.5 it becomes a smear that makes tracking targets hard.",
            new AcceptableValueRange<float>(0f, 1f)));
        // Clamp is a fraction of screen size. On a 1920-pixel-wide screen, the default 0.05 caps
        // blur streaks at about 96 pixels.
        MbClamp          = c.Bind(S_MB, "Clamp", 0.05f, new ConfigDescription(
            "MIN 0  MAX 0.2. Caps the maximum blur length as a fraction of screen size. Stops a very fast spin from turning the whole screen into unreadable mush. Leave low.",
            new AcceptableValueRange<float>(0f, 0.2f)));

        // ---------------- Lens effects ----------------
        LensEnabled          = c.Bind(S_LENS, "Enabled", false,
            "Enables plugin control of lens-simulation effects.");
        ChromaticAberration  = c.Bind(S_LENS, "ChromaticAberration", 0f, new ConfigDescription(
            "MIN 0  MAX 1. Splits colour toward the screen edges like a cheap lens. Small amounts (0.05-0.15) add a subtle photographic feel. Larger amounts produce visible red/blue fringing that many players find eye-straining. 0 = off, and off is a perfectly good choice.",
            new AcceptableValueRange<float>(0f, 1f)));
        LensDistortion       = c.Bind(S_LENS, "LensDistortion", 0f, new ConfigDescription(
            "MIN -1  MAX 1. Bends the image. Negative = barrel (bulges outward, wide-angle look). Positive = pincushion (pinches inward). Tiny amounts add realism; anything large distorts your aim point relative to the crosshair and is a genuine gameplay handicap.",
            new AcceptableValueRange<float>(-1f, 1f)));
        LensDistortionScale  = c.Bind(S_LENS, "LensDistortionScale", 1f, new ConfigDescription(
            "MIN 0.01  MAX 5. Zooms the image to hide the empty corners that distortion creates. If you use negative distortion and see black wedges at the corners, raise this slightly.",
            new AcceptableValueRange<float>(0.01f, 5f)));
        // 0 turns Panini off. PaniniCrop, on the next entry, concerns the edges this projection
        // introduces.
        PaniniDistance       = c.Bind(S_LENS, "PaniniProjectionDistance", 0f, new ConfigDescription(
            "MIN 0  MAX 1. Corrects the stretching you get at the edges at very wide fields of view. If you've pushed FOV up and objects at the screen edges look smeared and wrong, this fixes it. Costs a little GPU time. 0 = off.",
            new AcceptableValueRange<float>(0f, 1f)));
        PaniniCrop           = c.Bind(S_LENS, "PaniniCropToFit", 1f, new ConfigDescription(
            "MIN 0  MAX 1. How much to zoom in to hide the edges Panini projection introduces. 1 = fully cropped, no empty edges.",
            new AcceptableValueRange<float>(0f, 1f)));

        // ---------------- Grain ----------------
        GrainEnabled   = c.Bind(S_GRAIN, "Enabled", false,
            "Enables plugin control of film grain.");
        // Grain is doubly inactive by default: GrainEnabled is false and GrainIntensity is 0.
        GrainIntensity = c.Bind(S_GRAIN, "Intensity", 0f, new ConfigDescription(
            "MIN 0  MAX 1. Adds animated film grain. For a WW2 game this can be a strong period effect -- 0.1-0.25 reads as archival footage without obscuring anything. Heavy grain hides distant enemies and can look like video noise rather than film. Very cheap either way.",
            new AcceptableValueRange<float>(0f, 1f)));
        GrainResponse  = c.Bind(S_GRAIN, "Response", 0.8f, new ConfigDescription(
            "MIN 0  MAX 1. How much the grain backs off in bright areas. Real film grain is most visible in shadows and midtones, so high values here look more authentic than uniform noise across the frame.",
            new AcceptableValueRange<float>(0f, 1f)));

        // ---------------- HBAO ----------------
        HbaoEnabled        = c.Bind(S_HBAO, "Enabled", true,
            "Enables plugin control of HBAO -- the game's ambient occlusion system. The game only gives you an on/off toggle; everything below is normally inaccessible.");
        HbaoOn             = c.Bind(S_HBAO, "AmbientOcclusionOn", true,
            "Ambient occlusion darkens the creases where surfaces meet -- under eaves, inside doorways, where a soldier's boot meets the ground. Without it everything looks like it's floating and lit by a flat lamp. It is one of the highest-impact settings for making a scene feel solid and grounded.");
        // Quality runs from 0 (Lowest) to 4 (Highest), with 3 (High) as the default. Its
        // description names this as the main HBAO cost control.
        HbaoQuality        = c.Bind(S_HBAO, "Quality", 3, new ConfigDescription(
            "0 = Lowest, 1 = Low, 2 = Medium, 3 = High, 4 = Highest. Number of samples taken per pixel. Higher means smoother, more accurate shading with less noise, and costs proportionally more GPU time. This is the main HBAO performance dial. Medium is a good compromise; High looks clearly better.",
            new AcceptableValueRange<int>(0, 4)));
        HbaoResolution     = c.Bind(S_HBAO, "Resolution", 0, new ConfigDescription(
            "0 = Full, 1 = Half. Half resolution roughly halves the cost and is often barely noticeable in motion, though fine contact shadows around small objects get softer. This is the first thing to change if HBAO is too expensive.",
            new AcceptableValueRange<int>(0, 1)));
        HbaoDeinterleaving = c.Bind(S_HBAO, "Deinterleaving", 0, new ConfigDescription(
            "0 = Disabled, 1 = 2x, 2 = 4x. An optimisation that splits the AO work across interleaved buffers. It can be faster on some GPUs and slower on others, and occasionally introduces subtle patterning. Try 2x if you want more AO quality per frame; revert to 0 if you see grid artefacts.",
            new AcceptableValueRange<int>(0, 2)));
        // In this list None is at position 2, not 0, so the default 0 means Dither rather than no
        // noise.
        HbaoNoiseType      = c.Bind(S_HBAO, "NoiseType", 0, new ConfigDescription(
            "0 = Dither, 1 = Spatial Dither, 2 = None. Noise breaks up the banding that low sample counts cause. Dither is the standard. None gives clean banding-free output only at very high quality settings.",
            new AcceptableValueRange<int>(0, 2)));
        HbaoRadius         = c.Bind(S_HBAO, "Radius", 0.8f, new ConfigDescription(
            "MIN 0.05  MAX 5 (world units). How far the effect reaches looking for nearby geometry. Small radii give tight contact shadows in creases only. Large radii produce broad soft shading that makes whole buildings feel weighty, but cost more and can darken areas that shouldn't be dark. 0.5-1.2 suits this game's scale.",
            new AcceptableValueRange<float>(0.05f, 5f)));
        HbaoMaxRadiusPixels = c.Bind(S_HBAO, "MaxRadiusPixels", 128f, new ConfigDescription(
            "MIN 16  MAX 512. Caps how large the sampling radius can get on screen. Without this, surfaces very close to the camera would sample an enormous screen area and cost a fortune. Lower values are faster and stop close-up geometry from tanking your frame rate.",
            new AcceptableValueRange<float>(16f, 512f)));
        HbaoBias           = c.Bind(S_HBAO, "Bias", 0.05f, new ConfigDescription(
            "MIN 0  MAX 0.5. Ignores shading from surfaces at very shallow angles. Raising it removes the self-shadowing grime that otherwise appears on flat walls and floors. Too high and you lose real corner shading. 0.05-0.1 is normal.",
            new AcceptableValueRange<float>(0f, 0.5f)));
        HbaoIntensity      = c.Bind(S_HBAO, "Intensity", 1f, new ConfigDescription(
            "MIN 0  MAX 5. How dark the occlusion gets. 1.0 is physically reasonable. Higher values are dramatic and grimy -- which suits ruined villages -- but overdone AO looks like dirt smeared into every corner. Costs nothing extra.",
            new AcceptableValueRange<float>(0f, 5f)));
        HbaoMultiBounce    = c.Bind(S_HBAO, "MultiBounce", false,
            "Approximates light bouncing back out of occluded corners, tinted by the surface colour. Stops AO from looking like flat grey paint and makes it feel like real shadowed light. Small extra cost, noticeable quality gain on coloured surfaces like brick and foliage.");
        HbaoMultiBounceInfluence = c.Bind(S_HBAO, "MultiBounceInfluence", 1f, new ConfigDescription(
            "MIN 0  MAX 1. How strongly the multibounce tint is applied. Only used when MultiBounce is ON.",
            new AcceptableValueRange<float>(0f, 1f)));
        HbaoOffscreenSamples = c.Bind(S_HBAO, "OffscreenSamplesContribution", 0f, new ConfigDescription(
            "MIN 0  MAX 1. Screen-space AO can't see geometry outside the view, which causes shading to change as things scroll off the edge of the screen. This fakes a contribution from off-screen geometry to reduce that. Small values reduce edge flicker; large values darken screen borders artificially.",
            new AcceptableValueRange<float>(0f, 1f)));
        // Per their descriptions, MaxDistance is where AO stops, and DistanceFalloff sets how
        // gradually it fades toward that point. With the defaults of 150 and 50, the fade covers
        // the 50 m leading up to 150 m.
        HbaoMaxDistance    = c.Bind(S_HBAO, "MaxDistance", 150f, new ConfigDescription(
            "MIN 1  MAX 1000 (metres). Distance at which AO stops being applied entirely. Since AO is invisible at range anyway, lowering this is nearly free performance. 100-200 covers everything you'll notice.",
            new AcceptableValueRange<float>(1f, 1000f)));
        HbaoDistanceFalloff = c.Bind(S_HBAO, "DistanceFalloff", 50f, new ConfigDescription(
            "MIN 0  MAX 500 (metres). How gradually AO fades out as it approaches MaxDistance. A long falloff hides the cutoff; a short one can produce a visible line where AO abruptly stops.",
            new AcceptableValueRange<float>(0f, 500f)));
        // The default 2 selects the camera normals texture, which its description says needs an
        // extra render pass. 0 and 1 reconstruct normals from depth instead.
        HbaoPerPixelNormals = c.Bind(S_HBAO, "PerPixelNormals", 2, new ConfigDescription(
            "0 = Reconstruct from depth (low quality), 1 = Reconstruct (medium), 2 = Camera normals texture (high). Where surface direction comes from. The camera normals texture is most accurate and produces clean AO on detailed surfaces, but requires an extra render pass. Reconstruction is cheaper and slightly noisier on complex geometry.",
            new AcceptableValueRange<int>(0, 2)));
        HbaoTemporalFilter = c.Bind(S_HBAO, "TemporalFilter", true,
            "Blends AO across frames to remove noise and shimmer. Makes low quality settings look far better than they should, at almost no cost. The trade-off is a faint ghost trail behind fast-moving objects. Usually a clear win -- leave ON.");
        // VarianceClipping only matters with TemporalFilter on. Its values are 0 off, 1 4-tap and
        // 2 8-tap.
        HbaoVarianceClipping = c.Bind(S_HBAO, "VarianceClipping", 1, new ConfigDescription(
            "0 = Off, 1 = 4-tap, 2 = 8-tap. Reduces the ghosting that the temporal filter introduces. More taps = less ghosting, slightly more cost. Only matters when TemporalFilter is ON.",
            new AcceptableValueRange<int>(0, 2)));
        // BlurType runs from 0 (None) to 4 (Extra Wide), with 2 (Medium) as the default.
        HbaoBlurType       = c.Bind(S_HBAO, "BlurType", 2, new ConfigDescription(
            "0 = None, 1 = Narrow, 2 = Medium, 3 = Wide, 4 = Extra Wide. Smooths the AO result. Wider blurs hide noise from low sample counts but soften genuine contact shadows. If you run high Quality you can use a narrower blur and keep more detail.",
            new AcceptableValueRange<int>(0, 4)));
        HbaoBlurSharpness  = c.Bind(S_HBAO, "BlurSharpness", 8f, new ConfigDescription(
            "MIN 0  MAX 32. How strongly the blur respects edges. High values keep AO from bleeding across object boundaries -- important so shading around a soldier doesn't smear onto the wall behind him.",
            new AcceptableValueRange<float>(0f, 32f)));
        HbaoColorBleed     = c.Bind(S_HBAO, "ColorBleeding", false,
            "Bounces colour from nearby surfaces into shaded areas -- red brick tints the shadow beneath it, grass tints the shade under a bush. A convincing cheap approximation of indirect light that adds real richness outdoors. Costs extra GPU time.");
        HbaoColorBleedSaturation = c.Bind(S_HBAO, "ColorBleedingSaturation", 1f, new ConfigDescription(
            "MIN 0  MAX 4. How vivid the bounced colour is. Above about 2 it becomes an obvious stylised tint rather than subtle bounce light.",
            new AcceptableValueRange<float>(0f, 4f)));
        HbaoColorBleedBrightnessMask = c.Bind(S_HBAO, "ColorBleedingBrightnessMask", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Stops very bright surfaces from bleeding colour everywhere. Raise it if colour bleeding is producing glowing halos around sunlit surfaces.",
            new AcceptableValueRange<float>(0f, 4f)));

        // ---------------- Environment ----------------
        EnvEnabled    = c.Bind(S_ENV, "Enabled", true,
            "Enables the lighting and ambient section below.");
        // Trim is the default and multiplies the weather's animated sun intensity: 0.8 from the
        // weather with trim 1.2 gives 0.96. Seize replaces that with SunIntensity at all times of
        // day.
        SeizeSun      = c.Bind(S_ENV, "SeizeSunChannel", false,
            "TRIM vs SEIZE for the sun. The weather system animates sun colour and intensity through the day and dims it during storms. OFF (trim) multiplies that, keeping day/night and weather intact. ON (seize) pins the sun to your fixed values in all conditions -- useful if you want consistent lighting for screenshots, but it will make midnight look like noon.");
        // The sun trim ranges from 0 to 4. At 0 the multiplier removes the weather-driven sun
        // intensity entirely while trimming.
        SunIntensityTrim = c.Bind(S_ENV, "SunIntensityTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Multiplier on the sun's brightness when SEIZE is OFF. Values slightly above 1 give harsher, more contrasty daylight with stronger shadows. Below 1 gives an overcast, flatter feel. This is the safest way to brighten the game without washing out colours.",
            new AcceptableValueRange<float>(0f, 4f)));
        // SunIntensity is the absolute value used only when SeizeSun is on, from 0 to 8. That is
        // twice the top of the trim's range.
        SunIntensity  = c.Bind(S_ENV, "SunIntensity", 1f, new ConfigDescription(
            "MIN 0  MAX 8. Absolute sun brightness, used only when SEIZE is ON.",
            new AcceptableValueRange<float>(0f, 8f)));
        // SunShadowStrength is not part of a trim/seize pair and has no trim counterpart. It runs
        // from 0 to 1, where 1 is fully dark.
        SunShadowStrength = c.Bind(S_ENV, "SunShadowStrength", 1f, new ConfigDescription(
            "MIN 0  MAX 1. How dark the sun's shadows are. 1 = fully dark (light completely blocked). Lowering it to 0.7-0.85 simulates light bouncing back into shadowed areas from the sky and ground, which is physically what happens outdoors and stops shadows reading as black holes.",
            new AcceptableValueRange<float>(0f, 1f)));
        // Ambient uses the same pairing: AmbientTrim multiplies while SeizeAmbient is off, and
        // AmbientIntensity replaces while it is on.
        SeizeAmbient  = c.Bind(S_ENV, "SeizeAmbientChannel", false,
            "TRIM vs SEIZE for ambient sky light. OFF multiplies the weather system's ambient values; ON locks them to your fixed AmbientIntensity in all weather and times of day.");
        AmbientTrim   = c.Bind(S_ENV, "AmbientTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Multiplier on ambient (sky) light when SEIZE is OFF. Ambient is what fills in shadowed areas. Raising it lifts shadow detail and makes night missions playable; lowering it makes shadows deep and dangerous. This is often a better visibility fix than raising overall brightness, because it only affects the dark parts.",
            new AcceptableValueRange<float>(0f, 4f)));
        AmbientIntensity = c.Bind(S_ENV, "AmbientIntensity", 1f, new ConfigDescription(
            "MIN 0  MAX 8. Absolute ambient light level, used only when SEIZE is ON.",
            new AcceptableValueRange<float>(0f, 8f)));
        // Per its description, SeizeSkybox switches the sky between trim and lock. It sits beside
        // a single trim entry rather than a trim and an absolute value.
        SeizeSkybox   = c.Bind(S_ENV, "SeizeSkyboxChannel", false,
            "TRIM vs SEIZE for skybox exposure. The weather system drives sky brightness and atmosphere thickness through the day. OFF trims it; ON locks it.");
        SkyboxExposureTrim = c.Bind(S_ENV, "SkyboxExposureTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Multiplier on sky brightness. Above 1 gives a brighter, hazier sky that reads as hot summer daylight; below 1 gives a heavier, more oppressive overcast. Because the sky also feeds ambient light, this subtly changes the whole scene's fill light too.",
            new AcceptableValueRange<float>(0f, 4f)));

        // ---------------- Fog ----------------
        FogEnabled   = c.Bind(S_FOG, "Enabled", true,
            "Enables the fog section below.");
        // Seize hands fog over to FogOn, FogMode and FogDensity, per their descriptions. Trim
        // instead scales the weather's own fog density through FogDensityTrim.
        SeizeFog     = c.Bind(S_FOG, "SeizeFogChannel", false,
            "TRIM vs SEIZE for fog. The weather system rewrites fog colour, density and distances constantly to sell rain, snow and time of day. OFF (trim) scales what it produces, preserving that behaviour. ON (seize) takes complete control -- fog becomes exactly what you set, always. Seize is the option to use if you want to permanently clear the haze for competitive visibility.");
        FogOn        = c.Bind(S_FOG, "FogOn", true,
            "Master fog toggle, only obeyed when SEIZE is ON. Turning fog off entirely gives you maximum sight range and a small performance gain, at the cost of the atmosphere that makes these maps feel large. It also makes the distant terrain edge very obvious.");
        // The range 1 to 3 excludes 0. The numbering 1 Linear, 2 Exponential, 3 Exponential
        // Squared is the same as Unity's FogMode enum, which has no member at 0.
        FogMode      = c.Bind(S_FOG, "FogMode", 3, new ConfigDescription(
            "1 = Linear, 2 = Exponential, 3 = Exponential Squared. Only obeyed when SEIZE is ON. Linear gives precise control via start/end distances and keeps near objects perfectly clear. Exponential modes look more natural and atmospheric but fog everything slightly. ExpSquared is the most realistic.",
            new AcceptableValueRange<int>(1, 3)));
        // A weather density of 0.02 with trim 0.5 becomes 0.01. Trim 0 gives 0 while the weather
        // system keeps running everything else.
        FogDensityTrim = c.Bind(S_FOG, "FogDensityTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Multiplier on the weather system's fog density when SEIZE is OFF. This is the single most useful setting for visibility: 0.5 cuts the haze in half while keeping storms feeling like storms, and 0 gives you a nearly clear view without disabling the weather system.",
            new AcceptableValueRange<float>(0f, 4f)));
        // Exponential fog keeps e^(-density × distance) of the scene colour, so at 0.01 and 100 m
        // about 37% remains. Squared mode keeps e^(-(density × distance)²), which is also about
        // 37% at 100 m but about 78% at 50 m, against 61% in plain exponential mode.
        FogDensity   = c.Bind(S_FOG, "FogDensity", 0.01f, new ConfigDescription(
            "MIN 0  MAX 0.5. Absolute fog density for exponential modes, used only when SEIZE is ON. Small numbers matter a lot here -- 0.01 is light haze, 0.05 is thick, 0.1 is pea soup.",
            new AcceptableValueRange<float>(0f, 0.5f)));
        // Start and end are scaled separately, each within 0.1 to 10. Raising start to 2 while end
        // stays at 1 can push start past end. For example, a weather start of 300 m and end of 500
        // m become 600 and 500.
        FogStartTrim = c.Bind(S_FOG, "FogStartTrim", 1f, new ConfigDescription(
            "MIN 0.1  MAX 10. Multiplier on where linear fog begins. Values above 1 push the fog wall further away, keeping the middle distance clear so you can actually identify targets.",
            new AcceptableValueRange<float>(0.1f, 10f)));
        FogEndTrim   = c.Bind(S_FOG, "FogEndTrim", 1f, new ConfigDescription(
            "MIN 0.1  MAX 10. Multiplier on where linear fog becomes fully opaque. Raise it together with FogStartTrim to extend your effective sight range across the whole map.",
            new AcceptableValueRange<float>(0.1f, 10f)));

        // ---------------- Terrain ----------------
        TerrainEnabled  = c.Bind(S_TERR, "Enabled", true,
            "Enables the terrain and vegetation section below.");
        // GrassDensity is a fraction from 0 to 1 of full detail density. Per its description, 0
        // removes ground detail altogether.
        DetailDensity   = c.Bind(S_TERR, "GrassDensity", 1f, new ConfigDescription(
            "MIN 0  MAX 1. How much grass and ground detail is drawn. This is a significant performance cost in open fields. Lower values thin the grass out -- which is also a tactical decision, since thick grass hides prone enemies. 0 removes ground detail entirely for a large FPS gain.",
            new AcceptableValueRange<float>(0f, 1f)));
        DetailDistance  = c.Bind(S_TERR, "GrassDistance", 80f, new ConfigDescription(
            "MIN 0  MAX 500 (metres). How far away grass is still drawn. The game's default is fairly short, which produces a visible circle of grass that follows you around. Raising it to 120-200 makes fields look continuous and far more convincing, at real cost in open terrain.",
            new AcceptableValueRange<float>(0f, 500f)));
        TreeDistance    = c.Bind(S_TERR, "TreeDistance", 2000f, new ConfigDescription(
            "MIN 0  MAX 5000 (metres). How far trees are drawn at all. Raising this fills in distant hillsides that would otherwise be bare. Trees beyond the billboard distance are cheap flat cards, so this is less expensive than it sounds.",
            new AcceptableValueRange<float>(0f, 5000f)));
        // BillboardStart runs from 5 to 2000 m, defaulting to 100. Per the MaxMeshTrees
        // description, pushing it out has little effect while that cap, default 100, still limits
        // how many full 3D trees can exist.
        BillboardStart  = c.Bind(S_TERR, "TreeBillboardStart", 100f, new ConfigDescription(
            "MIN 5  MAX 2000 (metres). Distance at which full 3D trees are swapped for flat billboard cards. Pushing this out keeps trees looking solid much further away and is one of the most visible improvements you can make to a forest, but full 3D trees are far more expensive than billboards. 150-250 is a good upgrade over the default.",
            new AcceptableValueRange<float>(5f, 2000f)));
        FadeLength      = c.Bind(S_TERR, "TreeFadeLength", 15f, new ConfigDescription(
            "MIN 0  MAX 200 (metres). How gradually a 3D tree cross-fades into its billboard. Short values give a visible pop as trees change; longer values hide the transition but briefly render both forms.",
            new AcceptableValueRange<float>(0f, 200f)));
        // MaxMeshTrees is a hard cap from 0 to 10000. At 0 the cap admits no full 3D trees.
        MaxMeshTrees    = c.Bind(S_TERR, "MaxMeshTrees", 100, new ConfigDescription(
            "MIN 0  MAX 10000. Hard cap on how many full 3D trees exist at once. Acts as a safety net so dense forests can't destroy your frame rate no matter what the distance settings say. Raise it alongside TreeBillboardStart or that setting won't have much effect.",
            new AcceptableValueRange<int>(0, 10000)));
        // Lower means higher quality here. The value is allowed screen-space error in pixels, so 1
        // permits about one pixel of terrain simplification error and 200 is the coarsest allowed.
        HeightmapPixelError = c.Bind(S_TERR, "HeightmapPixelError", 5f, new ConfigDescription(
            "MIN 1  MAX 200. How much the terrain mesh is allowed to simplify itself at distance, measured in screen pixels of error. LOW values (1-5) keep distant hills and ridgelines accurately shaped and stop terrain from visibly rippling as you move; HIGH values are much cheaper but make distant terrain warp and shift. This is one of the strongest terrain quality levers -- and one of the most expensive. 5 is a solid quality setting; 1-2 is maximum fidelity.",
            new AcceptableValueRange<float>(1f, 200f)));
        // BasemapDistance runs from 0 to 20000 m, defaulting to 1000. Per its description, beyond
        // it the terrain uses one composite texture instead of blending layers.
        BasemapDistance = c.Bind(S_TERR, "BasemapDistance", 1000f, new ConfigDescription(
            "MIN 0  MAX 20000 (metres). Beyond this distance the terrain drops to a single low-resolution composite texture instead of blending its individual layers. Raising it keeps distant ground detailed and stops the obvious texture-quality boundary that sweeps across the landscape as you walk.",
            new AcceptableValueRange<float>(0f, 20000f)));
        // 0 (Auto) means the value is not written at all, per its description, which is different
        // from 1 forcing it off. That three-state need is why this is an int rather than a bool.
        TerrainCastShadows = c.Bind(S_TERR, "TerrainCastShadows", 0, new ConfigDescription(
            "0 = Auto (leave the game's own value alone), 1 = Off, 2 = On. When terrain casts shadows, hills shade valleys and ridgelines throw long shadows at dawn and dusk, which adds a lot to how the landscape reads. It costs shadow-map fill rate. Left on Auto the plugin does not touch this at all, which is the safe default because this game's terrain is driven by Complete Terrain Shader and its author chose these values deliberately.",
            new AcceptableValueRange<int>(0, 2)));
        // Defaults to 0 (Auto). Its description warns that forcing 2 can flatten terrain normals
        // when the game's terrain shader lacks an instanced path.
        TerrainDrawInstanced = c.Bind(S_TERR, "TerrainDrawInstanced", 0, new ConfigDescription(
            "0 = Auto (leave the game's own value alone), 1 = Off, 2 = On. GPU instanced terrain cuts CPU overhead considerably and is normally a win. IMPORTANT: this game renders terrain through Complete Terrain Shader (CTS), which owns the terrain material and decides instancing itself via its own profile setting. Forcing this ON overrides that decision, and if the CTS shader variant in use does not include the instanced per-pixel-normal path, terrain normals collapse to flat and the ground renders as a single evenly-lit colour with no surface detail. Leave this on Auto unless you know your terrain shader supports instancing.",
            new AcceptableValueRange<int>(0, 2)));

        // ---------------- Wind ----------------
        SeizeWind     = c.Bind(S_TERR, "SeizeWindChannel", false,
            "TRIM vs SEIZE for wind. The weather system drives wind speed to match storms, which moves grass and trees. OFF trims it; ON locks wind to your value so vegetation moves consistently.");
        // Both wind entries are bound into S_TERR despite the wind heading, so they appear under
        // "17 - Terrain & Vegetation" in the file. Moving them to another section would drop saved
        // values. WindTrim runs from 0 to 4, and 0 freezes vegetation per its description.
        WindTrim      = c.Bind(S_TERR, "WindTrim", 1f, new ConfigDescription(
            "MIN 0  MAX 4. Multiplier on wind strength. Higher values make grass and trees sway more, which looks alive but also creates movement that can mask enemy motion. 0 freezes vegetation completely.",
            new AcceptableValueRange<float>(0f, 4f)));

        // ---------------- Water ----------------
        WaterEnabled          = c.Bind(S_WATER, "Enabled", true,
            "Enables plugin control of the water system.");
        // The resolution list is powers of two from 128 to 2048. Each step up quadruples the
        // pixels in the second scene render: 512² is 262144 pixels and 1024² is 1048576.
        WaterReflectionRes    = c.Bind(S_WATER, "ReflectionResolution", 512, new ConfigDescription(
            "128 / 256 / 512 / 1024 / 2048. Resolution of the water's reflection render. Higher values give crisp, readable reflections of trees and buildings instead of a blurry smear. Water reflections render the scene a second time, so this is genuinely expensive -- 512 is a good balance, 1024 is a luxury, 2048 only if you have GPU to burn.",
            new AcceptableValueList<int>(128, 256, 512, 1024, 2048)));
        // ReflectionDistance runs from 10 to 5000 m. Per its description, shortening it reduces
        // the geometry drawn a second time.
        WaterReflectionDistance = c.Bind(S_WATER, "ReflectionDistance", 500f, new ConfigDescription(
            "MIN 10  MAX 5000 (metres). How far into the distance the reflection pass draws. Lowering it is a cheap saving because it directly reduces how much geometry gets rendered twice.",
            new AcceptableValueRange<float>(10f, 5000f)));
        WaterReflectionHdr    = c.Bind(S_WATER, "ReflectionHDR", true,
            "Lets water reflections carry high dynamic range values, so sun glare and bright sky reflect with proper intensity instead of clipping to flat white. Costs a little memory bandwidth.");
        WaterReflectionMsaa   = c.Bind(S_WATER, "ReflectionMSAA", false,
            "Anti-aliases the reflection pass. Since reflections are usually distorted by waves anyway, the benefit is small and the cost is real. Leave OFF unless the water is very still.");
        WaterReflectionShadows = c.Bind(S_WATER, "ReflectionShadows", false,
            "Renders shadows inside the reflection. Noticeably more accurate for reflected buildings and trees, and one of the more expensive water options because it means running the shadow pass twice.");
        // 0 means an update every frame. A value of 0.1 s at 60 fps refreshes the reflection
        // roughly every sixth frame.
        WaterRefreshRate      = c.Bind(S_WATER, "ReflectionRefreshRate", 0f, new ConfigDescription(
            "MIN 0  MAX 1 (seconds between updates, 0 = every frame). Updating reflections less often is a large saving. At 0.05-0.1 the lag is barely noticeable on rippling water but you reclaim real frame time. Higher values make reflections visibly lag behind as you turn.",
            new AcceptableValueRange<float>(0f, 1f)));
        WaterSkyboxOnly       = c.Bind(S_WATER, "ReflectSkyboxOnly", false,
            "Reflects only the sky, skipping all geometry. This is by far the cheapest water setting -- the second scene render disappears entirely. Water still looks decent on open lakes, but reflections of trees, buildings and shorelines vanish. A big performance option if water is hurting you.");
        // This is a list with negative codes only. 0 and positive values are not among the
        // accepted values.
        WaterRefractionSize   = c.Bind(S_WATER, "RefractionSize", -1, new ConfigDescription(
            "-1 = Full, -2 = Half, -3 = Quarter. Resolution of the see-through-water refraction grab. Lower resolutions are cheaper and make underwater detail blurrier -- which honestly reads fine as murky water and saves bandwidth.",
            new AcceptableValueList<int>(-1, -2, -3)));

        // ---------------- Quality ----------------
        QualEnabled   = c.Bind(S_QUAL, "Enabled", true,
            "Enables the global quality and texture section below.");
        // Each level halves both texture dimensions. A 2048 texture becomes 1024 at 1, 512 at 2
        // and 256 at 3, with memory falling to a quarter at each step.
        TextureLimit  = c.Bind(S_QUAL, "TextureQuality", 0, new ConfigDescription(
            "0 = Full, 1 = Half, 2 = Quarter, 3 = Eighth. How many mip levels get dropped from every texture. 0 is full quality. Each step halves texture resolution and quarters texture memory. If you're on a card with limited VRAM and getting stutter, this is the setting that fixes it -- and it costs sharpness rather than frame rate.",
            new AcceptableValueRange<int>(0, 3)));
        // Per its description, anisotropic forcing is applied only when its level changes, not on
        // every ApplyInterval tick.
        ForceAniso    = c.Bind(S_QUAL, "ForceAnisotropicFiltering", true,
            "Applies anisotropic filtering directly to every loaded texture. Anisotropic filtering keeps textures sharp when viewed at a steep angle -- roads, floors and ground stretching into the distance. Without it they blur into mud a few metres out. This is one of the best quality-per-cost settings in any game and is nearly free on modern GPUs. Applied only when the level below changes, so it costs nothing on an ongoing basis.");
        // A negative bias selects finer mips. At -1, a surface that would sample the 256-texel mip
        // samples the 512-texel mip instead.
        MipMapBias    = c.Bind(S_QUAL, "MipMapBias", 0f, new ConfigDescription(
            "MIN -2  MAX 2. Biases which mip level textures sample from. NEGATIVE values (-0.5 to -1) pull in sharper, higher-detail mips and visibly crisp up ground and wall textures at middle distance -- this is the classic trick for making an older game look modern. Go too negative (-2) and distant surfaces start to shimmer and crawl as you walk, because you are sampling detail finer than the screen can resolve. Positive values blur textures and can slightly reduce texture bandwidth. 0 leaves everything as the game intended. Applied only when this value changes.",
            new AcceptableValueRange<float>(-2f, 2f)));
        AnisoLevel    = c.Bind(S_QUAL, "AnisotropicLevel", 16, new ConfigDescription(
            "MIN 1  MAX 16. Strength of anisotropic filtering when forced on. 16x is standard and costs almost nothing. There is very little reason to use less.",
            new AcceptableValueRange<int>(1, 16)));
        // Per its description, values above 1 keep detailed models out to greater distances. At
        // 1.5, a model that would drop detail at 40 m holds it until about 60 m.
        LodBias       = c.Bind(S_QUAL, "LODBias", 1.5f, new ConfigDescription(
            "MIN 0.1  MAX 10. Controls when objects swap to simpler models. Values above 1 keep detailed models at greater distances -- 1.5 to 2.5 noticeably reduces the 'popping' as buildings and vehicles change shape while you approach, at moderate cost. Below 1 forces low-detail models in close, which is ugly but fast.",
            new AcceptableValueRange<float>(0.1f, 10f)));

        // ---------------- Performance / frame pacing ----------------
        PerfEnabled     = c.Bind(S_PERF, "Enabled", true,
            "Enables the performance and frame pacing section below.");
        // The range runs from -1 to 2. -1 leaves the game's own V-Sync option in charge; 0, 1 and
        // 2 set the refresh interval, per its description.
        VSyncCount      = c.Bind(S_PERF, "VSyncCount", -1, new ConfigDescription(
            "-1 = don't touch, 0 = off, 1 = every refresh, 2 = every second refresh. V-Sync eliminates screen tearing by matching your monitor's refresh rate, at the cost of input latency and a hard frame rate cap. Turn it OFF for the lowest possible latency if tearing doesn't bother you or you have G-Sync/FreeSync. Leave at -1 to respect the game's own option.",
            new AcceptableValueRange<int>(-1, 2)));
        // -1 means uncapped. A cap of 60 gives a frame budget of about 16.7 ms. Per its
        // description, the cap only takes effect while V-Sync is off.
        TargetFrameRate = c.Bind(S_PERF, "TargetFrameRate", -1, new ConfigDescription(
            "MIN -1  MAX 1000 (-1 = uncapped). Caps the frame rate. Capping slightly below what your system can sustain produces noticeably more consistent frame pacing than letting it fluctuate freely, and it reduces heat, fan noise and power draw. Only takes effect when V-Sync is off.",
            new AcceptableValueRange<int>(-1, 1000)));
        RunInBackground = c.Bind(S_PERF, "RunInBackground", false,
            "Keeps the game running when you alt-tab away. Handy for testing, and prevents the brief freeze some systems show on returning to the game. Costs CPU and GPU while you're doing something else.");

        // ---------------- HUD ----------------
        HudEnabled          = c.Bind(S_HUD, "Enabled", true,
            "Enables plugin control of the HUD. Off leaves every part of the interface exactly as the game draws it.");
        // HudScale is one uniform factor for the whole interface. At 0.75, a 200-pixel-wide
        // compass becomes 150 pixels wide; at 2.5 it becomes 500.
        HudScale            = c.Bind(S_HUD, "HudScale", 1f, new ConfigDescription(
            "MIN 0.4  MAX 2.5. Resizes the entire HUD -- compass, objectives, squad portraits, the health and ammo bar, crosshair, all of it -- as one. 1.0 is the game's shipped size. Below 1.0 shrinks everything, which frees up a lot of screen and suits large monitors where the default HUD feels oversized; 0.75 is a popular choice. Above 1.0 enlarges it, which helps on a TV across the room or if you find the ammo counter hard to read. This costs nothing at all -- it is a UI transform, not extra rendering.",
            new AcceptableValueRange<float>(0.4f, 2.5f)));
        // Per its description, HudMaster hides the on-foot and vehicle HUD containers. The
        // per-element toggles below are separate entries and keep their own stored values while
        // the master is off.
        HudMaster           = c.Bind(S_HUD, "ShowHUD", true,
            "Master switch for the whole interface. Turning this OFF hides both the on-foot and vehicle HUD containers for a completely clean screen -- ideal for screenshots and video capture. Screen fades and the mission win/lose overlay deliberately live outside those containers, so they still work normally with the HUD hidden and you will not miss a mission-complete screen.");
        ShowCrosshair       = c.Bind(S_HUD, "ShowCrosshair", true,
            "The centre reticle. Turning it OFF forces hip-fire aiming by feel and weapon model alignment, which is a big immersion gain and a real difficulty increase. Iron sights and scopes still work normally.");
        ShowUseCrosshair    = c.Bind(S_HUD, "ShowUseCrosshair", true,
            "The separate interact reticle that appears when you can open a door, pick something up or use equipment. Hiding this alongside the main crosshair gives a fully clean centre screen, but you lose the cue telling you an object is actually interactable.");
        ShowReloadProgress  = c.Bind(S_HUD, "ShowReloadProgress", true,
            "The circular reload timer around the crosshair. Hiding it means judging reload completion by the animation and sound instead, which is more immersive and occasionally costly.");
        // Per its description, the objective direction arrow lives on the compass, so hiding the
        // compass also removes that bearing.
        ShowCompass         = c.Bind(S_HUD, "ShowCompass", true,
            "The compass rose in the top-left, including its north and objective arrows. Hiding it forces you to navigate by terrain and landmarks. Note the objective direction arrow lives on the compass, so hiding it also removes your bearing to the current objective.");
        // Per its description, this panel holds health, ammo and grenades. With it off, the three
        // finer toggles that follow have nothing visible to show.
        ShowHealthPanel     = c.Bind(S_HUD, "ShowHealthPanel", true,
            "The whole bottom-left panel holding health, ammo and grenade counts. Turning this OFF hides all three at once. Use the individual toggles below if you only want to drop some of them.");
        ShowHealthText      = c.Bind(S_HUD, "ShowHealthNumber", true,
            "Just the health number. Hiding it while keeping ammo visible is a common middle ground: you still manage your magazine, but you judge how hurt you are from the screen effects instead of a number.");
        ShowAmmoText        = c.Bind(S_HUD, "ShowAmmoCounter", true,
            "Just the ammo counter. Hiding it means tracking your own rounds and checking the weapon manually -- a classic hardcore-mode change for a WW2 shooter.");
        ShowGrenades        = c.Bind(S_HUD, "ShowGrenadeCount", true,
            "The grenade count and its icon.");
        ShowSquadPortraits  = c.Bind(S_HUD, "ShowSquadPortraits", true,
            "The squad member portrait column on the right, with their health, stance and order icons. Hiding it reclaims a large slice of screen but removes your at-a-glance read on whether a squadmate is hurt, hidden, holding position or holding fire.");
        ShowSquadMemberInfo = c.Bind(S_HUD, "ShowSquadMemberInfo", true,
            "The pop-up panel showing a squad member's name, health and stats when you look at or select them.");
        ShowSquadWheel      = c.Bind(S_HUD, "ShowSquadWheel", true,
            "The radial order menu used to command your squad. Hiding it does not disable the commands themselves, so only turn this off if you know the wheel's layout by heart.");
        ShowFormationIcons  = c.Bind(S_HUD, "ShowFormationIcons", true,
            "The diamond and line formation indicators showing your squad's current formation.");
        // Markers and the objectives list are separate entries. Hiding the markers leaves the text
        // list visible unless ShowObjectivesList is also turned off.
        ShowObjectiveMarkers = c.Bind(S_HUD, "ShowObjectiveMarkers", true,
            "The floating numbered diamonds pinned over objective locations in the world, with their distance readouts. Turning these OFF is the single biggest change you can make to how the game feels: you navigate by the briefing and the map instead of following a waypoint, which transforms the missions from marker-chasing into actual reconnaissance. The objectives text list stays visible unless you hide that separately.");
        ShowObjectivesList  = c.Bind(S_HUD, "ShowObjectivesList", true,
            "The 'Objectives' heading and numbered task list in the top-left. Hiding it gives a much cleaner screen; you can still read your objectives from the pause menu and briefing.");
        ShowEnemyIndicators = c.Bind(S_HUD, "ShowEnemyIndicators", true,
            "Markers drawn over detected enemies. Turning these OFF is a substantial difficulty and immersion change -- you have to spot uniforms and movement yourself rather than reading a tag.");
        ShowAwarenessIndicators = c.Bind(S_HUD, "ShowAwarenessIndicators", true,
            "The alert arrows that appear as an enemy starts noticing you and fill in as their suspicion rises. This is your only warning that stealth is about to break, so hiding it makes sneaking considerably harder and much more tense.");
        ShowDamageArrows    = c.Bind(S_HUD, "ShowDamageArrows", true,
            "The directional arrows showing where incoming fire came from. Hiding them means locating threats by sound alone, which is a genuine difficulty increase and rewards a good headset.");
        ShowScopeOverlay    = c.Bind(S_HUD, "ShowScopeOverlay", true,
            "The black scope vignette drawn when aiming through a telescopic sight. Hiding it gives an unobstructed magnified view -- less authentic, but far easier to track targets through.");
        ShowScopePillarboxes = c.Bind(S_HUD, "ShowScopePillarboxes", true,
            "The black bars filling the left and right edges while scoped. Hiding these widens the scoped view on ultrawide displays where the pillarboxing is especially intrusive.");
        ShowInventory       = c.Bind(S_HUD, "ShowInventory", true,
            "The inventory strip and item icons. Hiding it does not disable the inventory itself, so you would be cycling items blind.");
        ShowMessages        = c.Bind(S_HUD, "ShowMessages", true,
            "Centre-screen status messages -- objective updates, mission events, pickup notifications.");
        ShowTutorialPrompts = c.Bind(S_HUD, "ShowTutorialPrompts", true,
            "Tutorial and control-hint text. A good first thing to turn off once you know the controls.");
        ShowLootableName    = c.Bind(S_HUD, "ShowLootableName", true,
            "The name label shown when looking at something you can pick up.");
        // The key is "ShowGameFPSCounter", spelled differently from the field name. It controls
        // the game's own readout, not the plugin overlay toggled by ShowHud in General.
        ShowGameFpsCounter  = c.Bind(S_HUD, "ShowGameFPSCounter", true,
            "The game's own built-in frame rate readout. This is separate from the plugin's HUD overlay, which has its own toggle in the General section.");
        ShowVehicleHud      = c.Bind(S_HUD, "ShowVehicleHud", true,
            "The entire vehicle interface, including vehicle health. Only visible while driving.");
        ShowVehicleControls = c.Bind(S_HUD, "ShowVehicleControlHints", true,
            "The vehicle control prompt panel that appears when you first get in. Safe to hide once you know the controls.");
        ShowMg42Controls    = c.Bind(S_HUD, "ShowMG42ControlHints", true,
            "The mounted MG42 control prompt panel.");

        // ---------------- Advanced ----------------
        UnleashClamps    = c.Bind(S_ADV, "UnleashClamps", false,
            "DANGER ZONE. Unity clamps many post-processing values to ranges its shaders were tested against. Turning this ON writes past those limits -- vignette beyond 1.0, bloom scatter beyond 1.0, saturation past the normal maximum, and so on. Some produce genuinely striking looks. Others produce flickering, black screens, or shaders that misbehave in ways that are hard to diagnose. If something breaks and this is ON, turn it OFF before reporting anything.");
        // Per its description, four pipeline assets are swapped by the game's shadow-quality
        // option. The default of true patches all four, so a swap does not drop the settings.
        PatchAllPipelineAssets = c.Bind(S_ADV, "PatchAllPipelineAssets", true,
            "Deadly Dozen ships four separate pipeline assets and swaps between them whenever you change the in-game Shadow Quality option. With this ON the plugin patches all four, so your settings survive that swap. Turning it OFF patches only the currently active one -- which means your settings will silently revert the moment a shadow quality change occurs. Leave ON.");
        // Per its description, each new level brings its own cameras, volumes, terrain and weather
        // controller. This default of true is what re-applies settings to them.
        ReapplyOnSceneLoad = c.Bind(S_ADV, "ReapplyOnSceneLoad", true,
            "Re-applies everything when a new mission loads. Necessary because each level brings its own cameras, volumes, terrain and weather controller. Leave ON.");
        // RescanInterval runs from 0.5 to 30 seconds, defaulting to 3. At 3 s, a newly spawned
        // camera can wait up to 3 s before the scan finds it.
        RescanInterval = c.Bind(S_ADV, "RescanInterval", 3f, new ConfigDescription(
            "MIN 0.5  MAX 30 (seconds). How often the plugin looks for newly spawned cameras, volumes and terrain objects. Scanning walks the scene graph, so shorter intervals cost more CPU. 3 seconds catches everything without being noticeable. Raise it if you're extremely CPU-bound.",
            new AcceptableValueRange<float>(0.5f, 30f)));
        // Per its description, searching every volume profile rather than only those on the active
        // camera is what reaches the weather system's private profile. It defaults to true.
        AggressiveVolumeSearch = c.Bind(S_ADV, "AggressiveVolumeSearch", true,
            "Searches every volume profile in the scene rather than only the ones attached to the active camera. This catches the weather system's private profile and Gaia's biome volumes, which is usually necessary for settings to actually stick. Slightly more scanning cost. Leave ON unless you're deliberately trying to affect only one volume.");
    }
}

// Stand-in for UnityEngine.Rendering.Universal: the pipeline asset, the camera data, the volume overrides and their enums.
// Plain state; the enum values follow the ints the plug-in's settings cast to them.
using UnityEngine;

namespace UnityEngine.Rendering.Universal
{
    public enum MsaaQuality { Disabled = 1, _2x = 2, _4x = 4, _8x = 8 }
    public enum Downsampling { None, _2xBilinear, _4xBox, _4xBilinear }
    public enum ColorGradingMode { LowDynamicRange, HighDynamicRange }
    public enum ShadowCascadesOption { NoCascades, TwoCascades, FourCascades }
    public enum ShadowResolution { _256 = 256, _512 = 512, _1024 = 1024, _2048 = 2048, _4096 = 4096 }
    public enum LightRenderingMode { Disabled, PerPixel, PerVertex }
    /// <summary>
    /// URP names these FastApproximateAntialiasing and SubpixelMorphologicalAntiAliasing. Only the
    /// short names exist here, though the values 0 to 2 agree.
    /// </summary>
    public enum AntialiasingMode { None, FXAA, SMAA }
    public enum AntialiasingQuality { Low, Medium, High }
    public enum TonemappingMode { None, Neutral, ACES }
    public enum DepthOfFieldMode { Off, Gaussian, Bokeh }
    /// <summary>
    /// URP declares CameraOnly first as 0 and CameraAndObjects as 1. Here the order is swapped, so
    /// an int cast to this enum picks the other mode than it would in URP.
    /// </summary>
    public enum MotionBlurMode { CameraAndObjects, CameraOnly }
    public enum MotionBlurQuality { Low, Medium, High }

    /// <summary>
    /// A new asset here starts with a zero shadow distance and with HDR, the SRP batcher and
    /// main-light shadows all off. URP's defaults are a shadow distance of 50 with those three on.
    /// </summary>
    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public float m_RenderScale = 1f, m_ShadowDistance, m_Cascade2Split, m_ShadowDepthBias, m_ShadowNormalBias;
        public MsaaQuality m_MSAA = MsaaQuality.Disabled;
        public bool m_SupportsHDR, m_UseSRPBatcher, m_SupportsDynamicBatching, m_RequireDepthTexture, m_RequireOpaqueTexture, m_SupportsTerrainHoles;
        public bool m_SoftShadowsSupported, m_MainLightShadowsSupported, m_AdditionalLightShadowsSupported, m_MixedLightingSupported;
        public Downsampling m_OpaqueDownsampling;
        public ColorGradingMode m_ColorGradingMode;
        public int m_ColorGradingLutSize = 32, m_AdditionalLightsPerObjectLimit;
        public ShadowCascadesOption m_ShadowCascades;
        public Vector3 m_Cascade4Split;
        public ShadowResolution m_MainLightShadowmapResolution = ShadowResolution._2048, m_AdditionalLightsShadowmapResolution = ShadowResolution._1024;
        public LightRenderingMode m_MainLightRenderingMode, m_AdditionalLightsRenderingMode;
    }

    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public AntialiasingMode m_Antialiasing;
        public AntialiasingQuality m_AntialiasingQuality;
        public bool m_RenderPostProcessing, m_StopNaN, m_Dithering, m_RenderShadows = true;
    }

    public class TonemappingModeParameter(TonemappingMode value, bool overrideState = false) : VolumeParameter<TonemappingMode>(value, overrideState);
    public class DepthOfFieldModeParameter(DepthOfFieldMode value, bool overrideState = false) : VolumeParameter<DepthOfFieldMode>(value, overrideState);
    public class MotionBlurModeParameter(MotionBlurMode value, bool overrideState = false) : VolumeParameter<MotionBlurMode>(value, overrideState);
    public class MotionBlurQualityParameter(MotionBlurQuality value, bool overrideState = false) : VolumeParameter<MotionBlurQuality>(value, overrideState);

    public class Bloom : VolumeComponent
    {
        public MinFloatParameter threshold = new(0.9f, 0f), intensity = new(0f, 0f), clamp = new(65472f, 0f), dirtIntensity = new(0f, 0f);
        public ClampedFloatParameter scatter = new(0.7f, 0f, 1f);
        public BoolParameter highQualityFiltering = new(false);
    }

    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter intensity = new(0f, 0f, 1f), smoothness = new(0.2f, 0.01f, 1f);
        public BoolParameter rounded = new(false);
    }

    public class ColorAdjustments : VolumeComponent
    {
        public FloatParameter postExposure = new(0f);
        public ClampedFloatParameter contrast = new(0f, -100f, 100f), saturation = new(0f, -100f, 100f), hueShift = new(0f, -180f, 180f);
    }

    public class WhiteBalance : VolumeComponent
    {
        public ClampedFloatParameter temperature = new(0f, -100f, 100f), tint = new(0f, -100f, 100f);
    }

    public class Tonemapping : VolumeComponent
    {
        public TonemappingModeParameter mode = new(TonemappingMode.None);
    }

    public class LiftGammaGain : VolumeComponent
    {
        public Vector4Parameter lift = new(new Vector4(1f, 1f, 1f, 0f)), gamma = new(new Vector4(1f, 1f, 1f, 0f)), gain = new(new Vector4(1f, 1f, 1f, 0f));
    }

    public class DepthOfField : VolumeComponent
    {
        public DepthOfFieldModeParameter mode = new(DepthOfFieldMode.Off);
        public MinFloatParameter focusDistance = new(10f, 0.1f), gaussianStart = new(10f, 0f), gaussianEnd = new(30f, 0f);
        public ClampedFloatParameter aperture = new(5.6f, 1f, 32f), focalLength = new(50f, 1f, 300f), bladeCurvature = new(1f, 0f, 1f),
            bladeRotation = new(0f, -180f, 180f), gaussianMaxRadius = new(1f, 0.5f, 1.5f);
        public ClampedIntParameter bladeCount = new(5, 3, 9);
        public BoolParameter highQualitySampling = new(false);
    }

    public class MotionBlur : VolumeComponent
    {
        public MotionBlurModeParameter mode = new(MotionBlurMode.CameraOnly);
        public MotionBlurQualityParameter quality = new(MotionBlurQuality.Low);
        public ClampedFloatParameter intensity = new(0f, 0f, 1f), clamp = new(0.05f, 0f, 0.2f);
    }

    public class FilmGrain : VolumeComponent
    {
        public ClampedFloatParameter intensity = new(0f, 0f, 1f), response = new(0.8f, 0f, 1f);
    }

    public class ChromaticAberration : VolumeComponent
    {
        public ClampedFloatParameter intensity = new(0f, 0f, 1f);
    }

    public class LensDistortion : VolumeComponent
    {
        public ClampedFloatParameter intensity = new(0f, -1f, 1f), scale = new(1f, 0.01f, 5f);
    }

    public class PaniniProjection : VolumeComponent
    {
        public ClampedFloatParameter distance = new(0f, 0f, 1f), cropToFit = new(1f, 0f, 1f);
    }
}

// Stand-in for the HBAO ambient-occlusion renderer feature: its settings asset, whose sections are structs, and the
// feature's enums (values follow the ints of the plug-in's settings). Plain state.
using UnityEngine;

public class HBAORendererFeature : ScriptableObject
{
    public enum Quality { Lowest, Low, Medium, High, Highest }
    public enum Resolution { Full, Half }
    public enum Deinterleaving { Disabled, _2x, _4x }
    public enum NoiseType { Dither, SpatialDither, None }
    public enum DebugMode { Disabled }
    public enum PerPixelNormals { ReconstructLow, ReconstructMedium, Camera }
    public enum VarianceClipping { Off, _4Tap, _8Tap }
    public enum BlurType { None, Narrow, Medium, Wide, ExtraWide }
}

public class HBAORendererSettings : ScriptableObject
{
    public struct GeneralSettings
    {
        public bool enable;
        public HBAORendererFeature.Quality quality;
        public HBAORendererFeature.Resolution resolution;
        public HBAORendererFeature.Deinterleaving deinterleaving;
        public HBAORendererFeature.NoiseType noiseType;
        public HBAORendererFeature.DebugMode debugMode;
    }

    public struct AOSettings
    {
        public float radius, maxRadiusPixels, bias, intensity, multiBounceInfluence, offscreenSamplesContribution, maxDistance, distanceFalloff;
        public bool useMultiBounce;
        public HBAORendererFeature.PerPixelNormals perPixelNormals;
    }

    public struct TemporalFilterSettings
    {
        public bool enabled;
        public HBAORendererFeature.VarianceClipping varianceClipping;
    }

    public struct BlurSettings
    {
        public HBAORendererFeature.BlurType type;
        public float sharpness;
    }

    public struct ColorBleedingSettings
    {
        public bool enabled;
        public float saturation, brightnessMask;
    }

    public GeneralSettings general;
    public AOSettings ao;
    public TemporalFilterSettings temporalFilter;
    public BlurSettings blur;
    public ColorBleedingSettings colorBleeding;
}

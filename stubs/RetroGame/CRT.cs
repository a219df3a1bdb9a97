// Stand-in for the 640x360 game's CRT post effect: the effect and scanline components with the fields the plug-in
// writes, and the shipped presets the effect lists. Nothing is drawn; the fields are plain state.
using System;
using UnityEngine;

namespace Plugins.UltimateCRT.Scripts
{
    public class CRTEffect : MonoBehaviour
    {
        public enum Preset { Default, Custom }

        public Preset predefinedModel;
        public Il2CppSystem.Collections.Generic.List<CRTEffectPreset> CRTEffectPresets = new Il2CppSystem.Collections.Generic.List<CRTEffectPreset>();
        public float blurSize, blurStrength, bleedingSize, bleedingStrength, chromaticAberrationOffset;
        public float RGBMaskIntensivity, RGBMaskStrength, RGBMaskBleeding, colorNoiseStrength, whiteNoiseStrength;
        /// <summary>The plug-in writes its own FxNoiseMode / FxMaskMode values here, so these hold any enum.</summary>
        public Enum colorNoiseMode, whiteNoiseMode, maskMode;
        public float brightness, contrast, saturation;
        public Color darkestLevel = Color.black, brightestLevel = Color.white, darkestColor = Color.black, brightestColor = Color.white;
        public float interferenceWidth, interferenceSpeed, interferenceStrength, interferenceSplit;
        public float maskStrength, curvatureX, curvatureY, overscan, vignetteSize, vignetteStrength;
        public bool useScanlineEffect;
    }

    public class CRTScanlineEffect : MonoBehaviour
    {
        public float scanlineAmount, scanlineEffectResolution, scanlineGamma, scanlineMonitorGamma, scanlineBrightness;
        public float scanlineIntensity, scanlineOverscan, scanlineCornerSize;
    }

    /// <summary>One shipped look; Load copies its values into the effect and the scanline pass.</summary>
    public class CRTEffectPreset : ScriptableObject
    {
        public CRTEffect.Preset predefinedModel;
        public float blurSize, bleedingSize, chromaticAberrationOffset, curvatureX, curvatureY, vignetteSize, vignetteStrength;
        public bool useScanlineEffect;
        public float scanlineAmount, scanlineIntensity;

        public void Load(CRTEffect crt, CRTScanlineEffect scanline)
        {
            crt.predefinedModel = predefinedModel;
            crt.blurSize = blurSize;
            crt.bleedingSize = bleedingSize;
            crt.chromaticAberrationOffset = chromaticAberrationOffset;
            crt.curvatureX = curvatureX;
            crt.curvatureY = curvatureY;
            crt.vignetteSize = vignetteSize;
            crt.vignetteStrength = vignetteStrength;
            crt.useScanlineEffect = useScanlineEffect;
            if (scanline == null) return;
            scanline.enabled = useScanlineEffect;
            scanline.scanlineAmount = scanlineAmount;
            scanline.scanlineIntensity = scanlineIntensity;
        }
    }
}

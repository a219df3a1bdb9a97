// Half A's rules: TrimCh adoption, Unleash past a clamp, rising cascade splits, HudCtl re-showing only what it hid, Cfg's ranges and lists, unload.
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UngodlyGFX;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives half A's classes directly in this process, with no host run. Each test binds config
    /// text through Fresh.Bind and then checks the objects the apply pass wrote.
    /// </summary>
    public class HalfARuleTests
    {
        /// <summary>
        /// One full pass in this order: drop and rebuild the scan so objects a test has just
        /// created are found, clear the trim memory, apply every setting, then run the per-frame
        /// trim once.
        /// </summary>
        static void ApplyOnce() { Scan.Invalidate(); Scan.Refresh(); Apply.ResetTrims(); Apply.All(); Apply.PerFrameTrim(); }

        [Fact]
        public void TrimChKeepsItsOwnWriteAndAdoptsAnOutsideValue()
        {
            var t = new TrimCh();
            // 60 × 1.5 gives 90, and fed its own 90 back it holds 90 instead of compounding to
            // 135. A 100 it did not write is taken as the new base, giving 150.
            Assert.Equal(90f, t.Step(60f, 1.5f));
            Assert.Equal(90f, t.Step(90f, 1.5f));
            Assert.Equal(150f, t.Step(100f, 1.5f));
        }

        [Theory]
        [InlineData("true", 1.5f)]
        [InlineData("false", 1f)]
        public void UnleashWritesPastTheClamp(string unleash, float expected)
        {
            // Vignette intensity 0.3 with trim 5 gives 1.5, which is kept only when the clamps are
            // unleashed; otherwise it stops at 1.
            Fresh.Bind("[22 - Advanced / Unleashed]\nUnleashClamps = " + unleash + "\n[09 - Vignette]\nVignetteTrim = 5");
            var v = new Vignette { intensity = { m_Value = 0.3f } };
            new GameObject("Volume").AddComponent<Volume>().sharedProfile = new VolumeProfile { components = { v } };
            ApplyOnce();
            Assert.Equal(expected, v.intensity.m_Value, 4);
        }

        [Theory]
        [InlineData("0.5", "0.3", "0.2", 0.5f, 0.501f, 0.502f)]
        [InlineData("0.999", "0.999", "0.999", 0.997f, 0.998f, 0.999f)]
        public void CascadeSplitsKeepRising(string a, string b, string c, float x, float y, float z)
        {
            // Splits that fall or tie are moved to keep rising, so 0.5, 0.3, 0.2 become 0.5,
            // 0.501, 0.502. Three splits at 0.999 step down to 0.997, 0.998, 0.999, so the last
            // one keeps its value.
            Fresh.Bind($"[03 - Shadows]\nCascade4Split1 = {a}\nCascade4Split2 = {b}\nCascade4Split3 = {c}");
            var asset = new UniversalRenderPipelineAsset();
            GraphicsSettings.renderPipelineAsset = asset;
            ApplyOnce();
            Assert.Equal((x, y, z), (asset.m_Cascade4Split.x, asset.m_Cascade4Split.y, asset.m_Cascade4Split.z));
        }

        [Fact]
        public void HudShowsAgainOnlyWhatItHid()
        {
            Fresh.Bind("[21 - HUD]\nShowGrenadeCount = false\nShowScopeOverlay = false");
            var hud = new GameObject("HUD").AddComponent<HUD>();
            hud.grenadesText = new GameObject("t").AddComponent<TextMeshProUGUI>();
            hud.grenadesImage = new GameObject("i").AddComponent<Image>();
            hud.ammoText = new GameObject("a").AddComponent<TextMeshProUGUI>();
            // Ammo text is turned off by the game and not named in the config, so showing things
            // again must not turn it on.
            hud.ammoText.enabled = false;
            // The game had the scope overlay off before it was hidden here.
            hud.scopeOverlayObject = new GameObject("s");
            hud.scopeOverlayObject.SetActive(false);
            ApplyOnce();
            HudCtl.ApplyVisibility();
            Assert.False(hud.grenadesText.enabled || hud.grenadesImage.enabled);
            Cfg.ShowGrenades.Value = Cfg.ShowScopeOverlay.Value = true;
            HudCtl.ApplyVisibility();
            Assert.True(hud.grenadesText.enabled && hud.grenadesImage.enabled);
            Assert.False(hud.ammoText.enabled || hud.scopeOverlayObject.activeSelf);
        }

        [Fact]
        public void ConfigClampsRangesFallsBackOutsideListsAndRoundTrips()
        {
            var file = Fresh.Bind("[01 - General]\nMenuKey = F8\n[02 - Render Pipeline]\nRenderScale = 3\nMSAA = 3");
            // RenderScale 3 is clamped to 2, and MSAA 3, which is not an allowed value, falls back
            // to 1; F8 is read as a key code.
            Assert.Equal((KeyCode.F8, 2f, 1), (Cfg.MenuKey.Value, Cfg.RenderScale.Value, Cfg.Msaa.Value));
            // A set is saved at once, as the loader does, and a new binding reads it back.
            Cfg.HudScale.Value = 1.7f;
            Cfg.Init(new BepInEx.Configuration.ConfigFile(file.ConfigFilePath));
            Assert.Equal(1.7f, Cfg.HudScale.Value);
            Assert.Contains("MenuKey = F8", File.ReadAllText(file.ConfigFilePath));
        }

        [Fact]
        public void UnloadDestroysTheHostObject()
        {
            Fresh.Bind();
            Plugin.Host = new GameObject("UngodlyGFX_Host");
            new Plugin().Unload();
            // A single Unload on a fresh Plugin instance must be enough to drop the host object
            // set up just before it.
            Assert.True(Plugin.Host == null);
        }
    }
}

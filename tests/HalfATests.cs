// Half A's jobs (PLAN.md A1 to A14), each through the host example: the plug-in loaded on the level, frames run, the F7 window worked.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs the host example through HostRun.Run with config text and a list of commands
    /// (frames, keys, clicks, show, set, scene), then checks the text it prints.
    /// </summary>
    public class HalfATests
    {
        [Fact]
        public void A01_LoadBindsConfigAndAttachesRunner()
        {
            // MenuKey is set to F8, so the attach message must name the configured key rather than
            // a default.
            var o = HostRun.Run("[01 - General]\nMenuKey = F8", "frames 1");
            Assert.Contains("Ungodly GFX v1.1.0 - by JalvaRix", o);
            Assert.Contains("Runner awake.", o);
            Assert.Contains("Runner attached. Press F8 in game", o);
        }

        [Fact]
        public void A02_RescansOnItsIntervalAndOnSceneChange()
        {
            var o = HostRun.Run("[01 - General]\nShowHud = true\n[22 - Advanced / Unleashed]\nRescanInterval = 1",
                "frames 1", "set Scope Camera.Camera.enabled false", "frames 30", "screen", "frames 40", "screen", "scene Two", "frames 1", "screen");
            Assert.Contains("---- Ungodly GFX discovery ----", o);
            // Each screen dump gives one camera count. It is 5 after 30 frames even with the scope
            // camera already disabled, and 4 by frame 71 once a timed rescan has run. It is 5
            // again one frame after the change to scene Two.
            Assert.Equal("5 4 5", string.Join(" ", Regex.Matches(o, @"Cam (\d)").Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void A03_PatchesEveryPipelineAsset()
        {
            var o = HostRun.Run("[02 - Render Pipeline]\nRenderScale = 1.5\nMSAA = 4\n[03 - Shadows]\nShadowCascades = 2\n[04 - Lights]\nAdditionalLightMode = 2",
                "frames 1", "show URP Off");
            // The trailing newline makes 1.5 match exactly, not as the start of a longer number.
            Assert.Contains("m_RenderScale = 1.5\n", o);
            // MSAA 4, two cascades and light mode 2 are written as the enum names _4x, TwoCascades
            // and PerVertex.
            Assert.Contains("m_MSAA = _4x", o);
            Assert.Contains("m_ShadowCascades = TwoCascades", o);
            Assert.Contains("m_AdditionalLightsRenderingMode = PerVertex", o);
        }

        [Fact]
        public void A04_SetsCameraDataFovAndClipPlanes()
        {
            var o = HostRun.Run("[06 - Anti-Aliasing]\nMode = 1\n[05 - Camera]\nOcclusionCulling = false\nNearClipPlane = 0.05\nFarClipPlane = 5000\nFOVMultiplier = 1.2",
                "frames 20", "show Main Camera", "key F7", "frames 1", "key F7", "frames 2", "show Main Camera",
                "set Main Camera.Camera.fieldOfView 40", "frames 1", "show Main Camera");
            // Anti-aliasing mode 1 shows as FXAA on the camera data.
            Assert.Contains("m_Antialiasing = FXAA", o);
            Assert.Contains("useOcclusionCulling = False", o);
            Assert.Contains("nearClipPlane = 0.05\n  Camera.farClipPlane = 5000", o);
            // The multiplier applies once, through a window open and close, and follows the game's own FOV.
            Assert.Equal("72 72 48", string.Join(" ", Regex.Matches(o, @"\n  Camera\.fieldOfView = (\S+)").Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void A05_WritesPostEffects()
        {
            var o = HostRun.Run("[07 - Tonemapping & Color]\nTonemappingMode = 1\nSaturation = 20\n[08 - Bloom]\nBloomScatter = 0.3",
                "frames 1", "show Global Tonemapping", "show Global Bloom", "show PPv2 ColorGrading");
            // Tonemapping mode 1 is written as Neutral. PPv2 colour grading shows value and
            // overrideState fields instead of m_Value, so both volume systems get written.
            Assert.Contains("mode = {m_Value=Neutral, overrideState=True}", o);
            Assert.Contains("scatter = {min=0, max=1, m_Value=0.3,", o);
            Assert.Contains("saturation = {value=20, overrideState=True}", o);
        }

        [Fact]
        public void A06_TrimsAndSeizesEveryFrame()
        {
            // Trims and offsets apply once, through a window open and close (which resets the trims), and to a value the game writes later.
            var o = HostRun.Run("[08 - Bloom]\nBloomTrim = 0.5\n[15 - Lighting & Ambient]\nSeizeSunChannel = true\nSunIntensity = 2\n[16 - Fog]\nFogDensityTrim = 2\n" +
                "[17 - Terrain & Vegetation]\nWindTrim = 0.5\n[07 - Tonemapping & Color]\nWhiteBalanceTemperature = 5",
                "frames 10", "key F7", "frames 1", "key F7", "frames 2", "show Global Bloom", "show Sun", "show RenderSettings", "show Wind Zone",
                "show Global WhiteBalance", "set Global Bloom.intensity.value 1", "frames 1", "show Global Bloom");
            // Bloom intensity reads 0.3 after trim 0.5 was applied once across the window's reset.
            // It then reads 0.5 when the game sets 1, since 1 × 0.5 = 0.5.
            Assert.Equal("0.3 0.5", string.Join(" ", Regex.Matches(o, @"intensity = \{min=0, m_Value=(\S+),").Select(m => m.Groups[1].Value)));
            Assert.Contains("Light.intensity = 2\n", o);
            // Fog density trim 2 gives 0.02 and wind trim 0.5 gives 0.5. White-balance temperature
            // is written as the configured 5.
            Assert.Contains("fogDensity = 0.02\n", o);
            Assert.Contains("windMain = 0.5\n", o);
            Assert.Contains("temperature = {min=-100, max=100, m_Value=5,", o);
        }

        [Fact]
        public void A07_SwitchesOffTheWeatherWrites()
        {
            var o = HostRun.Run("[15 - Lighting & Ambient]\nSeizeSunChannel = true\n[16 - Fog]\nSeizeFogChannel = true", "frames 1", "show Weather");
            // Only the channels seized here stop the weather's writes; ambient was not seized and
            // stays on.
            Assert.Contains("m_modifyFog = False\n  ProceduralWorldsGlobalWeather.m_modifySun = False\n  ProceduralWorldsGlobalWeather.m_modifyAmbient = True", o);
        }

        [Fact]
        public void A08_WritesHbaoSettings()
        {
            var o = HostRun.Run("[14 - Ambient Occlusion (HBAO)]\nQuality = 1\nRadius = 2\nBlurType = 4", "frames 1", "show HBAO Settings");
            // Quality 1 and blur type 4 are written as the enum names Low and ExtraWide.
            Assert.Contains("quality=Low,", o);
            Assert.Contains("{radius=2,", o);
            Assert.Contains("type=ExtraWide", o);
        }

        [Fact]
        public void A09_SetsTerrain()
        {
            var o = HostRun.Run("[17 - Terrain & Vegetation]\nGrassDensity = 0.5\nTerrainCastShadows = 1\nTerrainDrawInstanced = 2", "frames 1", "show Terrain");
            // The three fields are consecutive lines. Draw-instanced 2 gives True, cast-shadows 1
            // gives Off, and density 0.5 is copied as is.
            Assert.Contains("drawInstanced = True\n  Terrain.shadowCastingMode = Off\n  Terrain.detailObjectDensity = 0.5\n", o);
        }

        [Fact]
        public void A10_SetsWater()
        {
            var o = HostRun.Run("[18 - Water]\nReflectionResolution = 1024\nReflectionRefreshRate = 0.5\nRefractionSize = -2",
                "frames 1", "show Water", "show Main Camera");
            Assert.Contains("m_renderTextureSize = 1024", o);
            // Refresh rate 0.5 switches timed refresh on.
            Assert.Contains("m_useRefreshTime = True", o);
            // Refraction size -2 maps to Half, which must appear twice across the water and main
            // camera dumps.
            Assert.Equal(2, Regex.Matches(o, "renderSize = Half").Count);
        }

        [Fact]
        public void A11_SweepsTexturesButNotTheSplatmaps()
        {
            var o = HostRun.Run("[19 - Quality & Textures]\nTextureQuality = 1\nAnisotropicLevel = 4\nMipMapBias = -0.5",
                "frames 1", "show Rock Albedo", "show Splatmap", "show QualitySettings");
            // Exactly one texture shows anisotropy 4 with mip bias -0.5 three lines further down,
            // so the sweep reached the rock albedo but not the splatmap.
            Assert.Single(Regex.Matches(o, @"anisoLevel = 4\n.*\n.*\n  Texture2D.mipMapBias = -0.5"));
            // Texture quality 1 is written as a master texture limit of 1.
            Assert.Contains("masterTextureLimit = 1", o);
        }

        [Fact]
        public void A12_SetsFramePacing()
        {
            var o = HostRun.Run("[20 - Performance & Frame Pacing]\nVSyncCount = 2\nTargetFrameRate = 144\nRunInBackground = true",
                "frames 1", "show QualitySettings", "show Application");
            Assert.Contains("vSyncCount = 2", o);
            Assert.Contains("targetFrameRate = 144\n  Application.runInBackground = True", o);
        }

        [Fact]
        public void A13_ScalesAndHidesTheHud()
        {
            // Two Rescans and a Close must not scale the HUD again from its scaled value.
            var o = HostRun.Run("[21 - HUD]\nHudScale = 2\nShowCrosshair = false", "frames 1", "key F7", "frames 1", "click 46", "frames 2",
                "click 46", "frames 2", "click 47", "frames 20", "show HUD Canvas", "show crosshairsImage");
            // A scale factor of 2 followed by a newline, not 4 or more, shows the HUD scale was
            // applied to the original value only.
            Assert.Contains("m_ScaleFactor = 2\n", o);
            Assert.Contains("Image.enabled = False", o);
        }

        [Fact]
        public void A14_WindowTabsSliderPauseDragAndSaveOnClose()
        {
            var o = HostRun.Run("[01 - General]\nPauseGameInMenu = true",
                "frames 1", "key F7", "frames 1", "show Time", "mouse down 100 60", "frames 1", "mouse drag 200 160", "frames 1",
                "click 55", "frames 2", "slide 11 0.5", "frames 2", "show Global Bloom",
                "key F7", "frames 1", "key F7", "frames 2", "slide 11 2", "frames 1", "click 74", "frames 2", "screen");
            // Time scale is 0 while the window is open with PauseGameInMenu on.
            Assert.Contains("Time.timeScale = 0\n", o);
            // With slider 11 at 0.5, bloom intensity reads 0.3.
            Assert.Contains("intensity = {min=0, m_Value=0.3,", o);
            // There are 22 tab buttons, each label starting with two spaces and then a word.
            Assert.Equal(22, Regex.Matches(o, "Button \"  \\w").Count);
            // The mouse went down at (100, 60) and was dragged to (200, 160), so this label
            // position checks that the window moved with it.
            Assert.Contains("JalvaRix\" (172, 157,", o);
            // After closing and reopening, slider 11 set to 2 shows 2 with its 0 to 5 range.
            Assert.Contains(" 2 [0..5]", o);
        }
    }
}

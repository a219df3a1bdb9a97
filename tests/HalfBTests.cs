// Half B's jobs B1..B11, each through the host example: config, frames, keys and window controls, then its output.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the host example once per test through HostRun.Run and asserts on its printed output
    /// from the screen, show and click commands.
    /// </summary>
    public class HalfBTests
    {
        /// <summary>
        /// A render-scale fragment prepended to a test's config so that the plug-in's render
        /// targets are in use.
        /// </summary>
        const string Match = "[03 · Render Scale]\nGameRenderScale = MatchDisplay\n";

        /// <summary>Every match in output order, its groups joined by "x", the matches by ",".</summary>
        static string Seq(string output, string pattern) =>
            string.Join(",", Regex.Matches(output, pattern).Select(m => string.Join("x", m.Groups.Cast<Group>().Skip(1))));

        [Fact]
        public void B1_ConfigBoundFromTheSameFile()
        {
            var o = HostRun.Run("[01 · General]\nConfigHotkey = F9\n", "key F9", "frames 1", "screen");
            // F9 from the config opens the window, which is listed as the first control on screen.
            Assert.Contains("#0 Window \"UNGODLY GFX", o);
            // Quitting (Unload) leaves MasterEnabled as the player left it in the saved file.
            Assert.Contains("MasterEnabled = True", HostRun.LastConfig);
        }

        [Fact]
        public void B2_WindowTabsApplySaveClose()
        {
            // Always on top is ticked and saved; half A's Reload then reads the saved tick back.
            var o = HostRun.Run("[01 · General]\nApplyOnStartup = false\n" + Match, "key F10", "frames 1", "screen", "click 27", "frames 1",
                "click 33", "frames 1", "click 32", "frames 2", "click 35", "frames 2",
                "key F7", "frames 1", "click 71", "frames 1", "key F7", "frames 1", "key F10", "frames 1", "screen", "show Game Camera");
            Assert.Contains("#7 Button \"Diagnostics\"", o);
            // The Always on top box reads empty on the first screen and ticked on the last.
            Assert.Equal(" ,x", Seq(o, @"Always on top"" \[(.)\]"));
            // At the end the game camera still renders into the plug-in's texture, even with
            // ApplyOnStartup off.
            Assert.Contains("Camera.targetTexture = Ungodly Game Texture", o);
        }

        [Fact]
        public void B3_DisplayCatalogueAndWindowMode()
        {
            var o = HostRun.Run("[02 · Display]\nWindowMode = Windowed\nResolutionSelection = Manual\nResolutionWidth = 1280\nResolutionHeight = 720\n",
                "frames 150", "key F10", "frames 1", "screen", "click 7", "frames 1", "screen");
            // 1280x720 is marked pixel-perfect 2x, twice 640x360.
            Assert.Contains("Button \"1280 x 720 @60Hz   16:9  [pixel-perfect 2x]\"", o);
            // The host has no user32.dll, so window placement fails and the error is shown, while
            // the mode label still reads windowed.
            Assert.Contains("Last display error: Window placement failed: user32.dll unavailable", o);
            Assert.Contains("Label \"1280 x 720  16:9  windowed\"", o);
        }

        [Fact]
        public void B4_RenderTargetsQuadsAndVanilla()
        {
            // A colour format picked on the Render Scale tab alone gives a new target.
            var o = HostRun.Run(Match, "frames 150", "show UI Camera", "show Game Quad Material", "key F10", "frames 1", "click 2", "frames 1",
                "pick 33 2", "frames 1", "click 67", "frames 2", "show Ungodly Game Texture", "click 69", "frames 1", "show Ungodly Game Texture");
            Assert.Contains("Camera.targetTexture = Ungodly UI Texture", o);
            Assert.Contains("Material.mainTexture = Ungodly Game Texture", o);
            // Each format is paired with the next width and height. ARGBHalf at 1920x1080 comes
            // after picking a format, and Default at 640x360 after the later click.
            Assert.Equal("ARGBHalfx1920x1080,Defaultx640x360", Seq(o, @"format = (\S+)[\s\S]*?width = (\d+)\s+RenderTexture\.height = (\d+)"));
        }

        [Fact]
        public void B5_ScreenFitStretchLetterboxAndInterfaceFix()
        {
            const string stretch = "[02 · Display]\nResolutionSelection = Manual\nResolutionWidth = 2560\nResolutionHeight = 1080\n[04 · UI Scaling]\n" +
                "ScreenFitMode = Stretch\nOverrideLetterboxColor = true\nLetterboxColorR = 1\nUiOverscanShrinkPercent = 10\n";
            var o = HostRun.Run(stretch, "frames 130", "scene Two", "frames 2", "show Game Quad", "show Virtual Camera", "show UI Camera",
                "key F10", "frames 1", "click 52", "frames 2", "show Virtual Camera", "show UI Camera", "show ScreenManager");
            // Stretch widens the 360-high game quad to the display's aspect: 360 × 2560 / 1080 =
            // 853.333.
            Assert.Contains("localScale = (853.333, 360, 1)", o);
            // Only the red channel is configured, so green and blue are 0.
            Assert.Contains("backgroundColor = RGBA(1, 0, 0, 1)", o);
            // Restore vanilla gives the game its own clear flags and scaling mode back and runs its own fit.
            Assert.Equal("180xSolidColor,200xSkybox,180xSkybox,180xSkybox", Seq(o, @"orthographicSize = (\S+)[\s\S]*?clearFlags = (\S+)"));
            Assert.Contains("mode = IntegerScale", o);
            // Unticking the bar colour gives the camera its own clear flags back; Untouched undoes the stretch.
            o = HostRun.Run(stretch, "frames 150", "key F10", "frames 1", "click 3", "frames 1", "click 39", "frames 2", "click 42", "frames 3",
                "show Virtual Camera", "pick 12 0", "frames 2", "click 41", "frames 3", "show Game Quad", "show UI Quad");
            // Unticking brings back the camera's earlier clear flags and background colour.
            Assert.Contains("clearFlags = Skybox\n  Camera.backgroundColor = RGBA(0.19, 0.3, 0.47, 0)", o);
            // After Untouched, both the game quad and the UI quad are back to 640 wide.
            Assert.Equal("640,640", Seq(o, @"localScale = \((\S+), 360"));
        }

        [Fact]
        public void B6_CanvasesNormalisedAndRestored()
        {
            var o = HostRun.Run(Match + "[04 · UI Scaling]\nUiScale = 2\n", "frames 150", "show Dialog Canvas", "show Menu Canvas",
                "key F10", "frames 1", "click 34", "frames 1", "show Dialog Canvas", "show Menu Canvas");
            // The Dialog canvas gets 6 = (1080 / 360) × UiScale 2 while scaled and the Menu canvas
            // stays 1; both read 1 after restore.
            Assert.Equal("6,1,1,1", Seq(o, @"Canvas\.scaleFactor = (\S+)"));
            // Only one canvas has a scaler: its 640x360 reference is halved to 320x180 and then
            // restored.
            Assert.Equal("320x180,640x360", Seq(o, @"CanvasScaler\.referenceResolution = \((\S+), (\S+)\)"));
        }

        [Fact]
        public void B7_QualityPacingAndAmbient()
        {
            // Half A's frame pacing and LOD bias no longer undo these on its apply interval.
            var o = HostRun.Run("[05 · Quality and Performance]\nVSyncCount = 0\nMaxQueuedFrames = 1\nTextureQuality = 2\nTargetFrameRate = 90\nLodBias = 2\n" +
                "[06 · Colour and Light]\nOverrideAmbientLight = true\nAmbientBrightness = 0.5\n",
                "frames 180", "show QualitySettings", "show RenderSettings", "show Application");
            // Three values are matched in one pass: vSync 0, one queued frame and texture limit 2.
            Assert.Equal("0x1x2", Seq(o, @"vSyncCount = (\S+)\s+.*maxQueuedFrames = (\S+)\s+.*masterTextureLimit = (\S+)"));
            Assert.Contains("lodBias = 2\n", o);
            Assert.Contains("targetFrameRate = 90\n", o);
            // Ambient brightness 0.5 gives a grey of 0.5 on each channel.
            Assert.Contains("ambientLight = RGBA(0.5, 0.5, 0.5, 1)", o);
        }

        [Fact]
        public void B8_CrtCustomPresetDisabledUntouched()
        {
            var o = HostRun.Run("[07 · Post-Processing]\nPostFxMode = Custom\nFxBlurSize = 0.25\n", "frames 150", "show CRT",
                "key F10", "frames 1", "click 6", "frames 1", "pick 15 2", "frames 1", "click 19", "frames 2", "show CRT",
                "pick 15 1", "frames 2", "show CRT", "set CRT.CRTEffect.enabled true", "frames 1", "show CRT", "pick 15 0", "frames 2", "show CRT");
            // ForceDisabled turns the effect off again after the game turns it on.
            Assert.Equal("Customx0.25xTrue,Defaultx0.1xTrue,Defaultx0.1xFalse,Defaultx0.1xFalse,Defaultx0.1xTrue",
                Seq(o, @"predefinedModel = (\S+)[\s\S]*?blurSize = (\S+)[\s\S]*?CRTEffect\.enabled = (\S+)"));
        }

        [Fact]
        public void B9_CursorShownWhileOpenHandedBackOnClose()
        {
            var o = HostRun.Run(null, "frames 3", "show Cursor", "key F10", "frames 2", "show Cursor", "click 35", "frames 2", "show Cursor");
            // The cursor is hidden and locked by the game, shown and free while the window is
            // open, then handed back hidden and locked.
            Assert.Equal("FalsexLocked,TruexNone,FalsexLocked", Seq(o, @"Cursor\.visible = (\S+)\s+Cursor\.lockState = (\S+)"));
        }

        [Fact]
        public void B10_OverlayReadoutInCorner()
        {
            var o = HostRun.Run("[03 · Render Scale]\nGameRenderScale = CustomHeight\nCustomInternalHeight = 720\n[08 · Overlay]\n" +
                "OverlayCorner = BottomRight\nOverlayScale = 2\n", "frames 150", "key F11", "frames 1", "screen");
            // 60 fps is 16.67 ms, and a 720 custom height is 1280 wide at 16:9, upscaled by 1080 /
            // 720 = 1.5. At scale 2 the label's right edge, 715 + 237 = 952, and its bottom, 455 +
            // 77 = 532, sit 8 units inside the 960x540 scaled screen.
            Assert.Contains("#0 Label \"60.0 fps  16.67 ms\noutput 1920x1080\nworld 1280x720  interface 1280x720\nupscale x1.5\" (715, 455, 237x77)", o);
        }

        [Fact]
        public void B11_StartupDelayPauseAndMasterOff()
        {
            var o = HostRun.Run("[01 · General]\nStartupDelaySeconds = 1\nPauseWhileOpen = true\n" + Match, "frames 50", "show Game Camera",
                "frames 20", "show Game Camera", "key F10", "frames 1", "show Time", "click 7", "frames 1", "click 109", "frames 1",
                "click 130", "frames 2", "show Time", "show Ungodly Game Texture");
            // The game's own texture is kept at frame 51, before the one-second delay ends, and is
            // replaced by frame 71.
            Assert.Equal("Game Render Texture,Ungodly Game Texture", Seq(o, @"targetTexture = (.+) \("));
            // Time stops while the window is open and runs again at the end.
            Assert.Equal("0,1", Seq(o, @"timeScale = (\S+)"));
            // At the end the plug-in's game texture is 640 wide.
            Assert.Contains("RenderTexture.width = 640", o);
        }
    }
}

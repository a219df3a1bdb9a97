// Half B's rules in process: aspect names, pixel-perfect pick, render heights, fit modes, scaler modes, presets, cursor, ambient, theme rebuild, GUI guard.
using System.Linq;
using Framework.Managers;
using Plugins.UltimateCRT.Scripts;
using UngodlyGFX.Systems;
using UngodlyGFX.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests half B's systems one at a time in this process, with no host run, each starting from
    /// Fresh.Bind of a config fragment.
    /// </summary>
    public class HalfBRuleTests
    {
        /// <summary>
        /// A component whose OnGUI draws the config window, so Engine.Frame reaches
        /// ConfigWindow.Draw through the GUI pass.
        /// </summary>
        class Drawer : MonoBehaviour { void OnGUI() => ConfigWindow.Draw(); }

        /// <summary>The screen system's cameras on a display of the given size.</summary>
        static ScreenManager Rig(string config, int width = 1920, int height = 1080)
        {
            Fresh.Bind(config);
            // The display is set to fullscreen at the given size, so the Screen stub's current
            // mode follows it as well.
            Screen.SetResolution(width, height, true);
            var sm = new GameObject("Screen").AddComponent<ScreenManager>();
            (sm.GameCamera, sm.UICamera, sm.VirtualCamera) = (Cam(), Cam(), Cam());
            return sm;
        }

        static Camera Cam() => new GameObject("Camera").AddComponent<Camera>();

        /// <summary>
        /// 1920x1200 divides by 240 to 8:5 and is shown as 16:10, and 1366x768 divides by 2 to
        /// 683:384, shown as 16:9. 3440x1440 divides by 80 to 43:18, shown as 21:9, and a zero
        /// width gives ?.
        /// </summary>
        [Theory]
        [InlineData(1920, 1080, "16:9")]
        [InlineData(1920, 1200, "16:10 (8:5)")]
        [InlineData(1366, 768, "16:9 (683:384)")]
        [InlineData(3440, 1440, "21:9 (43:18)")]
        [InlineData(1000, 300, "10:3 (3.33:1)")]
        [InlineData(0, 1080, "?")]
        public void AspectNames(int w, int h, string name) => Assert.Equal(name, DisplayCatalog.DescribeAspect(w, h));

        /// <summary>
        /// The pick follows no list order: the chosen mode sits in the middle of the first list,
        /// and in the third list 2000x1100 wins over the wider 2400x1000.
        /// </summary>
        [Theory]
        [InlineData("1280x720,1920x1080,1600x900", "1920x1080")]
        [InlineData("1366x768,1600x900", "1600x900")]
        [InlineData("1000x700,2000x1100,2400x1000", "2000x1100")]
        public void BestPixelPerfectPick(string modes, string chosen)
        {
            Fresh.Bind("[02 · Display]\nResolutionSelection = BestPixelPerfect\n");
            // Modes are written straight into Screen.resolutions, and DisplayCatalog.Refresh runs
            // afterwards so the catalogue lists them.
            Screen.resolutions = modes.Split(',').Select(m => m.Split('x'))
                .Select(m => new Resolution { width = int.Parse(m[0]), height = int.Parse(m[1]), refreshRate = 60 }).ToArray();
            DisplayCatalog.Refresh();
            Assert.True(DisplayController.ResolveTargetResolution(out int w, out int h, out _));
            Assert.Equal(chosen, w + "x" + h);
        }

        /// <summary>
        /// From a 640x360 base, Multiplier 2.5 gives 900 high, and MatchDisplay capped at 720 gives
        /// 720. MatchDisplayInteger on a 1000-high display fits 2 whole steps of 360, giving 720.
        /// Custom height 1003 gives 1784 wide, just above 1003 × 16 / 9 ≈ 1783.1, and UI Multiplier
        /// 1.5 gives 540.
        /// </summary>
        [Theory]
        [InlineData("GameRenderScale = Off", 1080, "640x360 640x360")]
        [InlineData("GameRenderScale = Multiplier\nRenderScaleMultiplier = 2.5", 1080, "1600x900 1600x900")]
        [InlineData("GameRenderScale = MatchDisplay\nMaxInternalHeight = 720", 1080, "1280x720 1280x720")]
        [InlineData("GameRenderScale = MatchDisplayInteger", 1000, "1280x720 1280x720")]
        [InlineData("GameRenderScale = CustomHeight\nCustomInternalHeight = 1003\nUiRenderScale = Off", 1080, "1784x1003 640x360")]
        [InlineData("GameRenderScale = MatchDisplay\nUiRenderScale = Multiplier\nUiRenderScaleMultiplier = 1.5", 1080, "1920x1080 960x540")]
        [InlineData("UiRenderScale = CustomHeight\nUiCustomInternalHeight = 1440", 1080, "640x360 2560x1440")]
        public void RenderHeights(string config, int screenHeight, string sizes)
        {
            var sm = Rig("[03 · Render Scale]\n" + config, 1920, screenHeight);
            // Initialise comes first, then a single Tick sizes the game and UI camera targets.
            RenderScaler.Initialise();
            RenderScaler.Tick();
            RenderTexture g = sm.GameCamera.targetTexture, u = sm.UICamera.targetTexture;
            Assert.Equal(sizes, $"{g.width}x{g.height} {u.width}x{u.height}");
        }

        /// <summary>
        /// On 2560x1080 the integer scale is 3, giving 1920 wide with bars of 320, and orthographic
        /// size is height over twice the scale, 1080 / 6 = 180. FillCrop on 1920x1200 takes the
        /// larger of 3 and 3.333. Custom 0.5 halves 3 to 1.5, leaving bars of 480 and 270.
        /// </summary>
        [Theory]
        [InlineData("PixelPerfectInteger", 2560, 1080, "3 320 0 180")]
        [InlineData("PixelPerfectInteger\nMaxIntegerScale = 2", 2560, 1440, "2 640 360 360")]
        [InlineData("AspectFit", 1920, 1200, "3 0 60 200")]
        [InlineData("FillCrop", 2560, 1080, "4 0 0 135")]
        [InlineData("FillCrop", 1920, 1200, "3.333 0 0 180")]
        [InlineData("Stretch", 2560, 1080, "3 0 0 180")]
        [InlineData("Custom\nCustomScreenScale = 0.5", 1920, 1080, "1.5 480 270 360")]
        public void FitModeScaleAndBars(string mode, int w, int h, string fit)
        {
            var sm = Rig("[04 · UI Scaling]\nScreenFitMode = " + mode, w, h);
            ScreenFitController.Initialise();
            ScreenFitController.InvalidateQuads();
            Assert.False(ScreenFitController.Apply(sm));
            Assert.Equal(fit, $"{ScreenFitController.LastAppliedScale:0.###} {ScreenFitController.LastBarH} " +
                $"{ScreenFitController.LastBarV} {sm.VirtualCamera.orthographicSize:0.###}");
        }

        /// <summary>
        /// A 1080-high UI target over a 360 reference with UiScale 2 gives 6. An enabled
        /// ConstantPixelSize scaler has its 1.5 raised to 9, while ScaleWithScreenSize halves the
        /// reference and ConstantPhysicalSize is left alone. With the scaler disabled, the canvas
        /// itself gets 6.
        /// </summary>
        [Theory]
        [InlineData(CanvasScaler.ScaleMode.ConstantPixelSize, true, "9 (640, 360) 1")]
        [InlineData(CanvasScaler.ScaleMode.ScaleWithScreenSize, true, "1.5 (320, 180) 1")]
        [InlineData(CanvasScaler.ScaleMode.ConstantPhysicalSize, true, "1.5 (640, 360) 1")]
        [InlineData(CanvasScaler.ScaleMode.ConstantPixelSize, false, "1.5 (640, 360) 6")]
        public void CanvasScalerModes(CanvasScaler.ScaleMode mode, bool scalerOn, string scaled)
        {
            var sm = Rig("[04 · UI Scaling]\nUiScale = 2\n");
            sm.UICamera.targetTexture = new RenderTexture(1920, 1080, 24);
            var canvas = new GameObject("Canvas").AddComponent<Canvas>();
            (canvas.renderMode, canvas.worldCamera) = (RenderMode.ScreenSpaceCamera, sm.UICamera);
            var s = canvas.gameObject.AddComponent<CanvasScaler>();
            (s.uiScaleMode, s.scaleFactor, s.referenceResolution, s.enabled) = (mode, 1.5f, new Vector2(640f, 360f), scalerOn);
            UiScaler.Reset();
            UiScaler.Tick();
            Assert.Equal(scaled, $"{s.scaleFactor} {s.referenceResolution} {canvas.scaleFactor}");
            // RestoreAll must put back every value Tick changed, whichever mode was taken.
            UiScaler.RestoreAll();
            Assert.Equal("1.5 (640, 360) 1", $"{s.scaleFactor} {s.referenceResolution} {canvas.scaleFactor}");
        }

        /// <summary>
        /// Index 7 past three presets is clamped to the last, C, and -1 turns the effect off. A
        /// null entry still enables the effect but reports the index missing and lists it as
        /// (missing). An empty list disables it.
        /// </summary>
        [Theory]
        [InlineData(0, "A,B", "True shipped preset 0 (A) A,B")]
        [InlineData(7, "A,B,C", "True shipped preset 2 (C) A,B,C")]
        [InlineData(-1, "A,B", "False preset -1 (off) A,B")]
        [InlineData(1, "A,-", "True preset 1 is missing A,(missing)")]
        [InlineData(0, "", "False no shipped presets found ")]
        public void PresetIndexRules(int index, string presets, string result)
        {
            Fresh.Bind($"[07 · Post-Processing]\nPostFxMode = GamePreset\nPostFxPresetIndex = {index}\n");
            var crt = new GameObject("CRT").AddComponent<CRTEffect>();
            crt.gameObject.AddComponent<CRTScanlineEffect>();
            foreach (var p in presets.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
                crt.CRTEffectPresets.Add(p == "-" ? null : new CRTEffectPreset { name = p });
            // The cache is dropped so that Tick finds the CRT object made here.
            PostFxController.InvalidateCache();
            PostFxController.Tick();
            Assert.Equal(result, $"{crt.enabled} {PostFxController.LastStatus} {string.Join(",", PostFxController.PresetNames())}");
        }

        /// <summary>
        /// In all three cases opening shows the cursor unlocked. On close, RestoreGameState brings
        /// back the visible, Confined state it found, ForceHidden hides the cursor but keeps the
        /// lock, and ForceVisible shows it with no lock.
        /// </summary>
        [Theory]
        [InlineData(CursorCloseAction.RestoreGameState, "True Confined")]
        [InlineData(CursorCloseAction.ForceHidden, "False Confined")]
        [InlineData(CursorCloseAction.ForceVisible, "True None")]
        public void CursorCloseActions(CursorCloseAction action, string closed)
        {
            Fresh.Bind("[01 · General]\nCursorOnClose = " + action);
            Cursor.lockState = CursorLockMode.Confined;
            CursorController.Begin();
            Assert.Equal("True None", $"{Cursor.visible} {Cursor.lockState}");
            CursorController.End();
            Assert.Equal(closed, $"{Cursor.visible} {Cursor.lockState}");
        }

        [Theory]
        [InlineData("1", "RGBA(0.2, 0.2, 0.2, 1)")]
        [InlineData("0", "RGBA(0, 0, 0, 1)")]
        public void AmbientReapplyInterval(string seconds, string after)
        {
            Fresh.Bind("[06 · Colour and Light]\nOverrideAmbientLight = true\nAmbientReapplySeconds = " + seconds);
            QualityController.ResetAmbientTimer();
            QualityController.TickAmbient();
            RenderSettings.ambientLight = Color.black;
            // Two seconds pass, more than the one-second interval, so the override is written
            // again; with 0 it is not rewritten and the black stays.
            Time.unscaledTime += 2f;
            QualityController.TickAmbient();
            Assert.Equal(after, RenderSettings.ambientLight.ToString());
        }

        [Fact]
        public void FallbackPanelWhenSkinFails()
        {
            Fresh.Bind();
            // A skin with no window style makes the theme's skin build fail, so the window must
            // draw its fallback panel as its only control.
            GUI.skin = new GUISkin { window = null };
            Theme.Invalidate();
            new GameObject("Drawer").AddComponent<Drawer>();
            ConfigWindow.Visible = true;
            Engine.Frame(0.1f);
            ConfigWindow.Visible = false;
            Assert.Matches("the interface skin could not be created[\\s\\S]*Press F10 to close", Engine.Controls.Single().Text);
        }

        [Fact]
        public void ThemeRebuildDestroysItsOldTextures()
        {
            Fresh.Bind();
            Theme.Build(0.6f);
            int textures = Resources.FindObjectsOfTypeAll(Il2CppInterop.Runtime.Il2CppType.Of<Texture2D>()).Length;
            Theme.Build(0.8f);
            // Building again at another value must leave the Texture2D count unchanged, so the
            // earlier build's textures are destroyed.
            Assert.Equal(textures, Resources.FindObjectsOfTypeAll(Il2CppInterop.Runtime.Il2CppType.Of<Texture2D>()).Length);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GuiStateGuardForcesAndRestores(bool force)
        {
            var dim = new Color(1f, 1f, 1f, 0.5f);
            GUI.color = dim;
            GuiStateGuard.Begin(force);
            // Only a forced Begin sets GUI.color to white; either way, End restores the
            // half-transparent colour set here.
            Assert.Equal(force ? Color.white : dim, GUI.color);
            GuiStateGuard.End();
            Assert.Equal(dim, GUI.color);
        }
    }
}

/*
 * An in-game settings panel drawn with Unity's immediate-mode GUI, which edits plugin
 * configuration entries live and shows runtime status from the display, render, interface,
 * quality, post-processing and cursor subsystems. Toggle opens or closes it and clears the cached
 * lists, and Draw must then be called on every GUI pass. Draw scales the GUI matrix, sizes and
 * clamps the window rectangle, and hands Body to GUILayout.Window. Body draws the tab bar, the
 * selected tab inside a scroll view that catches exceptions, and a footer of global actions. Every
 * tab is built from a few shared row helpers that write to a config entry only when its control
 * actually changed.
 */
using System.Collections.Generic;
using BepInEx.Configuration;
using UnityEngine;
using UngodlyGFX.Systems;

namespace UngodlyGFX.UI
{
    internal static class ConfigWindow
    {
        /// <summary>
        /// Read by Draw at the top of every pass and also set false by the footer's Close button,
        /// so the panel can be dismissed from inside its own window as well as through Toggle.
        /// </summary>
        internal static bool Visible;

        /// <summary>
        /// Only a starting value: the first Draw replaces position and size, centring the window in
        /// the scaled viewport, and every later pass overwrites width and height again.
        /// </summary>
        private static Rect _rect = new Rect(60f, 60f, 720f, 640f);
        /// <summary>
        /// False until the first Draw centres the window; the Diagnostics "Recentre panel" button
        /// sets it back to false so the next Draw centres the window again.
        /// </summary>
        private static bool _placed;
        /// <summary>
        /// Indexes TabNames through an int cast, so tab selection depends on Tab's numeric values
        /// matching the order of TabNames.
        /// </summary>
        private static Tab _tab = Tab.Display;
        /// <summary>
        /// Scroll position of the main tab area. It is reset to the top whenever a different tab is
        /// chosen.
        /// </summary>
        private static Vector2 _scroll;

        /// <summary>
        /// The resolution list for the Manual picker, built lazily. Setting it to null forces a
        /// rebuild on the next pass; Toggle, a monitor button click and the re-scan button all do
        /// this.
        /// </summary>
        private static List<ResolutionEntry> _resCache;
        /// <summary>
        /// Records which resolved monitor index _resCache was built for. The first draw rebuilds
        /// anyway, because _resCache also starts null.
        /// </summary>
        private static int _resCacheMonitor = -999;
        private static Vector2 _resScroll;

        /// <summary>
        /// Order matters: position i becomes (Tab)i in Body, so adding a tab means adding the name
        /// and the matching Tab member at the same index.
        /// </summary>
        private static readonly string[] TabNames = new string[]
        {
            "Display", "Render Scale", "Interface", "Quality", "Colour", "Post-FX", "Diagnostics"
        };

        /// <summary>
        /// Preset names are fetched only once per opening of the window. Toggle clears them, which
        /// is why reopening the window picks up presets from a newly loaded level.
        /// </summary>
        private static List<string> _presetNames;
        /// <summary>
        /// One texture shared by both colour previews (border and ambient). Swatch repaints its
        /// pixels whenever the requested colour differs from _swatchColor.
        /// </summary>
        private static Texture2D _swatch;
        /// <summary>
        /// Starts with all channels at -1 and is replaced the first time Swatch creates the
        /// texture.
        /// </summary>
        private static Color _swatchColor = new Color(-1f, -1f, -1f, -1f);
        /// <summary>
        /// Message from the last exception thrown while drawing a tab. It stays on screen until the
        /// user switches tabs or reopens the window; a later pass that draws without error does not
        /// clear it.
        /// </summary>
        private static string _tabError = string.Empty;
        /// <summary>
        /// The last message written to the log, so a tab that throws on every GUI pass logs each
        /// distinct error once rather than flooding the console.
        /// </summary>
        private static string _loggedError = string.Empty;
        /// <summary>
        /// A fixed ID passed to GUILayout.Window, so Unity keeps tracking the same window from one
        /// pass to the next.
        /// </summary>
        private static readonly int WindowId = 377333;

        /// <summary>
        /// Flips visibility. Opening the window also refreshes the monitor catalog and drops every
        /// cached list and stale error, so the panel reflects the current hardware and scene.
        /// </summary>
        internal static void Toggle()
        {
            Visible = !Visible;
            if (Visible)
            {
                DisplayCatalog.Refresh();
                _resCache = null;
                _presetNames = null;
                _tabError = string.Empty;
            }
        }

        /// <summary>
        /// Draws the panel once per GUI pass. The whole window is laid out in a virtual coordinate
        /// space that is the screen divided by the panel scale, and the GUI matrix is always
        /// restored afterwards, even if drawing throws.
        /// </summary>
        internal static void Draw()
        {
            // A hidden panel returns before the theme is built.
            if (!Visible) return;

            var cfg = Plugin.Cfg;
            // The configured scale is clamped to 0.5–3, which matches the Panel scale slider's
            // range. The clamp keeps a hand-edited config value from shrinking the panel to
            // nothing or blowing it up past the screen.
            float guiScale = Mathf.Clamp(cfg.GuiScale.Value, 0.5f, 3f);

            // Called on every pass with the current opacity. Changes to Panel solidity therefore
            // reach Theme at once; whether Theme rebuilds anything is Theme's own concern.
            Theme.Build(cfg.GuiOpacity.Value);

            // When the skin cannot be built, a plain message box is shown in place of the window.
            // It uses its own unscaled coordinates, which is why it returns before the matrix is
            // changed.
            if (!Theme.Ready)
            {
                DrawFallback();
                return;
            }

            var previous = GUI.matrix;
            // From here on one GUI unit covers guiScale screen pixels. At scale 2 on a 1920x1080
            // screen, the window works in a 960x540 space.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(guiScale, guiScale, 1f));

            try
            {
                // Viewport size in scaled units. The clamps below work in this space and not in
                // raw pixels.
                float vw = Screen.width / guiScale;
                float vh = Screen.height / guiScale;

                // Example at 1920x1080 and scale 1.5: vw 1280 and vh 720, so w is 768 (60% of
                // 1280, inside 560–920) and h is 619.2 (86% of 720, inside 420–940).
                float w = Mathf.Clamp(vw * 0.60f, 560f, 920f);
                float h = Mathf.Clamp(vh * 0.86f, 420f, 940f);
                // On small viewports the screen limit wins over the minimum size. At 800x600 and
                // scale 2, w clamps up to 560 and is then cut to 392 (400 minus 8). h goes from
                // 420 down to 292.
                w = Mathf.Min(w, vw - 8f);
                h = Mathf.Min(h, vh - 8f);

                // Centring happens once, and Mathf.Max keeps at least a 4-unit margin. In the
                // 1280x720 example the window lands at x 256, y 50.4.
                if (!_placed)
                {
                    _rect.x = Mathf.Max(4f, (vw - w) * 0.5f);
                    _rect.y = Mathf.Max(4f, (vh - h) * 0.5f);
                    _placed = true;
                }

                // Width and height are imposed on every pass, so the window follows resolution and
                // scale changes. Whatever size GUILayout.Window returned the pass before is
                // discarded.
                _rect.width = w;
                _rect.height = h;
                // Keeps a dragged window fully on screen. The Max(0, …) guard stops the range
                // inverting when the window is as wide as the viewport or wider.
                _rect.x = Mathf.Clamp(_rect.x, 0f, Mathf.Max(0f, vw - w));
                _rect.y = Mathf.Clamp(_rect.y, 0f, Mathf.Max(0f, vh - h));

                // Scrim behind the window, gated on Theme.Ready so a broken
                // skin cannot produce a black box with nothing in it.
                GUI.DrawTexture(_rect, Theme.InkTexture, ScaleMode.StretchToFill, false);

                // GUILayout.Window runs Body and returns the possibly dragged rectangle, which is
                // kept so the drag carries over to the next pass.
                _rect = GUILayout.Window(WindowId, _rect, Body,
                    "UNGODLY GFX  ·  Graphics & UI Suite  ·  JalvaRix", Theme.Window);
            }
            finally
            {
                // Restoring the matrix in finally keeps an exception inside the window from
                // leaving every later GUI drawer scaled.
                GUI.matrix = previous;
            }
        }

        /// <summary>
        /// A minimal screen for when the theme failed. It builds a one-off style with no dependency
        /// on Theme's styles, shows Theme.BuildError, and tells the user which hotkey closes it.
        /// </summary>
        private static void DrawFallback()
        {
            // Screen.width is used directly, so the box ignores the panel scale. It is 760 pixels
            // wide, or 40 pixels short of each screen edge if the screen is narrower than that.
            var box = new Rect(40f, 40f, Mathf.Min(760, Screen.width - 80), 160f);
            GUI.DrawTexture(box, Theme.InkTexture, ScaleMode.StretchToFill, false);
            var style = new GUIStyle();
            style.normal.textColor = Color.white;
            style.wordWrap = true;
            style.padding = new RectOffset(14, 14, 12, 12);
            style.fontSize = 14;
            GUI.Label(box,
                "UNGODLY GFX — the interface skin could not be created.\n\n" +
                Theme.BuildError + "\n\nThe plugin itself is still running and the config file still works. " +
                "Press " + Plugin.Cfg.ConfigHotkey.Value + " to close this.", style);
        }

        /// <summary>
        /// The window callback. The tab bar comes first, then the active tab in a scroll view, then
        /// an error line if there is one, then the footer actions. Each Begin call is paired with
        /// an End in a finally block, so layout groups stay balanced when a tab throws.
        /// </summary>
        private static void Body(int id)
        {
            // Global GUI state is re-asserted inside the window callback as well as before it,
            // because other GUI code can run between Draw and this callback.
            GuiStateGuard.Reassert();
            var cfg = Plugin.Cfg;

            GUILayout.BeginHorizontal();
            try
            {
                for (int i = 0; i < TabNames.Length; i++)
                {
                    // The active tab is found by comparing the enum's integer value with the
                    // button index. This is the same index-to-Tab mapping that the click handler
                    // below relies on.
                    bool active = (int)_tab == i;
                    if (GUILayout.Button(TabNames[i], active ? Theme.TabOn : Theme.Tab))
                    {
                        _tab = (Tab)i;
                        // A new tab starts scrolled to the top and with no error from the previous
                        // tab.
                        _scroll = Vector2.zero;
                        _tabError = string.Empty;
                    }
                }
            }
            finally
            {
                GUILayout.EndHorizontal();
            }
            Rule();

            // The vertical scrollbar is always shown, so the content width does not jump when a
            // tab grows past the window height.
            _scroll = GUILayout.BeginScrollView(_scroll, false, true,
                GUI.skin.horizontalScrollbar, GUI.skin.verticalScrollbar, Theme.ScrollView);
            try
            {
                // Only the selected tab is drawn, so each tab's cost and any exception it throws
                // stay confined to that tab.
                switch (_tab)
                {
                    case Tab.Display: DrawDisplay(cfg); break;
                    case Tab.RenderScale: DrawRenderScale(cfg); break;
                    case Tab.Interface: DrawInterface(cfg); break;
                    case Tab.Quality: DrawQuality(cfg); break;
                    case Tab.Colour: DrawColour(cfg); break;
                    case Tab.PostFx: DrawPostFx(cfg); break;
                    case Tab.Diagnostics: DrawDiagnostics(cfg); break;
                }
            }
            catch (System.Exception e)
            {
                // The message is shown in the panel below. The full exception, stack trace
                // included, goes to the log only when the message differs from the one logged
                // last.
                _tabError = e.GetType().Name + ": " + e.Message;
                if (_tabError != _loggedError)
                {
                    _loggedError = _tabError;
                    Plugin.Log.LogError("Config window tab '" + _tab + "' failed: " + e);
                }
            }
            finally
            {
                GUILayout.EndScrollView();
            }

            // Drawn outside the scroll view, so the error stays visible however far the tab was
            // scrolled.
            if (_tabError.Length > 0)
                GUILayout.Label("This tab hit an error: " + _tabError, Theme.ErrorText);

            Rule();
            GUILayout.BeginHorizontal();
            try
            {
                // These actions call into the plugin instance. Apply passes "gui-apply" as its
                // argument.
                if (GUILayout.Button("Apply everything now", Theme.BtnOn, GUILayout.Height(30f)))
                    Plugin.Instance.ApplyAll("gui-apply");

                if (GUILayout.Button("Save to config file", Theme.Btn, GUILayout.Height(30f)))
                {
                    // Moving a control already changes the config entries in memory. Only this
                    // button writes them to the config file.
                    Plugin.Instance.Config.Save();
                    Plugin.Log.LogInfo("Configuration saved.");
                }

                if (GUILayout.Button("Restore vanilla", Theme.Btn, GUILayout.Height(30f)))
                    Plugin.Instance.RestoreVanilla();

                if (GUILayout.Button("Close", Theme.Btn, GUILayout.Height(30f)))
                    Visible = false;
            }
            finally
            {
                GUILayout.EndHorizontal();
            }

            GUILayout.Label(
                "Changes take effect the moment you move a control. \"Save to config file\" writes them to " +
                "BepInEx/config/com.jalvarix.blasphemous.ungodlygfx.cfg so they survive a restart.",
                Theme.Help);

            // Makes the top 24 units of the window, across its full width, a drag handle. The huge
            // width covers the title bar at any window size.
            GUI.DragWindow(new Rect(0f, 0f, 100000f, 24f));
        }

        // ===================================================================
        // Tabs
        // ===================================================================

        private static void DrawDisplay(PluginConfig cfg)
        {
            Section("Where and how the game window lives");

            GUILayout.Label("Detected: " + DisplayCatalog.SourceDescription, Theme.Help);
            // A count of zero is the signal that native enumeration found nothing, and a warning
            // is shown instead of the list.
            if (DisplayCatalog.Monitors.Count > 0)
            {
                GUILayout.BeginVertical(Theme.Row);
                try
                {
                    GUILayout.Label("Monitors found", Theme.SubHeader);
                    for (int i = 0; i < DisplayCatalog.Monitors.Count; i++)
                    {
                        var m = DisplayCatalog.Monitors[i];
                        // The highlight follows the configured index, so it shows the requested
                        // monitor and not necessarily the one in use.
                        bool active = cfg.MonitorIndex.Value == i;
                        string label = "[" + i + "]  " + m.Label + "   " +
                            m.CurrentWidth + "x" + m.CurrentHeight + " @" + m.CurrentRefreshHz + "Hz   " +
                            DisplayCatalog.DescribeAspect(m.CurrentWidth, m.CurrentHeight) + "   " +
                            m.Modes.Count + " modes";
                        if (GUILayout.Button(label, active ? Theme.BtnOn : Theme.Btn))
                        {
                            cfg.MonitorIndex.Value = i;
                            // The resolution list depends on the monitor, so it is dropped and
                            // rebuilt on the next pass.
                            _resCache = null;
                        }
                    }
                    GUILayout.Label(
                        "Only the Borderless modes can move the game to a monitor other than your primary — " +
                        "exclusive fullscreen is locked to the primary display by the engine.", Theme.Help);
                }
                finally
                {
                    GUILayout.EndVertical();
                }
            }
            else
            {
                GUILayout.Label(
                    "Native monitor enumeration is unavailable, so only your primary display's modes are " +
                    "listed. Monitor selection and borderless placement will fall back to the current display.",
                    Theme.StatusWarn);
            }

            EnumRow("Window mode", cfg.Window);
            EnumRow("Resolution selection", cfg.ResolutionPick);

            if (cfg.ResolutionPick.Value == ResolutionSelection.Manual)
            {
                GUILayout.BeginVertical(Theme.Row);
                try
                {
                    GUILayout.Label("Pick a resolution", Theme.SubHeader);
                    GUILayout.Label(
                        "Every mode reported for the selected monitor. \"pixel-perfect\" marks the ones where " +
                        "640x360 tiles in exactly, which is where the art looks cleanest.", Theme.Help);

                    // The cache is keyed on the resolved index from DisplayController rather than
                    // the raw config value, so a rebuild happens whenever the monitor actually in
                    // use changes.
                    int target = DisplayController.ResolvedMonitorIndex;
                    if (_resCache == null || _resCacheMonitor != target)
                    {
                        // Without native enumeration -1 is passed, so the list comes from the
                        // catalog's fallback instead of a specific monitor.
                        _resCache = DisplayCatalog.DistinctForMonitor(DisplayCatalog.UsingNativeEnumeration ? target : -1);
                        _resCacheMonitor = target;
                    }
                    _resScroll = GUILayout.BeginScrollView(_resScroll, GUILayout.Height(170f));
                    try
                    {
                        // The list is drawn from last entry to first, so whatever
                        // DistinctForMonitor puts at the end shows at the top.
                        for (int i = _resCache.Count - 1; i >= 0; i--)
                        {
                            var r = _resCache[i];
                            // A row is highlighted only when both width and height match the
                            // current entries exactly.
                            bool active = cfg.ResolutionWidth.Value == r.Width && cfg.ResolutionHeight.Value == r.Height;
                            if (GUILayout.Button(r.Describe(), active ? Theme.BtnOn : Theme.Btn))
                            {
                                // A click writes both dimensions. The sliders below can also set
                                // values that do not match any listed mode.
                                cfg.ResolutionWidth.Value = r.Width;
                                cfg.ResolutionHeight.Value = r.Height;
                            }
                        }
                    }
                    finally
                    {
                        GUILayout.EndScrollView();
                    }
                }
                finally
                {
                    GUILayout.EndVertical();
                }

                IntSlider("Width", cfg.ResolutionWidth, 640, 15360);
                IntSlider("Height", cfg.ResolutionHeight, 360, 8640);

                // FitScale returns a fractional scale. The whole-number figure is its floor, but
                // never less than 1: a fit of 2.5 reads "2x" and a fit of 0.8 reads "1x".
                float wholeFill = DisplayCatalog.FitScale(cfg.ResolutionWidth.Value, cfg.ResolutionHeight.Value);
                GUILayout.Label(string.Format(
                    "Chosen aspect: {0}   ·   whole-number upscale that fits: {1}x   ·   fractional fit: {2:0.###}x",
                    DisplayCatalog.DescribeAspect(cfg.ResolutionWidth.Value, cfg.ResolutionHeight.Value),
                    Mathf.Max(1, Mathf.FloorToInt(wholeFill)), wholeFill), Theme.StatusGood);
            }

            // A value of 0 means the highest refresh rate available.
            IntSlider("Refresh rate (Hz, 0 = highest available)", cfg.RefreshRateHz, 0, 1000);
            Check("Centre the window on the chosen monitor", cfg.CenterWindow);
            // The X/Y sliders appear only when centring is off, since the entries would have no
            // effect while it is on.
            if (!cfg.CenterWindow.Value)
            {
                IntSlider("Window X", cfg.WindowPositionX, -8192, 8192);
                IntSlider("Window Y", cfg.WindowPositionY, -8192, 8192);
            }
            Check("Always on top", cfg.AlwaysOnTop);
            Check("Keep running when the window loses focus", cfg.RunInBackground);

            if (!string.IsNullOrEmpty(DisplayController.LastError))
                GUILayout.Label("Last display error: " + DisplayController.LastError, Theme.StatusBad);
        }

        /// <summary>
        /// Settings for the world and interface render targets. Mode-dependent controls appear only
        /// for the mode that reads them, and a live status line comes from RenderScaler.
        /// </summary>
        private static void DrawRenderScale(PluginConfig cfg)
        {
            Section("Internal render resolution");

            GUILayout.BeginVertical(Theme.Box);
            try
            {
                GUILayout.Label(
                    "Blasphemous draws the entire world into a 640x360 buffer and then blows that up to your " +
                    "monitor. Everything that is not a sprite — lighting falloff, fog, embers, blood, heat " +
                    "haze, every post effect — is therefore capped at 360 lines no matter what your GPU can do.",
                    Theme.Label);
                GUILayout.Label(
                    "Raising the scale below renders that same view with more samples. Sprites keep their " +
                    "chunky pixel-art look because they are point-sampled from fixed-size textures; everything " +
                    "else gains real detail and camera movement gets visibly smoother.", Theme.Label);
                GUILayout.Label(
                    "The camera's view of the level is hard-locked by the game to 20 x 11.25 world units, so " +
                    "this can never reveal more of the map than vanilla. It is a quality change, not a " +
                    "gameplay one. Cost rises with the square of the number: 4x is sixteen times the pixels.",
                    Theme.StatusGood);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            EnumRow("World render scale", cfg.GameRenderScale);
            if (cfg.GameRenderScale.Value == RenderScaleMode.Multiplier)
            {
                FloatSlider("Multiplier", cfg.RenderScaleMultiplier, 1f, 8f, "0.00");
                // A preview of the internal buffer size. The multiplier times
                // VirtualScreen.BaseHeight is rounded to an integer height, then turned into a
                // width and height by DisplayCatalog.
                int approx = Mathf.RoundToInt(VirtualScreen.BaseHeight * cfg.RenderScaleMultiplier.Value);
                int w, h;
                DisplayCatalog.RenderTargetSizeForHeight(approx, out w, out h);
                GUILayout.Label("That is a " + w + " x " + h + " internal buffer.", Theme.StatusGood);
            }
            // The custom height slider is shown only in CustomHeight mode.
            if (cfg.GameRenderScale.Value == RenderScaleMode.CustomHeight)
                IntSlider("Internal height", cfg.CustomInternalHeight, 360, 4320);

            // Always shown, whatever the mode.
            IntSlider("Safety ceiling on internal height", cfg.MaxInternalHeight, 360, 8640);
            EnumRow("Upscale filtering", cfg.GameFilter);
            IntSlider("MSAA samples (1 = off)", cfg.GameMsaa, 1, 8);
            EnumRow("Buffer colour format", cfg.GameFormat);
            IntSlider("Depth buffer bits", cfg.GameDepthBits, 0, 24);
            IntSlider("Anisotropic level", cfg.GameAniso, 0, 16);
            Check("Generate mipmaps", cfg.GameMipmaps);

            Section("Interface buffer");
            EnumRow("Interface render scale", cfg.UiRenderScale);
            // The interface buffer uses the same pattern as the world buffer: the multiplier or
            // custom height slider appears only for its own mode.
            if (cfg.UiRenderScale.Value == UiRenderScaleMode.Multiplier)
                FloatSlider("Interface multiplier", cfg.UiRenderScaleMultiplier, 1f, 8f, "0.00");
            if (cfg.UiRenderScale.Value == UiRenderScaleMode.CustomHeight)
                IntSlider("Interface internal height", cfg.UiCustomInternalHeight, 360, 4320);
            EnumRow("Interface filtering", cfg.UiFilter);
            IntSlider("Interface MSAA", cfg.UiMsaa, 1, 8);

            Check("Free displaced buffers (stops the engine leaking one pair per level load)",
                  cfg.ReleaseOrphanedTargets);
            GUILayout.Label("Live: " + RenderScaler.LastStatus, Theme.StatusGood);
        }

        /// <summary>
        /// Settings for fitting the picture to the screen, HUD scaling and letterbox colour. The
        /// output readout combines live screen size with the bar sizes ScreenFitController recorded
        /// last.
        /// </summary>
        private static void DrawInterface(PluginConfig cfg)
        {
            Section("How the picture is fitted to your screen");

            EnumRow("Fit mode", cfg.FitMode);
            // Each of the first two fit modes has its own extra slider, and Stretch only adds a
            // warning. Any other mode shows nothing extra.
            if (cfg.FitMode.Value == ScreenFitMode.PixelPerfectInteger)
                IntSlider("Maximum whole-number scale", cfg.MaxIntegerScale, 1, 32);
            if (cfg.FitMode.Value == ScreenFitMode.Custom)
                FloatSlider("Custom scale multiplier", cfg.CustomScreenScale, 0.25f, 4f, "0.00");
            if (cfg.FitMode.Value == ScreenFitMode.Stretch)
                GUILayout.Label(
                    "Stretch fills the screen by distorting the picture. Circles become ovals. Included because " +
                    "people ask for it, but AspectFit or FillCrop will look better.", Theme.StatusWarn);

            // The bar sizes are the last values ScreenFitController recorded, so the readout can
            // lag one application behind a control change.
            GUILayout.Label(
                "Output " + Screen.width + "x" + Screen.height + " (" +
                DisplayCatalog.DescribeAspect(Screen.width, Screen.height) + ")   ·   " +
                ScreenFitController.LastFitDescription + "   ·   bars " +
                ScreenFitController.LastBarH + "px at the sides, " +
                ScreenFitController.LastBarV + "px top and bottom", Theme.StatusGood);

            Section("HUD and menu scaling");
            FloatSlider("Interface size", cfg.UiScale, 0.5f, 3f, "0.00");
            GUILayout.Label(
                "1.0 is the shipped size. Push it up if you play on a TV across the room and the health bar " +
                "is a smudge; pull it down for a cleaner screen. Always applied evenly on both axes, so the " +
                "HUD can never come out stretched.", Theme.Help);

            FloatSlider("Pull interface inward for TV overscan (%)", cfg.UiOverscanShrinkPercent, 0f, 20f, "0.0");

            GUILayout.BeginVertical(Theme.Box);
            try
            {
                Check("Fix the interface camera's aspect handling", cfg.FixUiCameraOrtho);
                GUILayout.Label(
                    "This corrects a real bug in the shipped game. The interface camera is handed a zoom " +
                    "value computed from your WINDOW, but it draws into a fixed 16:9 buffer. On any display " +
                    "where the picture is fitted to the width instead of the height — 16:10, 4:3, 5:4 — the " +
                    "HUD therefore renders too small relative to the world: roughly 10% off at 1920x1200 and " +
                    "roughly 25% off at 1024x768. On 16:9 and most ultrawides the two numbers coincide and " +
                    "nothing is wrong, which is why it shipped unnoticed.", Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            Check("Keep canvases consistent when buffer size or interface scale changes", cfg.NormalizeCanvases);
            FloatSlider("Canvas rescan interval (seconds)", cfg.CanvasRescanSeconds, 0.25f, 30f, "0.0");
            GUILayout.Label("Live: " + UiScaler.LastStatus, Theme.StatusGood);

            Section("Border colour");
            Check("Recolour the bars around the picture", cfg.OverrideLetterboxColor);
            // The three channel sliders and the swatch appear only while the override is on. The
            // swatch always has full alpha.
            if (cfg.OverrideLetterboxColor.Value)
            {
                FloatSlider("Red", cfg.LetterboxR, 0f, 1f, "0.00");
                FloatSlider("Green", cfg.LetterboxG, 0f, 1f, "0.00");
                FloatSlider("Blue", cfg.LetterboxB, 0f, 1f, "0.00");
                var c = new Color(cfg.LetterboxR.Value, cfg.LetterboxG.Value, cfg.LetterboxB.Value, 1f);
                Swatch(c, "Preview of the border colour.");
            }
        }

        /// <summary>
        /// Settings for frame pacing, texture quality and streaming. Several sliders start at -1 or
        /// -2; the labels state that those values mean "leave alone".
        /// </summary>
        private static void DrawQuality(PluginConfig cfg)
        {
            Section("Frame pacing and latency");
            IntSlider("VSync (-1 leave alone, 0 off, 1 on, 2 half rate)", cfg.VSyncCount, -1, 4);
            // This range starts at -2 because the labels give -2 and -1 different meanings: leave
            // alone and uncapped.
            IntSlider("Framerate cap (-2 leave alone, -1 uncapped)", cfg.TargetFrameRate, -2, 400);
            IntSlider("Max queued frames (-1 leave alone, 1 = lowest latency)", cfg.MaxQueuedFrames, -1, 8);
            GUILayout.Label(
                "On a G-Sync or FreeSync panel, VSync 0 plus a cap a few frames under your refresh rate is " +
                "usually the smoothest combination. Max queued frames of 1 lands your parries on screen about " +
                "a frame sooner at a small cost in raw framerate.", Theme.Help);

            Section("Textures and effects");
            EnumRow("Anisotropic filtering", cfg.AnisotropicFiltering);
            IntSlider("Texture quality (0 = full, 3 = eighth)", cfg.TextureQuality, 0, 3);
            IntSlider("Project-wide MSAA (-1 leave alone)", cfg.QualityAntiAliasing, -1, 8);
            IntSlider("Particle raycast budget (-1 leave alone)", cfg.ParticleRaycastBudget, -1, 4096);
            Check("Soft particles (fade smoke where it meets geometry)", cfg.SoftParticles);
            Check("Realtime reflection probes (unused by this game)", cfg.RealtimeReflectionProbes);

            Section("Streaming");
            IntSlider("Async upload buffer (MB, -1 leave alone)", cfg.AsyncUploadBufferSize, -1, 512);
            IntSlider("Async upload time slice (ms, -1 leave alone)", cfg.AsyncUploadTimeSlice, -1, 33);

            GUILayout.Label("Live: " + QualityController.LastStatus, Theme.StatusGood);
        }

        /// <summary>
        /// The ambient light override. The swatch shows brightness multiplied by each tint channel.
        /// </summary>
        private static void DrawColour(PluginConfig cfg)
        {
            Section("Ambient light");
            GUILayout.Label(
                "The game's own brightness slider only moves a flat grey ambient value between roughly 0.08 " +
                "and 0.39. This gives you the full range plus a colour tint. It lifts shadows rather than " +
                "brightening lit areas, so it changes mood more than exposure.", Theme.Help);

            Check("Take over the ambient light", cfg.OverrideAmbient);
            if (cfg.OverrideAmbient.Value)
            {
                FloatSlider("Brightness (0.20 matches vanilla)", cfg.AmbientBrightness, 0f, 2f, "0.000");
                FloatSlider("Red tint", cfg.AmbientTintR, 0f, 2f, "0.00");
                FloatSlider("Green tint", cfg.AmbientTintG, 0f, 2f, "0.00");
                FloatSlider("Blue tint", cfg.AmbientTintB, 0f, 2f, "0.00");
                FloatSlider("Re-apply interval (seconds)", cfg.AmbientReapplySeconds, 0f, 30f, "0.0");
                GUILayout.Label(
                    "The re-apply interval exists because the game's own options menu overwrites this same " +
                    "value every time it is opened. Warm red with the blue pulled down gives candlelit " +
                    "cathedrals; the reverse gives a cold dead moonlight.", Theme.Help);

                // Each channel is clamped to 0–1 for display only. Brightness 0.5 with red tint
                // 1.5 shows red at 0.75, while brightness 1.2 with tint 1.5 (1.8) shows as 1.
                var c = new Color(
                    Mathf.Clamp01(cfg.AmbientBrightness.Value * cfg.AmbientTintR.Value),
                    Mathf.Clamp01(cfg.AmbientBrightness.Value * cfg.AmbientTintG.Value),
                    Mathf.Clamp01(cfg.AmbientBrightness.Value * cfg.AmbientTintB.Value), 1f);
                Swatch(c, "Preview of the ambient colour being applied.");
            }
        }

        /// <summary>
        /// The game's post-processing chain. GamePreset mode lists preset names fetched once per
        /// opening, and Custom mode exposes every parameter. Either kind of change calls
        /// PostFxController.MarkDirty.
        /// </summary>
        private static void DrawPostFx(PluginConfig cfg)
        {
            Section("The game's own post-processing chain");

            GUILayout.BeginVertical(Theme.Box);
            try
            {
                GUILayout.Label(
                    "Blasphemous ships a full image-effect chain — the one behind its own \"Render Modes\" " +
                    "screen — and it is far more capable than the handful of presets it exposes. Blur, a " +
                    "luminance bleed that behaves like bloom, chromatic aberration, input and output levels, " +
                    "and brightness / contrast / saturation are all in there.", Theme.Label);
                GUILayout.Label(
                    "Set the retro-specific values (mask strength, curvature, noise, interference) to zero " +
                    "and what remains is a clean colour grader with no CRT look at all.", Theme.Label);
                GUILayout.Label(
                    "Caution: this chain allocates its own internal buffer sized from your window, so running " +
                    "it alongside a high world render scale means both are competing for the same camera. " +
                    "If the picture goes wrong, use one or the other.", Theme.StatusWarn);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            EnumRow("Post-processing mode", cfg.PostFx);

            if (cfg.PostFx.Value == PostFxMode.GamePreset)
            {
                // The list is fetched lazily and stays cached until Toggle reopens the window. An
                // empty list therefore stays empty until the window is closed and opened again.
                if (_presetNames == null) _presetNames = PostFxController.PresetNames();
                GUILayout.BeginVertical(Theme.Row);
                try
                {
                    GUILayout.Label("Presets shipped with the game", Theme.SubHeader);
                    if (_presetNames.Count == 0)
                    {
                        GUILayout.Label("None found yet — load into a level and reopen this window.", Theme.StatusWarn);
                    }
                    else
                    {
                        for (int i = 0; i < _presetNames.Count; i++)
                        {
                            bool active = cfg.PostFxPresetIndex.Value == i;
                            if (GUILayout.Button("[" + i + "]  " + _presetNames[i], active ? Theme.BtnOn : Theme.Btn))
                            {
                                cfg.PostFxPresetIndex.Value = i;
                                // Only the index is stored, so MarkDirty is called explicitly for
                                // the controller to act on the new index.
                                PostFxController.MarkDirty();
                            }
                        }
                    }
                }
                finally
                {
                    GUILayout.EndVertical();
                }
            }

            // The Custom controls write straight into config entries, and a single GUI.changed
            // check at the end flags the controller.
            if (cfg.PostFx.Value == PostFxMode.Custom)
            {
                Section("Glow and bloom");
                FloatSlider("Blur reach", cfg.FxBlurSize, 0f, 1f, "0.00");
                FloatSlider("Blur mix", cfg.FxBlurStrength, 0f, 1f, "0.00");
                FloatSlider("Light bleed reach", cfg.FxBleedSize, 0f, 2f, "0.00");
                FloatSlider("Light bleed strength", cfg.FxBleedStrength, 0f, 1f, "0.00");
                GUILayout.Label(
                    "Bleed is the closest thing here to a real bloom — it makes torches, candles and holy " +
                    "light feel like they are actually emitting.", Theme.Help);

                Section("Colour grading");
                FloatSlider("Brightness", cfg.FxBrightness, -1f, 1f, "0.00");
                FloatSlider("Contrast", cfg.FxContrast, -1f, 1f, "0.00");
                FloatSlider("Saturation", cfg.FxSaturation, -1f, 1f, "0.00");
                FloatSlider("Input black level", cfg.FxBlackLevel, 0f, 1f, "0.00");
                FloatSlider("Input white level", cfg.FxWhiteLevel, 0f, 1f, "0.00");
                FloatSlider("Output black point", cfg.FxBlackPoint, 0f, 1f, "0.00");
                FloatSlider("Output white point", cfg.FxWhitePoint, 0f, 1f, "0.00");
                GUILayout.Label(
                    "Negative saturation drains towards the bleached, sun-scorched look of the game's own " +
                    "concept art. Raising the output black point gives a faded film-print feel.", Theme.Help);

                Section("Lens");
                FloatSlider("Chromatic aberration (pixels)", cfg.FxChromaticAberration, -2.5f, 2.5f, "0.00");
                FloatSlider("Vignette reach", cfg.FxVignetteSize, 0f, 1f, "0.00");
                FloatSlider("Vignette strength", cfg.FxVignetteStrength, 0f, 1f, "0.00");

                Section("Grain");
                EnumRow("Colour grain blend", cfg.FxColorNoiseMode);
                FloatSlider("Colour grain", cfg.FxColorNoiseStrength, 0f, 1f, "0.00");
                EnumRow("Monochrome grain blend", cfg.FxWhiteNoiseMode);
                FloatSlider("Monochrome grain", cfg.FxWhiteNoiseStrength, 0f, 1f, "0.00");
                GUILayout.Label(
                    "A little grain (0.03 to 0.08) hides colour banding in the game's big soft gradients and " +
                    "makes the art feel less digital.", Theme.Help);

                Section("Retro screen simulation — set these to zero for pure grading");
                EnumRow("Mask pattern", cfg.FxMaskPattern);
                FloatSlider("Mask strength", cfg.FxMaskStrength, 0f, 1f, "0.00");
                FloatSlider("RGB mask intensity", cfg.FxRgbMaskIntensity, 0f, 1f, "0.00");
                FloatSlider("RGB mask mix", cfg.FxRgbMaskStrength, 0f, 1f, "0.00");
                FloatSlider("RGB mask bleeding", cfg.FxRgbMaskBleeding, 0f, 1f, "0.00");
                FloatSlider("Curvature X", cfg.FxCurvatureX, 0f, 1f, "0.00");
                FloatSlider("Curvature Y", cfg.FxCurvatureY, 0f, 1f, "0.00");
                FloatSlider("Overscan", cfg.FxOverscan, 0f, 1f, "0.00");
                FloatSlider("Interference width", cfg.FxInterferenceWidth, 0f, 1000f, "0");
                FloatSlider("Interference speed", cfg.FxInterferenceSpeed, -25f, 25f, "0.0");
                FloatSlider("Interference strength", cfg.FxInterferenceStrength, 0f, 1f, "0.000");
                FloatSlider("Interference colour split", cfg.FxInterferenceSplit, 0f, 1f, "0.00");

                Section("Scanlines");
                Check("Enable the separate scanline pass", cfg.FxScanlineEnabled);
                // The scanline parameters are hidden while the pass is off.
                if (cfg.FxScanlineEnabled.Value)
                {
                    FloatSlider("Amount", cfg.FxScanlineAmount, 0f, 1f, "0.00");
                    FloatSlider("Line density", cfg.FxScanlineResolution, 0.1f, 4f, "0.00");
                    FloatSlider("Source gamma", cfg.FxScanlineGamma, 1f, 4f, "0.00");
                    FloatSlider("Monitor gamma", cfg.FxScanlineMonitorGamma, 1f, 4f, "0.00");
                    FloatSlider("Compensating brightness", cfg.FxScanlineBrightness, 0f, 6f, "0.00");
                    FloatSlider("Line darkness", cfg.FxScanlineIntensity, 0f, 8f, "0.00");
                    FloatSlider("Zoom", cfg.FxScanlineOverscan, 0.5f, 2f, "0.00");
                    FloatSlider("Corner rounding", cfg.FxScanlineCornerSize, 0f, 0.1f, "0.000");
                }

                // GUI.changed is true once any control in this GUI pass has changed, so one check
                // after all the custom controls marks the chain dirty for any of them. The mode
                // selector above them counts too.
                if (GUI.changed) PostFxController.MarkDirty();
            }

            GUILayout.Label("Live: " + PostFxController.LastStatus, Theme.StatusGood);
        }

        /// <summary>
        /// A read-only runtime readout, hook status, inherited GUI state and cursor state, followed
        /// by panel, overlay and general settings, and buttons that rescan monitors, rebuild the
        /// skin or recentre the panel.
        /// </summary>
        private static void DrawDiagnostics(PluginConfig cfg)
        {
            Section("Runtime state");
            GUILayout.BeginVertical(Theme.Box);
            try
            {
                Info("Plugin", "Ungodly GFX — Graphics & UI Suite v1.2.0 by JalvaRix (MelvaTec)");
                Info("Output window", Screen.width + " x " + Screen.height + "  " +
                    DisplayCatalog.DescribeAspect(Screen.width, Screen.height) +
                    (Screen.fullScreen ? "  fullscreen" : "  windowed"));
                Info("Virtual framebuffer", "640 x 360  at 32 pixels per world unit");
                Info("Render targets", RenderScaler.LastStatus);
                Info("Screen fit", ScreenFitController.LastFitDescription +
                    "  (virtual ortho " + ScreenFitController.LastVirtualOrtho.ToString("0.###") +
                    ", interface ortho " + ScreenFitController.LastUiOrtho.ToString("0.###") + ")");
                Info("Interface canvases", UiScaler.LastStatus);
                Info("Quality", QualityController.LastStatus);
                Info("Post-processing", PostFxController.LastStatus);
                Info("Display", DisplayController.LastStatus);
                Info("Monitor source", DisplayCatalog.SourceDescription);
                // Fps and frame time are formatted to one and two decimals from Runner's values.
                Info("Framerate", Runner.Fps.ToString("0.0") + " fps  (" +
                    Runner.FrameMs.ToString("0.00") + " ms)");
            }
            finally
            {
                GUILayout.EndVertical();
            }

            Section("Hooks");
            GUILayout.BeginVertical(Theme.Box);
            try
            {
                // Each StatusLine shows "active" when the flag is true. Otherwise it shows the
                // given error text, or "reason unknown" when that text is null or empty.
                StatusLine("ScreenManager field access (fit)", ScreenFitController.ReflectionReady,
                           ScreenFitController.ReflectionError);
                StatusLine("ScreenManager field access (buffers)", RenderScaler.ReflectionReady,
                           RenderScaler.ReflectionError);
                StatusLine("Native display enumeration", DisplayCatalog.UsingNativeEnumeration,
                           Native.DisplayApi.LastError);
                // PostFxController.Found has no error string of its own, so a fixed explanation is
                // passed.
                StatusLine("CRT components located", PostFxController.Found, "not present in this scene");
                StatusLine("Cursor writers hooked", CursorPatches.AnyInstalled, CursorPatches.Status);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            Section("Inherited IMGUI state");
            GUILayout.BeginVertical(Theme.Box);
            try
            {
                GUILayout.Label(
                    "The game ships PlayMaker, and PlayMakerGUI.OnGUI writes GUI.skin, GUI.color, " +
                    "GUI.backgroundColor and GUI.contentColor without ever restoring them. Those are global " +
                    "IMGUI statics, so anything drawn afterwards inherits them — and an alpha of zero makes " +
                    "an entire panel invisible. These are the values this plugin found on the way in, " +
                    "before it forced them back to sane ones.", Theme.Help);

                // These values are what GuiStateGuard recorded before it corrected the state, not
                // the colours the panel currently draws with.
                Color inhColor = GuiStateGuard.InheritedColor;
                Info("GUI.color", string.Format("R {0:0.00}  G {1:0.00}  B {2:0.00}  A {3:0.00}",
                    inhColor.r, inhColor.g, inhColor.b, inhColor.a));
                Color inhContent = GuiStateGuard.InheritedContentColor;
                Info("GUI.contentColor", string.Format("R {0:0.00}  G {1:0.00}  B {2:0.00}  A {3:0.00}",
                    inhContent.r, inhContent.g, inhContent.b, inhContent.a));
                Color inhBack = GuiStateGuard.InheritedBackgroundColor;
                Info("GUI.backgroundColor", string.Format("R {0:0.00}  G {1:0.00}  B {2:0.00}  A {3:0.00}",
                    inhBack.r, inhBack.g, inhBack.b, inhBack.a));
                Info("GUI.skin", GuiStateGuard.InheritedSkinName);
                Info("Font in use", Theme.UiFont != null ? Theme.UiFont.name : "(engine default)");
                GUILayout.Label(GuiStateGuard.InheritedStateWasDirty
                        ? "State arrived dirty and was corrected. Without the correction this panel would be blank."
                        : "State arrived clean this frame.",
                    GuiStateGuard.InheritedStateWasDirty ? Theme.StatusWarn : Theme.StatusGood);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            Section("Mouse pointer");
            GUILayout.BeginVertical(Theme.Box);
            try
            {
                GUILayout.Label(
                    "Blasphemous is built for a controller and hides the pointer permanently. Three places " +
                    "write Cursor.visible and two of them do it every frame — DebugInformation.Update while " +
                    "the game is loaded, and PlayMakerGUI.OnGUI, which runs after Update and so gets the last " +
                    "word. Cursor.visible is an engine intrinsic with no IL body and cannot be patched " +
                    "directly, so this plugin postfixes those callers instead: each one records what the game " +
                    "asked for, then the pointer is put back on top.", Theme.Help);

                Info("Right now", CursorController.Describe());
                Info("Holding it open", CursorController.Overriding ? "yes" : "no");
                Info("Corrections/sec", CursorController.CorrectionsPerSecond.ToString());
                Info("Hooks", CursorPatches.Status);
                // A positive corrections rate is shown in the good style because the overriding is
                // expected while the window is open.
                GUILayout.Label(CursorController.CorrectionsPerSecond > 0
                        ? "The game is actively trying to hide the pointer and is being overridden each time. That is the expected reading while this window is open in-game."
                        : "Nothing is contesting the pointer at the moment.",
                    CursorController.CorrectionsPerSecond > 0 ? Theme.StatusGood : Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }

            Check("Show the pointer while this window is open", cfg.ManageCursor);
            EnumRow("When the window closes", cfg.CursorOnClose);
            FloatSlider("Keep re-applying for (seconds)", cfg.CursorRestoreHoldSeconds, 0f, 5f, "0.00");

            Section("Panel appearance");
            // Changes here take effect on the next Draw, which clamps the scale to the same 0.5–3
            // range and passes opacity to Theme.Build.
            FloatSlider("Panel scale", cfg.GuiScale, 0.5f, 3f, "0.00");
            FloatSlider("Panel solidity", cfg.GuiOpacity, 0.5f, 1f, "0.00");
            Check("Force a clean IMGUI state before drawing", cfg.ForceGuiStateReset);

            Section("Overlay");
            Check("Show the on-screen readout", cfg.HudEnabled);
            EnumRow("Corner", cfg.HudPosition);
            FloatSlider("Text size", cfg.HudScale, 0.5f, 4f, "0.0");
            Check("Include frame time in milliseconds", cfg.HudShowFrameTime);
            Check("Include internal buffer sizes", cfg.HudShowRenderTargets);

            Section("General");
            Check("Master enable", cfg.MasterEnabled);
            Check("Block game input while this window is open", cfg.BlockGameInputWhileOpen);
            Check("Freeze game time while this window is open", cfg.PauseWhileOpen);
            Check("Verbose logging to the BepInEx console", cfg.VerboseLogging);
            Check("Apply everything automatically at startup", cfg.ApplyOnStartup);
            FloatSlider("Startup delay (seconds)", cfg.StartupDelaySeconds, 0f, 30f, "0.0");

            GUILayout.BeginHorizontal();
            try
            {
                if (GUILayout.Button("Re-scan monitors", Theme.Btn))
                {
                    // The resolution list is dropped along with the rescan, so the Manual picker
                    // does not keep showing modes from before it.
                    DisplayCatalog.Refresh();
                    _resCache = null;
                }
                if (GUILayout.Button("Rebuild panel skin", Theme.Btn))
                    Theme.Invalidate();
                // Clearing _placed makes the next Draw centre the window again with the current
                // size.
                if (GUILayout.Button("Recentre panel", Theme.Btn))
                    _placed = false;
            }
            finally
            {
                GUILayout.EndHorizontal();
            }
        }

        // ===================================================================
        // Controls
        // ===================================================================

        private static void Swatch(Color c, string caption)
        {
            if (_swatch == null)
            {
                // Theme.Solid's texture is then reused for every later colour, so its size is
                // whatever Theme.Solid chose.
                _swatch = Theme.Solid(c);
                _swatchColor = c;
            }
            else if (_swatchColor != c)
            {
                // Every pixel is overwritten and then Apply uploads the result. When both swatches
                // are used, switching between the border and ambient previews repaints this one
                // texture.
                int n = _swatch.width * _swatch.height;
                var px = new Color[n];
                for (int i = 0; i < n; i++) px[i] = c;
                _swatch.SetPixels(px);
                _swatch.Apply();
                _swatchColor = c;
            }

            // The texture is stretched into a 26-unit-high rectangle that expands to the row
            // width, whatever its own pixel size.
            Rect r = GUILayoutUtility.GetRect(100f, 26f, GUILayout.ExpandWidth(true));
            GUI.DrawTexture(r, _swatch, ScaleMode.StretchToFill, false);
            if (!string.IsNullOrEmpty(caption)) GUILayout.Label(caption, Theme.Help);
        }

        /// <summary>
        /// A 1-unit-high divider across the full width, drawn with the Divider style.
        /// </summary>
        private static void Rule()
        {
            GUILayout.Box(GUIContent.none, Theme.Divider, GUILayout.ExpandWidth(true), GUILayout.Height(1f));
        }

        /// <summary>
        /// Spacing, an upper-cased heading and a divider, in that order. Every section in the tabs
        /// starts this way.
        /// </summary>
        private static void Section(string title)
        {
            GUILayout.Space(6f);
            GUILayout.Label(title.ToUpper(), Theme.Header);
            Rule();
        }

        /// <summary>
        /// A two-column row. The fixed 170-unit label column keeps the values lined up from row to
        /// row.
        /// </summary>
        private static void Info(string label, string value)
        {
            GUILayout.BeginHorizontal();
            try
            {
                GUILayout.Label(label, Theme.SubHeader, GUILayout.Width(170f));
                GUILayout.Label(value, Theme.Label);
            }
            finally
            {
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Like Info but with a wider 250-unit label column. The style is chosen by the flag: good
        /// when it is true, warning otherwise.
        /// </summary>
        private static void StatusLine(string label, bool ok, string errorText)
        {
            GUILayout.BeginHorizontal();
            try
            {
                GUILayout.Label(label, Theme.SubHeader, GUILayout.Width(250f));
                GUILayout.Label(ok ? "active" : "unavailable — " + (string.IsNullOrEmpty(errorText) ? "reason unknown" : errorText),
                    ok ? Theme.StatusGood : Theme.StatusWarn);
            }
            finally
            {
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Returns the entry's description text, or an empty string. It never returns null, so
        /// callers can test Length directly, and any exception while reading the description is
        /// swallowed.
        /// </summary>
        private static string HelpOf(ConfigEntryBase e)
        {
            try
            {
                if (e == null || e.Description == null) return string.Empty;
                return e.Description.Description ?? string.Empty;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// A labelled float slider with the current value formatted by fmt and the entry's help
        /// text beneath it. The entry is written only when the slider really moved.
        /// </summary>
        private static void FloatSlider(string label, ConfigEntry<float> entry, float min, float max, string fmt)
        {
            GUILayout.BeginVertical(Theme.Row);
            try
            {
                GUILayout.BeginHorizontal();
                try
                {
                    GUILayout.Label(label, Theme.Label);
                    GUILayout.FlexibleSpace();
                    // The fixed 84-unit value column keeps the sliders aligned however long the
                    // formatted number is.
                    GUILayout.Label(entry.Value.ToString(fmt), Theme.Value, GUILayout.Width(84f));
                }
                finally
                {
                    GUILayout.EndHorizontal();
                }

                float next = GUILayout.HorizontalSlider(entry.Value, min, max, Theme.Slider, Theme.Thumb);
                // Differences of 1e-6 or less are ignored, so float round-off does not count as a
                // change and the entry is not reassigned on every pass.
                if (Mathf.Abs(next - entry.Value) > 1e-6f) entry.Value = next;

                string help = HelpOf(entry);
                if (help.Length > 0) GUILayout.Label(help, Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }
        }

        /// <summary>
        /// A labelled integer slider with -1/+1 buttons for exact steps, which are hard to hit by
        /// dragging across ranges as wide as 640–15360.
        /// </summary>
        private static void IntSlider(string label, ConfigEntry<int> entry, int min, int max)
        {
            GUILayout.BeginVertical(Theme.Row);
            try
            {
                GUILayout.BeginHorizontal();
                try
                {
                    GUILayout.Label(label, Theme.Label);
                    GUILayout.FlexibleSpace();
                    GUILayout.Label(entry.Value.ToString(), Theme.Value, GUILayout.Width(84f));
                }
                finally
                {
                    GUILayout.EndHorizontal();
                }

                // The slider works in floats and is rounded to the nearest integer. The entry is
                // written only when the rounded value differs.
                int sel = Mathf.RoundToInt(GUILayout.HorizontalSlider(entry.Value, min, max, Theme.Slider, Theme.Thumb));
                if (sel != entry.Value) entry.Value = sel;

                GUILayout.BeginHorizontal();
                try
                {
                    // The step buttons do nothing at the ends of the range, so they never push a
                    // value past min or max. A value that is already outside the range can still
                    // step back toward it.
                    if (GUILayout.Button("-1", Theme.Btn, GUILayout.Width(42f)) && entry.Value > min) entry.Value--;
                    if (GUILayout.Button("+1", Theme.Btn, GUILayout.Width(42f)) && entry.Value < max) entry.Value++;
                    GUILayout.FlexibleSpace();
                }
                finally
                {
                    GUILayout.EndHorizontal();
                }

                string help = HelpOf(entry);
                if (help.Length > 0) GUILayout.Label(help, Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }
        }

        /// <summary>
        /// A toggle row with help text beneath it. The entry is written only when the state flips.
        /// </summary>
        private static void Check(string label, ConfigEntry<bool> entry)
        {
            GUILayout.BeginVertical(Theme.Row);
            try
            {
                // The two leading spaces separate the label text from the check mark drawn by the
                // toggle style.
                bool next = GUILayout.Toggle(entry.Value, "  " + label, Theme.ToggleStyle);
                if (next != entry.Value) entry.Value = next;

                string help = HelpOf(entry);
                if (help.Length > 0) GUILayout.Label(help, Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }
        }

        /// <summary>
        /// A selection grid that offers every member of enum T. The grid is indexed by position,
        /// and the position is mapped back to a value with Enum.GetValues.
        /// </summary>
        private static void EnumRow<T>(string label, ConfigEntry<T> entry) where T : struct
        {
            GUILayout.BeginVertical(Theme.Row);
            try
            {
                GUILayout.Label(label, Theme.SubHeader);
                var names = System.Enum.GetNames(typeof(T));
                var values = System.Enum.GetValues(typeof(T));

                // The current value is matched by name. If no name matches, the grid highlights
                // the first member.
                int current = 0;
                string currentName = entry.Value.ToString();
                for (int i = 0; i < names.Length; i++)
                    if (names[i] == currentName) { current = i; break; }

                // Up to four members fit in a single row. Larger enums wrap at three columns:
                // seven members make rows of 3, 3 and 1.
                int columns = names.Length > 4 ? 3 : names.Length;
                // Guards against an enum with no members, which would otherwise ask for zero
                // columns.
                if (columns < 1) columns = 1;

                int selected = GUILayout.SelectionGrid(current, names, columns, Theme.Btn);
                // Enum.GetNames and Enum.GetValues list members in the same order, so the grid
                // index picks the value that matches the name shown on the clicked button.
                if (selected != current && selected >= 0 && selected < values.Length)
                    entry.Value = (T)values.GetValue(selected);

                string help = HelpOf(entry);
                if (help.Length > 0) GUILayout.Label(help, Theme.Help);
            }
            finally
            {
                GUILayout.EndVertical();
            }
        }
    }
}

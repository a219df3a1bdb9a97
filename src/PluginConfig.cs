/*
 * Declares the plugin's settings as BepInEx ConfigEntry fields and, in the constructor, binds each
 * one to a section, key, default value and description in the plugin's config file. Other code
 * keeps a single PluginConfig and reads or writes each entry's Value, so the constructor must run
 * before any field is touched; until then every field is null. The key string passed to Bind, not
 * the field name, is what gets saved, and many fields are saved under a different key, so renaming
 * a key string leaves a user's saved value unread and brings back the default. Entries bound with
 * an AcceptableValueRange are clamped by BepInEx whenever their value is loaded or set.
 */
using BepInEx.Configuration;
using UnityEngine;
using UngodlyGFX.Systems;

namespace UngodlyGFX
{
    /// <summary>
    /// Each field is assigned once, inside the constructor, and the class holds no other state or
    /// methods, so it works as a fixed registry that other code reads through each entry's Value.
    /// </summary>
    internal sealed class PluginConfig
    {
        /// <summary>
        /// Every entry from here through CursorRestoreHoldSeconds is bound in the section "01 ·
        /// General"; BepInEx writes sections in sorted order, and the leading two-digit numbers on
        /// all eight section names make that order match the order they are bound in.
        /// </summary>
        public ConfigEntry<bool> MasterEnabled;
        /// <summary>
        /// KeyCode is a Unity enum, so BepInEx saves the key by member name, F10 by default, lists
        /// the accepted names in the file, and leaves the entry at its default when a saved name
        /// fails to parse.
        /// </summary>
        public ConfigEntry<KeyCode> ConfigHotkey;
        /// <summary>
        /// Defaults to F11; nothing in this constructor stops it being set to the same key as
        /// ConfigHotkey.
        /// </summary>
        public ConfigEntry<KeyCode> HudHotkey;
        /// <summary>
        /// Bound through the overload that takes a plain string, which attaches no acceptable-value
        /// constraint, so whatever true or false the file holds is used as is.
        /// </summary>
        public ConfigEntry<bool> ApplyOnStartup;
        /// <summary>
        /// Clamped by BepInEx to 0 through 30 seconds, so a file value of 45 is read back as 30 and
        /// a negative value as 0.
        /// </summary>
        public ConfigEntry<float> StartupDelaySeconds;
        /// <summary>
        /// Bind reads any saved value for this key when it runs, so a user's false persists across
        /// launches; only a file without the key starts from the default of true.
        /// </summary>
        public ConfigEntry<bool> BlockGameInputWhileOpen;
        /// <summary>
        /// Independent of BlockGameInputWhileOpen: both are separate bools with no link between
        /// them here, so both can be on at once.
        /// </summary>
        public ConfigEntry<bool> PauseWhileOpen;
        public ConfigEntry<bool> VerboseLogging;

        // Settings window draw policy.
        public ConfigEntry<bool> ForceGuiStateReset;
        /// <summary>
        /// Clamped to 0.5 through 3; 1.0 is the baseline size the description ties to a 1080p
        /// screen, so 2 asks for twice that.
        /// </summary>
        public ConfigEntry<float> GuiScale;
        /// <summary>
        /// Clamped to 0.5 through 1, so even a file value of 0.2 is read back as 0.5 and the panel
        /// can never be set below half opacity.
        /// </summary>
        public ConfigEntry<float> GuiOpacity;

        // Mouse pointer handling while the settings window is open.
        public ConfigEntry<bool> ManageCursor;
        /// <summary>
        /// Saved by the member name of CursorCloseAction, an enum imported from UngodlyGFX.Systems;
        /// a saved name that no longer matches a member leaves the default RestoreGameState in
        /// place.
        /// </summary>
        public ConfigEntry<CursorCloseAction> CursorOnClose;
        /// <summary>
        /// Seconds, clamped to 0 through 5 with a default of 0.75; its description gives 0 the
        /// meaning of a single assignment, so 0 selects a behaviour rather than an empty interval.
        /// </summary>
        public ConfigEntry<float> CursorRestoreHoldSeconds;

        // Display
        public ConfigEntry<WindowMode> Window;
        /// <summary>
        /// Clamped to 0 through 15; the clamp is fixed at bind time and does not depend on how many
        /// monitors are attached.
        /// </summary>
        public ConfigEntry<int> MonitorIndex;
        /// <summary>
        /// Field is named ResolutionPick but saved under the key ResolutionSelection, the same name
        /// as its enum type.
        /// </summary>
        public ConfigEntry<ResolutionSelection> ResolutionPick;
        /// <summary>
        /// Width and height carry separate ranges, 640 to 15360 and 360 to 8640, and nothing here
        /// checks them as a pair, so any combination inside both ranges is accepted.
        /// </summary>
        public ConfigEntry<int> ResolutionWidth;
        /// <summary>
        /// With the width default of 1920, the default pair is 1920x1080, exactly three times the
        /// 640x360 base on each axis.
        /// </summary>
        public ConfigEntry<int> ResolutionHeight;
        /// <summary>
        /// 0 sits inside the 0 to 1000 range as a sentinel, so clamping keeps it and it stays
        /// distinct from any real rate such as 60 or 144.
        /// </summary>
        public ConfigEntry<int> RefreshRateHz;
        /// <summary>
        /// The range -32768 through 32767 is the signed 16-bit span, which keeps negative
        /// coordinates for monitors to the left of the primary.
        /// </summary>
        public ConfigEntry<int> WindowPositionX;
        /// <summary>
        /// Same signed range as WindowPositionX; both are described as ignored while CenterWindow
        /// is true.
        /// </summary>
        public ConfigEntry<int> WindowPositionY;
        /// <summary>
        /// Defaults to true, so a fresh file centres the window instead of using the 0,0 position
        /// stored in the two entries above.
        /// </summary>
        public ConfigEntry<bool> CenterWindow;
        public ConfigEntry<bool> AlwaysOnTop;
        public ConfigEntry<bool> RunInBackground;

        // Internal render scale - the big one
        public ConfigEntry<RenderScaleMode> GameRenderScale;
        /// <summary>
        /// Float clamped to 1 through 8, so fractional steps are accepted; at 1.5 the 640x360 base
        /// works out to 960x540, and at 8 to 5120x2880.
        /// </summary>
        public ConfigEntry<float> RenderScaleMultiplier;
        /// <summary>
        /// Clamped to 360 through 4320; by the 16:9 rule in its description the default 1080 gives
        /// a width of 1080 x 16 / 9 = 1920, and 4320 gives 7680.
        /// </summary>
        public ConfigEntry<int> CustomInternalHeight;
        /// <summary>
        /// Own range of 360 to 8640 with a default of 2160, below CustomInternalHeight's upper
        /// bound of 4320, so with the default ceiling a custom height of 4320 is held to 2160 if
        /// the ceiling applies to every mode as its description says.
        /// </summary>
        public ConfigEntry<int> MaxInternalHeight;
        /// <summary>
        /// Saved under the key GameFilterMode; the RtFilterMode enum is shared with UiFilter, so
        /// both layers offer the same choices and both default to Point.
        /// </summary>
        public ConfigEntry<RtFilterMode> GameFilter;
        /// <summary>
        /// Saved as GameAnisoLevel; clamped to 0 through 16 with 0 as the default.
        /// </summary>
        public ConfigEntry<int> GameAniso;
        /// <summary>
        /// Saved under the upper-case key GameMSAA; clamped to 1 through 8, where 1 is the
        /// described off value.
        /// </summary>
        public ConfigEntry<int> GameMsaa;
        /// <summary>
        /// Saved as GameBufferFormat, with the RtFormat member Default as its default.
        /// </summary>
        public ConfigEntry<RtFormat> GameFormat;
        /// <summary>
        /// Clamped to 0 through 24; the default 24 is the top of the range, so the stored value can
        /// be lowered but never raised past it.
        /// </summary>
        public ConfigEntry<int> GameDepthBits;
        public ConfigEntry<bool> GameMipmaps;
        /// <summary>
        /// UiRenderScaleMode is a separate enum from RenderScaleMode; its default member MatchGame
        /// keeps the interface layer following the world layer unless changed.
        /// </summary>
        public ConfigEntry<UiRenderScaleMode> UiRenderScale;
        /// <summary>
        /// Same 1 to 8 float clamp and default of 2 as RenderScaleMultiplier, kept as its own entry
        /// so the two layers can use different multipliers.
        /// </summary>
        public ConfigEntry<float> UiRenderScaleMultiplier;
        /// <summary>
        /// Same 360 to 4320 range and 1080 default as CustomInternalHeight, again separate so the
        /// interface height can differ from the world height.
        /// </summary>
        public ConfigEntry<int> UiCustomInternalHeight;
        /// <summary>
        /// Saved as UiFilterMode; defaults to Point like GameFilter.
        /// </summary>
        public ConfigEntry<RtFilterMode> UiFilter;
        /// <summary>
        /// Saved as UiMSAA with the same 1 to 8 clamp and off value of 1 as GameMsaa.
        /// </summary>
        public ConfigEntry<int> UiMsaa;
        /// <summary>
        /// Defaults to true, so a fresh file has replaced render buffers released, per its
        /// description, rather than kept.
        /// </summary>
        public ConfigEntry<bool> ReleaseOrphanedTargets;

        // Screen fitting
        public ConfigEntry<ScreenFitMode> FitMode;
        /// <summary>
        /// Clamped to 1 through 32 with a default of 16; at 1, PixelPerfectInteger can only produce
        /// the unscaled 640x360 picture.
        /// </summary>
        public ConfigEntry<int> MaxIntegerScale;
        /// <summary>
        /// Clamped to 0.25 through 4; on a 1920x1080 window AspectFit fills the window at
        /// 1920x1080, so a value of 0.5 gives a 960x540 picture with a border.
        /// </summary>
        public ConfigEntry<float> CustomScreenScale;
        /// <summary>
        /// Bound through the string overload, so unlike its neighbours no range is attached and
        /// BepInEx passes the file value through without clamping.
        /// </summary>
        public ConfigEntry<float> UiScale;
        /// <summary>
        /// Field name ends in Ortho but the key saved to the file is FixUiCameraAspect.
        /// </summary>
        public ConfigEntry<bool> FixUiCameraOrtho;
        /// <summary>
        /// Defaults to true; its description ties it to changes of both the interface buffer
        /// resolution and UiScale.
        /// </summary>
        public ConfigEntry<bool> NormalizeCanvases;
        /// <summary>
        /// Percentage clamped to 0 through 20, where 0 is the described off value.
        /// </summary>
        public ConfigEntry<float> UiOverscanShrinkPercent;
        /// <summary>
        /// Gate for the three channel entries that follow, which are bound and saved whether or not
        /// it is on.
        /// </summary>
        public ConfigEntry<bool> OverrideLetterboxColor;
        /// <summary>
        /// Saved as LetterboxColorR; each of the three channels is clamped to 0 through 1 and
        /// defaults to 0, so the stored default colour is black.
        /// </summary>
        public ConfigEntry<float> LetterboxR;
        /// <summary>
        /// Saved as LetterboxColorG.
        /// </summary>
        public ConfigEntry<float> LetterboxG;
        /// <summary>
        /// Saved as LetterboxColorB.
        /// </summary>
        public ConfigEntry<float> LetterboxB;
        /// <summary>
        /// Seconds between canvas scans, clamped to 0.25 through 30, so the interval can never
        /// reach zero.
        /// </summary>
        public ConfigEntry<float> CanvasRescanSeconds;

        // Performance
        public ConfigEntry<int> VSyncCount;
        /// <summary>
        /// -2 means leave the game's setting alone and -1 means uncapped, both inside the -2 to
        /// 1000 range, so a reader must test for them before treating the value as a cap.
        /// </summary>
        public ConfigEntry<int> TargetFrameRate;
        /// <summary>
        /// -1 leaves the engine default alone; the -1 to 8 range keeps both that sentinel and 0
        /// reachable.
        /// </summary>
        public ConfigEntry<int> MaxQueuedFrames;
        /// <summary>
        /// Saved by the member name of AnisoMode, defaulting to Disable.
        /// </summary>
        public ConfigEntry<AnisoMode> AnisotropicFiltering;
        /// <summary>
        /// Clamped to 0 through 3; each step halves texture resolution per its description, so 2
        /// means a quarter of full size.
        /// </summary>
        public ConfigEntry<int> TextureQuality;
        /// <summary>
        /// -1 is the leave-alone sentinel at the bottom of the -1 to 8 range.
        /// </summary>
        public ConfigEntry<int> QualityAntiAliasing;
        /// <summary>
        /// -1 leaves the engine value alone; the clamp tops out at 4096 raycasts per frame.
        /// </summary>
        public ConfigEntry<int> ParticleRaycastBudget;
        /// <summary>
        /// Float with -1 as its leave-alone sentinel and an upper clamp of 10.
        /// </summary>
        public ConfigEntry<float> LodBias;
        public ConfigEntry<bool> SoftParticles;
        public ConfigEntry<bool> RealtimeReflectionProbes;
        /// <summary>
        /// Megabytes; -1 leaves the engine value alone and the clamp allows up to 512.
        /// </summary>
        public ConfigEntry<int> AsyncUploadBufferSize;
        /// <summary>
        /// Milliseconds per frame; -1 leaves it alone, and the upper clamp of 33 is just under one
        /// frame at 30 fps, which lasts about 33.3 ms.
        /// </summary>
        public ConfigEntry<int> AsyncUploadTimeSlice;

        // Lighting
        public ConfigEntry<bool> OverrideAmbient;
        /// <summary>
        /// Default 0.20 falls inside the 0.08 to 0.39 span the description gives for the game's own
        /// slider, while the clamp here allows 0 through 2.
        /// </summary>
        public ConfigEntry<float> AmbientBrightness;
        /// <summary>
        /// Each tint channel is a multiplier clamped to 0 through 2 and defaulting to 1, so the
        /// default tint leaves the brightness unchanged; with brightness 0.2, R at 1.5 and B at
        /// 0.5, red and blue would come out at 0.3 and 0.1.
        /// </summary>
        public ConfigEntry<float> AmbientTintR;
        public ConfigEntry<float> AmbientTintG;
        public ConfigEntry<float> AmbientTintB;
        /// <summary>
        /// Seconds, clamped to 0 through 30; the description makes 0 mean apply once, so it
        /// switches behaviour rather than setting a zero interval.
        /// </summary>
        public ConfigEntry<float> AmbientReapplySeconds;

        // Post-processing
        public ConfigEntry<PostFxMode> PostFx;
        /// <summary>
        /// Index clamped to -1 through 31 where -1 is off; the clamp is fixed and does not depend
        /// on how many presets the game offers.
        /// </summary>
        public ConfigEntry<int> PostFxPresetIndex;
        public ConfigEntry<float> FxBlurSize;
        public ConfigEntry<float> FxBlurStrength;
        public ConfigEntry<float> FxBleedSize;
        public ConfigEntry<float> FxBleedStrength;
        /// <summary>
        /// The only post-processing entry with a signed range, -2.5 through 2.5, so the sign picks
        /// which way red and blue split and 0 turns it off.
        /// </summary>
        public ConfigEntry<float> FxChromaticAberration;
        public ConfigEntry<float> FxRgbMaskIntensity;
        public ConfigEntry<float> FxRgbMaskStrength;
        public ConfigEntry<float> FxRgbMaskBleeding;
        /// <summary>
        /// FxNoiseMode is shared by the coloured and monochrome grain entries, which default to Add
        /// and Lighten respectively.
        /// </summary>
        public ConfigEntry<FxNoiseMode> FxColorNoiseMode;
        public ConfigEntry<float> FxColorNoiseStrength;
        public ConfigEntry<FxNoiseMode> FxWhiteNoiseMode;
        public ConfigEntry<float> FxWhiteNoiseStrength;
        /// <summary>
        /// Brightness, contrast and saturation each default to 0 in a -1 to 1 range, so the
        /// defaults leave the picture unchanged on those three axes.
        /// </summary>
        public ConfigEntry<float> FxBrightness;
        public ConfigEntry<float> FxContrast;
        public ConfigEntry<float> FxSaturation;
        /// <summary>
        /// Saved as FxInputBlackLevel with a default of 0; the input white level defaults to 0.92,
        /// so by default shades from 0.92 to 1 are clamped to white.
        /// </summary>
        public ConfigEntry<float> FxBlackLevel;
        public ConfigEntry<float> FxWhiteLevel;
        /// <summary>
        /// Saved as FxOutputBlackPoint and FxOutputWhitePoint, these two default to the full 0 to 1
        /// span, so the output range starts uncompressed.
        /// </summary>
        public ConfigEntry<float> FxBlackPoint;
        public ConfigEntry<float> FxWhitePoint;
        /// <summary>
        /// Pixels, clamped to 0 through 1000; the bar only shows once FxInterferenceStrength is
        /// above 0, and that strength defaults to 0.
        /// </summary>
        public ConfigEntry<float> FxInterferenceWidth;
        /// <summary>
        /// Signed, -25 through 25, with the sign choosing the roll direction.
        /// </summary>
        public ConfigEntry<float> FxInterferenceSpeed;
        public ConfigEntry<float> FxInterferenceStrength;
        public ConfigEntry<float> FxInterferenceSplit;
        /// <summary>
        /// Field FxMaskPattern is saved under the key FxMaskMode, the same name as its enum type,
        /// defaulting to Dense.
        /// </summary>
        public ConfigEntry<FxMaskMode> FxMaskPattern;
        public ConfigEntry<float> FxMaskStrength;
        /// <summary>
        /// Horizontal and vertical curvature are separate 0 to 1 entries, both defaulting to 0 for
        /// a flat picture.
        /// </summary>
        public ConfigEntry<float> FxCurvatureX;
        public ConfigEntry<float> FxCurvatureY;
        public ConfigEntry<float> FxOverscan;
        public ConfigEntry<float> FxVignetteSize;
        public ConfigEntry<float> FxVignetteStrength;
        /// <summary>
        /// Off by default; the eight scanline floats after it are bound and saved regardless of its
        /// value.
        /// </summary>
        public ConfigEntry<bool> FxScanlineEnabled;
        public ConfigEntry<float> FxScanlineAmount;
        public ConfigEntry<float> FxScanlineResolution;
        public ConfigEntry<float> FxScanlineGamma;
        public ConfigEntry<float> FxScanlineMonitorGamma;
        public ConfigEntry<float> FxScanlineBrightness;
        public ConfigEntry<float> FxScanlineIntensity;
        public ConfigEntry<float> FxScanlineOverscan;
        /// <summary>
        /// Clamped to 0 through 0.1 with a default of 0.001, the smallest non-zero default in this
        /// class.
        /// </summary>
        public ConfigEntry<float> FxScanlineCornerSize;

        // HUD
        public ConfigEntry<bool> HudEnabled;
        /// <summary>
        /// Saved under OverlayCorner; the overlay entries all use an Overlay prefix in their keys
        /// while the fields use Hud.
        /// </summary>
        public ConfigEntry<HudCorner> HudPosition;
        /// <summary>
        /// Saved as OverlayScale, clamped to 0.5 through 4.
        /// </summary>
        public ConfigEntry<float> HudScale;
        /// <summary>
        /// Saved as OverlayShowFrameTime, defaulting to true.
        /// </summary>
        public ConfigEntry<bool> HudShowFrameTime;
        public ConfigEntry<bool> HudShowRenderTargets;

        /// <summary>
        /// Binds entries in a fixed order matching the numbered sections. Calling Bind for a
        /// section and key already registered on the same ConfigFile returns that existing entry,
        /// so a second PluginConfig built on the same file would share entries rather than create
        /// new ones; each field stays null until its own Bind returns, so the constructor must
        /// complete before anything reads the fields.
        /// </summary>
        public PluginConfig(ConfigFile cfg)
        {
            // ------------------------------------------------------------------
            // GENERAL
            // ------------------------------------------------------------------
            MasterEnabled = cfg.Bind("01 · General", "MasterEnabled", true,
                "Master switch. Turn this off and the plugin stops touching anything — the game renders " +
                "exactly as it does with no mods installed. Useful for A/B comparisons and for proving to " +
                "yourself whether a problem is the mod or the game.");

            // A plain string passed as the last argument becomes the entry's description, which
            // BepInEx writes as comment lines above the key in the saved file.
            ConfigHotkey = cfg.Bind("01 · General", "ConfigHotkey", KeyCode.F10,
                "Key that opens and closes the in-game settings window. Every change made in that window " +
                "applies live, so you can watch the picture change while you drag a slider.");

            HudHotkey = cfg.Bind("01 · General", "HudHotkey", KeyCode.F11,
                "Key that toggles the small diagnostics readout (framerate, output resolution, internal " +
                "render size, upscale factor). Handy when tuning render scale — it tells you the exact cost " +
                "of what you just changed.");

            ApplyOnStartup = cfg.Bind("01 · General", "ApplyOnStartup", true,
                "Apply everything in this file automatically when the game boots. Turn off if you would " +
                "rather launch vanilla every time and apply settings by hand from the config window.");

            // The ConfigDescription overload is used whenever a range is needed, since only it
            // takes an AcceptableValueRange; BepInEx also writes that range into the file beside
            // the description.
            StartupDelaySeconds = cfg.Bind("01 · General", "StartupDelaySeconds", 2f,
                new ConfigDescription(
                "How long to wait after the game's own screen system finishes booting before applying display " +
                "settings. Raise it if your resolution snaps back to default on launch — that means the game's " +
                "options menu is still writing its own values on top of yours.",
                new AcceptableValueRange<float>(0f, 30f)));

            BlockGameInputWhileOpen = cfg.Bind("01 · General", "BlockGameInputWhileOpen", true,
                "While the config window is open, stop keypresses reaching the Penitent One. Prevents you from " +
                "rolling off a ledge while typing a resolution.");

            PauseWhileOpen = cfg.Bind("01 · General", "PauseWhileOpen", false,
                "Freeze game time while the config window is open. Off by default because it interacts with the " +
                "game's own pause menu; input blocking above is usually the safer choice.");

            VerboseLogging = cfg.Bind("01 · General", "VerboseLogging", false,
                "Write a detailed trace to the BepInEx console — every render target rebuild, every canvas it " +
                "normalises, every monitor mode it found. Leave off unless you are diagnosing something.");

            // Bound in the General section although the fields put it under a separate
            // settings-window heading; only the section string decides where it appears in the
            // file.
            ForceGuiStateReset = cfg.Bind("01 · General", "ForceGuiStateReset", true,
                "Force a clean IMGUI state before drawing the settings panel, and put the old one back " +
                "afterwards. This is not optional housekeeping: Blasphemous ships PlayMaker, and " +
                "PlayMakerGUI.OnGUI writes GUI.skin, GUI.color, GUI.backgroundColor and GUI.contentColor and " +
                "never restores them. Those are global values shared by everything that draws an overlay, so " +
                "if the colour it leaves behind has an alpha of zero, every panel drawn after it in that frame " +
                "is completely invisible. Turn this off only if you are testing that behaviour deliberately - " +
                "with it off the settings window may appear as a blank rectangle.");

            // Bind infers its type from the default, so the 1f literal and the float range must
            // match the field's ConfigEntry<float>; an int literal here would not compile.
            GuiScale = cfg.Bind("01 · General", "GuiScale", 1f,
                new ConfigDescription(
                "Size of the settings panel and its text. 1.0 suits a 1080p screen; try 1.4 to 1.8 on a 4K " +
                "monitor or a TV, and below 1.0 if the panel does not fit on a small display.",
                new AcceptableValueRange<float>(0.5f, 3f)));

            GuiOpacity = cfg.Bind("01 · General", "GuiOpacity", 1f,
                new ConfigDescription(
                "How solid the settings panel is. 1.0 is completely opaque, which is the default so you can " +
                "always read it against the game's very dark art. Lower it if you would rather see what is " +
                "happening behind the panel while you tune a slider.",
                new AcceptableValueRange<float>(0.5f, 1f)));

            ManageCursor = cfg.Bind("01 · General", "ManageCursor", true,
                "Show the mouse pointer while the settings window is open, and put it back the way the game had " +
                "it the moment you close it. Blasphemous hides the pointer permanently because it is built for a " +
                "controller, so without this you would be dragging sliders blind. Turn it off only if you play " +
                "with a pointer already on screen from something else.");

            // Newlines inside this description become separate comment lines in the saved file,
            // one per option described.
            CursorOnClose = cfg.Bind("01 · General", "CursorOnClose", CursorCloseAction.RestoreGameState,
                "What happens to the pointer when the settings window closes.\n" +
                "RestoreGameState = hand it straight back to the game, which means it disappears again. This is " +
                "what you want.\n" +
                "ForceHidden      = always hide it, even if something else had asked for it to be shown.\n" +
                "ForceVisible     = leave it on screen. Handy on a second monitor when you keep alt-tabbing, or " +
                "if you are recording and want the pointer in frame.");

            // 0.75 sits within the 0 to 5 range; a value above 5 in the file is read back as 5.
            CursorRestoreHoldSeconds = cfg.Bind("01 · General", "CursorRestoreHoldSeconds", 0.75f,
                new ConfigDescription(
                "How long to keep re-applying the pointer state after closing the window. The game writes " +
                "Cursor.visible from more than one place and at different points in the frame, so a single " +
                "assignment can be overwritten by one that was already in flight. Three quarters of a second is " +
                "plenty; raise it if the pointer ever lingers, drop it to 0 to assign exactly once.",
                new AcceptableValueRange<float>(0f, 5f)));

            // ------------------------------------------------------------------
            // DISPLAY
            // ------------------------------------------------------------------
            Window = cfg.Bind("02 · Display", "WindowMode", WindowMode.Untouched,
                "Untouched      = leave the game's own fullscreen/windowed setting alone.\n" +
                "ExclusiveFullscreen = real mode switch. Lowest latency, but alt-tabbing is slow and it can " +
                "only ever use your primary monitor.\n" +
                "BorderlessFullscreen = a window with no frame stretched across the chosen monitor. Instant " +
                "alt-tab, works on ANY monitor, costs a fraction of a frame of latency.\n" +
                "Windowed / BorderlessWindowed = a normal or frameless window at the size you pick below.");

            // AcceptableValueRange<int> treats both 0 and 15 as inclusive, so sixteen monitor
            // indices can be stored.
            MonitorIndex = cfg.Bind("02 · Display", "MonitorIndex", 0,
                new ConfigDescription(
                "Which physical monitor to put the game on, numbered in the order Windows reports them (0 is " +
                "usually your primary). Only Borderless modes can honour this — exclusive fullscreen is locked " +
                "to the primary display by the engine. Open the config window to see the list of monitors the " +
                "plugin detected, with names.",
                new AcceptableValueRange<int>(0, 15)));

            // Default Untouched keeps the game's resolution until a user picks another member.
            ResolutionPick = cfg.Bind("02 · Display", "ResolutionSelection", ResolutionSelection.Untouched,
                "Untouched        = keep whatever resolution the game is already using.\n" +
                "MonitorNative     = match the chosen monitor's current desktop resolution. Sharpest result " +
                "on a flat panel, since the display does no scaling of its own.\n" +
                "MonitorHighest    = the largest mode the monitor advertises.\n" +
                "BestPixelPerfect  = the largest mode that is an exact whole-number multiple of 640x360. Every " +
                "pixel of art becomes an identical square block with no shimmer — the cleanest possible look for " +
                "this game, at the cost of black bars if your panel is not a neat multiple.\n" +
                "Manual            = use ResolutionWidth / ResolutionHeight below.");

            // Bound in "02 · Display" like the other entries through RunInBackground.
            ResolutionWidth = cfg.Bind("02 · Display", "ResolutionWidth", 1920,
                new ConfigDescription(
                "Output width in pixels, used when ResolutionSelection is Manual. The plugin lists every width " +
                "every attached monitor supports in the config window.",
                new AcceptableValueRange<int>(640, 15360)));

            ResolutionHeight = cfg.Bind("02 · Display", "ResolutionHeight", 1080,
                new ConfigDescription(
                "Output height in pixels, used when ResolutionSelection is Manual. The aspect ratio is worked " +
                "out from width and height automatically and the picture is letterboxed or pillarboxed to " +
                "match — the art is never stretched unless you explicitly pick Stretch.",
                new AcceptableValueRange<int>(360, 8640)));

            RefreshRateHz = cfg.Bind("02 · Display", "RefreshRateHz", 0,
                new ConfigDescription(
                "Preferred refresh rate for exclusive fullscreen. 0 means 'let the plugin pick the highest the " +
                "monitor advertises at that resolution'. On a high refresh panel this is the difference between " +
                "60Hz and 144Hz combat feel.",
                new AcceptableValueRange<int>(0, 1000)));

            WindowPositionX = cfg.Bind("02 · Display", "WindowPositionX", 0,
                new ConfigDescription(
                "Left edge of the window in virtual-desktop coordinates, for the Windowed modes. Ignored when " +
                "CenterWindow is on. Monitors to the left of your primary have negative coordinates.",
                new AcceptableValueRange<int>(-32768, 32767)));

            WindowPositionY = cfg.Bind("02 · Display", "WindowPositionY", 0,
                new ConfigDescription(
                "Top edge of the window in virtual-desktop coordinates, for the Windowed modes. Ignored when " +
                "CenterWindow is on.",
                new AcceptableValueRange<int>(-32768, 32767)));

            CenterWindow = cfg.Bind("02 · Display", "CenterWindow", true,
                "Centre the window on the chosen monitor instead of using the X/Y position above.");

            AlwaysOnTop = cfg.Bind("02 · Display", "AlwaysOnTop", false,
                "Keep the game above every other window. Convenient for a second-monitor setup, annoying if " +
                "you alt-tab to a browser a lot.");

            RunInBackground = cfg.Bind("02 · Display", "RunInBackground", true,
                "Keep simulating and rendering when the window loses focus. On means you can alt-tab without " +
                "the game freezing mid-boss; off saves power and GPU while you are away.");

            // ------------------------------------------------------------------
            // INTERNAL RENDER SCALE
            // ------------------------------------------------------------------
            GameRenderScale = cfg.Bind("03 · Render Scale", "GameRenderScale", RenderScaleMode.Off,
                "THE BIG ONE. Blasphemous draws the whole world into a 640x360 buffer and then blows that up to " +
                "your screen, so every light, particle, shadow and shader effect is capped at 360 lines no " +
                "matter how expensive your GPU is. Raising this renders that same view at a higher internal " +
                "resolution.\n" +
                "Sprites keep their chunky pixel-art look — they are point-sampled from fixed-size textures — " +
                "but lighting falloff, fog, blood, embers, heat haze and every post effect stop being blocky " +
                "and gain real detail, and camera movement gets noticeably smoother.\n" +
                "The camera's view of the world is hard-locked by the game to 20 x 11.25 world units, so this " +
                "can NEVER show you more of the level than vanilla. It is purely a quality change, not a " +
                "gameplay one.\n" +
                "Off = shipped 640x360. Multiplier = 640x360 times the number below. MatchDisplay = follow " +
                "your output height. MatchDisplayInteger = follow your output height rounded down to a whole " +
                "multiple of 360 (cleanest). CustomHeight = exactly the height you specify.");

            // Bound in "03 · Render Scale" like every entry through ReleaseOrphanedTargets.
            RenderScaleMultiplier = cfg.Bind("03 · Render Scale", "RenderScaleMultiplier", 2f,
                new ConfigDescription(
                "Internal resolution multiplier when GameRenderScale is Multiplier. 2 = 1280x720, " +
                "3 = 1920x1080, 4 = 2560x1440, 6 = 3840x2160. Cost scales with the square of this number: " +
                "4x is sixteen times the pixels of vanilla. Whole numbers keep the pixel grid tidiest.",
                new AcceptableValueRange<float>(1f, 8f)));

            CustomInternalHeight = cfg.Bind("03 · Render Scale", "CustomInternalHeight", 1080,
                new ConfigDescription(
                "Exact internal render height when GameRenderScale is CustomHeight. Width is always forced to " +
                "height x 16/9 — a non-16:9 internal buffer would change how much of the level fits on " +
                "screen, which would be a gameplay change, so the plugin refuses to do it.",
                new AcceptableValueRange<int>(360, 4320)));

            MaxInternalHeight = cfg.Bind("03 · Render Scale", "MaxInternalHeight", 2160,
                new ConfigDescription(
                "Hard ceiling on internal render height, whatever the mode above works out to. A safety net so " +
                "MatchDisplay on an 8K panel cannot accidentally ask your GPU for a 33-megapixel buffer.",
                new AcceptableValueRange<int>(360, 8640)));

            GameFilter = cfg.Bind("03 · Render Scale", "GameFilterMode", RtFilterMode.Point,
                "How the internal image is sampled when it is scaled up to your screen.\n" +
                "Point = hard square pixels, zero blur. Correct choice for pixel art, and the only choice " +
                "that looks right at whole-number scale factors.\n" +
                "Bilinear/Trilinear = softens the upscale. Hides the uneven pixel sizes you get at " +
                "fractional scale factors (like 1366x768) at the cost of a slightly blurry image.");

            GameAniso = cfg.Bind("03 · Render Scale", "GameAnisoLevel", 0,
                new ConfigDescription(
                "Anisotropic filtering level on the internal buffer. Blasphemous draws flat 2D sprites " +
                "straight at the camera, so this does essentially nothing here. Left exposed for " +
                "completeness; 0 is correct.",
                new AcceptableValueRange<int>(0, 16)));

            GameMsaa = cfg.Bind("03 · Render Scale", "GameMSAA", 1,
                new ConfigDescription(
                "Hardware multisampling on the internal buffer: 1 = off, then 2, 4 or 8 samples. Smooths the " +
                "edges of rotated sprites, particle quads and the geometry used for lighting. Does nothing to " +
                "axis-aligned pixel art. Cheap at low render scales, expensive at high ones — if you are " +
                "already running 4x render scale you almost certainly do not need this too.",
                new AcceptableValueRange<int>(1, 8)));

            // The enum default RtFormat.Default is written to the file by its member name,
            // Default.
            GameFormat = cfg.Bind("03 · Render Scale", "GameBufferFormat", RtFormat.Default,
                "Colour precision of the internal buffer. Default matches the shipped game exactly. " +
                "ARGB2101010 and ARGBHalf carry more shades per channel, which smooths the banding you " +
                "sometimes see in the game's big soft gradients — cathedral light shafts, fog, fade-outs. " +
                "ARGBHalf roughly doubles memory bandwidth for the buffer. If colours come out looking " +
                "washed out or too dark, put this back to Default.");

            GameDepthBits = cfg.Bind("03 · Render Scale", "GameDepthBits", 24,
                new ConfigDescription(
                "Depth buffer precision for the internal buffer: 0, 16 or 24. The game ships 24 and there is " +
                "no reason to lower it; 0 will break sprite sorting.",
                new AcceptableValueRange<int>(0, 24)));

            GameMipmaps = cfg.Bind("03 · Render Scale", "GameMipmaps", false,
                "Generate mipmaps for the internal buffer. Only useful if you are downscaling the image " +
                "(render scale higher than your output resolution) and want the shrink to look smooth rather " +
                "than sparkly. Costs a little memory and fill rate.");

            UiRenderScale = cfg.Bind("03 · Render Scale", "UiRenderScale", UiRenderScaleMode.MatchGame,
                "The HUD, menus and map are drawn into their own separate 640x360 buffer, independent of the " +
                "world. MatchGame keeps them in step with the world layer so nothing looks mismatched. Off " +
                "pins the interface at native 640x360 for a deliberately chunky retro HUD over a high-resolution " +
                "world. Multiplier / CustomHeight let you drive it yourself.");

            UiRenderScaleMultiplier = cfg.Bind("03 · Render Scale", "UiRenderScaleMultiplier", 2f,
                new ConfigDescription(
                "Internal UI resolution multiplier when UiRenderScale is Multiplier. Text and icons stay the " +
                "same on-screen size — they just get more pixels to be drawn with, so edges and the curved " +
                "parts of the map get cleaner.",
                new AcceptableValueRange<float>(1f, 8f)));

            UiCustomInternalHeight = cfg.Bind("03 · Render Scale", "UiCustomInternalHeight", 1080,
                new ConfigDescription(
                "Exact internal UI render height when UiRenderScale is CustomHeight.",
                new AcceptableValueRange<int>(360, 4320)));

            UiFilter = cfg.Bind("03 · Render Scale", "UiFilterMode", RtFilterMode.Point,
                "Sampling mode for the interface buffer. Point keeps menu text and the pixel font crisp. " +
                "Bilinear softens it — generally worse for this game's art, occasionally nicer at odd " +
                "fractional scales.");

            UiMsaa = cfg.Bind("03 · Render Scale", "UiMSAA", 1,
                new ConfigDescription(
                "Multisampling on the interface buffer. The UI is almost entirely axis-aligned sprites, so " +
                "this rarely changes anything visible. 1 = off.",
                new AcceptableValueRange<int>(1, 8)));

            ReleaseOrphanedTargets = cfg.Bind("03 · Render Scale", "ReleaseOrphanedTargets", true,
                "The game allocates a fresh pair of render buffers every time a level's shared objects " +
                "reload, without freeing the previous pair. On a long session that adds up. When this is on, " +
                "the plugin releases the buffers it replaces instead of letting them pile up.");

            // ------------------------------------------------------------------
            // UI SCALING
            // ------------------------------------------------------------------
            FitMode = cfg.Bind("04 · UI Scaling", "ScreenFitMode", ScreenFitMode.Untouched,
                "How the 640x360 image is fitted to your window. This replaces the game's own two-option " +
                "Pixel Perfect / Scale toggle with something you have real control over.\n" +
                "PixelPerfectInteger = only whole-number upscales (3x, 4x…). Every pixel is an identical " +
                "square, zero shimmer when the camera pans. Black bars fill the leftover space.\n" +
                "AspectFit = biggest fit that still keeps 16:9. Fills more of the screen, but at fractional " +
                "scales some pixel rows end up one screen-pixel taller than their neighbours, which shows up " +
                "as a faint ripple during camera movement.\n" +
                "FillCrop = zoom until there are no bars at all; the overflowing edges are cut off. You lose " +
                "a sliver of the picture — on an ultrawide that is a real slice of the play area.\n" +
                "Stretch = force the picture to fill the screen on both axes. No bars, but circles become " +
                "ovals and the Penitent One gets fat or thin. Included because people ask for it.\n" +
                "Custom = AspectFit multiplied by CustomScreenScale.\n" +
                "Untouched = leave the game's own logic alone.");

            // Bound in "04 · UI Scaling", as are all entries through CanvasRescanSeconds.
            MaxIntegerScale = cfg.Bind("04 · UI Scaling", "MaxIntegerScale", 16,
                new ConfigDescription(
                "Ceiling on the whole-number upscale factor in PixelPerfectInteger mode. Lower it to force a " +
                "smaller picture with thicker borders — some people prefer 3x with big bars on a 4K panel over " +
                "a full-height 6x image.",
                new AcceptableValueRange<int>(1, 32)));

            CustomScreenScale = cfg.Bind("04 · UI Scaling", "CustomScreenScale", 1f,
                new ConfigDescription(
                "Multiplier applied on top of AspectFit when ScreenFitMode is Custom. Below 1 shrinks the " +
                "picture and adds a border; above 1 zooms in and crops the edges.",
                new AcceptableValueRange<float>(0.25f, 4f)));

            // Passing a plain string here is what leaves UiScale without a range; the other UI
            // Scaling floats go through ConfigDescription.
            UiScale = cfg.Bind("04 · UI Scaling", "UiScale", 1f,
                "Size of the HUD and menus relative to the world, independent of everything else. 1.0 is the " +
                "shipped size. Push it to 1.2–1.4 if you play on a TV across the room and the health bar is a " +
                "smudge; pull it to 0.85 for a cleaner screen and more visible play area. The interface is " +
                "always scaled by the same amount horizontally and vertically, so it can never come out " +
                "stretched.");

            FixUiCameraOrtho = cfg.Bind("04 · UI Scaling", "FixUiCameraAspect", true,
                "Fixes a real bug in the shipped game. The interface camera is handed a zoom value that was " +
                "worked out for your WINDOW, but it draws into a fixed 16:9 buffer. On any display where the " +
                "picture is fitted to the width rather than the height — 16:10, 4:3, 5:4 — the interface " +
                "therefore comes out too small relative to the world. It is about 10 percent off at " +
                "1920x1200 and about 25 percent off at 1024x768; on 16:9 and on most ultrawides the numbers " +
                "happen to line up and nothing is wrong. This computes the interface camera's zoom from its " +
                "own buffer instead, so the HUD sits at the right size on every aspect ratio.");

            NormalizeCanvases = cfg.Bind("04 · UI Scaling", "NormalizeCanvases", true,
                "Keeps every interface canvas at a consistent on-screen size after the UI buffer resolution or " +
                "UiScale changes. Without this, raising the UI render scale would make the whole HUD shrink, " +
                "because the interface is laid out in buffer pixels. Leave on.");

            UiOverscanShrinkPercent = cfg.Bind("04 · UI Scaling", "UiOverscanShrinkPercent", 0f,
                new ConfigDescription(
                "Pulls the whole interface in towards the centre of the screen by this percentage. For older " +
                "TVs that crop the outer edge of the picture and swallow your health bar and prayer icons. " +
                "0 = off. 3–5 is enough for most sets.",
                new AcceptableValueRange<float>(0f, 20f)));

            OverrideLetterboxColor = cfg.Bind("04 · UI Scaling", "OverrideLetterboxColor", false,
                "Recolour the bars around the picture. Pure black is the default and disappears on an OLED; " +
                "a very dark red or brown can look deliberate rather than accidental on an LCD whose black " +
                "level is grey anyway.");

            // The three channel entries each use the single-line ConfigDescription form with an
            // identical 0 to 1 range.
            LetterboxR = cfg.Bind("04 · UI Scaling", "LetterboxColorR", 0f,
                new ConfigDescription("Red channel of the border colour, 0 to 1.", new AcceptableValueRange<float>(0f, 1f)));

            LetterboxG = cfg.Bind("04 · UI Scaling", "LetterboxColorG", 0f,
                new ConfigDescription("Green channel of the border colour, 0 to 1.", new AcceptableValueRange<float>(0f, 1f)));

            LetterboxB = cfg.Bind("04 · UI Scaling", "LetterboxColorB", 0f,
                new ConfigDescription("Blue channel of the border colour, 0 to 1.", new AcceptableValueRange<float>(0f, 1f)));

            CanvasRescanSeconds = cfg.Bind("04 · UI Scaling", "CanvasRescanSeconds", 2f,
                new ConfigDescription(
                "How often to look for interface canvases that have just been created by a menu or a new area. " +
                "Lower reacts faster, higher costs marginally less. This is a cheap scan; 2 seconds is plenty.",
                new AcceptableValueRange<float>(0.25f, 30f)));

            // ------------------------------------------------------------------
            // PERFORMANCE
            // ------------------------------------------------------------------
            VSyncCount = cfg.Bind("05 · Quality and Performance", "VSyncCount", -1,
                new ConfigDescription(
                "-1 = leave the game's own setting alone. 0 = off, giving the lowest latency and uncapped frames " +
                "at the cost of tearing. 1 = sync to your monitor. 2 = sync to every second refresh (30fps on a " +
                "60Hz panel, 72fps on 144Hz). If you have G-Sync or FreeSync, 0 plus a TargetFrameRate a few " +
                "frames under your refresh is usually the smoothest combination.",
                new AcceptableValueRange<int>(-1, 4)));

            // Bound in "05 · Quality and Performance"; -2 is the lower bound of the range, so a
            // file value of -5 is clamped back to -2 and means leave alone.
            TargetFrameRate = cfg.Bind("05 · Quality and Performance", "TargetFrameRate", -2,
                new ConfigDescription(
                "-2 = leave alone. -1 = uncapped. Any positive number caps the framerate there. Capping a few " +
                "frames below your monitor's refresh keeps a variable-refresh display inside its sync range, " +
                "which removes both tearing and the stutter you get when frames arrive late.",
                new AcceptableValueRange<int>(-2, 1000)));

            // A file value of -3 is clamped to -1, which keeps the engine default.
            MaxQueuedFrames = cfg.Bind("05 · Quality and Performance", "MaxQueuedFrames", -1,
                new ConfigDescription(
                "How many frames the CPU is allowed to run ahead of the GPU. -1 leaves the engine default (2). " +
                "Setting 1 makes your inputs land on screen roughly a frame sooner, which is worth having in a " +
                "game built around parry timing — at the cost of a little raw framerate. 0 is the most aggressive " +
                "and can stutter on weaker hardware.",
                new AcceptableValueRange<int>(-1, 8)));

            AnisotropicFiltering = cfg.Bind("05 · Quality and Performance", "AnisotropicFiltering", AnisoMode.Disable,
                "Global texture filtering mode. The game's own video menu exposes this. For flat 2D sprites " +
                "viewed head-on it changes essentially nothing, so Disable is both the fastest and the most " +
                "faithful setting.");

            TextureQuality = cfg.Bind("05 · Quality and Performance", "TextureQuality", 0,
                new ConfigDescription(
                "0 = full resolution textures. 1, 2, 3 = half, quarter, eighth. Raising this makes all the " +
                "hand-drawn art blurry and mushy, and saves memory you almost certainly do not need to save. " +
                "Only useful on genuinely ancient hardware.",
                new AcceptableValueRange<int>(0, 3)));

            QualityAntiAliasing = cfg.Bind("05 · Quality and Performance", "QualityAntiAliasing", -1,
                new ConfigDescription(
                "Project-wide multisampling level: -1 leaves it alone, then 0, 2, 4, 8. Note this applies to the " +
                "final window, whereas GameMSAA in the Render Scale section applies to the internal buffer " +
                "where the actual scene is drawn — the internal one is the one that matters here.",
                new AcceptableValueRange<int>(-1, 8)));

            ParticleRaycastBudget = cfg.Bind("05 · Quality and Performance", "ParticleRaycastBudget", -1,
                new ConfigDescription(
                "How many raycasts per frame particles may spend on collision. -1 leaves it alone. Higher " +
                "makes blood, sparks and dust collide with the world more accurately in heavy fights; lower " +
                "buys back frames when the screen is full of gore.",
                new AcceptableValueRange<int>(-1, 4096)));

            // -1 is both the default and the lower bound, so any lower value read back becomes the
            // leave-alone sentinel.
            LodBias = cfg.Bind("05 · Quality and Performance", "LodBias", -1f,
                new ConfigDescription(
                "Level-of-detail distance bias. -1 leaves it alone. This is a 3D-mesh setting and Blasphemous " +
                "is a 2D game, so it is here for completeness rather than because it will do anything you can see.",
                new AcceptableValueRange<float>(-1f, 10f)));

            SoftParticles = cfg.Bind("05 · Quality and Performance", "SoftParticles", false,
                "Fade particles out where they intersect solid geometry instead of cutting off with a hard line. " +
                "Softens smoke and fog edges around platforms. Requires the depth buffer, so it costs a little " +
                "fill rate.");

            RealtimeReflectionProbes = cfg.Bind("05 · Quality and Performance", "RealtimeReflectionProbes", false,
                "Update reflection probes every frame. This game does not meaningfully use them; leaving this " +
                "off is free performance.");

            AsyncUploadBufferSize = cfg.Bind("05 · Quality and Performance", "AsyncUploadBufferSize", -1,
                new ConfigDescription(
                "Megabytes of the ring buffer used to push textures to the GPU while streaming. -1 leaves it " +
                "alone. Raising it can smooth out the brief hitch when entering a new area with a lot of new " +
                "art, at the cost of that much memory.",
                new AcceptableValueRange<int>(-1, 512)));

            AsyncUploadTimeSlice = cfg.Bind("05 · Quality and Performance", "AsyncUploadTimeSlice", -1,
                new ConfigDescription(
                "Milliseconds per frame spent uploading textures. -1 leaves it alone. Higher loads new areas " +
                "faster but can cost you frames while it does; lower spreads the work out.",
                new AcceptableValueRange<int>(-1, 33)));

            // ------------------------------------------------------------------
            // COLOUR AND LIGHT
            // ------------------------------------------------------------------
            OverrideAmbient = cfg.Bind("06 · Colour and Light", "OverrideAmbientLight", false,
                "Take over the game's brightness control. The in-game slider only moves a plain grey ambient " +
                "value between roughly 0.08 and 0.39; this gives you the full range plus a colour tint. Turn " +
                "this on and the plugin will keep re-applying its value, because the game's options menu " +
                "overwrites the same setting whenever it is opened.");

            // Bound in "06 · Colour and Light" alongside the three tint channels and the reapply
            // interval.
            AmbientBrightness = cfg.Bind("06 · Colour and Light", "AmbientBrightness", 0.20f,
                new ConfigDescription(
                "Overall ambient light level. Around 0.20 matches the game's default. Lower makes the " +
                "cathedrals and caverns genuinely dark and the lanterns matter more; higher lets you actually " +
                "see the floor spikes in the dark areas. This lifts shadows rather than brightening lit areas, " +
                "so it changes mood more than exposure.",
                new AcceptableValueRange<float>(0f, 2f)));

            AmbientTintR = cfg.Bind("06 · Colour and Light", "AmbientTintR", 1f,
                new ConfigDescription(
                "Red multiplier on the ambient light. Push red up and blue down for a warm candlelit cathedral " +
                "feel; the reverse gives a cold, dead, moonlit one.",
                new AcceptableValueRange<float>(0f, 2f)));

            AmbientTintG = cfg.Bind("06 · Colour and Light", "AmbientTintG", 1f,
                new ConfigDescription(
                "Green multiplier on the ambient light. Lowering it alongside blue pushes everything towards " +
                "sepia and old blood.",
                new AcceptableValueRange<float>(0f, 2f)));

            AmbientTintB = cfg.Bind("06 · Colour and Light", "AmbientTintB", 1f,
                new ConfigDescription(
                "Blue multiplier on the ambient light. Raising it cools the shadows towards a night-time look " +
                "without touching the warm lights themselves.",
                new AcceptableValueRange<float>(0f, 2f)));

            AmbientReapplySeconds = cfg.Bind("06 · Colour and Light", "AmbientReapplySeconds", 1f,
                new ConfigDescription(
                "How often to re-assert the ambient light, since the game's own menus overwrite it. 0 applies " +
                "it once and never again.",
                new AcceptableValueRange<float>(0f, 30f)));

            // ------------------------------------------------------------------
            // POST-PROCESSING
            // ------------------------------------------------------------------
            PostFx = cfg.Bind("07 · Post-Processing", "PostFxMode", PostFxMode.Untouched,
                "Blasphemous ships a complete post-processing chain — the one behind the 'Render Modes' screen " +
                "in its own options — and it is far more capable than the six presets it exposes. This section " +
                "drives that chain directly.\n" +
                "Untouched     = do not interfere. The in-game Render Modes menu stays in charge.\n" +
                "ForceDisabled = keep it off no matter what the game's menu says.\n" +
                "GamePreset    = turn it on and load one of the game's own shipped presets by index.\n" +
                "Custom        = turn it on and drive every value below yourself. Set the CRT-specific values " +
                "(mask, curvature, noise, interference) to 0 and you are left with a clean colour grading and " +
                "bloom pass with no retro-TV look at all.\n" +
                "NOTE: this chain allocates its own internal buffer sized from your WINDOW, so combining it " +
                "with a high GameRenderScale means the two are fighting over the same camera. If the picture " +
                "goes wrong, use one or the other, not both.");

            // Bound in "07 · Post-Processing", which holds every Fx entry through
            // FxScanlineCornerSize.
            PostFxPresetIndex = cfg.Bind("07 · Post-Processing", "PostFxPresetIndex", 0,
                new ConfigDescription(
                "Which of the game's shipped presets to load when PostFxMode is GamePreset. -1 is off; 0 upward " +
                "walk the list the game itself offers. The config window shows their names.",
                new AcceptableValueRange<int>(-1, 31)));

            // Default 0.7 pairs with a strength default of 0.6; each is a separate 0 to 1 clamp.
            FxBlurSize = cfg.Bind("07 · Post-Processing", "FxBlurSize", 0.7f,
                new ConfigDescription(
                "How far the blur pass reaches. Combined with FxBlurStrength this is the game's glow/bloom " +
                "control — larger values spread light further out of bright areas like torches and the Penitent " +
                "One's sword.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxBlurStrength = cfg.Bind("07 · Post-Processing", "FxBlurStrength", 0.6f,
                new ConfigDescription(
                "How much of the blurred image is mixed back in. 0 is perfectly sharp, 1 is a dream sequence. " +
                "Around 0.2–0.35 gives a subtle glow that flatters the art without smearing it.",
                new AcceptableValueRange<float>(0f, 1f)));

            // Range 0 to 2, wider than the 0 to 1 of FxBleedStrength, so bleed size can exceed 1.
            FxBleedSize = cfg.Bind("07 · Post-Processing", "FxBleedSize", 0.75f,
                new ConfigDescription(
                "How far a bright pixel bleeds into its darker neighbours. This is the closest thing the chain " +
                "has to a real bloom — it makes fire, candles and holy light feel like they are actually emitting.",
                new AcceptableValueRange<float>(0f, 2f)));

            FxBleedStrength = cfg.Bind("07 · Post-Processing", "FxBleedStrength", 0.5f,
                new ConfigDescription(
                "How strongly that bleed is applied. High values make every light source feel hot and " +
                "overexposed; low values keep things grounded.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxChromaticAberration = cfg.Bind("07 · Post-Processing", "FxChromaticAberration", 1.25f,
                new ConfigDescription(
                "Splits red and blue apart by this many pixels, like a cheap lens. Small amounts add grime and " +
                "unease; large amounts will give you a headache. 0 disables it.",
                new AcceptableValueRange<float>(-2.5f, 2.5f)));

            FxRgbMaskIntensity = cfg.Bind("07 · Post-Processing", "FxRgbMaskIntensity", 0.6f,
                new ConfigDescription(
                "How completely each colour stripe of the simulated screen mask blocks the other two. Part of " +
                "the CRT phosphor look — set to 0 if you want grading without the retro texture.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxRgbMaskStrength = cfg.Bind("07 · Post-Processing", "FxRgbMaskStrength", 0.6f,
                new ConfigDescription(
                "How much of that colour mask is blended over the picture. 0 removes it entirely.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxRgbMaskBleeding = cfg.Bind("07 · Post-Processing", "FxRgbMaskBleeding", 0.1f,
                new ConfigDescription(
                "How much each colour leaks through its neighbours' stripes. Higher softens the mask so it " +
                "reads as texture rather than a grid.",
                new AcceptableValueRange<float>(0f, 1f)));

            // Enum entry bound through the string overload, so BepInEx lists the accepted
            // FxNoiseMode names in the file instead of a range.
            FxColorNoiseMode = cfg.Bind("07 · Post-Processing", "FxColorNoiseMode", FxNoiseMode.Add,
                "How coloured grain is blended in. Add brightens as it grains, Multiply darkens, Lighten/Darken " +
                "only ever push one direction. Add and Lighten read as film grain; Multiply and Darken read as " +
                "dirt on the lens.");

            FxColorNoiseStrength = cfg.Bind("07 · Post-Processing", "FxColorNoiseStrength", 0.05f,
                new ConfigDescription(
                "Amount of coloured grain. A little (0.03–0.08) hides colour banding in the game's big soft " +
                "gradients and makes the art feel less digital. A lot looks like a broken VHS.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxWhiteNoiseMode = cfg.Bind("07 · Post-Processing", "FxWhiteNoiseMode", FxNoiseMode.Lighten,
                "Blend mode for monochrome grain. Lighten only ever brightens, which keeps blacks black.");

            FxWhiteNoiseStrength = cfg.Bind("07 · Post-Processing", "FxWhiteNoiseStrength", 0.05f,
                new ConfigDescription(
                "Amount of monochrome grain. Same idea as colour noise but without tinting anything.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxBrightness = cfg.Bind("07 · Post-Processing", "FxBrightness", 0f,
                new ConfigDescription(
                "Post-process brightness. Unlike the ambient light setting, this lifts the whole finished " +
                "picture including already-lit areas — so it genuinely brightens rather than just un-hiding " +
                "the shadows.",
                new AcceptableValueRange<float>(-1f, 1f)));

            FxContrast = cfg.Bind("07 · Post-Processing", "FxContrast", 0f,
                new ConfigDescription(
                "Push the darks darker and the brights brighter. A touch of positive contrast makes the game's " +
                "stark silhouette-heavy art read better; too much crushes detail out of the shadows where the " +
                "traps are.",
                new AcceptableValueRange<float>(-1f, 1f)));

            FxSaturation = cfg.Bind("07 · Post-Processing", "FxSaturation", 0f,
                new ConfigDescription(
                "Colour intensity. Negative drains towards the bleached, sun-scorched look of the game's own " +
                "concept art; -1 is fully black and white. Positive makes the blood and gold pop.",
                new AcceptableValueRange<float>(-1f, 1f)));

            FxBlackLevel = cfg.Bind("07 · Post-Processing", "FxInputBlackLevel", 0f,
                new ConfigDescription(
                "Input levels: any shade darker than this is clamped to pure black before grading. Raise " +
                "slightly to deepen murky blacks, the same way you would in a photo editor.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxWhiteLevel = cfg.Bind("07 · Post-Processing", "FxInputWhiteLevel", 0.92f,
                new ConfigDescription(
                "Input levels: any shade brighter than this is clamped to pure white. Lower it to make " +
                "highlights blow out sooner and hotter.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxBlackPoint = cfg.Bind("07 · Post-Processing", "FxOutputBlackPoint", 0f,
                new ConfigDescription(
                "Output levels: the darkest the finished picture is allowed to get. Raising it produces a " +
                "washed, faded, film-print look and lowers contrast.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxWhitePoint = cfg.Bind("07 · Post-Processing", "FxOutputWhitePoint", 1f,
                new ConfigDescription(
                "Output levels: the brightest the finished picture is allowed to get. Lowering it dims highlights " +
                "without touching the shadows.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxInterferenceWidth = cfg.Bind("07 · Post-Processing", "FxInterferenceWidth", 25f,
                new ConfigDescription(
                "Height in pixels of the rolling interference bar. Only visible if its strength is above 0.",
                new AcceptableValueRange<float>(0f, 1000f)));

            FxInterferenceSpeed = cfg.Bind("07 · Post-Processing", "FxInterferenceSpeed", 3f,
                new ConfigDescription(
                "How fast that bar rolls up or down the screen. Negative reverses direction.",
                new AcceptableValueRange<float>(-25f, 25f)));

            FxInterferenceStrength = cfg.Bind("07 · Post-Processing", "FxInterferenceStrength", 0f,
                new ConfigDescription(
                "How visible the rolling bar is. 0 is off, which is what you want unless you are deliberately " +
                "going for a broken-television aesthetic.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxInterferenceSplit = cfg.Bind("07 · Post-Processing", "FxInterferenceSplit", 0.25f,
                new ConfigDescription(
                "How far the colour channels separate inside the interference bar.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxMaskPattern = cfg.Bind("07 · Post-Processing", "FxMaskMode", FxMaskMode.Dense,
                "Shape of the simulated screen mask. Thin/Dense/Denser are phosphor grids; the Scanline " +
                "variants add horizontal lines on top. Only matters when FxMaskStrength is above 0.");

            FxMaskStrength = cfg.Bind("07 · Post-Processing", "FxMaskStrength", 0f,
                new ConfigDescription(
                "How dark the mask grid is. 0 removes the retro screen texture completely, which is what you " +
                "want if you are using this section purely as a colour grader.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxCurvatureX = cfg.Bind("07 · Post-Processing", "FxCurvatureX", 0f,
                new ConfigDescription(
                "Horizontal barrel curve, as if the picture were painted on the front of a tube TV. 0 is flat. " +
                "Anything above about 0.4 will start hiding the corners of the HUD.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxCurvatureY = cfg.Bind("07 · Post-Processing", "FxCurvatureY", 0f,
                new ConfigDescription(
                "Vertical barrel curve. Keep it equal to the horizontal one unless you want a deliberately " +
                "warped, wrong-looking screen.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxOverscan = cfg.Bind("07 · Post-Processing", "FxOverscan", 0f,
                new ConfigDescription(
                "Zooms the picture slightly so the curved edges push off-screen instead of showing a black " +
                "rim. Raise it if curvature is cutting a visible border into your image.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxVignetteSize = cfg.Bind("07 · Post-Processing", "FxVignetteSize", 0.35f,
                new ConfigDescription(
                "How far the corner darkening reaches in towards the middle of the screen.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxVignetteStrength = cfg.Bind("07 · Post-Processing", "FxVignetteStrength", 0.1f,
                new ConfigDescription(
                "How dark the corners get. A gentle vignette (0.1–0.2) pulls your eye to the centre and suits " +
                "the game's oppressive tone; heavy values will hide enemies coming in from the edges.",
                new AcceptableValueRange<float>(0f, 1f)));

            FxScanlineEnabled = cfg.Bind("07 · Post-Processing", "FxScanlineEnabled", false,
                "Enable the separate scanline pass, which is a second, sharper effect layered on top of the " +
                "mask above.");

            FxScanlineAmount = cfg.Bind("07 · Post-Processing", "FxScanlineAmount", 1f,
                new ConfigDescription("Overall strength of the scanline pass.", new AcceptableValueRange<float>(0f, 1f)));

            FxScanlineResolution = cfg.Bind("07 · Post-Processing", "FxScanlineResolution", 1f,
                new ConfigDescription(
                "How tightly packed the scanlines are. Higher means finer, more numerous lines.",
                new AcceptableValueRange<float>(0.1f, 4f)));

            // Default 2.4 is paired with 2.2 for the monitor gamma; both share the 1 to 4 clamp.
            FxScanlineGamma = cfg.Bind("07 · Post-Processing", "FxScanlineGamma", 2.4f,
                new ConfigDescription(
                "Gamma the effect assumes the source image is in. Leave at 2.4 unless the result looks " +
                "obviously too dark or too flat.",
                new AcceptableValueRange<float>(1f, 4f)));

            FxScanlineMonitorGamma = cfg.Bind("07 · Post-Processing", "FxScanlineMonitorGamma", 2.2f,
                new ConfigDescription(
                "Gamma of your actual monitor. 2.2 is the standard for PC displays.",
                new AcceptableValueRange<float>(1f, 4f)));

            // Range 0 to 6 with default 2, while intensity takes 0 to 8 with default 3; these are
            // the two widest ranges among the scanline entries.
            FxScanlineBrightness = cfg.Bind("07 · Post-Processing", "FxScanlineBrightness", 2f,
                new ConfigDescription(
                "Compensating brightness boost, because scanlines darken the picture by definition. Raise if " +
                "the image goes murky once you enable them.",
                new AcceptableValueRange<float>(0f, 6f)));

            FxScanlineIntensity = cfg.Bind("07 · Post-Processing", "FxScanlineIntensity", 3f,
                new ConfigDescription(
                "How dark the gaps between lines are. Higher gives a harder, more obvious CRT look.",
                new AcceptableValueRange<float>(0f, 8f)));

            FxScanlineOverscan = cfg.Bind("07 · Post-Processing", "FxScanlineOverscan", 1f,
                new ConfigDescription(
                "Zoom applied by the scanline pass. 1.0 is no zoom.",
                new AcceptableValueRange<float>(0.5f, 2f)));

            FxScanlineCornerSize = cfg.Bind("07 · Post-Processing", "FxScanlineCornerSize", 0.001f,
                new ConfigDescription(
                "Rounds off the corners of the simulated tube. Very small numbers here go a long way.",
                new AcceptableValueRange<float>(0f, 0.1f)));

            // The overlay entries are bound in "08 · Overlay", a section name that differs from
            // the Hud prefix on the fields.
            HudEnabled = cfg.Bind("08 · Overlay", "OverlayEnabled", false,
                "Show the diagnostics readout on screen at all times. Also toggleable with HudHotkey.");

            HudPosition = cfg.Bind("08 · Overlay", "OverlayCorner", HudCorner.TopLeft,
                "Which corner the readout sits in. Pick whichever one your HUD is not using.");

            HudScale = cfg.Bind("08 · Overlay", "OverlayScale", 1f,
                new ConfigDescription("Size of the readout text.", new AcceptableValueRange<float>(0.5f, 4f)));

            HudShowFrameTime = cfg.Bind("08 · Overlay", "OverlayShowFrameTime", true,
                "Show milliseconds per frame alongside the framerate. Frame time is the honest number — it " +
                "tells you about stutter that an averaged framerate hides.");

            // Last entry bound; defaults to true like OverlayShowFrameTime.
            HudShowRenderTargets = cfg.Bind("08 · Overlay", "OverlayShowRenderTargets", true,
                "Show the live internal buffer sizes and the upscale factor. This is how you confirm your " +
                "render scale actually took effect.");
        }
    }
}

/*
 * Builds the mod's IMGUI styles from small textures it generates in code, and keeps them in static
 * fields for the drawing code to read. Build clamps the requested opacity, then returns early if
 * the styles were already built at that opacity. Otherwise it resolves a font once, destroys the
 * previous textures and paints new ones. It then clones styles from the current GUI.skin, points
 * them at those textures and finally applies the font. Success sets Ready and clears BuildError;
 * an exception leaves Ready false and records the error, and Invalidate or an opacity change makes
 * the next Build start over. The flat texture accessors create solid textures on demand, and a
 * later Build destroys and replaces them.
 */
using System;
using UnityEngine;

namespace UngodlyGFX.UI
{
    /// <summary>
    /// The mod's house IMGUI skin. Built lazily because GUI.skin is not valid during early init; rebuilt
    /// when the opacity setting changes, with opacity clamped so the windows never become see-through.
    /// </summary>
    internal static class Theme
    {
        // Palette: near-black ink, warm brass, parchment text. High contrast is the default here.
        internal static readonly Color Ink        = new Color(0.055f, 0.051f, 0.047f, 1.00f);
        internal static readonly Color Panel      = new Color(0.094f, 0.086f, 0.078f, 1.00f);
        internal static readonly Color PanelAlt   = new Color(0.129f, 0.117f, 0.105f, 1.00f);
        internal static readonly Color Hover      = new Color(0.196f, 0.176f, 0.152f, 1.00f);
        internal static readonly Color Active     = new Color(0.278f, 0.235f, 0.145f, 1.00f);
        internal static readonly Color Edge       = new Color(0.451f, 0.365f, 0.196f, 1.00f);
        internal static readonly Color Gold       = new Color(0.878f, 0.760f, 0.443f, 1.00f);
        internal static readonly Color Parchment  = new Color(0.937f, 0.906f, 0.827f, 1.00f);
        internal static readonly Color Muted      = new Color(0.678f, 0.647f, 0.588f, 1.00f);
        /// <summary>
        /// Warn, Good and Bad supply the text colors of StatusWarn, StatusGood and StatusBad, and
        /// Bad also colors ErrorText. Every palette entry is opaque; opacity is applied only when
        /// fills are built, through WithAlpha.
        /// </summary>
        internal static readonly Color Warn       = new Color(0.918f, 0.639f, 0.365f, 1.00f);
        internal static readonly Color Good       = new Color(0.639f, 0.831f, 0.565f, 1.00f);
        internal static readonly Color Bad        = new Color(0.902f, 0.451f, 0.427f, 1.00f);

        /// <summary>
        /// Textures are created with HideAndDontSave, so Unity neither shows nor unloads them; each
        /// rebuild destroys them and replaces these references with new textures.
        /// </summary>
        private static Texture2D _flatInk;
        private static Texture2D _flatPanel;
        private static Texture2D _flatGold;
        private static Texture2D _flatEdge;
        /// <summary>
        /// Frame textures are 16px squares with a 1px border in a second color; the flat ones above
        /// are 8px single-color squares.
        /// </summary>
        private static Texture2D _frameWindow;
        private static Texture2D _framePanel;
        private static Texture2D _frameRow;
        private static Texture2D _frameBtn;
        private static Texture2D _frameBtnHover;
        private static Texture2D _frameBtnOn;
        private static Texture2D _frameTabOn;      // separate texture for the selected tab, see TabOn
        private static Texture2D _frameSliderTrack;

        private static bool _built;
        /// <summary>
        /// The -1 starting value can never match a real build, because Build clamps opacity to at
        /// least 0.5 before comparing.
        /// </summary>
        private static float _builtOpacity = -1f;
        private static string _buildError = string.Empty;

        /// <summary>
        /// These stay null until the first Build reaches them. A failed Build may leave some of
        /// them reassigned and others from the previous build.
        /// </summary>
        internal static GUIStyle Window;
        internal static GUIStyle Header;
        internal static GUIStyle SubHeader;
        internal static GUIStyle Label;
        internal static GUIStyle Help;
        internal static GUIStyle Value;
        internal static GUIStyle Btn;
        internal static GUIStyle BtnOn;
        internal static GUIStyle Tab;
        internal static GUIStyle TabOn;
        internal static GUIStyle Box;
        internal static GUIStyle Row;
        internal static GUIStyle Slider;
        internal static GUIStyle Thumb;
        internal static GUIStyle ToggleStyle;
        internal static GUIStyle ScrollView;
        internal static GUIStyle Divider;
        internal static GUIStyle StatusGood;
        internal static GUIStyle StatusWarn;
        internal static GUIStyle StatusBad;
        internal static GUIStyle Hud;
        internal static GUIStyle ErrorText;

        /// <summary>The font every label actually rendered with. Exposed so the self-test can report it.</summary>
        internal static Font UiFont { get; private set; }
        /// <summary>
        /// False before the first successful Build, after Invalidate, and after a failed Build,
        /// even when styles from an earlier build are still assigned.
        /// </summary>
        internal static bool Ready { get { return _built; } }
        /// <summary>
        /// Holds "ExceptionType: message" from the last failed Build, and is reset to empty by a
        /// successful one.
        /// </summary>
        internal static string BuildError { get { return _buildError; } }

        /// <summary>Forces a rebuild on the next Build call, e.g. if GUI.skin changed under us.</summary>
        internal static void Invalidate() { _built = false; }

        // Font fallback chain, in order: GUI.skin.font -> builtin Arial.ttf -> a dynamic OS font -> the first
        // installed OS font. A null style font means no text at all.

        private static Texture2D Make(int size, Color fill, Color edge, int thickness)
        {
            // A square RGBA32 texture without mipmaps, filled pixel by pixel. Pixels within
            // `thickness` of any edge get `edge` and the rest get `fill`.
            Texture2D t = new Texture2D(size, size, TextureFormat.RGBA32, false);
            Color[] px = new Color[size * size];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    // With thickness 0 the test is always false, so `edge` is ignored. For size 16
                    // and thickness 1, rows 0 and 15 and columns 0 and 15 are border: 256 - 14*14
                    // = 60 edge pixels around 196 fill pixels.
                    bool border = thickness > 0
                        && (x < thickness || y < thickness || x >= size - thickness || y >= size - thickness);
                    px[y * size + x] = border ? edge : fill;
                }
            }
            t.SetPixels(px);
            // Point filtering keeps the 1px border crisp when stretched, instead of blending it
            // into the fill. Clamp keeps the opposite edge from bleeding in at the sides.
            t.filterMode = FilterMode.Point;
            t.wrapMode = TextureWrapMode.Clamp;
            t.hideFlags = HideFlags.HideAndDontSave;
            // Apply uploads the pixel array to the GPU; without it SetPixels would not show up
            // when drawn.
            t.Apply();
            return t;
        }

        internal static Texture2D Solid(Color c)
        {
            // An 8px, borderless texture; the color's own alpha is used as given, with no opacity
            // setting applied.
            return Make(8, c, c, 0);
        }

        private static Color WithAlpha(Color c, float a)
        {
            // Keeps the RGB and clamps only the alpha to 0..1; for example, WithAlpha(Edge, 0.55f)
            // is the brass edge at 55% alpha.
            return new Color(c.r, c.g, c.b, Mathf.Clamp01(a));
        }

        internal static void Build(float opacity)
        {
            // For example, 0.3 becomes 0.5 and 1.4 becomes 1. Two requests of 0.2 and 0.4 both
            // clamp to 0.5, so the second one returns early.
            opacity = Mathf.Clamp(opacity, 0.5f, 1f);
            // The 0.001 tolerance treats float noise as no change; 0.8 followed by 0.8005 does not
            // rebuild.
            if (_built && Mathf.Abs(opacity - _builtOpacity) < 0.001f) return;

            try
            {
                // ResolveFont returns at once after its first success, so rebuilds keep the same
                // font.
                ResolveFont();

                // The last build's textures are destroyed first; Unity never unloads them itself.
                foreach (Texture2D old in new[] { _flatInk, _flatPanel, _flatGold, _flatEdge, _frameWindow, _framePanel,
                             _frameRow, _frameBtn, _frameBtnHover, _frameBtnOn, _frameTabOn, _frameSliderTrack })
                    if (old != null) UnityEngine.Object.Destroy(old);

                // Ink and Panel fills follow the opacity setting, but the Gold and Edge flats stay
                // fully opaque.
                _flatInk = Make(8, WithAlpha(Ink, opacity), Color.clear, 0);
                _flatPanel = Make(8, WithAlpha(Panel, opacity), Color.clear, 0);
                _flatGold = Make(8, Gold, Color.clear, 0);
                _flatEdge = Make(8, Edge, Color.clear, 0);

                _frameWindow = Make(16, WithAlpha(Ink, opacity), Edge, 1);
                _framePanel = Make(16, WithAlpha(Panel, opacity), WithAlpha(PanelAlt, opacity), 1);
                _frameRow = Make(16, WithAlpha(Panel, opacity), WithAlpha(PanelAlt, opacity), 1);
                // The button border always uses a fixed 0.55 alpha, whatever the opacity, and the
                // slider track border below uses 0.4.
                _frameBtn = Make(16, WithAlpha(PanelAlt, opacity), WithAlpha(Edge, 0.55f), 1);
                _frameBtnHover = Make(16, WithAlpha(Hover, opacity), Edge, 1);
                _frameBtnOn = Make(16, WithAlpha(Active, opacity), Gold, 1);
                // Fully opaque on purpose, ignoring opacity, so the selected tab stays solid even
                // over translucent panels.
                _frameTabOn = Make(16, Edge, Gold, 1);
                _frameSliderTrack = Make(16, WithAlpha(PanelAlt, opacity), WithAlpha(Edge, 0.4f), 1);

                // border 1px so the 16px frames resize without smearing their edges.
                RectOffset framed = new RectOffset(1, 1, 1, 1);
                RectOffset none = new RectOffset(0, 0, 0, 0);

                // The copy constructor takes every property not set below from the current skin's
                // window style. If GUI.skin cannot be read here, the exception ends in the catch
                // block and Ready stays false.
                Window = new GUIStyle(GUI.skin.window);
                // Every state gets the same texture, so the title bar cannot flip to Unity's box.
                Window.normal.background = _frameWindow;
                Window.onNormal.background = _frameWindow;
                Window.hover.background = _frameWindow;
                Window.onHover.background = _frameWindow;
                Window.active.background = _frameWindow;
                Window.onActive.background = _frameWindow;
                Window.focused.background = _frameWindow;
                Window.onFocused.background = _frameWindow;
                // The title is gold in all eight states, so focus changes never recolor it.
                Window.normal.textColor = Gold;
                Window.onNormal.textColor = Gold;
                Window.hover.textColor = Gold;
                Window.onHover.textColor = Gold;
                Window.focused.textColor = Gold;
                Window.onFocused.textColor = Gold;
                Window.active.textColor = Gold;
                Window.onActive.textColor = Gold;
                Window.fontStyle = FontStyle.Bold;
                Window.fontSize = 14;
                // Centered title over the full-width bar.
                Window.alignment = TextAnchor.UpperCenter;
                Window.border = framed;
                Window.overflow = none;
                // The 26px top padding moves the window's content below the title bar.
                Window.padding = new RectOffset(12, 12, 26, 10);
                Window.contentOffset = Vector2.zero;

                // Label is the base that Header, SubHeader, Help, Value, ErrorText and Hud copy
                // from, so it must be built before them.
                Label = new GUIStyle(GUI.skin.label);
                Label.normal.textColor = Parchment;
                Label.hover.textColor = Parchment;
                Label.wordWrap = true;
                Label.fontSize = 13;
                Label.padding = new RectOffset(2, 2, 2, 2);

                Header = new GUIStyle(Label);
                Header.fontStyle = FontStyle.Bold;
                Header.normal.textColor = Gold;
                Header.hover.textColor = Gold;
                Header.fontSize = 15;
                Header.wordWrap = false;
                // The 10px top margin separates each section header from the content above it.
                Header.margin = new RectOffset(0, 0, 10, 2);

                SubHeader = new GUIStyle(Label);
                SubHeader.fontStyle = FontStyle.Bold;
                SubHeader.normal.textColor = Parchment;
                SubHeader.hover.textColor = Parchment;
                SubHeader.fontSize = 13;

                Help = new GUIStyle(Label);
                Help.normal.textColor = Muted;
                Help.hover.textColor = Muted;
                Help.fontSize = 11;
                Help.wordWrap = true;
                Help.padding = new RectOffset(4, 4, 1, 3);

                Value = new GUIStyle(Label);
                Value.normal.textColor = Gold;
                Value.hover.textColor = Gold;
                // Right-aligned and unwrapped, so a number sits at the end of its row.
                Value.alignment = TextAnchor.MiddleRight;
                Value.fontStyle = FontStyle.Bold;
                Value.wordWrap = false;

                ErrorText = new GUIStyle(Label);
                ErrorText.normal.textColor = Bad;
                ErrorText.hover.textColor = Bad;
                ErrorText.fontSize = 12;

                // The on* states use the gold-edged frame, so a button drawn in its toggled-on
                // state looks selected. Focused without on uses the plain frame.
                Btn = new GUIStyle(GUI.skin.button);
                Btn.normal.background = _frameBtn;
                Btn.hover.background = _frameBtnHover;
                Btn.active.background = _frameBtnOn;
                Btn.focused.background = _frameBtn;
                Btn.onNormal.background = _frameBtnOn;
                Btn.onHover.background = _frameBtnHover;
                Btn.onActive.background = _frameBtnOn;
                Btn.onFocused.background = _frameBtnOn;
                Btn.normal.textColor = Parchment;
                Btn.hover.textColor = Gold;
                Btn.active.textColor = Gold;
                Btn.focused.textColor = Parchment;
                Btn.onNormal.textColor = Gold;
                Btn.onHover.textColor = Gold;
                Btn.onActive.textColor = Gold;
                Btn.onFocused.textColor = Gold;
                Btn.border = framed;
                Btn.overflow = none;
                Btn.padding = new RectOffset(8, 8, 5, 5);
                Btn.margin = new RectOffset(2, 2, 2, 2);
                Btn.fontSize = 12;
                Btn.wordWrap = false;
                Btn.alignment = TextAnchor.MiddleCenter;

                // Switches normal and focused to the on frame, so a plain button looks selected
                // without a toggle state. Hover and active still come from Btn.
                BtnOn = new GUIStyle(Btn);
                BtnOn.normal.background = _frameBtnOn;
                BtnOn.focused.background = _frameBtnOn;
                BtnOn.normal.textColor = Gold;
                BtnOn.focused.textColor = Gold;
                BtnOn.fontStyle = FontStyle.Bold;

                // Copies Btn, so it keeps every button background and text color; only the padding
                // is taller.
                Tab = new GUIStyle(Btn);
                Tab.padding = new RectOffset(4, 4, 7, 7);
                Tab.fontSize = 12;

                // Selected state keeps its own background object.
                TabOn = new GUIStyle(Tab);
                TabOn.normal.background = _frameTabOn;
                TabOn.hover.background = _frameTabOn;
                TabOn.focused.background = _frameTabOn;
                // Ink text over the opaque Edge fill keeps the selected tab's label readable. The
                // active state still uses Btn's on frame through Tab.
                TabOn.normal.textColor = Ink;
                TabOn.hover.textColor = Ink;
                TabOn.focused.textColor = Ink;
                TabOn.fontStyle = FontStyle.Bold;

                // A framed panel; Row copies it and changes only the texture, padding and margin.
                Box = new GUIStyle(GUI.skin.box);
                Box.normal.background = _framePanel;
                Box.onNormal.background = _framePanel;
                Box.border = framed;
                Box.overflow = none;
                Box.padding = new RectOffset(9, 9, 7, 7);
                Box.margin = new RectOffset(0, 0, 4, 4);

                Row = new GUIStyle(Box);
                Row.normal.background = _frameRow;
                Row.onNormal.background = _frameRow;
                Row.padding = new RectOffset(9, 9, 6, 6);
                Row.margin = new RectOffset(0, 0, 3, 3);

                Slider = new GUIStyle(GUI.skin.horizontalSlider);
                Slider.normal.background = _frameSliderTrack;
                Slider.hover.background = _frameSliderTrack;
                Slider.active.background = _frameSliderTrack;
                Slider.focused.background = _frameSliderTrack;
                Slider.border = framed;
                Slider.overflow = none;
                // The track's 14px height matches Thumb's fixedHeight, so the thumb fills it
                // vertically.
                Slider.fixedHeight = 14f;
                Slider.margin = new RectOffset(4, 4, 6, 6);
                Slider.padding = none;

                // A flat, borderless gold block of 12x14 px, the same in all eight states.
                Thumb = new GUIStyle(GUI.skin.horizontalSliderThumb);
                Thumb.normal.background = _flatGold;
                Thumb.hover.background = _flatGold;
                Thumb.active.background = _flatGold;
                Thumb.focused.background = _flatGold;
                Thumb.onNormal.background = _flatGold;
                Thumb.onHover.background = _flatGold;
                Thumb.onActive.background = _flatGold;
                Thumb.onFocused.background = _flatGold;
                Thumb.border = none;
                Thumb.overflow = none;
                Thumb.padding = none;
                Thumb.fixedWidth = 12f;
                Thumb.fixedHeight = 14f;

                // Only the text colors change; the checkbox graphics stay those of the current
                // skin.
                ToggleStyle = new GUIStyle(GUI.skin.toggle);
                ToggleStyle.normal.textColor = Parchment;
                ToggleStyle.hover.textColor = Gold;
                ToggleStyle.active.textColor = Gold;
                ToggleStyle.focused.textColor = Parchment;
                ToggleStyle.onNormal.textColor = Gold;
                ToggleStyle.onHover.textColor = Gold;
                ToggleStyle.onActive.textColor = Gold;
                ToggleStyle.onFocused.textColor = Gold;
                ToggleStyle.fontSize = 13;
                ToggleStyle.wordWrap = true;

                ScrollView = new GUIStyle(GUI.skin.scrollView);
                // Uses the Ink flat, so scroll areas follow the opacity setting too.
                ScrollView.normal.background = _flatInk;
                ScrollView.border = none;
                ScrollView.overflow = none;
                ScrollView.padding = new RectOffset(2, 2, 2, 2);

                Divider = new GUIStyle(GUI.skin.box);
                Divider.normal.background = _flatEdge;
                Divider.onNormal.background = _flatEdge;
                Divider.border = none;
                Divider.overflow = none;
                Divider.padding = none;
                Divider.margin = new RectOffset(0, 0, 5, 5);
                // A 1px-tall box in Edge color, with 5px above and below.
                Divider.fixedHeight = 1f;

                // All three copy Help, so they keep its small size and padding and differ only in
                // color.
                StatusGood = new GUIStyle(Help);
                StatusGood.normal.textColor = Good;
                StatusGood.hover.textColor = Good;
                StatusWarn = new GUIStyle(Help);
                StatusWarn.normal.textColor = Warn;
                StatusWarn.hover.textColor = Warn;
                StatusBad = new GUIStyle(Help);
                StatusBad.normal.textColor = Bad;
                StatusBad.hover.textColor = Bad;

                Hud = new GUIStyle(Label);
                Hud.normal.textColor = Gold;
                Hud.hover.textColor = Gold;
                Hud.fontStyle = FontStyle.Bold;
                Hud.fontSize = 13;
                Hud.wordWrap = false;
                Hud.padding = new RectOffset(8, 8, 6, 6);

                // Must run after every style above exists, because it reads them to set their
                // font.
                ApplyFont();

                // The success state is set only at the very end, so an exception anywhere leaves
                // Ready false and the next Build call tries the whole build again. Textures
                // already made by the failed attempt are in the fields, so that retry destroys
                // them.
                _built = true;
                _builtOpacity = opacity;
                _buildError = string.Empty;
            }
            catch (Exception ex)
            {
                _built = false;
                _buildError = ex.GetType().Name + ": " + ex.Message;
                // Logs the whole exception, including its stack trace, while BuildError keeps only
                // the short form.
                Plugin.Log.LogError("Theme build failed: " + ex);
            }
        }

        private static void ResolveFont()
        {
            // Once found, the font is kept for the rest of the session; Invalidate does not clear
            // it.
            if (UiFont != null) return;

            // Preferred: the skin's own font, when the game has one assigned.
            try { if (GUI.skin != null) UiFont = GUI.skin.font; } catch { }

            // A style with no font renders no text at any size. Arial is bundled with Unity, and
            // CreateDynamicFontFromOSFont is the fallback when that resource is unavailable.
            if (UiFont == null)
            {
                // An exception or a null result here falls through to the OS font steps below.
                try { UiFont = Resources.GetBuiltinResource<Font>("Arial.ttf"); } catch { }
            }
            if (UiFont == null)
            {
                // The size only sets the dynamic font's default; each style's fontSize still sets
                // the drawn size.
                try { UiFont = Font.CreateDynamicFontFromOSFont("Arial", 14); } catch { }
            }
            if (UiFont == null)
            {
                try
                {
                    // As a last resort, the first installed OS font is used; any font renders
                    // text, while none renders nothing.
                    string[] installed = Font.GetOSInstalledFontNames();
                    if (installed != null && installed.Length > 0)
                        UiFont = Font.CreateDynamicFontFromOSFont(installed[0], 14);
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets one font on 18 text styles. Slider, Thumb, ScrollView and Divider are left out
        /// because they draw no text.
        /// </summary>
        private static void ApplyFont()
        {
            if (UiFont == null) return;   // leave the styles alone rather than blanking them
            GUIStyle[] all = new GUIStyle[]
            {
                Window, Header, SubHeader, Label, Help, Value,
                Btn, BtnOn, Tab, TabOn, Box, Row, ToggleStyle, StatusGood, StatusWarn, StatusBad, Hud, ErrorText
            };
            for (int i = 0; i < all.Length; i++)
            {
                // The null check lets this run even if a style was never assigned.
                if (all[i] != null) all[i].font = UiFont;
            }
        }

        /// <summary>Flat fallback texture accessors for callers that want a raw colored panel.</summary>
        internal static Texture2D InkTexture { get { return _flatInk != null ? _flatInk : (_flatInk = Solid(Ink)); } }
        /// <summary>
        /// Each accessor creates an opaque 8px solid when its field is null, ignoring opacity. The
        /// next Build destroys that texture and replaces it, so callers must read the property
        /// again after a rebuild instead of keeping the old reference.
        /// </summary>
        internal static Texture2D PanelTexture { get { return _flatPanel != null ? _flatPanel : (_flatPanel = Solid(Panel)); } }
        internal static Texture2D EdgeTexture { get { return _flatEdge != null ? _flatEdge : (_flatEdge = Solid(Edge)); } }
    }
}

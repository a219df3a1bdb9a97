/*
 * Draws the plugin's in-game settings window with Unity's immediate-mode GUI, plus a small corner
 * readout while the window is closed. Every widget is bound straight to a BepInEx ConfigEntry, so
 * a click or slider drag writes the setting during the same GUI pass. On each call, Draw refits
 * the window to the screen and handles title-bar drag and wheel input. It then lays out the
 * selected tab through widget calls that share one vertical cursor and a culled viewport, and
 * afterwards paints the title bar, tab column, mask strips, scrollbar and footer over that
 * content. Toggle handles opening and closing: optional pausing through Time.timeScale, saving the
 * config and calling Apply.ResetTrims. Wrapped help text is cached by width and string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BepInEx.Configuration;
using UnityEngine;

namespace UngodlyGFX;

/// <summary>
/// Static, so all layout, scroll and drag state below is shared process-wide and there is one
/// window. The members are meant to run during Unity's GUI pass, because the widgets call GUI
/// functions and Draw reads Event.current.
/// </summary>
internal static class Gui
{
    /// <summary>
    /// Gates both input and drawing in Draw. The corner HUD is drawn only while this is false.
    /// </summary>
    private static bool _open;
    /// <summary>
    /// Indexes both the Tabs array and the switch in DrawTab, so those two must stay in the same
    /// order. A tab click sets it and resets _scroll to 0.
    /// </summary>
    private static int _tab;
    /// <summary>
    /// Flips the window between open and closed and does the one-off work for each transition.
    /// Opening may zero the time scale and invalidates the scan. Closing undoes any pause it made,
    /// saves the config and reruns the trims. The Close button in Draw goes through here as well.
    /// </summary>
    internal static void Toggle()
    {
        // The flip comes first, so the branch below describes the state just entered.
        _open = !_open;
        if (_open)
        {
            // The pause option is read only at the moment of opening. _didPause records whether
            // this opening actually paused, so flipping the option while the window is up cannot
            // make closing restore a time scale that was never changed.
            if (Cfg.PauseGameInMenu.Value)
            {
                // Keeping the previous scale lets closing return to slow motion or any other scale
                // that was active, rather than forcing 1.
                _prevTimeScale = Time.timeScale;
                Time.timeScale = 0f;
                _didPause = true;
            }
            // Only marks scan results stale. Unlike the Rescan button, it does not call
            // Scan.Refresh here.
            Scan.Invalidate();
        }
        else
        {
            // Restores only if this open/close cycle paused, then clears the flag so a second
            // close cannot restore again.
            if (_didPause)
            {
                // A saved scale of 0 or less falls back to 1. Example: if the time scale was
                // already 0 when the window opened, _prevTimeScale is 0, so closing resumes at 1
                // instead of leaving the game frozen.
                Time.timeScale = _prevTimeScale <= 0f ? 1f : _prevTimeScale;
                _didPause = false;
            }
            // Any exception from saving is swallowed, so closing still completes and the trims
            // below still run.
            try { Plugin.Instance.Config.Save(); } catch { }
            // The texture sweep and the HUD scale run again after closing, with the settings as
            // they now stand.
            Apply.ResetTrims();
        }
    }

    /// <summary>
    /// Starting placement and size. EnsureSize overwrites width and height from the screen size on
    /// the first open pass, so in practice only x and y (60, 50) act as the initial position.
    /// </summary>
    private static Rect _win = new(60, 50, 1010, 730);
    /// <summary>
    /// Time scale captured when the window opened with pause on. It defaults to 1.
    /// </summary>
    private static float _prevTimeScale = 1f;
    /// <summary>
    /// Vertical scroll offset into the tab content, in pixels. Wheel input adds to it without
    /// clamping, and DrawScrollBar clamps it to 0..maxScroll at the end of each open Draw.
    /// </summary>
    private static float _scroll;
    /// <summary>
    /// Total content height measured during the last DrawTab: the final _cy plus 20 px of padding.
    /// DrawScrollBar reads it to size the knob and the scroll range.
    /// </summary>
    private static float _contentH;
    /// <summary>
    /// Drag flags for the title bar and the scrollbar. Each is set by a left press on its own area
    /// and cleared by any left release, wherever the pointer is.
    /// </summary>
    private static bool _dragWin, _dragBar;
    /// <summary>
    /// Pointer position minus the window's top-left corner at drag start. Moving the window by this
    /// offset keeps the grab point under the pointer instead of snapping the corner to it.
    /// </summary>
    private static Vector2 _dragOff;
    /// <summary>
    /// Set by Init once the textures exist, so they are built once per process.
    /// </summary>
    private static bool _init;
    private static bool _didPause;
    /// <summary>
    /// 1x1 solid-colour textures that GUI.DrawTexture stretches for every panel, swatch, frame and
    /// divider. Init creates them.
    /// </summary>
    private static Texture2D _bg, _panel, _brass, _line, _slot, _white;
    /// <summary>
    /// Wrapped lines keyed by character limit plus text, so one string wrapped at two widths gets
    /// two entries. Any block that embeds live numbers produces a new key whenever its text
    /// changes.
    /// </summary>
    private static readonly Dictionary<string, string[]> _wrapCache = new();
    /// <summary>
    /// When the entry count reaches this, the cache is cleared completely before the next insert;
    /// single entries are not evicted.
    /// </summary>
    private const int WrapCacheMax = 4096;

    /// <summary>
    /// Palette handed to Text: title, row labels, help text, slider readouts, headings, warnings,
    /// positive notes and the dimmed OFF state.
    /// </summary>
    private static readonly Color CTitle = new(0.96f, 0.82f, 0.48f);
    private static readonly Color CLabel = new(0.90f, 0.92f, 0.94f);
    private static readonly Color CHelp = new(0.60f, 0.65f, 0.71f);
    private static readonly Color CValue = new(0.98f, 0.78f, 0.36f);
    private static readonly Color CHead = new(1.00f, 1.00f, 1.00f);
    private static readonly Color CWarn = new(0.97f, 0.55f, 0.33f);
    private static readonly Color CGood = new(0.55f, 0.85f, 0.55f);
    private static readonly Color COff = new(0.55f, 0.58f, 0.62f);

    /// <summary>
    /// Builds a 1x1 RGBA32 texture without mipmaps, holding one colour.
    /// </summary>
    private static Texture2D Solid(byte r, byte g, byte b, byte a)
    {
        // One pixel is enough because GUI.DrawTexture stretches it over any rect.
        var t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        t.SetPixel(0, 0, new Color32(r, g, b, a));
        // Apply uploads the pixel set above to the GPU texture. Without it the drawn colour would
        // not reflect SetPixel.
        t.Apply();
        // HideAndDontSave keeps the texture out of the hierarchy and scene saves and exempts it
        // from unused-asset unloading. That keeps the cached references valid across scene loads,
        // which matters because Init never rebuilds them.
        t.hideFlags = HideFlags.HideAndDontSave;
        return t;
    }

    /// <summary>
    /// Lazy one-time creation of the panel textures. Draw calls it on every path that paints, so no
    /// Fill runs against a texture that does not exist yet.
    /// </summary>
    private static void Init()
    {
        if (_init) return;
        // In order: window background, title and tab panels, brass for selection and frame,
        // divider line, dark slot for the body well and OFF swatch, and plain white.
        _bg = Solid(15, 17, 21, 255);
        _panel = Solid(27, 31, 38, 255);
        _brass = Solid(196, 141, 52, 255);
        _line = Solid(50, 56, 65, 255);
        _slot = Solid(9, 10, 13, 255);
        _white = Solid(255, 255, 255, 255);
        _init = true;
    }

    /// <summary>
    /// Greedy word wrap by character count, estimating glyph width at 6.35 px. Results are cached,
    /// and a hit returns the same array instance, so callers must not modify it.
    /// </summary>
    private static string[] Wrap(string text, float pixelWidth)
    {
        // Character limit is pixelWidth / 6.35, truncated, with a floor of 20. For example 635 px
        // allows 100 characters, while 100 px gives 15 and is raised to 20.
        int max = Mathf.Max(20, (int)(pixelWidth / 6.35f));
        // The limit is part of the key because the same text wraps differently at another width.
        string key = max + "|" + text;
        if (_wrapCache.TryGetValue(key, out var hit)) return hit;

        var lines = new List<string>();
        var sb = new StringBuilder(max + 16);
        // Splits on single spaces only. A word longer than the limit goes on its own line
        // unbroken, so a line can exceed max, and repeated spaces yield empty words that are
        // rejoined with a space. Example with max 20: "one two three four five six" fills "one two
        // three four" (18 characters). Adding "five" would make 23, so it starts a new line,
        // giving two lines.
        foreach (var word in text.Split(' '))
        {
            // The first word on a line is appended with no length check, which is how an overlong
            // word still gets placed.
            if (sb.Length == 0) sb.Append(word);
            else if (sb.Length + 1 + word.Length <= max) sb.Append(' ').Append(word);
            else { lines.Add(sb.ToString()); sb.Clear(); sb.Append(word); }
        }
        // Flushes the last line. Empty text never grows the builder, so it yields an empty array;
        // an empty paragraph from a doubled newline in Block therefore adds no height.
        if (sb.Length > 0) lines.Add(sb.ToString());
        var arr = lines.ToArray();
        // The cap is checked before inserting, so the cache never holds more than WrapCacheMax
        // entries.
        if (_wrapCache.Count >= WrapCacheMax) _wrapCache.Clear();
        _wrapCache[key] = arr;
        return arr;
    }

    /// <summary>
    /// Refits the window to the screen on each open pass. Width is the screen width minus 80,
    /// clamped to 720..1120; height is the screen height minus 90, clamped to 460..860. At
    /// 1920x1080 this gives 1120x860, and at 1280x720 it gives 1120x630. The position is then
    /// clamped so the window stays on screen where it fits.
    /// </summary>
    private static void EnsureSize()
    {
        float w = Mathf.Clamp(Screen.width - 80, 720, 1120);
        float h = Mathf.Clamp(Screen.height - 90, 460f, 860f);
        // The half-pixel tolerance stops float rounding from counting as a resize and clearing the
        // cache on every pass.
        if (Mathf.Abs(_win.width - w) > 0.5f || Mathf.Abs(_win.height - h) > 0.5f)
        {
            // A new size changes the column width, so wrap results for the old width will not be
            // asked for again. Clearing drops them.
            _win.width = w; _win.height = h; _wrapCache.Clear();
        }
        // Tab button height shares the space below the title among all tabs with a 2 px gap,
        // clamped to 17..27 px. At 860 px: (860 - 34 - 18) / 22 = 36.7, minus 2, clamped to 27. At
        // 460 px: 408 / 22 = 18.5, minus 2 is 16.5, raised to 17.
        _tabH = Mathf.Clamp((_win.height - TitleH - 18) / Tabs.Length - 2, 17, 27);
        // When the screen is narrower or shorter than the window, Max(0, ...) pins the window to
        // the left or top edge. This clamp also pulls back, on the next Draw, any off-screen
        // position the title-bar drag allowed.
        _win.x = Mathf.Clamp(_win.x, 0, Mathf.Max(0, Screen.width - _win.width));
        _win.y = Mathf.Clamp(_win.y, 0, Mathf.Max(0, Screen.height - _win.height));
    }
    /// <summary>
    /// Paints a texture stretched over r.
    /// </summary>
    private static void Fill(Rect r, Texture2D t)
    {
        // GUI.color is forced to white for the draw so a tint set by other code does not recolour
        // the texture, and it is restored afterwards.
        var c = GUI.color; GUI.color = Color.white;
        GUI.DrawTexture(r, t); GUI.color = c;
    }

    // ===================================================================
    //  Widgets
    // ===================================================================
    private const float TabW = 158, TitleH = 34, FootH = 40, RowH = 22, HelpH = 17, TextH = 21, Gap = 3;
    /// <summary>
    /// Layout cursor: the top of the next row in content coordinates, measured from the body top
    /// before scrolling. Draw resets it to 6. Every widget advances it by its full height whether
    /// or not it drew, so row positions and content height do not depend on what is currently
    /// visible.
    /// </summary>
    private static float _cy;
    /// <summary>
    /// Content viewport, recomputed from _win in each open Draw before any widget runs.
    /// </summary>
    private static Rect _body;
    /// <summary>
    /// Usable column width: body width minus 16 px.
    /// </summary>
    private static float _colW;
    /// <summary>
    /// Draws a label in colour c by swapping GUI.contentColor and then restoring it, so the
    /// caller's colour state is left as it was.
    /// </summary>
    private static void Text(Rect r, string s, Color c) { var o = GUI.contentColor; GUI.contentColor = c; GUI.Label(r, s); GUI.contentColor = o; }
    // virtual-scroll culling: only rows that fall inside the body are drawn.
    private static bool Visible(float h) { return ScreenY + h > _body.y - 2 && ScreenY < _body.yMax + 2; }
    /// <summary>
    /// Maps _cy to screen space. Example: body top at 92, _cy 300 and scroll 250 give a screen y of
    /// 142.
    /// </summary>
    private static float ScreenY => _body.y + _cy - _scroll;
    /// <summary>
    /// Section heading: 10 px of space above, a white label, and a 1 px divider 19 px below the
    /// label top, spanning the column less 8 px. It then advances 27 px more, so each heading takes
    /// 37 px.
    /// </summary>
    private static void Head(string s) { _cy += 10; if (Visible(TextH)) { Text(new Rect(_body.x + 4, ScreenY, _colW, TextH), s, CHead); Fill(new Rect(_body.x + 4, ScreenY + 19, _colW - 8, 1), _line); } _cy += TextH + 6; }
    /// <summary>
    /// Wrapped help paragraph indented 16 px. The wrap width is column width minus FootH (40 px),
    /// while lines are drawn into a box 30 px narrower than the column.
    /// </summary>
    private static void Help(string s, Color c)
    {
        var lines = Wrap(s, _colW - FootH);
        // Each line is culled on its own, so a paragraph partly scrolled out still draws its
        // visible lines. Lines advance 17 px although each label box is 21 px tall, so the boxes
        // overlap a little.
        for (int i = 0; i < lines.Length; i++) { if (Visible(TextH)) Text(new Rect(_body.x + 16, ScreenY, _colW - 30, TextH), lines[i], c); _cy += HelpH; }
        // Spacing after the paragraph, separating it from the next row.
        _cy += 8;
    }
    // ---------- widget helpers: keep the tab methods to one line each ----------
    private static void SliderF(ConfigEntry<float> e, float min, float max, string label, string help, string fmt = "F2")
    {
        // Slider row: label in a 252 px column, track starting 262 px in, with width colW - 348
        // px, which leaves 86 px for an 8 px gap and the 74 px readout. Example: colW 906 gives a
        // 558 px track.
        if (Visible(RowH)) { float sy = ScreenY;
            Text(new Rect(_body.x + 6, sy, 252, RowH), label, CLabel);
            float sx = _body.x + 262, sw = _colW - 262 - 86;
            // The slider is drawn at the entry's current value and returns the possibly dragged
            // value. The rect sits 5 px down and is 12 px tall, centring it in the 22 px row.
            float v = GUI.HorizontalSlider(new Rect(sx, sy + 5, sw, 12), e.Value, min, max, GUI.skin.m_horizontalSlider, GUI.skin.m_horizontalSliderThumb);
            // Writes back only on a real change, so the ConfigEntry is not assigned on every GUI
            // event while nothing moves. The 1e-6 tolerance absorbs float noise.
            if (Mathf.Abs(v - e.Value) > 1e-6f) e.Value = v;
            // Reads e.Value again after the write, so the readout shows what is stored, in the
            // given format (F2 by default).
            Text(new Rect(sx + sw + 8, sy, 74, RowH), e.Value.ToString(fmt), CValue);
        }
        // Advances by row height plus the 3 px gap even when culled, then lays out the help text
        // below the row.
        _cy += RowH + Gap; Help(help, CHelp);
    }
    /// <summary>
    /// Integer variant of SliderF with the same layout and change-only write. The readout uses
    /// default integer formatting.
    /// </summary>
    private static void SliderI(ConfigEntry<int> e, int min, int max, string label, string help)
    {
        if (Visible(RowH)) { float sy = ScreenY;
            Text(new Rect(_body.x + 6, sy, 252, RowH), label, CLabel);
            float sx = _body.x + 262, sw = _colW - 262 - 86;
            // The float slider result is rounded to the nearest integer: 47.6 stores 48, and 47.5
            // rounds to the even 48.
            int v = Mathf.RoundToInt(GUI.HorizontalSlider(new Rect(sx, sy + 5, sw, 12), e.Value, min, max, GUI.skin.m_horizontalSlider, GUI.skin.m_horizontalSliderThumb));
            if (v != e.Value) e.Value = v;
            Text(new Rect(sx + sw + 8, sy, 74, RowH), e.Value.ToString(), CValue);
        }
        _cy += RowH + Gap; Help(help, CHelp);
    }
    /// <summary>
    /// On/off row with a 44x16 swatch as the switch: brass with dark "ON" text when true, the dark
    /// slot with grey "OFF" when false.
    /// </summary>
    private static void Check(ConfigEntry<bool> e, string label, string help)
    {
        if (Visible(RowH)) { float sy = ScreenY;
            var swatch = new Rect(_body.x + 6, sy + 3, 44, 16);
            Fill(swatch, e.Value ? _brass : _slot);
            // The text is nudged 9 or 7 px so the shorter and longer word both sit roughly centred
            // in the swatch.
            Text(new Rect(swatch.x + (e.Value ? 9 : 7), sy + 1, 44, RowH), e.Value ? "ON" : "OFF", e.Value ? new Color(0.08f, 0.08f, 0.08f) : COff);
            // An invisible, empty-labelled button laid over the swatch flips the entry. The flip
            // happens after the swatch was drawn with the old state; the label below already uses
            // the new value, and the swatch catches up on the next pass.
            if (GUI.Button(new Rect(_body.x + 6, sy, 44, RowH - 2), "")) e.Value = !e.Value;
            // The label is dimmed while the entry is off.
            Text(new Rect(_body.x + 58, sy, _colW - 66, RowH), label, e.Value ? CLabel : COff);
        }
        _cy += RowH + Gap; Help(help, CHelp);
    }
    /// <summary>
    /// Row of mutually exclusive buttons, one per item in values, each labelled by the same index
    /// in names. names therefore needs at least as many items as values. A click stores the number
    /// from values, not the index; if the stored value matches none of them, no button is
    /// highlighted.
    /// </summary>
    private static void Choice(ConfigEntry<int> e, int[] values, string[] names, string label, string help)
    {
        if (Visible(RowH)) { float sy = ScreenY;
            Text(new Rect(_body.x + 6, sy, 252, RowH), label, CLabel);
            // Button width is the space after the 262 px label column, less 8, split evenly and
            // minus a 4 px gap, capped at 86 px. Example: colW 906 with 5 options gives 636 / 5 -
            // 4 = 123.2, capped to 86; colW 500 with 4 options gives 53.5.
            float sx = _body.x + 262, bw = Mathf.Min(86, (_colW - 270) / values.Length - 4);
            for (int i = 0; i < values.Length; i++)
            {
                var r = new Rect(sx, sy, bw, RowH - 2);
                // Highlight is decided by comparing the stored value, so a value set from outside
                // the GUI is shown correctly on the next pass.
                bool on = e.Value == values[i];
                Fill(r, on ? _brass : _panel);
                // The selected button gets near-black text on brass, the others light text on the
                // panel colour. contentColor is restored after each button.
                var o = GUI.contentColor; GUI.contentColor = on ? new Color(0.08f, 0.08f, 0.08f) : CLabel;
                if (GUI.Button(r, names[i])) e.Value = values[i];
                // Buttons are placed left to right with a 4 px gap. With many options at a narrow
                // width the row can run past the column edge, where the right-hand mask covers it.
                GUI.contentColor = o; sx += bw + 4;
            }
        }
        _cy += RowH + Gap; Help(help, CHelp);
    }
    /// <summary>
    /// Help text in a chosen colour with 2 px of extra space above; used for warnings and notes
    /// rather than per-row help.
    /// </summary>
    private static void Note(string s, Color c) { _cy += 2; Help(s, c); }
    /// <summary>
    /// Multi-line read-only text. Each newline starts a paragraph that is wrapped separately at
    /// colW - 36 px and drawn 12 px in with 17 px line spacing. 8 px is added once after the whole
    /// block, not after each paragraph.
    /// </summary>
    private static void Block(string s)
    {
        foreach (var para in s.Split('\n'))
        {
            var lines = Wrap(para, _colW - 36);
            for (int i = 0; i < lines.Length; i++) { if (Visible(TextH)) Text(new Rect(_body.x + 12, ScreenY, _colW - 26, TextH), lines[i], CHelp); _cy += HelpH; }
        }
        _cy += 8;
    }

    /// <summary>
    /// Entry point for each GUI call. When closed it draws only the optional HUD and returns. When
    /// open it refits the window, frees the cursor, processes drag and wheel input, lays out the
    /// current tab, then paints chrome over it. Content is drawn first so that the title bar, tab
    /// column and mask strips drawn afterwards cover rows that Visible lets spill past the body
    /// edges.
    /// </summary>
    internal static void Draw()
    {
        // The HUD calls Init itself because it can be shown before the window has ever been
        // opened.
        if (Cfg.ShowHud.Value && !_open) { Init(); DrawHud(); }
        if (!_open) return;
        // EnsureSize runs before anything reads _win, so this pass uses the fitted size and
        // clamped position.
        Init(); EnsureSize();

        // Reasserted on each pass while open, so anything that locks or hides the cursor between
        // passes is overridden for as long as the window is up.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Read once and passed to each handler. A handler that consumes it calls Use, which later
        // GUI code in this pass sees.
        var ev = Event.current;
        // Drag runs before _body is computed, so this pass lays content out at the window's new
        // position.
        HandleWindowDrag(ev);

        // Body sits 16 px right of the 158 px tab column, 8 px below the title bar, and leaves 24
        // px on the right for the scrollbar and margin. Its height drops the title (34), footer
        // (40) and 18 px of padding. Example: a 1120x860 window at (60, 50) gives a body at (234,
        // 92) sized 922x768, so _colW is 906.
        _body = new Rect(_win.x + TabW + 16, _win.y + TitleH + 8, _win.width - TabW - 16 - 24, _win.height - TitleH - FootH - 8 - 10);
        _colW = _body.width - 16;
        // Wheel input is applied before layout, so this pass already draws at the new offset.
        HandleScroll(ev);

        // The brass texture is drawn 2 px larger on each side and the background over it, leaving
        // a 2 px brass frame.
        Fill(new Rect(_win.x - 2, _win.y - 2, _win.width + 4, _win.height + 4), _brass);
        Fill(_win, _bg);
        // Dark well behind the content column, painted before the rows so they draw on top of it.
        Fill(_body, _slot);              // column well

        // Content starts 6 px below the body top. DrawTab advances _cy through every row, and the
        // final value plus 20 px becomes the scrollable height.
        _cy = 6;
        DrawTab();
        _contentH = _cy + 20;

        // title bar
        Fill(new Rect(_win.x, _win.y, _win.width, TitleH), _panel);
        // The title text box stops 200 px short of the right edge, keeping it clear of the two
        // title-bar buttons.
        Text(new Rect(_win.x + 12, _win.y + 7, _win.width - 200, 22), "UNGODLY GFX  v1.1.0   |   Deadly Dozen Reloaded   |   JalvaRix", CTitle);

        // Rescan forces a refresh at once: invalidate, refresh, then rerun the trims against what
        // was found.
        if (GUI.Button(new Rect(_win.xMax - 128, _win.y + 6, 56, 22), "Rescan"))
        { Scan.Invalidate(); Scan.Refresh(); Apply.ResetTrims(); }
        // Closing goes through Toggle, so pause restoration, saving and the trim rerun happen the
        // same way as for any other close.
        if (GUI.Button(new Rect(_win.xMax - 66, _win.y + 6, 56, 22), "Close")) Toggle();

        // tab column
        Fill(new Rect(_win.x, _win.y + TitleH, TabW + 14, _win.height - TitleH), _bg);
        // Tab buttons are drawn over the freshly painted tab column background.
        DrawTabs();

        // Mask strips: the 8 px gap between title bar and body, 50 px below the body, and
        // everything right of the body. They hide the partly outside top and bottom rows that
        // Visible lets draw, and any row content running past the right edge.
        Fill(new Rect(_body.x, _win.y + TitleH, _body.width, 8), _bg);
        Fill(new Rect(_body.x, _body.yMax, _win.width - TabW - 16, 50), _bg);
        Fill(new Rect(_body.xMax, _win.y + TitleH, _win.width - (_body.xMax - _win.x), _win.height - TitleH), _bg);

        // The scrollbar comes after the masks because it sits inside the right-hand strip that the
        // last mask paints over.
        DrawScrollBar(ev);
        // Footer last, above the bottom mask.
        DrawFooter();
    }

    // ===================================================================
    //  Tabs
    // ===================================================================
    private static readonly string[] Tabs = {
        "General","Pipeline","Shadows","Lights","Camera","Anti-Alias","Color Grade","Bloom",
        "Vignette","Depth of Field","Motion Blur","Lens FX","Film Grain","HBAO","Lighting",
        "Fog","Terrain","Water","Textures","Performance","HUD","Advanced"
    };
    /// <summary>
    /// Height of each tab button, recomputed by EnsureSize on each open pass; 27 only matters
    /// before the first open. The Tabs array above defines the button order, which must match the
    /// case numbers in DrawTab.
    /// </summary>
    private static float _tabH = 27;

    /// <summary>
    /// Stacks one button per Tabs entry, each _tabH tall with 2 px between them.
    /// </summary>
    private static void DrawTabs()
    {
        // The first tab starts 8 px below the title bar, level with the top of the body.
        float y = _win.y + TitleH + 8f;
        for (int i = 0; i < Tabs.Length; i++)
        {
            var r = new Rect(_win.x + 8f, y, 154f, _tabH);
            bool on = i == _tab;
            // The selected tab is filled brass with near-black text; the others use the panel
            // colour with light grey text.
            Fill(r, on ? _brass : _panel);
            var o = GUI.contentColor; GUI.contentColor = on ? new Color(0.07f, 0.07f, 0.07f) : new Color(0.75f, 0.79f, 0.84f);
            // The two leading spaces pad the label inside the filled rect. A click selects the tab
            // and jumps the scroll to the top, since an offset into another tab's content does not
            // carry over.
            if (GUI.Button(r, "  " + Tabs[i])) { _tab = i; _scroll = 0; }
            GUI.contentColor = o;
            y += _tabH + 2;
        }
    }

    /// <summary>
    /// Four 92x24 buttons spaced 96 px apart, starting at the body's left edge, plus a
    /// right-aligned live readout.
    /// </summary>
    private static void DrawFooter()
    {
        // The buttons sit 6 px into the 40 px footer band below the body.
        float y = _win.yMax - FootH + 6f;
        float x = _win.x + TabW + 16;
        // Save writes the config file, and any exception is swallowed so the GUI pass continues.
        if (GUI.Button(new Rect(x, y, 92, 24), "Save")) { try { Plugin.Instance.Config.Save(); } catch { } }
        // The texture sweep and the HUD scale run again after reloading, with the reloaded values.
        if (GUI.Button(new Rect(x + 96, y, 92, 24), "Reload")) { try { Plugin.Instance.Config.Reload(); } catch { } Apply.ResetTrims(); }
        // Sends Scan.Summary() to the plugin logger at info level.
        if (GUI.Button(new Rect(x + 192, y, 92, 24), "Log Report")) Plugin.L.LogInfo(Scan.Summary());
        // Calls Apply.ResetTrims directly, without saving or reloading the config.
        if (GUI.Button(new Rect(x + 288, y, 92, 24), "Reset Trims")) Apply.ResetTrims();

        // Frame rate and frame time come from Runner. URP, Vol and AO show the counts of
        // Scan.Pipelines, Scan.Profiles and Scan.Hbao.
        Text(new Rect(_win.xMax - 260, y + 2, 250, 22),
            $"{Runner.Fps:F0} FPS   {Runner.FrameMs:F2} ms   |   URP {Scan.Pipelines.Count}  " +
            $"Vol {Scan.Profiles.Count}  AO {Scan.Hbao.Count}", CValue);
    }

    /// <summary>
    /// Draws a 10 px track right of the body and a knob placed from _scroll, handles dragging it,
    /// and clamps _scroll at the end.
    /// </summary>
    private static void DrawScrollBar(Event ev)
    {
        // Scrollbar sits just right of the body and spans its height.
        float sx = _body.xMax + 2f;
        var sb = new Rect(sx, _body.y, 10f, _body.height);
        Fill(sb, _panel);

        // The viewport height is the body height, the same area the rows are culled against.
        float viewH = _body.height;
        // Content shorter than the view is treated as exactly one view, which gives a full-height
        // knob and a maxScroll of 0.
        float contentH = Mathf.Max(_contentH, viewH);
        // The knob is the track height times the visible fraction, at least 28 px. Example: a view
        // of 768 px and content of 2304 px give 768 × 768 / 2304 = 256 px and a maxScroll of 1536.
        // At _scroll 768, t is 0.5, so the knob top sits 0.5 × (768 - 256) = 256 px down the
        // track.
        float knobH = Mathf.Max(28, sb.height * (viewH / contentH));
        float maxScroll = Mathf.Max(0, contentH - viewH);
        // With nothing to scroll, t is 0 and the knob sits at the top, avoiding a division by
        // zero.
        float t = maxScroll > 0 ? _scroll / maxScroll : 0;
        Fill(new Rect(sx, sb.y + t * (sb.height - knobH), 10f, knobH), _brass);

        // Guards a null Event.current; the knob is still drawn and the scroll still clamped.
        if (ev != null)
        {
            // A left press on the track starts a drag and consumes the event, so widgets drawn
            // later in this pass ignore it. A left release anywhere ends the drag.
            if (ev.type == EventType.MouseDown && ev.button == 0 && sb.Contains(ev.mousePosition))
            { _dragBar = true; ev.Use(); }
            else if (ev.type == EventType.MouseUp && ev.button == 0) _dragBar = false;
            if (_dragBar && (ev.type == EventType.MouseDrag || ev.type == EventType.MouseDown))
            {
                // Maps the pointer to an offset with the knob centred under it: the pointer's
                // distance from the top of the track minus half a knob, divided by the free travel
                // (at least 1), clamped to 0..1 and scaled by maxScroll. Using the numbers above,
                // a pointer 384 px down the track gives (384 - 128) / 512 = 0.5, so _scroll
                // becomes 768.
                _scroll = Mathf.Clamp01((ev.mousePosition.y - sb.y - knobH * 0.5f) /
                          Mathf.Max(1, sb.height - knobH)) * maxScroll;
                ev.Use();
            }
        }
        // Final clamp, which also catches wheel overshoot and content that shrank. The clamped
        // value is what the next pass draws with.
        _scroll = Mathf.Clamp(_scroll, 0, maxScroll);
    }

    // Scrollwheel over the body scrolls the content.
    private static void HandleScroll(Event ev)
    {
        // Only wheel events are handled; everything else passes through untouched.
        if (ev == null || ev.type != EventType.ScrollWheel) return;
        // Wheel input over the tab column, title bar or footer is left for other handlers.
        if (!_body.Contains(ev.mousePosition)) return;
        // Each unit of wheel delta scrolls one row height (22 px), so a delta of 3 moves 66 px,
        // and a positive delta moves the content up. There is no clamp here; DrawScrollBar applies
        // it later in the same pass.
        _scroll += ev.delta.y * RowH;
        // Marks the event used so later GUI code in this pass does not also react to it.
        ev.Use();
    }

    /// <summary>
    /// Moves the window by dragging its title bar with the left button.
    /// </summary>
    private static void HandleWindowDrag(Event ev)
    {
        if (ev == null) return;
        // The grab area is the title bar minus its right-hand 140 px, where the Rescan and Close
        // buttons sit (from 128 px before the right edge). Clicks there reach the buttons instead
        // of starting a drag.
        var bar = new Rect(_win.x, _win.y, _win.width - 140, TitleH);
        // The press is consumed so nothing drawn later in this pass treats it as a click.
        if (ev.type == EventType.MouseDown && ev.button == 0 && bar.Contains(ev.mousePosition))
        { _dragWin = true; _dragOff = ev.mousePosition - new Vector2(_win.x, _win.y); ev.Use(); }
        else if (ev.type == EventType.MouseUp && ev.button == 0) _dragWin = false;
        else if (_dragWin && ev.type == EventType.MouseDrag)
        {
            // While dragging, x can go far enough left to leave 200 px showing, and right up to
            // 200 px before the screen edge.
            _win.x = Mathf.Clamp(ev.mousePosition.x - _dragOff.x, -_win.width + 200, Screen.width - 200);
            // y stays between the screen top and 80 px above the bottom, which keeps the title bar
            // reachable.
            _win.y = Mathf.Clamp(ev.mousePosition.y - _dragOff.y, 0, Screen.height - 80);
            ev.Use();
        }
    }

    /// <summary>
    /// Fixed 300x62 panel in the top-left corner with a 2 px brass stripe and three text lines. The
    /// lines show FPS and frame time; the counts of pipelines, cameras, profiles and AO from Scan;
    /// and the terrain and water counts plus whether a weather object was found. Draw calls it only
    /// while the window is closed and ShowHud is on.
    /// </summary>
    private static void DrawHud()
    {
        var r = new Rect(10, 10, 300, 62);
        Fill(r, _bg);
        Fill(new Rect(r.x, r.y, r.width, 2), _brass);
        Text(new Rect(r.x + 8, r.y + 5, r.width - 16, 18), $"Ungodly GFX   {Runner.Fps:F0} FPS   {Runner.FrameMs:F2} ms", CValue);
        Text(new Rect(r.x + 8, r.y + 22, r.width - 16, 16), $"URP {Scan.Pipelines.Count}   Cam {Scan.Cameras.Count}   Vol {Scan.Profiles.Count}   AO {Scan.Hbao.Count}", CHelp);
        Text(new Rect(r.x + 8, r.y + 38, r.width - 16, 16), $"Terrain {Scan.Terrains.Count}   Water {Scan.Water.Count}   " +
            $"Weather {(Scan.Weather != null ? "OK" : "--")}", CHelp);
    }

    // ===================================================================
    //  Tab dispatch
    // ===================================================================
    private static void DrawTab()
    {
        // Dispatches on _tab, with case numbers following the order of the Tabs array. An index
        // outside 0..21 draws nothing, which leaves the content height at the 26 px base.
        switch (_tab)
        {
            case 0: TabGeneral(); break;
            case 1: TabPipeline(); break;
            case 2: TabShadows(); break;
            case 3: TabLights(); break;
            case 4: TabCamera(); break;
            case 5: TabAa(); break;
            case 6: TabColor(); break;
            case 7: TabBloom(); break;
            case 8: TabVignette(); break;
            case 9: TabDof(); break;
            case 10: TabMotionBlur(); break;
            case 11: TabLens(); break;
            case 12: TabGrain(); break;
            case 13: TabHbao(); break;
            case 14: TabLighting(); break;
            case 15: TabFog(); break;
            case 16: TabTerrain(); break;
            case 17: TabWater(); break;
            case 18: TabTextures(); break;
            case 19: TabPerf(); break;
            case 20: TabHud(); break;
            case 21: TabAdvanced(); break;
        }
    }

    /// <summary>
    /// Master switches and timing, then a status block. Scan.Summary() is called again on every
    /// pass this tab is shown, and each changed summary string becomes a new wrap cache entry.
    /// </summary>
    private static void TabGeneral()
    {
        Head("Master");
        Check(Cfg.Enabled, "Plugin Enabled", "Turn this off and the game renders exactly as it shipped. Nothing is touched, no cost, no risk. Perfect for before/after comparisons.");
        Check(Cfg.PauseGameInMenu, "Pause Game While This Window Is Open", "OFF lets the world keep running so you can watch effects change live while you drag sliders. ON freezes everything so you can tune safely mid-firefight.");
        Check(Cfg.ShowHud, "Show Live HUD", "Small corner readout with FPS, frame time and what the plugin currently has hold of. Handy while tuning, distracting while playing.");
        Check(Cfg.VerboseLog, "Verbose Logging", "Writes a detailed report to the BepInEx console: what was found, what was patched, what could not be. Turn on if something is not working and you want to know why.");

        Head("Timing");
        // Float sliders with the default F2 readout. The ConfigEntry is written each time the
        // thumb moves, not when the window closes.
        SliderF(Cfg.ApplyInterval, 0.02f, 2f, "Apply Interval (s)", "How often settings are re-asserted over the game's weather system, which rewrites fog and post-FX every frame. 0.25s is invisible to the eye and essentially free. Only go lower if you see values drifting during heavy storms.");
        SliderF(Cfg.RescanInterval, 0.5f, 30f, "Scene Rescan Interval (s)", "How often the plugin looks for newly spawned cameras, volumes and terrain. Scanning walks the scene graph, so shorter costs more CPU. 3 seconds catches everything without being noticeable.");

        Head("Current Status");
        Block(Scan.Summary());
    }

    /// <summary>
    /// Each widget reads and writes its ConfigEntry directly. Nothing in this class applies these
    /// values; they take effect wherever the rest of the plugin reads Cfg.
    /// </summary>
    private static void TabPipeline()
    {
        Check(Cfg.PipeEnabled, "Enable Pipeline Control", "Off leaves the game's own pipeline settings completely alone.");

        Head("Resolution");
        SliderF(Cfg.RenderScale, 0.5f, 2f, "Render Scale", "The single biggest quality and performance lever there is. 1.0 is native. Below 1.0 is a huge FPS win at the cost of softness, and 0.75 rescues weak GPUs. Above 1.0 is supersampling: razor-sharp edges and no shimmer on distant foliage, but 1.5 roughly doubles GPU cost and 2.0 roughly quadruples it. If you have headroom this improves the image more than anything else here.");
        // The MSAA choice stores the sample count (1, 2, 4 or 8), so Off is stored as 1 rather
        // than 0.
        Choice(Cfg.Msaa, new[] { 1, 2, 4, 8 }, new[] { "Off", "2x", "4x", "8x" }, "MSAA", "Hardware anti-aliasing on geometry edges. Cleans up the hard edges of buildings, fences and weapon silhouettes without blurring textures the way FXAA does. 4x is the sweet spot on modern cards, 8x is usually wasted. Does not smooth alpha-tested foliage.");

        Head("Format");
        Check(Cfg.Hdr, "HDR", "Lets the renderer hold brightness above pure white before tonemapping. This is what makes sunlight glint off metal and bloom look like light instead of grey fog. Turning it off flattens the whole image and breaks bloom.");
        Choice(Cfg.ColorGradingMode, new[] { 0, 1 }, new[] { "LDR", "HDR" }, "Color Grading Mode", "HDR grading does the colour work before tonemapping, preserving highlight detail so sunlit snow and muzzle flashes keep their shape instead of clipping to flat white. Requires HDR above.");
        // Integer slider covering 16..65 inclusive.
        SliderI(Cfg.ColorGradingLutSize, 16, 65, "Grading LUT Size", "Resolution of the colour lookup table. Low values cause visible banding in smooth gradients, and dawn skies show it first. 32 is standard; 48 to 64 removes the last traces for a small memory cost.");

        Head("Batching");
        Check(Cfg.SrpBatcher, "SRP Batcher", "Batches draw calls that share a shader, cutting CPU overhead substantially in scenes full of similar objects, which is exactly what this game's villages and forests are. Almost always a straight win.");
        Check(Cfg.DynamicBatching, "Dynamic Batching", "Merges small moving meshes on the CPU each frame. It was a win on old hardware; on anything modern it usually costs more CPU than it saves.");

        Head("Buffers");
        Check(Cfg.DepthTexture, "Depth Texture", "Makes the scene depth buffer available to shaders. Required by ambient occlusion, depth of field and soft particles. Forced on automatically whenever you enable something that needs it.");
        Check(Cfg.OpaqueTexture, "Opaque Texture", "Takes a copy of the scene after opaque geometry so transparent shaders can read it. This is what makes water refraction and heat haze work. Costs one full-screen copy per frame.");
        // Stores the option's position 0..3; the labels are display text only.
        Choice(Cfg.OpaqueDownsampling, new[] { 0, 1, 2, 3 }, new[] { "None", "2x", "4x Box", "4x Bi" }, "Opaque Downsampling", "How much that copy is shrunk before transparent shaders read it. Higher is cheaper but makes refraction through water look chunky. Use None if you want crisp water and have the bandwidth.");
        Check(Cfg.TerrainHoles, "Terrain Holes", "Allows the terrain shader to punch holes, used for cave mouths, trenches and bunker entrances. Turning it off can make holes render as solid ground.");
    }

    /// <summary>
    /// Shadow distances and cascade split fractions. The three four-cascade splits each span
    /// 0.001..0.999 here, and this class does not enforce any ordering between them.
    /// </summary>
    private static void TabShadows()
    {
        Check(Cfg.ShadowEnabled, "Enable Shadow Control", "Off leaves the game's shadow settings alone.");

        Head("Coverage");
        // F0 shows whole metres, while the stored value keeps the slider's fractional position.
        SliderF(Cfg.ShadowDistance, 10f, 2000f, "Shadow Distance (m)", "How far from the camera shadows are still drawn. The game ships fairly short, which is why distant tree lines look flat and pasted on. Pushing to 300-500 dramatically improves how the landscape reads at range. Costs real performance, and raising it a long way without raising cascade count makes nearby shadows blocky. Raise both together.", "F0");
        Choice(Cfg.ShadowCascades, new[] { 1, 2, 4 }, new[] { "1", "2", "4" }, "Cascade Count", "Splits the shadow map into slices so close objects get more resolution than far ones. More cascades means crisper shadows at every distance for extra shadow-map draws. 4 is correct for an outdoor game like this.");
        SliderF(Cfg.Cascade4Split1, 0.001f, 0.999f, "Cascade 4 - Split 1", "The sharpest slice, covering your own weapon and the ground at your feet. Lower makes near shadows crisper but pushes the visible cascade seam closer to you.", "F3");
        SliderF(Cfg.Cascade4Split2, 0.001f, 0.999f, "Cascade 4 - Split 2", "Roughly combat range. Must be larger than Split 1; the plugin enforces this automatically.", "F3");
        SliderF(Cfg.Cascade4Split3, 0.001f, 0.999f, "Cascade 4 - Split 3", "Everything past this is the coarse distant slice. Must be larger than Split 2.", "F3");
        SliderF(Cfg.Cascade2Split, 0.001f, 0.999f, "Cascade 2 - Split", "Where the near slice ends when cascade count is set to 2. Lower concentrates more resolution right around you.", "F3");

        Head("Quality");
        // Resolution choices store the pixel size itself; choosing 2K stores 2048.
        Choice(Cfg.MainShadowRes, new[] { 256, 512, 1024, 2048, 4096 }, new[] { "256", "512", "1K", "2K", "4K" }, "Sun Shadow Resolution", "Pixel size of the sun's shadow map. This is the difference between shadows with clean edges and shadows that look like stair-steps. 2048 is a solid default; 4096 is visibly better on foliage and costs meaningful VRAM and fill rate.");
        Check(Cfg.SoftShadows, "Soft Shadows", "Filters shadow edges so they fade instead of ending in a hard jagged line. Costs a few percent of GPU time and is worth every bit of it outdoors.");

        Head("Bias");
        SliderF(Cfg.ShadowDepthBias, 0f, 10f, "Depth Bias", "Pushes shadows away from the surface casting them, to stop a surface shadowing itself. Too low gives shimmering stripes called acne. Too high and shadows detach and float, leaving a bright gap at the base of walls and soldiers' feet. Raise shadow resolution and you can usually lower this.");
        SliderF(Cfg.ShadowNormalBias, 0f, 10f, "Normal Bias", "Same idea but offset along the surface direction instead. Fixes acne on angled surfaces with less floating than depth bias causes. Tune this before you tune depth bias.");

        Head("Other Lights");
        Check(Cfg.AdditionalShadows, "Additional Light Shadows", "Lets lights other than the sun cast shadows: lamps, fires, muzzle flashes, interior lighting. Adds a lot of atmosphere inside buildings and at night. Each shadow-casting light costs a full extra render pass, so this is expensive in lamp-heavy scenes.");
        Choice(Cfg.AdditionalShadowRes, new[] { 256, 512, 1024, 2048, 4096 }, new[] { "256", "512", "1K", "2K", "4K" }, "Their Resolution", "Shadow map atlas shared by all non-sun lights. They divide it between them, so with several lights in view each gets only a slice. Raise if lamp shadows look blocky, lower if interiors tank your frame rate.");
    }

    /// <summary>
    /// A single section without headings: the enable switch, two mode choices, a per-object count
    /// from 0 to 8, and the mixed lighting switch.
    /// </summary>
    private static void TabLights()
    {
        Check(Cfg.LightEnabled, "Enable Light Control", "Off leaves the game's light settings alone.");

        Choice(Cfg.MainLightMode, new[] { 0, 1 }, new[] { "Off", "Per Pixel" }, "Sun", "Per Pixel is the only sensible choice for an outdoor game. Off removes directional sunlight entirely and leaves the world lit only by ambient, which is included for completeness and for stylised looks.");
        Choice(Cfg.AdditionalLightMode, new[] { 0, 1, 2 }, new[] { "Off", "Per Pixel", "Per Vertex" }, "Other Lights", "How lamps, fires and flares are lit. Per Pixel looks correct. Per Vertex is much cheaper but light pools become blocky and crawl as you move. Off makes night missions very dark.");
        SliderI(Cfg.AdditionalLightsPerObject, 0, 8, "Lights Per Object", "How many non-sun lights can affect a single object at once. In a room with a fire, two lamps and a muzzle flash, a limit of 2 means some of those lights simply will not light the wall. Raising it fixes light popping as you turn, at a per-object shading cost.");
        Check(Cfg.MixedLighting, "Mixed Lighting", "Allows baked lightmaps and real-time lights to combine on the same surface. This is how static level geometry keeps its pre-baked bounce light while soldiers and vehicles still cast live shadows onto it. Turning it off makes interiors look flat and disconnected.");
    }

    /// <summary>
    /// Field of view scale and offset, clip planes, and camera behaviour switches.
    /// </summary>
    private static void TabCamera()
    {
        Check(Cfg.CamEnabled, "Enable Camera Control", "Off leaves the game's camera completely alone.");

        Head("Field of View");
        SliderF(Cfg.FovMultiplier, 0.5f, 2f, "FOV Multiplier", "Scales the game's live field of view. Because it multiplies rather than overwrites, it follows the game's own FOV changes for aiming down sights and sprinting instead of fighting them. Wider helps situational awareness and reduces motion sickness for many people, at the cost of some fish-eye distortion at the screen edges.");
        SliderF(Cfg.FovOffset, -30f, 30f, "FOV Offset (deg)", "A flat number of degrees added after the multiplier, for fine adjustment. The final result is clamped to a sane 30 to 150 degrees.", "F1");

        Head("Clip Planes");
        // The labels mark 0 as "leave alone" for both clip sliders; 0 is the left end of each
        // track. F3 shows near clip to millimetres.
        SliderF(Cfg.NearClip, 0f, 1f, "Near Clip (0 = leave alone)", "The closest distance the camera will draw. Lowering it stops your own weapon and hands clipping through walls when you press against cover. Set it too low and you lose depth-buffer precision, which shows up as flickering stripes on distant surfaces. 0.02 to 0.05 is usually the fix.", "F3");
        SliderF(Cfg.FarClip, 0f, 20000f, "Far Clip (0 = leave alone)", "The furthest distance the camera draws. Raising it lets you see distant mountains and skylines the game currently cuts off. Cheap on its own, but combined with a very low near clip it worsens depth fighting.", "F0");

        Head("Behaviour");
        Check(Cfg.OcclusionCulling, "Occlusion Culling", "Skips drawing objects hidden behind walls. A large CPU and GPU saving in built-up areas. Only turn off if you see objects vanishing that should not.");
        Check(Cfg.RenderPostProcessing, "Render Post-Processing", "Master switch for the camera's whole post chain: bloom, colour grading, vignette, depth of field, the lot. Turning it off is the fastest way to see what post-processing is costing you.");
        Check(Cfg.StopNaN, "Stop NaN", "Catches corrupted pixels before they reach the screen. Without it a single bad value can smear a huge black or white blotch across the image through the bloom pass. Costs a fraction of a millisecond.");
        Check(Cfg.Dithering, "Dithering", "Adds an almost invisible noise pattern to break up banding in smooth gradients, most visible in dawn and dusk skies and in fog. Essentially free.");
    }

    /// <summary>
    /// Mode and quality are separate entries, stored as 0..2 each, and both stay editable whichever
    /// mode is selected.
    /// </summary>
    private static void TabAa()
    {
        Check(Cfg.AaEnabled, "Enable AA Control", "Off leaves the game's anti-aliasing choice alone.");

        Choice(Cfg.AaMode, new[] { 0, 1, 2 }, new[] { "None", "FXAA", "SMAA" }, "Mode", "Separate from MSAA and works on the finished image. FXAA is cheap and catches everything including foliage, but softens the whole picture so distant text and fine detail go mushy. SMAA is smarter: it finds real edges and leaves texture detail alone, for a modest extra cost. Use None if you are running high render scale and want maximum sharpness.");
        Choice(Cfg.AaQuality, new[] { 0, 1, 2 }, new[] { "Low", "Medium", "High" }, "SMAA Quality", "Only affects SMAA. High catches more edge cases, particularly the near-horizontal edges of distant roofs and fences that shimmer as you walk. The cost difference between Low and High is small.");
    }

    /// <summary>
    /// Every seize toggle in these tabs is a plain Check on its own entry. How seize and trim
    /// values combine is decided outside this class.
    /// </summary>
    private static void TabColor()
    {
        Check(Cfg.ColorEnabled, "Enable Color Control", "Off leaves the game's grading alone.");
        Check(Cfg.SeizeColor, "SEIZE Color Channel", "The weather system rewrites colour temperature, tint and colour filter every frame to sell storms and time of day. OFF (trim) adds your settings on top of whatever the weather is doing, so storms still feel like storms. ON (seize) takes hard control and locks the weather out of colour entirely, giving one consistent look in every condition.");

        Head("Tonemapping");
        Choice(Cfg.TonemapMode, new[] { 0, 1, 2 }, new[] { "None", "Neutral", "ACES" }, "Tonemapper", "How bright values above white get compressed into what your monitor can show. None clips harshly and skies blow out to flat white. Neutral is gentle and preserves original colours. ACES is the filmic look: deeper contrast, richer shadows, highlights that roll off like real film. ACES makes this game look dramatically more modern, though it darkens midtones, so nudge Post Exposure up to compensate.");

        Head("Exposure and Contrast");
        SliderF(Cfg.PostExposure, -5f, 5f, "Post Exposure (stops)", "Overall brightness applied after tonemapping, so it does not blow out highlights the way a gamma slider does. Each whole number doubles or halves the light. If ACES makes things feel murky, +0.3 to +0.5 here is the correct fix.");
        // Symmetric -100..100 ranges use F0, so the readout shows whole steps while the stored
        // float keeps fractions.
        SliderF(Cfg.Contrast, -100f, 100f, "Contrast", "Separation between darks and brights. Positive gives a punchier, more dramatic image that helps the WW2 setting read with more weight. Push too far and you lose detail in shadows, which matters when trying to spot a sniper in a tree line. +10 to +20 is a safe lift.", "F0");

        Head("Color");
        SliderF(Cfg.Saturation, -100f, 100f, "Saturation", "Colour intensity. Negative moves toward the desaturated period-film look many WW2 shooters use; -15 to -25 reads as authentic without going full black and white. Positive makes foliage and uniforms pop.", "F0");
        SliderF(Cfg.HueShift, -180f, 180f, "Hue Shift (deg)", "Rotates every colour around the wheel. A few degrees warms or cools a scene subtly; large amounts are a stylistic effect and will turn grass blue.", "F0");
        SliderF(Cfg.Temperature, -100f, 100f, "White Balance Temperature", "Warm and cool balance. Positive pushes toward orange for golden afternoon light, dust and summer. Negative pushes toward blue for overcast, winter and dawn. This is the most effective single control for setting the mood of a mission.", "F0");
        SliderF(Cfg.Tint, -100f, 100f, "White Balance Tint", "Green and magenta balance, the other half of white balance. Negative adds green, useful for dense forest missions. Positive adds magenta. Use small amounts to correct a colour cast rather than to create one.", "F0");

        Head("Tone Range");
        // The tone range sliders span -1..1 with F3, giving readouts to three decimals.
        SliderF(Cfg.ShadowsLift, -1f, 1f, "Shadows Lift", "Raises or lowers the darkest parts only. A small positive lift of 0.02 to 0.05 reveals detail hiding in shadow, which is genuinely useful for spotting enemies in undergrowth. Negative crushes blacks for a moodier look at the cost of visibility. The game already uses this channel for its own brightness slider, so this adds to it rather than replacing it.", "F3");
        SliderF(Cfg.MidtonesGamma, -1f, 1f, "Midtones Gamma", "Brightens or darkens midtones without moving black or white points. The gentlest brightness control available: if the image feels slightly too dark but the blacks look right, adjust this rather than exposure.", "F3");
        SliderF(Cfg.HighlightsGain, -1f, 1f, "Highlights Gain", "Adjusts the brightest parts only. Positive makes sunlit surfaces and sky glare more intense; negative tames blown-out skies. Pair a small positive gain with ACES tonemapping for convincing harsh daylight.", "F3");
    }

    /// <summary>
    /// Trim and absolute intensity are separate entries. The labels tie each to a mode, but both
    /// stay editable whatever the seize toggle says.
    /// </summary>
    private static void TabBloom()
    {
        Check(Cfg.BloomEnabled, "Enable Bloom Control", "Off leaves the game's bloom alone.");
        Check(Cfg.SeizeBloom, "SEIZE Bloom Channel", "The weather system drives bloom intensity from animation curves, so it swells during rain and fades at night. OFF (trim) multiplies whatever the weather asked for, keeping that dynamic behaviour. ON (seize) locks bloom to the fixed Intensity below in all weather.");

        Head("Strength");
        SliderF(Cfg.BloomTrim, 0f, 5f, "Bloom Trim (trim mode)", "Multiplier applied to the game's own bloom. 0.5 halves this game's rather heavy bloom, which is the fastest way to clean up the hazy look without losing the effect entirely. 0 removes bloom while leaving the weather system otherwise intact. Above 2.0 gets dreamy fast.");
        SliderF(Cfg.BloomIntensity, 0f, 10f, "Bloom Intensity (seize mode)", "Absolute bloom strength: how much bright things bleed light into their surroundings. Around 0.3 to 0.8 is realistic; above 2 is a heavy stylised glow.");

        Head("Shape");
        SliderF(Cfg.BloomThreshold, 0f, 10f, "Threshold", "How bright a pixel must be before it starts glowing. Low values make everything glow and wash the image out. High values restrict glow to genuinely bright things like the sun, muzzle flashes and fire, which looks far more convincing. If your bloom looks like fog, raise this.");
        SliderF(Cfg.BloomScatter, 0f, 1f, "Scatter", "How far the glow spreads. Low gives a tight halo hugging bright objects; high gives a wide soft atmospheric haze. Barely affects performance.");
        // The 0..65472 range with F0 means each pixel of a 558 px track covers about 117 units, so
        // small values come from the far left of the track.
        SliderF(Cfg.BloomClamp, 0f, 65472f, "Clamp", "Ceiling on how bright a single pixel can be before it contributes to bloom. Lowering it to 8-64 stops tiny ultra-bright specks such as sun glints on water from producing enormous flickering blooms. This is the fix for bloom that pops and crawls as you move.", "F0");
        Check(Cfg.BloomHQ, "High Quality Filtering", "Uses better filtering when building the bloom, removing blocky flickering artefacts on small bright objects at distance. This is the difference between bloom that looks like light and bloom that looks like compression artefacts.");
        SliderF(Cfg.BloomDirtIntensity, 0f, 10f, "Lens Dirt Intensity", "Strength of the lens-dirt overlay that smears across the screen when you look at something bright. A strong cinematic effect and a divisive one: immersive to some, distracting in a game where you need to see clearly. Only does anything if the game's profile has a dirt texture assigned.");
    }

    /// <summary>
    /// No section headings here; the rows follow one another directly after the two switches.
    /// </summary>
    private static void TabVignette()
    {
        Check(Cfg.VigEnabled, "Enable Vignette Control", "Off leaves the game's vignette alone.");
        Check(Cfg.SeizeVignette, "SEIZE Vignette Channel", "The weather system pushes vignette up during storms. OFF (trim) scales that; ON (seize) locks it to your fixed intensity regardless of weather.");

        SliderF(Cfg.VigTrim, 0f, 5f, "Vignette Trim (trim mode)", "Multiplier on the game's own vignette. Set to 0 to remove edge darkening entirely, which is a popular change since vignette eats visibility in your peripheral vision exactly where you are trying to spot movement.");
        SliderF(Cfg.VigIntensity, 0f, 1f, "Intensity (seize mode)", "Absolute darkening at the screen edges. Subtle amounts of 0.1 to 0.25 focus the eye toward the centre and feel cinematic. Above 0.5 it becomes a tunnel and actively hurts your ability to see flanking enemies.");
        SliderF(Cfg.VigSmoothness, 0.01f, 1f, "Smoothness", "How gradually the darkening fades in. Low values give a hard-edged ring that looks artificial; high values blend softly into the image. Keep this above 0.3.");
        Check(Cfg.VigRounded, "Rounded", "ON makes the vignette a perfect circle regardless of your monitor shape. OFF stretches it to match your aspect ratio, which looks more natural on ultrawide displays.");
    }

    /// <summary>
    /// Sections for the mode, the bokeh parameters and the gaussian parameters. All are shown
    /// regardless of which mode is selected.
    /// </summary>
    private static void TabDof()
    {
        Check(Cfg.DofEnabled, "Enable DoF Control", "Off by default because the game already runs its own automatic depth of field, and most players prefer a fully sharp image in a shooter.");
        Check(Cfg.DisableGameAutoDof, "Disable Game's Auto Depth of Field", "The game has an auto-focus system that blurs whatever you are not looking at. It can feel cinematic, or it can feel like your eyes will not focus, and it costs performance. This shuts it off completely and recovers a few frames on its own.");

        Head("Mode");
        Choice(Cfg.DofMode, new[] { 0, 1, 2 }, new[] { "Off", "Gaussian", "Bokeh" }, "Mode", "Gaussian is a cheap uniform blur for distant objects only: fast, but it does not look like a camera. Bokeh simulates a real lens aperture with proper circular highlights and looks far better, especially on point lights at night, for noticeably more cost.");

        Head("Bokeh");
        SliderF(Cfg.DofFocusDistance, 0.1f, 500f, "Focus Distance (m)", "How far away the sharp plane sits. Everything nearer or further blurs. Set this to roughly your typical engagement range or it will fight you constantly.", "F1");
        SliderF(Cfg.DofAperture, 1f, 32f, "Aperture (f-stop)", "Low numbers mean a wide aperture, shallow focus and heavy background blur, which is dramatic and cinematic but disorienting in gameplay. High numbers keep nearly everything sharp. f/5.6 to f/11 keeps the effect visible without hurting playability.", "F2");
        SliderF(Cfg.DofFocalLength, 1f, 300f, "Focal Length (mm)", "Longer lenses compress distance and blur backgrounds more aggressively. 50mm approximates human vision; 85mm and above gives a strong telephoto look.", "F0");
        // Integer blade count from 3 to 9.
        SliderI(Cfg.DofBladeCount, 3, 9, "Blade Count", "Number of aperture blades, which sets the shape of out-of-focus highlights. 5 to 6 gives the pentagon and hexagon shapes of period cameras; 9 approaches a circle. Purely aesthetic with no real cost.");
        SliderF(Cfg.DofBladeCurvature, 0f, 1f, "Blade Curvature", "0 gives hard-edged polygon highlights, 1 gives fully rounded ones. Lower values look more like vintage optics.", "F2");
        SliderF(Cfg.DofBladeRotation, -180f, 180f, "Blade Rotation", "Rotates the highlight shape. Cosmetic only.", "F0");

        Head("Gaussian");
        SliderF(Cfg.DofGaussStart, 0f, 500f, "Start (m)", "Distance at which blur begins.", "F0");
        SliderF(Cfg.DofGaussEnd, 0f, 1000f, "End (m)", "Distance at which blur reaches maximum. A wide gap between start and end gives a gentle falloff; a narrow gap looks like a wall of blur.", "F0");
        SliderF(Cfg.DofGaussMaxRadius, 0.5f, 1.5f, "Max Radius", "Maximum blur radius. Higher is blurrier and slightly slower.", "F2");
        Check(Cfg.DofHQ, "High Quality Sampling", "Uses more samples for the blur, removing the ring-shaped banding artefacts you otherwise get in heavily blurred areas. Costs GPU time.");
    }

    /// <summary>
    /// Mode stores 0 for camera plus object and 1 for camera only.
    /// </summary>
    private static void TabMotionBlur()
    {
        Check(Cfg.MbEnabled, "Enable Motion Blur Control", "Off by default. Motion blur is the single most divisive effect in gaming and many players disable it on sight.");

        Choice(Cfg.MbMode, new[] { 0, 1 }, new[] { "Camera+Object", "Camera Only" }, "Mode", "Camera Only blurs when you turn but leaves moving soldiers and vehicles sharp, which keeps targets readable while still smoothing camera motion. That is usually the better compromise for a shooter.");
        Choice(Cfg.MbQuality, new[] { 0, 1, 2 }, new[] { "Low", "Medium", "High" }, "Quality", "Sample count for the blur. Low can show visible streaking steps during fast turns; High is smooth but costs more.");
        SliderF(Cfg.MbIntensity, 0f, 1f, "Intensity", "Blur strength. Small amounts of 0.1 to 0.3 smooth out fast turns and genuinely help low frame rates feel less choppy. Above 0.5 it becomes a smear that makes tracking targets hard.", "F2");
        // Range 0..0.2 with an F3 readout, so the value shows to three decimals.
        SliderF(Cfg.MbClamp, 0f, 0.2f, "Clamp", "Caps the maximum blur length as a fraction of screen size, so a very fast spin cannot turn the whole screen into unreadable mush.", "F3");
    }

    /// <summary>
    /// Lens sliders in one section. The first two use the default F2 format, the rest pass it
    /// explicitly.
    /// </summary>
    private static void TabLens()
    {
        Check(Cfg.LensEnabled, "Enable Lens FX Control", "Off leaves these effects alone.");

        SliderF(Cfg.ChromaticAberration, 0f, 1f, "Chromatic Aberration", "Splits colour toward the screen edges like a cheap lens. Small amounts of 0.05 to 0.15 add a subtle photographic feel. Larger amounts produce visible red and blue fringing that many players find eye-straining.");
        SliderF(Cfg.LensDistortion, -1f, 1f, "Lens Distortion", "Bends the image. Negative is barrel distortion, bulging outward for a wide-angle look. Positive is pincushion, pinching inward. Tiny amounts add realism; anything large distorts your aim point relative to the crosshair and is a genuine gameplay handicap.");
        SliderF(Cfg.LensDistortionScale, 0.01f, 5f, "Distortion Scale", "Zooms the image to hide the empty corners that distortion creates. If you use negative distortion and see black wedges at the corners, raise this slightly.", "F2");
        SliderF(Cfg.PaniniDistance, 0f, 1f, "Panini Projection", "Corrects the stretching you get at the screen edges at very wide fields of view. If you have pushed FOV up and objects at the edges look smeared and wrong, this fixes it. Costs a little GPU time.", "F2");
        SliderF(Cfg.PaniniCrop, 0f, 1f, "Panini Crop To Fit", "How much to zoom in to hide the edges Panini projection introduces. 1 means no empty edges.", "F2");
    }

    /// <summary>
    /// Two sliders: grain intensity and response, both 0..1.
    /// </summary>
    private static void TabGrain()
    {
        Check(Cfg.GrainEnabled, "Enable Film Grain Control", "Off leaves grain alone.");

        SliderF(Cfg.GrainIntensity, 0f, 1f, "Intensity", "Adds animated film grain. For a WW2 game this can be a strong period effect: 0.1 to 0.25 reads as archival footage without obscuring anything. Heavy grain hides distant enemies and starts to look like video noise rather than film. Very cheap either way.");
        SliderF(Cfg.GrainResponse, 0f, 1f, "Response", "How much the grain backs off in bright areas. Real film grain is most visible in shadows and midtones, so high values look more authentic than uniform noise across the whole frame.", "F2");
    }

    /// <summary>
    /// The longest tab, grouped into performance, look, distance, filtering and colour bleeding
    /// sections. Quality stores 0..4 and blur type 0..4.
    /// </summary>
    private static void TabHbao()
    {
        Check(Cfg.HbaoEnabled, "Enable HBAO Control", "The game only gives you an on/off toggle for ambient occlusion. Everything below is normally inaccessible.");
        Check(Cfg.HbaoOn, "Ambient Occlusion On", "Darkens the creases where surfaces meet: under eaves, inside doorways, where a soldier's boot meets the ground. Without it everything looks like it is floating and lit by a flat lamp. One of the highest-impact settings for making a scene feel solid and grounded.");

        Head("Performance");
        Choice(Cfg.HbaoQuality, new[] { 0, 1, 2, 3, 4 }, new[] { "Lowest", "Low", "Med", "High", "Max" }, "Quality", "Number of samples taken per pixel. Higher means smoother, more accurate shading with less noise, at proportionally more GPU time. This is the main HBAO performance dial. Medium is a good compromise; High looks clearly better.");
        Choice(Cfg.HbaoResolution, new[] { 0, 1 }, new[] { "Full", "Half" }, "Resolution", "Half resolution roughly halves the cost and is often barely noticeable in motion, though fine contact shadows around small objects get softer. This is the first thing to change if HBAO is too expensive.");
        Choice(Cfg.HbaoDeinterleaving, new[] { 0, 1, 2 }, new[] { "Off", "2x", "4x" }, "Deinterleaving", "An optimisation that splits the AO work across interleaved buffers. Faster on some GPUs and slower on others, and occasionally introduces subtle grid patterning. Try 2x; revert to Off if you see artefacts.");
        Choice(Cfg.HbaoNoiseType, new[] { 0, 1, 2 }, new[] { "Dither", "Spatial", "None" }, "Noise Type", "Noise breaks up the banding that low sample counts cause. Dither is the standard. None gives clean banding-free output only at very high quality settings.");

        Head("Look");
        SliderF(Cfg.HbaoRadius, 0.05f, 5f, "Radius", "How far the effect reaches looking for nearby geometry. Small radii give tight contact shadows in creases only. Large radii produce broad soft shading that makes whole buildings feel weighty, but cost more and can darken areas that should not be dark. 0.5 to 1.2 suits this game's scale.");
        SliderF(Cfg.HbaoIntensity, 0f, 5f, "Intensity", "How dark the occlusion gets. 1.0 is physically reasonable. Higher values are dramatic and grimy, which suits ruined villages, but overdone AO looks like dirt smeared into every corner. Costs nothing extra.");
        SliderF(Cfg.HbaoBias, 0f, 0.5f, "Bias", "Ignores shading from surfaces at very shallow angles. Raising it removes the self-shadowing grime that otherwise appears on flat walls and floors. Too high and you lose real corner shading.", "F3");
        // Max radius in pixels spans 16..512, shown with F0.
        SliderF(Cfg.HbaoMaxRadiusPixels, 16f, 512f, "Max Radius (px)", "Caps how large the sampling radius can get on screen. Without this, surfaces very close to the camera would sample an enormous screen area and cost a fortune. Lower is faster and stops close-up geometry tanking your frame rate.", "F0");
        SliderF(Cfg.HbaoOffscreenSamples, 0f, 1f, "Offscreen Contribution", "Screen-space AO cannot see geometry outside the view, which causes shading to change as things scroll off the edge of the screen. This fakes a contribution from off-screen geometry to reduce that. Large values darken screen borders artificially.");

        Head("Distance");
        SliderF(Cfg.HbaoMaxDistance, 1f, 1000f, "Max Distance (m)", "Distance at which AO stops being applied entirely. Since AO is invisible at range anyway, lowering this is nearly free performance. 100 to 200 covers everything you will notice.", "F0");
        SliderF(Cfg.HbaoDistanceFalloff, 0f, 500f, "Distance Falloff (m)", "How gradually AO fades out as it approaches max distance. A long falloff hides the cutoff; a short one can produce a visible line where AO abruptly stops.", "F0");
        // Stores 0, 1 or 2 for depth, reconstruct and camera.
        Choice(Cfg.HbaoPerPixelNormals, new[] { 0, 1, 2 }, new[] { "Depth", "Reconstruct", "Camera" }, "Per Pixel Normals", "Where surface direction comes from. The camera normals texture is most accurate and produces clean AO on detailed surfaces, but requires an extra render pass. Reconstruction is cheaper and slightly noisier on complex geometry.");

        Head("Filtering");
        Check(Cfg.HbaoTemporalFilter, "Temporal Filter", "Blends AO across frames to remove noise and shimmer. Makes low quality settings look far better than they should at almost no cost. The trade-off is a faint ghost trail behind fast-moving objects. Usually a clear win.");
        Choice(Cfg.HbaoVarianceClipping, new[] { 0, 1, 2 }, new[] { "Off", "4-tap", "8-tap" }, "Variance Clipping", "Reduces the ghosting that the temporal filter introduces. More taps means less ghosting for slightly more cost. Only matters when the temporal filter is on.");
        Choice(Cfg.HbaoBlurType, new[] { 0, 1, 2, 3, 4 }, new[] { "None", "Narrow", "Med", "Wide", "X-Wide" }, "Blur", "Smooths the AO result. Wider blurs hide noise from low sample counts but soften genuine contact shadows. If you run high quality you can use a narrower blur and keep more detail.");
        SliderF(Cfg.HbaoBlurSharpness, 0f, 32f, "Blur Sharpness", "How strongly the blur respects edges. High values keep AO from bleeding across object boundaries, so shading around a soldier does not smear onto the wall behind him.", "F1");

        Head("Color Bleeding");
        Check(Cfg.HbaoColorBleed, "Color Bleeding", "Bounces colour from nearby surfaces into shaded areas: red brick tints the shadow beneath it, grass tints the shade under a bush. A convincing cheap approximation of indirect light that adds real richness outdoors. Costs extra GPU time.");
        SliderF(Cfg.HbaoColorBleedSaturation, 0f, 4f, "Saturation", "How vivid the bounced colour is. Above about 2 it becomes an obvious stylised tint rather than subtle bounce light.");
        SliderF(Cfg.HbaoColorBleedBrightnessMask, 0f, 4f, "Brightness Mask", "Stops very bright surfaces from bleeding colour everywhere. Raise it if colour bleeding is producing glowing halos around sunlit surfaces.");
    }

    /// <summary>
    /// Sun, ambient and sky sections, each with its own seize toggle, ending in a note drawn in the
    /// warning colour instead of a control.
    /// </summary>
    private static void TabLighting()
    {
        Check(Cfg.EnvEnabled, "Enable Lighting Control", "Off leaves the game's lighting alone.");

        Head("Sun");
        Check(Cfg.SeizeSun, "SEIZE Sun Channel", "The weather system animates sun colour and intensity through the day and dims it during storms. OFF (trim) multiplies that, keeping day, night and weather intact. ON (seize) pins the sun to your fixed values in all conditions, which is useful for consistent screenshots but will make midnight look like noon.");
        SliderF(Cfg.SunIntensityTrim, 0f, 4f, "Sun Trim (trim mode)", "Multiplier on the sun's brightness. Values slightly above 1 give harsher, more contrasty daylight with stronger shadows. Below 1 gives an overcast, flatter feel. The safest way to brighten the game without washing out colours.");
        SliderF(Cfg.SunIntensity, 0f, 8f, "Sun Intensity (seize mode)", "Absolute sun brightness.");
        SliderF(Cfg.SunShadowStrength, 0f, 1f, "Sun Shadow Strength", "How dark the sun's shadows are. 1 means light is completely blocked. Lowering to 0.7-0.85 simulates light bouncing back into shadowed areas from the sky and ground, which is physically what happens outdoors, and stops shadows reading as black holes.");

        Head("Ambient");
        Check(Cfg.SeizeAmbient, "SEIZE Ambient Channel", "OFF multiplies the weather system's ambient values; ON locks them to your fixed intensity in all weather and times of day.");
        SliderF(Cfg.AmbientTrim, 0f, 4f, "Ambient Trim (trim mode)", "Ambient is what fills in shadowed areas. Raising it lifts shadow detail and makes night missions playable; lowering it makes shadows deep and dangerous. Often a better visibility fix than raising overall brightness, because it only affects the dark parts.");
        SliderF(Cfg.AmbientIntensity, 0f, 8f, "Ambient Intensity (seize mode)", "Absolute ambient light level.");

        Head("Sky");
        Check(Cfg.SeizeSkybox, "SEIZE Skybox Channel", "The weather system drives sky brightness and atmosphere thickness through the day. OFF trims it; ON locks it.");
        SliderF(Cfg.SkyboxExposureTrim, 0f, 4f, "Skybox Exposure", "Above 1 gives a brighter, hazier sky that reads as hot summer daylight; below 1 gives a heavier, more oppressive overcast. Because the sky also feeds ambient light, this subtly changes the whole scene's fill light too.");

        Note("Reflection intensity and bounce count are read-only in this game's stripped Unity build, so they are not exposed here. Reflection quality is instead controlled through the Water tab and the pipeline's HDR setting.", CWarn);
    }

    /// <summary>
    /// Trim sliders first, then the absolute settings used in seize mode.
    /// </summary>
    private static void TabFog()
    {
        Check(Cfg.FogEnabled, "Enable Fog Control", "Off leaves the game's fog alone.");
        Check(Cfg.SeizeFog, "SEIZE Fog Channel", "The weather system rewrites fog colour, density and distances constantly to sell rain, snow and time of day. OFF (trim) scales what it produces, preserving that behaviour. ON (seize) takes complete control so fog becomes exactly what you set, always. Seize is the option to use if you want to permanently clear the haze for competitive visibility.");

        Head("Trim Mode");
        SliderF(Cfg.FogDensityTrim, 0f, 4f, "Fog Density Trim", "The single most useful setting for visibility. 0.5 cuts the haze in half while keeping storms feeling like storms, and 0 gives a nearly clear view without disabling the weather system.", "F2");
        SliderF(Cfg.FogStartTrim, 0.1f, 10f, "Fog Start Trim", "Multiplier on where linear fog begins. Values above 1 push the fog wall further away, keeping the middle distance clear so you can actually identify targets.", "F2");
        SliderF(Cfg.FogEndTrim, 0.1f, 10f, "Fog End Trim", "Multiplier on where linear fog becomes fully opaque. Raise it together with Fog Start Trim to extend your effective sight range across the whole map.", "F2");

        Head("Seize Mode");
        Check(Cfg.FogOn, "Fog On", "Turning fog off entirely gives maximum sight range and a small performance gain, at the cost of the atmosphere that makes these maps feel large. It also makes the distant terrain edge very obvious.");
        // Fog mode stores 1, 2 or 3 rather than a 0-based position.
        Choice(Cfg.FogMode, new[] { 1, 2, 3 }, new[] { "Linear", "Exp", "Exp Squared" }, "Fog Mode", "Linear gives precise control via start and end distances and keeps near objects perfectly clear. Exponential modes look more natural and atmospheric but fog everything slightly. Exponential Squared is the most realistic.");
        // F4 readout because useful densities are small; over 0..0.5 on a 558 px track each pixel
        // is about 0.0009.
        SliderF(Cfg.FogDensity, 0f, 0.5f, "Fog Density", "Absolute density for exponential modes. Small numbers matter a lot here: 0.01 is light haze, 0.05 is thick, 0.1 is pea soup.", "F4");
    }

    /// <summary>
    /// The three-way Auto/Off/On choices store 0, 1 and 2, with 0 meaning Auto.
    /// </summary>
    private static void TabTerrain()
    {
        Check(Cfg.TerrainEnabled, "Enable Terrain Control", "Off leaves the game's terrain alone.");

        Head("Ground Detail");
        SliderF(Cfg.DetailDensity, 0f, 1f, "Grass Density", "How much grass and ground detail is drawn. A significant performance cost in open fields, and also a tactical decision since thick grass hides prone enemies. 0 removes ground detail entirely for a large FPS gain.");
        SliderF(Cfg.DetailDistance, 0f, 500f, "Grass Distance (m)", "How far away grass is still drawn. The game's default is fairly short, which produces a visible circle of grass that follows you around. Raising to 120-200 makes fields look continuous and far more convincing, at real cost in open terrain.", "F0");

        Head("Trees");
        SliderF(Cfg.TreeDistance, 0f, 5000f, "Tree Distance (m)", "How far trees are drawn at all. Raising this fills in distant hillsides that would otherwise be bare. Trees beyond the billboard distance are cheap flat cards, so this is less expensive than it sounds.", "F0");
        SliderF(Cfg.BillboardStart, 5f, 2000f, "Billboard Start (m)", "Distance at which full 3D trees are swapped for flat billboard cards. Pushing this out keeps trees looking solid much further away and is one of the most visible improvements you can make to a forest, but full 3D trees are far more expensive. 150-250 is a good upgrade over the default.", "F0");
        SliderF(Cfg.FadeLength, 0f, 200f, "Cross-Fade Length (m)", "How gradually a 3D tree cross-fades into its billboard. Short values give a visible pop as trees change; longer values hide the transition but briefly render both forms.", "F0");
        // Integer cap from 0 to 10000; on a 558 px track each pixel is roughly 18 trees.
        SliderI(Cfg.MaxMeshTrees, 0, 10000, "Max 3D Trees", "Hard cap on how many full 3D trees exist at once. A safety net so dense forests cannot destroy your frame rate no matter what the distance settings say. Raise it alongside Billboard Start or that setting will not have much effect.");

        Head("Mesh and Texture");
        SliderF(Cfg.HeightmapPixelError, 1f, 200f, "Heightmap Pixel Error", "How much the terrain mesh is allowed to simplify itself at distance, measured in screen pixels of error. Low values of 1 to 5 keep distant hills and ridgelines accurately shaped and stop terrain visibly rippling as you move. High values are much cheaper but make distant terrain warp and shift. One of the strongest terrain quality levers, and one of the most expensive.");
        SliderF(Cfg.BasemapDistance, 0f, 20000f, "Basemap Distance (m)", "Beyond this distance the terrain drops to a single low-resolution composite texture instead of blending its individual layers. Raising it keeps distant ground detailed and removes the obvious texture-quality boundary that sweeps across the landscape as you walk.", "F0");
        Choice(Cfg.TerrainCastShadows, new[] { 0, 1, 2 }, new[] { "Auto", "Off", "On" }, "Terrain Casts Shadows", "Auto leaves the game's own value untouched. When on, hills shade valleys and ridgelines throw long shadows at dawn and dusk, which adds a lot to how the landscape reads, at the cost of shadow-map fill rate.");
        Choice(Cfg.TerrainDrawInstanced, new[] { 0, 1, 2 }, new[] { "Auto", "Off", "On" }, "GPU Instanced Terrain", "Auto leaves the game's own value untouched, and that is the right setting here. This game renders terrain through Complete Terrain Shader, which owns the terrain material and decides instancing through its own profile. Forcing this On overrides that decision, and if the CTS shader variant in use lacks the instanced per-pixel-normal path, terrain normals collapse to flat and the ground renders as one evenly-lit colour with no surface detail.");
        // The warning note sits directly under the instancing choice it refers to.
        Note("If your terrain ever renders as a flat untextured colour, set GPU Instanced Terrain back to Auto first. That is the single most likely cause.", CWarn);

        Head("Wind");
        Check(Cfg.SeizeWind, "SEIZE Wind Channel", "The weather system drives wind speed to match storms, which moves grass and trees. OFF trims it; ON locks wind so vegetation moves consistently.");
        SliderF(Cfg.WindTrim, 0f, 4f, "Wind Trim", "Multiplier on wind strength. Higher makes grass and trees sway more, which looks alive but creates movement that can mask enemy motion. 0 freezes vegetation completely.");
    }

    /// <summary>
    /// The warning note is placed first so it shows before any of the costly options.
    /// </summary>
    private static void TabWater()
    {
        Check(Cfg.WaterEnabled, "Enable Water Control", "Off leaves the game's water alone.");
        Note("Water reflections render the entire scene a second time. This tab holds some of the most expensive settings in the game, and some of the biggest available savings.", CWarn);

        Head("Reflections");
        Choice(Cfg.WaterReflectionRes, new[] { 128, 256, 512, 1024, 2048 }, new[] { "128", "256", "512", "1K", "2K" }, "Reflection Resolution", "Resolution of the water's reflection render. Higher gives crisp readable reflections of trees and buildings instead of a blurry smear. 512 is a good balance, 1K is a luxury, 2K only if you have GPU to burn.");
        SliderF(Cfg.WaterReflectionDistance, 10f, 5000f, "Reflection Distance (m)", "How far into the distance the reflection pass draws. Lowering it is a cheap saving because it directly reduces how much geometry gets rendered twice.", "F0");
        SliderF(Cfg.WaterRefreshRate, 0f, 1f, "Refresh Interval (s)", "0 updates every frame. At 0.05 to 0.1 the lag is barely noticeable on rippling water but you reclaim real frame time. Higher values make reflections visibly lag behind as you turn.", "F3");
        Check(Cfg.WaterSkyboxOnly, "Reflect Skybox Only", "Reflects only the sky, skipping all geometry. By far the cheapest water setting, since the second scene render disappears entirely. Water still looks decent on open lakes, but reflections of trees, buildings and shorelines vanish.");
        Check(Cfg.WaterReflectionHdr, "Reflection HDR", "Lets water reflections carry high dynamic range values, so sun glare and bright sky reflect with proper intensity instead of clipping to flat white.");
        Check(Cfg.WaterReflectionMsaa, "Reflection MSAA", "Anti-aliases the reflection pass. Since reflections are usually distorted by waves anyway the benefit is small and the cost is real. Leave off unless the water is very still.");
        Check(Cfg.WaterReflectionShadows, "Reflection Shadows", "Renders shadows inside the reflection. Noticeably more accurate for reflected buildings and trees, and one of the more expensive water options because it means running the shadow pass twice.");

        Head("Refraction");
        // Refraction size stores negative numbers: -1, -2 and -3 for Full, Half and Quarter.
        Choice(Cfg.WaterRefractionSize, new[] { -1, -2, -3 }, new[] { "Full", "Half", "Quarter" }, "Refraction Size", "Resolution of the see-through-water refraction grab. Lower resolutions are cheaper and make underwater detail blurrier, which honestly reads fine as murky water and saves bandwidth.");
    }

    /// <summary>
    /// Texture mip limit, anisotropic filtering, mip bias and LOD bias, followed by a warning note.
    /// </summary>
    private static void TabTextures()
    {
        Check(Cfg.QualEnabled, "Enable Texture Control", "Off leaves global texture and LOD settings alone.");

        Head("Resolution");
        // Stores the number of dropped mip levels, 0..3.
        Choice(Cfg.TextureLimit, new[] { 0, 1, 2, 3 }, new[] { "Full", "Half", "Quarter", "Eighth" }, "Texture Quality", "How many mip levels get dropped from every texture. Each step halves texture resolution and quarters texture memory. If you are on a card with limited VRAM and getting stutter, this is the setting that fixes it, and it costs sharpness rather than frame rate.");

        Head("Filtering");
        Check(Cfg.ForceAniso, "Force Anisotropic Filtering", "Applies anisotropic filtering directly to every loaded texture. This keeps textures sharp when viewed at a steep angle: roads, floors and ground stretching into the distance. Without it they blur into mud a few metres out. One of the best quality-per-cost settings in any game and nearly free on modern GPUs.");
        // Integer level from 1 to 16.
        SliderI(Cfg.AnisoLevel, 1, 16, "Anisotropic Level", "Strength of the filtering. 16x is standard and costs almost nothing. Applied in a single pass only when this value changes, so it has no ongoing cost.");
        SliderF(Cfg.MipMapBias, -2f, 2f, "Mip Map Bias", "Biases which mip level textures sample from. Negative values of -0.5 to -1 pull in sharper, higher-detail mips and visibly crisp up ground and wall textures at middle distance. This is the classic trick for making an older game look modern. Go too negative and distant surfaces start to shimmer and crawl as you walk. Positive values blur textures.", "F2");

        Head("Level of Detail");
        SliderF(Cfg.LodBias, 0.1f, 10f, "LOD Bias", "Controls when objects swap to simpler models. Values above 1 keep detailed models at greater distances, and 1.5 to 2.5 noticeably reduces the popping as buildings and vehicles change shape while you approach, at moderate cost. Below 1 forces low-detail models in close, which is ugly but fast.", "F2");

        Note("This game's Unity build has managed-code stripping enabled, which removed most of QualitySettings from the runtime. Soft particles, skin weights, particle raycast budget, reflection probe mode and the async upload controls are genuinely not callable in this build, so they are not offered here rather than being shown as settings that quietly do nothing.", CWarn);
    }

    /// <summary>
    /// Frame pacing options and a live readout. V-Sync stores -1 for Game, then 0, 1 and 2.
    /// </summary>
    private static void TabPerf()
    {
        Check(Cfg.PerfEnabled, "Enable Performance Control", "Off leaves frame pacing entirely to the game.");

        Head("Frame Pacing");
        Choice(Cfg.VSyncCount, new[] { -1, 0, 1, 2 }, new[] { "Game", "Off", "Full", "Half" }, "V-Sync", "Eliminates screen tearing by matching your monitor's refresh rate, at the cost of input latency and a hard frame rate cap. Off gives the lowest possible latency if tearing does not bother you or you have G-Sync or FreeSync. Game respects the in-game option.");
        // Integer from -1 to 300; -1 is the uncapped setting per the label.
        SliderI(Cfg.TargetFrameRate, -1, 300, "Target FPS (-1 = uncapped)", "Capping slightly below what your system can sustain produces noticeably more consistent frame pacing than letting it fluctuate freely, and it reduces heat, fan noise and power draw. Only takes effect when V-Sync is off.");
        Check(Cfg.RunInBackground, "Run In Background", "Keeps the game running when you alt-tab away. Handy for testing and prevents the brief freeze some systems show on returning. Costs CPU and GPU while you are doing something else.");

        Head("Live");
        // The live text is rebuilt on each pass from Runner and Cfg values. Because the wrap cache
        // is keyed by text, every distinct reading adds entries until the 4096 cap clears the
        // cache.
        Block($"Frame rate      : {Runner.Fps:F1} FPS\n" +
              $"Frame time      : {Runner.FrameMs:F2} ms\n" +
              $"Render scale    : {Cfg.RenderScale.Value:F2}\n" +
              $"Shadow distance : {Cfg.ShadowDistance.Value:F0} m\n" +
              $"MSAA            : {Cfg.Msaa.Value}x\n" +
              $"HBAO quality    : {Cfg.HbaoQuality.Value}");
    }

    // ===================================================================
    //  Tab: HUD. Toggles only ever hide elements; they never force a
    //  hidden element visible.
    // ===================================================================
    private static void TabHud()
    {
        // Scale, a master visibility switch and per-element Check rows, then a status block.
        Check(Cfg.HudEnabled, "Enable HUD Control", "Off leaves every part of the interface exactly as the game draws it.");

        Head("Size");
        // Range 0.4..2.5 with the default F2 readout.
        SliderF(Cfg.HudScale, 0.4f, 2.5f, "HUD Scale", "Resizes the entire interface as one: compass, objectives, squad portraits, the health and ammo bar, crosshair, all of it. 1.0 is the game's shipped size. Below 1.0 frees up a lot of screen and suits large monitors where the default HUD feels oversized, and 0.75 is a popular choice. Above 1.0 helps on a TV across the room or if the ammo counter is hard to read. This costs nothing at all -- it is a UI transform, not extra rendering.");

        Head("Master");
        Check(Cfg.HudMaster, "Show HUD", "Turning this off hides both the on-foot and vehicle HUD containers for a completely clean screen, which is ideal for screenshots and video capture. Screen fades and the mission win/lose overlay deliberately live outside those containers, so they still work normally and you will not miss a mission-complete screen.");
        Note("Every toggle below means 'leave it alone' when ON. The game turns HUD elements on and off contextually -- the scope overlay only exists while scoped, the vehicle HUD only while driving -- so switching one ON never forces it visible, it just hands that element back to the game. Only switching a toggle OFF makes the plugin act.", CGood);

        Head("Reticle");
        Check(Cfg.ShowCrosshair, "Crosshair", "The centre reticle. Turning it off forces hip-fire aiming by feel and weapon model alignment, which is a big immersion gain and a real difficulty increase. Iron sights and scopes still work normally.");
        Check(Cfg.ShowUseCrosshair, "Interact Reticle", "The separate reticle that appears when you can open a door, pick something up or use equipment. Hiding it alongside the main crosshair gives a fully clean centre screen, but you lose the cue telling you an object is interactable.");
        Check(Cfg.ShowReloadProgress, "Reload Progress Ring", "The circular reload timer around the crosshair. Hiding it means judging reload completion by animation and sound instead.");

        Head("Objectives and Navigation");
        Check(Cfg.ShowObjectiveMarkers, "Objective Markers (world diamonds)", "The floating numbered diamonds pinned over objective locations, with their distance readouts. Turning these off is the single biggest change you can make to how the game feels: you navigate by the briefing and the map instead of following a waypoint, which turns the missions from marker-chasing into actual reconnaissance.");
        Check(Cfg.ShowObjectivesList, "Objectives Text List", "The 'Objectives' heading and numbered task list in the top-left. Hiding it gives a much cleaner screen; you can still read your objectives from the pause menu and briefing.");
        Check(Cfg.ShowCompass, "Compass", "The compass rose in the top-left, including its north and objective arrows. Hiding it forces navigation by terrain and landmarks. Note the objective direction arrow lives on the compass, so this also removes your bearing to the current objective.");

        Head("Vitals");
        Check(Cfg.ShowHealthPanel, "Health / Ammo / Grenade Panel", "The whole bottom-left panel. Turning this off hides all three at once. Use the individual toggles below if you only want to drop some of them.");
        Check(Cfg.ShowHealthText, "Health Number", "Just the health number. Hiding it while keeping ammo visible is a common middle ground: you still manage your magazine, but judge how hurt you are from screen effects instead of a number.");
        Check(Cfg.ShowAmmoText, "Ammo Counter", "Just the ammo counter. Hiding it means tracking your own rounds and checking the weapon manually, a classic hardcore change for a WW2 shooter.");
        Check(Cfg.ShowGrenades, "Grenade Count", "The grenade count and its icon.");

        Head("Squad");
        Check(Cfg.ShowSquadPortraits, "Squad Portraits", "The portrait column on the right with health, stance and order icons. Hiding it reclaims a large slice of screen but removes your at-a-glance read on whether a squadmate is hurt, hidden, holding position or holding fire.");
        Check(Cfg.ShowSquadMemberInfo, "Squad Member Info Panel", "The pop-up showing a squad member's name, health and stats when you look at or select them.");
        Check(Cfg.ShowSquadWheel, "Squad Order Wheel", "The radial order menu. Hiding it does not disable the commands themselves, so only turn this off if you know the wheel's layout by heart.");
        Check(Cfg.ShowFormationIcons, "Formation Icons", "The diamond and line indicators showing your squad's current formation.");

        Head("Threat Awareness");
        Check(Cfg.ShowEnemyIndicators, "Enemy Indicators", "Markers drawn over detected enemies. Turning these off is a substantial difficulty and immersion change: you have to spot uniforms and movement yourself rather than reading a tag.");
        Check(Cfg.ShowAwarenessIndicators, "Awareness / Alert Arrows", "The arrows that appear as an enemy starts noticing you and fill in as suspicion rises. This is your only warning that stealth is about to break, so hiding it makes sneaking considerably harder and much more tense.");
        Check(Cfg.ShowDamageArrows, "Damage Direction Arrows", "The arrows showing where incoming fire came from. Hiding them means locating threats by sound alone, which rewards a good headset.");

        Head("Optics");
        Check(Cfg.ShowScopeOverlay, "Scope Overlay", "The black scope vignette drawn when aiming through a telescopic sight. Hiding it gives an unobstructed magnified view: less authentic, but far easier to track targets through.");
        Check(Cfg.ShowScopePillarboxes, "Scope Pillarboxes", "The black bars filling the left and right edges while scoped. Hiding these widens the scoped view on ultrawide displays where the pillarboxing is especially intrusive.");

        Head("Prompts and Panels");
        Check(Cfg.ShowInventory, "Inventory Strip", "The inventory strip and item icons. Hiding it does not disable the inventory itself, so you would be cycling items blind.");
        Check(Cfg.ShowMessages, "Status Messages", "Centre-screen messages: objective updates, mission events, pickup notifications.");
        Check(Cfg.ShowTutorialPrompts, "Tutorial Prompts", "Tutorial and control-hint text. A good first thing to turn off once you know the controls.");
        Check(Cfg.ShowLootableName, "Lootable Item Name", "The name label shown when looking at something you can pick up.");
        Check(Cfg.ShowGameFpsCounter, "Game's FPS Counter", "The game's own built-in frame rate readout. Separate from the plugin's HUD overlay, which has its own toggle in General.");

        Head("Vehicles");
        Check(Cfg.ShowVehicleHud, "Vehicle HUD", "The entire vehicle interface including vehicle health. Only visible while driving.");
        Check(Cfg.ShowVehicleControls, "Vehicle Control Hints", "The prompt panel that appears when you first get in. Safe to hide once you know the controls.");
        Check(Cfg.ShowMg42Controls, "MG42 Control Hints", "The mounted MG42 prompt panel.");

        Head("Status");
        // HudCtl.Status() is called again on every pass while this tab is shown.
        Block(HudCtl.Status());
        Note("If nothing here has any effect, you are probably in the main menu. The HUD only exists once a mission is loaded -- start one and press Rescan.", CWarn);
    }

    private static void TabAdvanced()
    {
        // This tab has no enable switch of its own; its first rows are headed directly.
        Head("Clamp Bypass");
        Note("DANGER ZONE. Unity clamps many post-processing values to ranges its shaders were tested against. Turning this on writes past those limits: vignette beyond 1.0, bloom scatter beyond 1.0, saturation past the normal maximum. Some produce genuinely striking looks. Others produce flickering, black screens, or shaders that misbehave in ways that are hard to diagnose. If something breaks and this is on, turn it off before reporting anything.", CWarn);
        Check(Cfg.UnleashClamps, "Unleash Clamps", "Writes values directly past Unity's tested shader limits.");

        Head("Robustness");
        Check(Cfg.PatchAllPipelineAssets, "Patch All Pipeline Assets", "Deadly Dozen ships four separate pipeline assets and swaps between them whenever you change the in-game Shadow Quality option. With this on the plugin patches all four, so your settings survive that swap. Turning it off patches only the currently active one, which means your settings will silently revert the moment a shadow quality change occurs.");
        Check(Cfg.ReapplyOnSceneLoad, "Reapply On Scene Load", "Re-applies everything when a new mission loads. Necessary because each level brings its own cameras, volumes, terrain and weather controller.");
        Check(Cfg.AggressiveVolumeSearch, "Aggressive Volume Search", "Searches every volume profile in the scene rather than only the ones attached to the active camera. This catches the weather system's private profile and Gaia's biome volumes, which is usually necessary for settings to actually stick.");

        Head("Detected Stack");
        // Block splits this text on each newline into four paragraphs, each wrapped separately.
        Block("Unity 2019.4 / Universal Render Pipeline 7.3.x, IL2CPP x86-64.\n" +
              "Post-processing runs on URP's integrated Volume system, with a PostProcessing v2 fallback for Gaia's compatibility path.\n" +
              "Ambient occlusion is the HBAO scriptable renderer feature.\n" +
              "The Gaia weather controller rewrites fog, sun, ambient, skybox and post-FX every single frame, which is why this plugin uses trim and seize semantics rather than plain absolute writes.");

        Head("Discovery");
        // The same Scan.Summary() block the General tab shows, rebuilt on each pass.
        Block(Scan.Summary());
    }
}

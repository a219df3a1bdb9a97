namespace UngodlyGFX.Systems
{
    /// <summary>
    /// How the 640x360 world buffer is fitted inside the display.
    /// </summary>
    public enum ScreenFitMode
    {
        /// <summary>Never resize the buffer.</summary>
        Untouched,
        /// <summary>Largest whole-number multiple of 640x360, centred.</summary>
        PixelPerfectInteger,
        /// <summary>Largest 16:9 rect that fits, no crop.</summary>
        AspectFit,
        /// <summary>16:9 rect covering every pixel, cropping the overflow.</summary>
        FillCrop,
        /// <summary>Raw non-16:9 stretch.</summary>
        Stretch,
        /// <summary>Explicit offset/size from config.</summary>
        Custom
    }

    /// <summary>
    /// How much more detail the scene gets rendered at.
    /// </summary>
    public enum RenderScaleMode
    {
        /// <summary>No change.</summary>
        Off,
        /// <summary>Manual multiplier.</summary>
        Multiplier,
        /// <summary>Scale the scene buffer to match the display.</summary>
        MatchDisplay,
        /// <summary>Same, but only with a whole-number scale.</summary>
        MatchDisplayInteger,
        /// <summary>Explicit scene buffer height; the buffer keeps 16:9.</summary>
        CustomHeight
    }

    /// <summary>
    /// What to do with the UI camera's render texture.
    /// </summary>
    public enum UiRenderScaleMode
    {
        /// <summary>Follow the game's setting.</summary>
        MatchGame,
        /// <summary>Leave the game's UI buffer exactly as it is.</summary>
        Off,
        /// <summary>Manual multiplier.</summary>
        Multiplier,
        /// <summary>Explicit UI render-target height in px; width keeps 16:9.</summary>
        CustomHeight
    }

    /// <summary>
    /// Post-processing / colour-grading mode.
    /// </summary>
    public enum PostFxMode
    {
        /// <summary>Untouched.</summary>
        Untouched,
        /// <summary>The game's own grading is switched off.</summary>
        ForceDisabled,
        /// <summary>Use the game's own grading values.</summary>
        GamePreset,
        /// <summary>Fully user-authored grading values.</summary>
        Custom
    }

    /// <summary>Render-target color format.</summary>
    public enum RtFormat
    {
        /// <summary>Unity default.</summary>
        Default,
        /// <summary>8-bit UNorm ARGB.</summary>
        ARGB32,
        /// <summary>16-bit float RGBA.</summary>
        ARGBHalf,
        /// <summary>10-bit packed color, 2 bits alpha.</summary>
        ARGB2101010,
        /// <summary>Unity default HDR format.</summary>
        DefaultHDR
    }

    /// <summary>Sampler filter on a render target.</summary>
    public enum RtFilterMode
    {
        /// <summary>Nearest-neighbour sampling.</summary>
        Point,
        /// <summary>Bilinear sampling.</summary>
        Bilinear,
        /// <summary>Trilinear sampling.</summary>
        Trilinear
    }

    /// <summary>Scroll snapping mode.</summary>
    public enum ScrollSnapMode
    {
        /// <summary>No scroll alignment.</summary>
        Off,
        /// <summary>Scroll clamped to whole texels.</summary>
        Clamped,
        /// <summary>Clamped with drift inside a deadzone before a snap.</summary>
        Hybrid,
        /// <summary>Sub-texel phases blended over consecutive frames.</summary>
        Phased
    }

    /// <summary>What to do with the cursor when a game menu closes.</summary>
    public enum CursorCloseAction
    {
        /// <summary>Restore the game's own cursor state.</summary>
        RestoreGameState,
        /// <summary>Hide the cursor on every close.</summary>
        ForceHidden,
        /// <summary>Keep the cursor visible.</summary>
        ForceVisible
    }

    /// <summary>Mask mode for the anti-aliasing passes.</summary>
    public enum FxMaskMode
    {
        /// <summary>Thin mask.</summary>
        Thin,
        /// <summary>Dense mask.</summary>
        Dense,
        /// <summary>Denser mask.</summary>
        Denser,
        /// <summary>Thin scanline mask.</summary>
        ThinScanline,
        /// <summary>Scanline mask.</summary>
        Scanline,
        /// <summary>Dense scanline mask.</summary>
        DenseScanline
    }

    /// <summary>Math operator for the noise (dithering) composite.</summary>
    public enum FxNoiseMode
    {
        /// <summary>Add.</summary>
        Add,
        /// <summary>Subtract.</summary>
        Subtract,
        /// <summary>Multiply.</summary>
        Multiply,
        /// <summary>Divide.</summary>
        Divide,
        /// <summary>Lighten (max).</summary>
        Lighten,
        /// <summary>Darken (min).</summary>
        Darken
    }

    /// <summary>Anisotropic filtering policy (Unity QualitySettings).</summary>
    public enum AnisoMode
    {
        /// <summary>QualitySettings.anisotropicFiltering = Disable.</summary>
        Disable,
        /// <summary>Enable per-texture request.</summary>
        Enable,
        /// <summary>ForceEnable.</summary>
        ForceEnable
    }

    /// <summary>The window mode applied by the Display section.</summary>
    public enum WindowMode
    {
        /// <summary>Leave window, style and placement exactly as they are.</summary>
        Untouched,
        /// <summary>Unity exclusive fullscreen at the chosen resolution
        /// and refresh.</summary>
        ExclusiveFullscreen,
        /// <summary>Borderless window covering the chosen monitor.</summary>
        BorderlessFullscreen,
        /// <summary>Decorated window, optionally centred.</summary>
        Windowed,
        /// <summary>Window without decorations.</summary>
        BorderlessWindowed
    }

    /// <summary>Where the target resolution comes from.</summary>
    public enum ResolutionSelection
    {
        /// <summary>Do not alter Unity's resolution.</summary>
        Untouched,
        /// <summary>The chosen monitor's desktop resolution/refresh.</summary>
        MonitorNative,
        /// <summary>The largest mode of the chosen monitor.</summary>
        MonitorHighest,
        /// <summary>Largest exact multiple of 640x360 on the chosen
        /// monitor, else the highest integer scale.</summary>
        BestPixelPerfect,
        /// <summary>User-entered width/height with clamps.</summary>
        Manual
    }

    /// <summary>Where the helper HUD lives.</summary>
    public enum HudCorner
    {
        /// <summary>Upper-left corner.</summary>
        TopLeft,
        /// <summary>Upper-right corner.</summary>
        TopRight,
        /// <summary>Lower-left corner.</summary>
        BottomLeft,
        /// <summary>Lower-right corner.</summary>
        BottomRight
    }
}

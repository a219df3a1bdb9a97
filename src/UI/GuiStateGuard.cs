using UnityEngine;

namespace UngodlyGFX.UI
{
    /// <summary>Saves and restores the global IMGUI state, which can leak between mods.</summary>
    internal static class GuiStateGuard
    {
        /// <summary>
        /// Snapshot of the global IMGUI state taken by Begin and written back by End; only
        /// meaningful while _open is above 0.
        /// </summary>
        private static Matrix4x4 _matrix;
        private static Color _color;
        private static Color _background;
        private static Color _content;
        private static bool _enabled;
        private static GUISkin _skin;
        private static int _depth;
        /// <summary>
        /// How many Begin calls are open. Nested Begin and End calls are only counted, so only the
        /// outermost frame's snapshot is ever restored, by the outermost End.
        /// </summary>
        private static int _open;

        /// <summary>
        /// Copies of what was found on entry, kept after Begin overwrites the globals so
        /// diagnostics can report what another mod left behind.
        /// </summary>
        internal static Color InheritedColor { get; private set; }
        internal static Color InheritedContentColor { get; private set; }
        internal static Color InheritedBackgroundColor { get; private set; }
        internal static string InheritedSkinName { get; private set; }
        internal static bool InheritedStateWasDirty { get; private set; }

        /// <summary>
        /// Opens a protected GUI frame. When <paramref name="force"/> is true, clears every piece of
        /// state another mod may have left dirty: a non-default tint, a non-identity matrix, a disabled
        /// GUI group, or a third-party skin, so the next Window here draws readably. When false it only
        /// records the state so End can restore it.
        /// </summary>
        internal static void Begin(bool force)
        {
            // A second Begin would overwrite the snapshot with our own forced state, and End would
            // then restore that instead of the game's.
            if (_open++ > 0) return;                 // already protected by an outer frame; don't stack

            _matrix = GUI.matrix;
            _color = GUI.color;
            _background = GUI.backgroundColor;
            _content = GUI.contentColor;
            _enabled = GUI.enabled;
            _skin = GUI.skin;
            _depth = GUI.depth;

            // Recorded before any reset so the reported values are the inherited ones even when
            // force is true.
            InheritedColor = _color;
            InheritedContentColor = _content;
            InheritedBackgroundColor = _background;
            InheritedSkinName = _skin == null ? "(default)" : _skin.name;
            // Depth and skin are left out of this test, so a foreign skin alone does not mark the
            // state dirty.
            InheritedStateWasDirty = _color != Color.white || _background != Color.white || _content != Color.white
                || !_enabled || _matrix != Matrix4x4.identity;

            if (!force) return;

            GUI.matrix = Matrix4x4.identity;
            GUI.color = Color.white;
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.enabled = true;

            // Try to fall back to the default IMGUI skin; if none can be resolved, keep the current one.
            GUISkin previous = GUI.skin;
            // Assigning null asks IMGUI for its default skin; reading it back shows whether one
            // was found.
            GUI.skin = null;
            if (GUI.skin == null) GUI.skin = previous;
            // Sit on top of other mods' HUDs so our windows are not painted over.
            GUI.depth = -1000;
        }

        /// <summary>Restores the state the game had before Begin. Safe to call when no frame is open.</summary>
        internal static void End()
        {
            // Unbalanced End calls do nothing, and a nested End leaves the outer frame protected.
            if (_open == 0 || --_open > 0) return;

            GUI.matrix = _matrix;
            GUI.color = _color;
            GUI.backgroundColor = _background;
            GUI.contentColor = _content;
            GUI.enabled = _enabled;
            GUI.skin = _skin;
            GUI.depth = _depth;
        }

        /// <summary>Re-applies the safe tint state mid-draw, for drawing code that adjusts color and may forget.</summary>
        internal static void Reassert()
        {
            // Matrix, skin and depth are not touched here; only the tint and enabled flag are
            // reset.
            GUI.color = Color.white;
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.enabled = true;
        }
    }
}

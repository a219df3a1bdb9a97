using UnityEngine;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Keeps the hardware cursor where we want it while the window is open.
    ///
    /// The game writes Cursor.visible / Cursor.lockState from its own code,
    /// which can stamp "hidden + locked" right back over whatever was set
    /// earlier in the frame. The fix is to be the last writer: CursorPatches
    /// hooks those writers with a postfix, and this class re-asserts the
    /// pointer while the window is open.
    ///
    /// With ManageCursor off this class never touches Cursor, so the game keeps
    /// full control — that is the escape hatch.
    /// </summary>
    internal static class CursorController
    {
        // What the game itself wants, learned from its writes.
        private static bool _gameWantsVisible = false;
        private static CursorLockMode _gameWantsLock;
        private static bool _haveGameState;

        private static bool _overriding;
        private static bool _optionWasOff;
        private static float _restoreHoldUntil;
        private static int _correctionsThisSecond;
        private static int _correctionRate;
        private static float _rateWindow;

        internal static bool Overriding { get { return _overriding; } }
        internal static bool GameWantsVisible { get { return _gameWantsVisible; } }
        internal static CursorLockMode GameWantsLock { get { return _gameWantsLock; } }
        internal static bool HaveGameState { get { return _haveGameState; } }

        /// <summary>How many times per second we have had to put the cursor back
        /// because the game wrote over it.</summary>
        internal static int CorrectionsPerSecond { get { return _correctionRate; } }

        internal static string Describe()
        {
            string now = "visible=" + Cursor.visible + "  lock=" + Cursor.lockState;
            string game = _haveGameState
                ? ("game wants visible=" + _gameWantsVisible + " lock=" + _gameWantsLock)
                : "game intent not observed yet";
            return now + "   ·   " + game;
        }

        /// <summary>
        /// Learn what the game wants (and, when we are overriding, keep the
        /// override fresh). Called from the Cursor-writer postfixes.
        /// </summary>
        internal static void NoteGameIntentAndEnforce()
        {
            // Harmony postfixes can run before Plugin.Cfg is assigned.
            if (Plugin.Cfg == null) return;   // can fire during early static init on some runtimes
            if (!Plugin.Cfg.ManageCursor.Value) return;

            if (_overriding)
            {
                // The game hid or locked the cursor while our window is up:
                // remember that intent, then take over again.
                if (!Cursor.visible || Cursor.lockState != CursorLockMode.None)
                {
                    _gameWantsVisible = Cursor.visible;
                    _gameWantsLock = Cursor.lockState;
                    _haveGameState = true;
                }
                Enforce();
            }
            else
            {
                NoteGameIntent();
                // Keep handing control back for a short time after closing, so
                // the game's first post-close write can't win the frame.
                if (Time.unscaledTime < _restoreHoldUntil) ApplyRestore();
            }
        }

        internal static void NoteGameIntent()
        {
            _gameWantsVisible = Cursor.visible;
            _gameWantsLock = Cursor.lockState;
            _haveGameState = true;
        }

        internal static void Begin()
        {
            if (Plugin.Cfg == null || !Plugin.Cfg.ManageCursor.Value) return;
            NoteGameIntent();
            _overriding = true;
            // A restore hold left over from an earlier close must not run while the window is open
            // again.
            _restoreHoldUntil = 0f;
            Enforce();
            if (Plugin.Cfg.VerboseLogging.Value)
                Plugin.Log.LogInfo("[Cursor] showing pointer; game had " + Describe());
        }

        internal static void End()
        {
            // Cleared before the config check, so switching ManageCursor off can never leave the
            // override stuck on.
            _overriding = false;
            if (Plugin.Cfg == null || !Plugin.Cfg.ManageCursor.Value) return;
            _restoreHoldUntil = Time.unscaledTime +
                                Mathf.Clamp(Plugin.Cfg.CursorRestoreHoldSeconds.Value, 0f, 5f);
            ApplyRestore();
            if (Plugin.Cfg.VerboseLogging.Value)
                Plugin.Log.LogInfo("[Cursor] restoring pointer -> " + Describe());
        }

        /// <summary>Per-frame: enforce while open, restore-through-the-game when closed.</summary>
        internal static void Tick(bool windowVisible)
        {
            var cfg = Plugin.Cfg;
            if (cfg == null) return;   // see NoteGameIntentAndEnforce

            // The rate is tracked even with ManageCursor off, so the reading drops to 0 once
            // corrections stop.
            TrackRate();

            if (!cfg.ManageCursor.Value)
            {
                // Turning the option off mid-session drops the override without restoring, leaving
                // Cursor to the game.
                _overriding = false;
                _optionWasOff = true;
                return;
            }
            // Turning it back on while the window is open takes the pointer over again.
            if (_optionWasOff && windowVisible) Begin();
            _optionWasOff = false;

            if (!windowVisible && !_overriding)
            {
                // Outside the window nothing in this pack asked for cursor
                // control, so do not fight the game at all. Inside the
                // post-close hold window, keep handing control back.
                if (Time.unscaledTime < _restoreHoldUntil) ApplyRestore();
                else NoteGameIntent();
                return;
            }

            Enforce();
        }

        /// <summary>Force the pointer visible and unlocked while the window is open.</summary>
        internal static void Enforce()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null || !cfg.ManageCursor.Value) return;  // belt and braces; Tick() already checks
            if (!_overriding) return;

            bool changed = false;
            if (!Cursor.visible) { Cursor.visible = true; changed = true; }
            if (Cursor.lockState != CursorLockMode.None)
            {
                Cursor.lockState = CursorLockMode.None;
                changed = true;
            }
            // This counts only frames where something had to be changed, which feeds
            // CorrectionsPerSecond.
            if (changed) _correctionsThisSecond++;
        }

        private static void ApplyRestore()
        {
            var cfg = Plugin.Cfg;
            if (cfg == null) return;   // closing the window before static init finishes

            bool wantVisible;
            CursorLockMode wantLock;
            switch (cfg.CursorOnClose.Value)
            {
                case CursorCloseAction.ForceVisible:
                    wantVisible = true;
                    wantLock = CursorLockMode.None;
                    break;
                case CursorCloseAction.ForceHidden:
                    wantVisible = false;
                    // Hidden keeps the game's lock mode. With no game state observed, the cursor
                    // stays unlocked.
                    wantLock = _haveGameState ? _gameWantsLock : CursorLockMode.None;
                    break;
                default: // RestoreGameValues
                    // With no observed game state, the default is hidden and unlocked.
                    wantVisible = _haveGameState && _gameWantsVisible;
                    wantLock = _haveGameState ? _gameWantsLock : CursorLockMode.None;
                    break;
            }

            // Writes happen only on a mismatch, to avoid needless Cursor writes on each hooked
            // call.
            if (Cursor.visible != wantVisible) Cursor.visible = wantVisible;
            if (Cursor.lockState != wantLock) Cursor.lockState = wantLock;
        }

        private static void TrackRate()
        {
            _rateWindow += Time.unscaledDeltaTime;
            // This is a one-second window based on unscaled time, so pausing (timeScale 0) does
            // not stall it.
            if (_rateWindow >= 1f)
            {
                _correctionRate = _correctionsThisSecond;
                _correctionsThisSecond = 0;
                _rateWindow = 0f;
            }
        }

        internal static void ReleaseAndRestore()
        {
            _overriding = false;
            _restoreHoldUntil = 0f;
            // Without an observed game state nothing is written, and Cursor keeps its current
            // values.
            if (_haveGameState)
            {
                try
                {
                    Cursor.visible = _gameWantsVisible;
                    Cursor.lockState = _gameWantsLock;
                }
                catch { }
            }
        }
    }
}

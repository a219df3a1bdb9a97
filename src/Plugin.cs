/*
 * Boots the mod under BepInEx and drives it every frame. Load binds configuration, registers
 * Runner with Il2Cpp, installs Harmony patches and attaches Runner to a hidden host kept across
 * scene loads. Runner's Update measures frame rate and runs hotkeys and the display half, then,
 * when enabled, reruns Scan.Refresh and Apply.All on their intervals and forces both after a scene
 * change. LateUpdate re-imposes camera, trim and HUD visibility, and OnGUI draws the windows.
 * Plugin.Applied is set by ApplyAll and cleared by RestoreVanilla, and the display ticks run only
 * while it is set.
 */
using System;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging;
using Framework.Managers;
using HarmonyLib;
using Il2CppInterop.Runtime.Injection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UngodlyGFX.Systems;
using UngodlyGFX.UI;

namespace UngodlyGFX
{
    [BepInPlugin(Guid, Name, Ver)]
    [BepInProcess("DeadlyDozenReloaded.exe")]
    public class Plugin : BasePlugin
    {
        public const string Guid = "com.jalvarix.ungodlygfx";
        public const string Name = "Ungodly GFX";
        public const string Ver  = "1.1.0";

        internal static ManualLogSource L;
        internal static Plugin Instance;
        internal static GameObject Host;
        internal static PluginConfig Cfg;
        /// <summary>
        /// Hides BasePlugin.Log with a static accessor, so static code reaches the logger that Load
        /// stores in L.
        /// </summary>
        internal static new ManualLogSource Log => L;
        /// <summary>Set by ApplyAll; the display ticks wait for it, half A's frame pacing yields to it, and RestoreVanilla clears it.</summary>
        internal static bool Applied;

        public override void Load()
        {
            Instance = this;
            L = base.Log;
            L.LogInfo("================================================================");
            L.LogInfo($" {Name} v{Ver} - by JalvaRix (MelvaTec)");
            L.LogInfo(" Ungodly madly vastly enhanced graphics for Deadly Dozen Reloaded");
            L.LogInfo("================================================================");

            try
            {
                // Inside Plugin the name Cfg means the PluginConfig field, so the static settings
                // class is named in full; both are built from the same Config. A failure here
                // returns before Runner is registered or created.
                UngodlyGFX.Cfg.Init(Config);
                Cfg = new PluginConfig(Config);
                L.LogInfo("Configuration bound.");
            }
            catch (Exception e)
            {
                L.LogError("Failed to bind configuration: " + e);
                return;
            }

            try
            {
                // Runner must be registered with Il2Cpp before AddComponent<Runner> below can
                // create it.
                ClassInjector.RegisterTypeInIl2Cpp<Runner>();
            }
            catch (Exception e)
            {
                L.LogError("Failed to register runner type: " + e);
                return;
            }

            // Unlike the steps above, a failure here is only logged, and the host is still
            // created.
            try
            {
                RenderScaler.Initialise();
                ScreenFitController.Initialise();
                var harmony = new Harmony(Guid);
                harmony.PatchAll(typeof(Plugin).Assembly);
                CursorPatches.Install(harmony);
            }
            catch (Exception e)
            {
                L.LogError("Failed to install patches: " + e);
            }

            try
            {
                Host = new GameObject("UngodlyGFX_Host");
                // DontDestroyOnLoad keeps the host and Runner alive across scene loads, and
                // HideAndDontSave keeps the host out of the hierarchy and out of saved scenes.
                UnityEngine.Object.DontDestroyOnLoad(Host);
                Host.hideFlags = HideFlags.HideAndDontSave;
                Host.AddComponent<Runner>();
                L.LogInfo($"Runner attached. Press {UngodlyGFX.Cfg.MenuKey.Value} in game to open the settings window.");
            }
            catch (Exception e)
            {
                L.LogError("Failed to create runner host: " + e);
            }
        }

        public override bool Unload()
        {
            // RestoreVanilla switches MasterEnabled off; the player's own setting is put back, since the
            // loader saves the file on every set.
            bool master = Cfg.MasterEnabled.Value;
            try { RestoreVanilla(); } catch { }
            Cfg.MasterEnabled.Value = master;
            try { if (Host != null) UnityEngine.Object.Destroy(Host); } catch { }
            return base.Unload();
        }

        // The one-shot applies run here; the ticking systems are marked dirty and redo their part
        // on the next frame.
        internal void ApplyAll(string reason)
        {
            // With MasterEnabled off, this returns before touching anything, and Applied stays
            // false.
            if (!Cfg.MasterEnabled.Value) return;
            if (Cfg.VerboseLogging.Value) L.LogInfo("Applying all display settings (" + reason + ").");
            DisplayCatalog.Refresh();
            DisplayController.Apply();
            QualityController.Apply();
            QualityController.ResetAmbientTimer();
            RenderScaler.MarkDirty();
            UiScaler.MarkDirty();
            PostFxController.MarkDirty();
            // Set only after every step above has returned, so an exception in any of them leaves
            // the display ticks idle.
            Applied = true;
        }

        // Puts the shipped state back and switches MasterEnabled off, so nothing re-applies.
        internal void RestoreVanilla()
        {
            // The flags are cleared before the restores, so UpdateDisplay does not call this again
            // on later frames, even if a restore throws.
            Cfg.MasterEnabled.Value = false;
            Applied = false;
            RenderScaler.RestoreVanilla();
            UiScaler.RestoreAll();
            ScreenFitController.RestoreQuadScales();
            PostFxController.RestoreOriginalEnableState();
            DisplayController.RestoreWindowStyles();
            CursorController.ReleaseAndRestore();
            L.LogInfo("Vanilla display state restored; MasterEnabled is off.");
        }
    }

    // MonoBehaviour driving the mod.
    public class Runner : MonoBehaviour
    {
        /// <summary>
        /// Unscaled-time deadlines. Both start at 0, so the first enabled frame runs a scan and an
        /// apply.
        /// </summary>
        private float _nextApply;
        private float _nextScan;
        private bool _firstFrameDone;

        private string _lastScene = "";

        // own FPS/frame-time accumulator, sampled every 0.5s
        private float _fpsAccum;
        private int _fpsFrames;
        private float _fpsNext;
        internal static float Fps;
        internal static float FrameMs;

        private bool _windowOpen;
        private bool _didPause;
        private float _prevTimeScale = 1f;
        /// <summary>
        /// -1 means the startup delay has not started yet.
        /// </summary>
        private float _startupApplyAt = -1f;
        private bool _startupDone;

        public Runner(IntPtr ptr) : base(ptr) { }

        private void Awake() { Plugin.L.LogInfo("Runner awake."); }

        private void Update()
        {
            try
            {
                // own fps counter - independent of the game's text widget hiding
                _fpsAccum += Time.unscaledDeltaTime;
                _fpsFrames++;
                if (Time.unscaledTime >= _fpsNext)
                {
                    if (_fpsFrames > 0 && _fpsAccum > 0f)
                    {
                        // Example: 30 frames accumulating 0.5 s give Fps 60 and FrameMs 16.7. The
                        // guard skips a window in which no time was measured.
                        Fps = _fpsFrames / _fpsAccum;
                        FrameMs = (_fpsAccum / _fpsFrames) * 1000f;
                    }
                    _fpsAccum = 0f; _fpsFrames = 0; _fpsNext = Time.unscaledTime + 0.5f;
                }
                // The menu key and the display half run before the Enabled check, so both windows
                // still work with this half disabled.
                if (Input.GetKeyDown(Cfg.MenuKey.Value)) Gui.Toggle();
                UpdateDisplay();

                if (!Cfg.Enabled.Value) return;

                string sceneName = SceneManager.GetActiveScene().name;
                if (sceneName != _lastScene)
                {
                    // Updated even when reapply is off, so a scene change is handled only on the
                    // frame it is first seen.
                    _lastScene = sceneName;
                    if (Cfg.ReapplyOnSceneLoad.Value)
                    {
                        Scan.Invalidate();
                        Apply.ResetTrims();
                        // Zeroing both deadlines forces a rescan and then a full apply later in
                        // this same frame.
                        _nextScan = 0f;
                        _nextApply = 0f;
                        if (Cfg.VerboseLog.Value)
                            Plugin.L.LogInfo($"Scene changed to '{sceneName}' - queued full rescan.");
                    }
                }

                float now = Time.unscaledTime;
                if (now >= _nextScan)
                {
                    // The next deadline counts from now, not from the old deadline, so a long
                    // frame causes no catch-up runs.
                    _nextScan = now + Cfg.RescanInterval.Value;
                    Scan.Refresh();
                }

                if (now >= _nextApply)
                {
                    _nextApply = now + Cfg.ApplyInterval.Value;
                    Apply.All();
                    if (!_firstFrameDone)
                    {
                        _firstFrameDone = true;
                        Plugin.L.LogInfo(Scan.Summary());
                    }
                }
            }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("Update: " + e);
            }
        }

        // Drives the display half: its hotkeys come before the MasterEnabled check, its work after it.
        private void UpdateDisplay()
        {
            // Read through a local because inside Runner the name Cfg means the static settings
            // class.
            PluginConfig cfg = Plugin.Cfg;
            try
            {
                if (Input.GetKeyDown(cfg.ConfigHotkey.Value)) ConfigWindow.Toggle();
                if (Input.GetKeyDown(cfg.HudHotkey.Value)) cfg.HudEnabled.Value = !cfg.HudEnabled.Value;
                // The Close button only clears Visible, so opening and closing are seen here.
                if (ConfigWindow.Visible != _windowOpen)
                {
                    // Comparing against the last seen state makes Begin and End run once per open
                    // or close, whatever closed the window.
                    _windowOpen = ConfigWindow.Visible;
                    if (_windowOpen) CursorController.Begin(); else CursorController.End();
                    if (_windowOpen && cfg.PauseWhileOpen.Value)
                    {
                        // The time scale is restored only if this code paused the game; a saved
                        // scale of 0 or less comes back as 1.
                        _prevTimeScale = Time.timeScale;
                        Time.timeScale = 0f;
                        _didPause = true;
                    }
                    else if (_didPause)
                    {
                        Time.timeScale = _prevTimeScale <= 0f ? 1f : _prevTimeScale;
                        _didPause = false;
                    }
                }
                CursorController.Tick(_windowOpen);

                // Switching MasterEnabled off in the window puts the shipped state back.
                if (!cfg.MasterEnabled.Value)
                {
                    // Fires once per switch-off, because RestoreVanilla clears Applied.
                    if (Plugin.Applied) Plugin.Instance.RestoreVanilla();
                    return;
                }
                if (!_startupDone && cfg.ApplyOnStartup.Value && Core.Screen != null)
                {
                    // The delay counts from the first frame on which Core.Screen exists: a 2 s
                    // delay first reached at t=10 applies at t=12. _startupDone is set only when
                    // the apply happens.
                    if (_startupApplyAt < 0f) _startupApplyAt = Time.unscaledTime + cfg.StartupDelaySeconds.Value;
                    if (Time.unscaledTime >= _startupApplyAt)
                    {
                        _startupDone = true;
                        Plugin.Instance.ApplyAll("startup");
                    }
                }
                if (!Plugin.Applied) return;
                RenderScaler.Tick();
                UiScaler.Tick();
                PostFxController.Tick();
                QualityController.TickAmbient();
            }
            catch (Exception e)
            {
                if (cfg.VerboseLogging.Value) Plugin.L.LogError("Update (display): " + e);
            }
        }

        // LateUpdate: after the game's own per-frame Update logic,
        // so camera/post-processing state is re-imposed after it.
        private void LateUpdate()
        {
            if (!Cfg.Enabled.Value) return;
            try
            {
                // Runs every frame, so a HUD element the game turns back on is hidden again on the
                // next LateUpdate.
                Apply.PerFrameCamera();
                Apply.PerFrameTrim();
                HudCtl.ApplyVisibility();
            }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("LateUpdate: " + e);
            }
        }

        private void OnGUI()
        {
            // The two halves draw in separate try blocks, so a throw in Gui.Draw does not stop the
            // settings window or the overlay.
            try { Gui.Draw(); }
            catch (Exception e)
            {
                if (Cfg.VerboseLog.Value) Plugin.L.LogError("OnGUI: " + e);
            }
            try
            {
                // Begin sits inside the try, so End in the finally runs even if Begin or a draw
                // throws.
                GuiStateGuard.Begin(Plugin.Cfg.ForceGuiStateReset.Value);
                ConfigWindow.Draw();
                Overlay.Draw();
            }
            catch (Exception e)
            {
                if (Plugin.Cfg.VerboseLogging.Value) Plugin.L.LogError("OnGUI (display): " + e);
            }
            finally { GuiStateGuard.End(); }
        }
    }
}

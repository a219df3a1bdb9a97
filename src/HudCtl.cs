/*
 * Hides and re-shows the game's HUD pieces from config toggles, and rescales the HUD canvas.
 * ApplyVisibility is called from the runner's LateUpdate and sends each element to Go, Beh or Grp
 * depending on whether it is a GameObject, a component or a canvas group. Each of those records in
 * a slot array whether this class turned the element off. List entries are remembered by instance
 * id in a set instead. ApplyScale writes the scaler or canvas from the originals captured by Scan,
 * and Release clears all of this memory.
 */
using Il2CppInterop.Runtime.InteropTypes.Arrays;

namespace UngodlyGFX
{
    // HUD control.
    // Show toggles drive the game's own element objects and components. An element is
    // only shown again if it was hidden here; elements that were never hidden are left
    // as the game set them. Scale is applied relative to the vanilla reference
    // resolution / scale factor, captured once and never compounded.
    internal static class HudCtl
    {
        // element slots for the hide-memory array
        private const int H_CROSSHAIR = 0, H_USECROSS = 1, H_RELOAD = 2, H_COMPASS = 3,
            H_HEALTHPANEL = 4, H_HEALTHTEXT = 5, H_AMMOTEXT = 6, H_GRENADES = 7,
            H_PORTRAITS = 8, H_MEMBERINFO = 9, H_OBJMARKERS = 10, H_OBJLIST = 11,
            H_ENEMYIND = 12, H_AWARENESS = 13, H_DAMAGEARROW = 14, H_SCOPE = 15,
            H_PILLAR = 16, H_INVENTORY = 17, H_MESSAGES = 18, H_TUTORIAL = 19,
            H_FORMATION = 20, H_WHEEL = 21, H_VEHHUD = 22, H_VEHCTRL = 23, H_MG42 = 24,
            H_LOOTNAME = 25, H_FPS = 26, H_MASTER = 27;
        /// <summary>
        /// Indexed by the H_ constants (0 to 27). True means the element in that slot was turned
        /// off here and is owed a show; the flag is cleared by that show or by Release.
        /// </summary>
        private static readonly bool[] _hid = new bool[32];
        /// <summary>
        /// Last clamped factor written by ApplyScale. -1 lies outside the 0.4–2.5 clamp, so the
        /// first call after startup or Release always writes.
        /// </summary>
        private static float _lastScale = -1f;
        /// <summary>Instance ids of the list entries (objective texts, arrows) this class turned off.</summary>
        private static readonly System.Collections.Generic.HashSet<int> _hidEntries = new();

        /// <summary>
        /// Forgets every hide record and the last scale without touching any object, so elements
        /// hidden here stay hidden and a later show no longer re-enables them.
        /// </summary>
        internal static void Release()
        {
            for (int i = 0; i < _hid.Length; i++) _hid[i] = false;
            _hidEntries.Clear();
            _lastScale = -1f;
        }

        private static void Go(UnityEngine.GameObject go, bool show, int slot)
        {
            if (go == null) return;
            try
            {
                if (!show)
                {
                    // The flag is set only when this call turns the object off, so a later show
                    // leaves an object the game had already turned off alone.
                    if (go.activeSelf) { go.SetActive(false); _hid[slot] = true; }
                }
                else if (_hid[slot])
                {
                    go.SetActive(true);
                    _hid[slot] = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// Same rule as Go, applied to a component's enabled flag; the GameObject stays active, so
        /// only this component disappears.
        /// </summary>
        private static void Beh(UnityEngine.Behaviour b, bool show, int slot)
        {
            if (b == null) return;
            try
            {
                if (!show)
                {
                    if (b.enabled) { b.enabled = false; _hid[slot] = true; }
                }
                else if (_hid[slot])
                {
                    b.enabled = true;
                    _hid[slot] = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// Beh for one entry of a list, remembered by the entry's own id instead of a slot.
        /// </summary>
        private static void Entry(UnityEngine.Behaviour b, bool show)
        {
            if (b == null) return;
            // A component that is already disabled is not recorded, so a later show leaves it off.
            // Ids of damage-arrow GameObjects share this set.
            if (!show && b.enabled) { b.enabled = false; _hidEntries.Add(b.GetInstanceID()); }
            else if (show && _hidEntries.Remove(b.GetInstanceID())) b.enabled = true;
        }
        // two components sharing one slot: both must see the slot's state before either changes it
        private static void BehPair(UnityEngine.Behaviour a, UnityEngine.Behaviour b, bool show, int slot)
        {
            // Example, hiding with the slot clear, a enabled and b already off: Beh(a) disables a
            // and sets the flag, so hidA is true. The flag is reset to false, so Beh(b) judges b
            // alone and changes nothing, and the slot ends true. When showing with the slot set,
            // the restored flag lets Beh(b) re-enable b after Beh(a) has already cleared it, and
            // the slot ends false.
            bool was = _hid[slot];
            Beh(a, show, slot);
            bool hidA = _hid[slot];
            _hid[slot] = was;
            Beh(b, show, slot);
            _hid[slot] = !show && (hidA || _hid[slot]);
        }
        private static void Grp(UnityEngine.CanvasGroup cg, bool show, int slot)
        {
            if (cg == null) return;
            try
            {
                if (!show)
                {
                    // Showing writes alpha 1, not the alpha the group had before, so a group at
                    // 0.6 comes back at 1.
                    if (cg.alpha != 0f) { cg.alpha = 0f; _hid[slot] = true; }
                }
                else if (_hid[slot])
                {
                    cg.alpha = 1f;
                    _hid[slot] = false;
                }
            }
            catch { }
        }

        internal static void ApplyScale()
        {
            if (!Cfg.HudEnabled.Value) return;
            // Changes smaller than 0.0005 against the last written factor are ignored, so repeated
            // calls do no work until the setting moves.
            float f = UnityEngine.Mathf.Clamp(Cfg.HudScale.Value, 0.4f, 2.5f);
            if (UnityEngine.Mathf.Abs(f - _lastScale) < 0.0005f) return;
            var sc = Scan.HudScaler;
            var ca = Scan.HudCanvas;
            // Returning here leaves _lastScale unchanged, so a later call retries the write once
            // the originals exist.
            if (!Scan.HudOrigCaptured) return; // vanilla values not read yet; never write without a base
            try
            {
                if (sc != null)
                {
                    if (sc.m_UiScaleMode == UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize)
                    {
                        var o = Scan.HudOrigRefRes;
                        // The reference resolution is divided by the factor: 1920x1080 at factor
                        // 1.5 becomes 1280x720, which the scaler matches by drawing the HUD 1.5
                        // times larger. Max(1) keeps each axis positive.
                        sc.m_ReferenceResolution = new UnityEngine.Vector2(
                            UnityEngine.Mathf.Max(1f, o.x / f), UnityEngine.Mathf.Max(1f, o.y / f));
                    }
                    else
                    {
                        // Other scaler modes multiply the captured scale factor instead, for
                        // example 1 × 0.8 = 0.8, with a floor of 0.01.
                        sc.m_ScaleFactor = UnityEngine.Mathf.Max(0.01f, Scan.HudOrigScaleFactor * f);
                    }
                }
                else if (ca != null)
                {
                    ca.scaleFactor = UnityEngine.Mathf.Max(0.01f, Scan.HudOrigCanvasScale * f);
                }
                // Recorded even when neither a scaler nor a canvas exists, so nothing more is
                // written until the factor changes or Release resets it.
                _lastScale = f;
            }
            catch { }
        }

        internal static void ApplyVisibility()
        {
            if (!Cfg.HudEnabled.Value) return;
            var h = Scan.Hud;
            if (h == null) return;
            bool master = Cfg.HudMaster.Value;

            // When the master toggle is off, the vehicle HUD is hidden too and the per-element
            // pass is skipped, so its records stay as they were. Turning master back on shows
            // onFootHUD again, and the vehicle HUD returns through the H_VEHHUD slot below if its
            // own toggle is on.
            Go(h.onFootHUD, master, H_MASTER);
            if (!master) { Go(h.vehicleHUD, false, H_VEHHUD); return; }

            Beh(h.crosshairsImage, Cfg.ShowCrosshair.Value, H_CROSSHAIR);
            Beh(h.crosshairsUseImage, Cfg.ShowUseCrosshair.Value, H_USECROSS);
            Beh(h.reloadProgressImage, Cfg.ShowReloadProgress.Value, H_RELOAD);
            Go(h.compassObject, Cfg.ShowCompass.Value, H_COMPASS);
            Go(h.healthObject, Cfg.ShowHealthPanel.Value, H_HEALTHPANEL);
            Beh(h.healthText, Cfg.ShowHealthText.Value, H_HEALTHTEXT);
            Beh(h.ammoText, Cfg.ShowAmmoText.Value, H_AMMOTEXT);
            // grenades are two components: the count text and the icon image
            if (!Cfg.ShowGrenades.Value || _hid[H_GRENADES]) BehPair(h.grenadesText, h.grenadesImage, Cfg.ShowGrenades.Value, H_GRENADES);
            Go(h.portraitObject, Cfg.ShowSquadPortraits.Value, H_PORTRAITS);
            Go(h.squadMemberInfoObject, Cfg.ShowSquadMemberInfo.Value, H_MEMBERINFO);
            Go(h.squadWheelObject, Cfg.ShowSquadWheel.Value, H_WHEEL);
            // Each pair is only touched when hiding or when this class hid it. With the toggle on
            // and nothing owed, the game's own state of both components is left alone on every
            // frame.
            if (!Cfg.ShowFormationIcons.Value || _hid[H_FORMATION]) BehPair(h.formationDiamondImage, h.formationLineImage, Cfg.ShowFormationIcons.Value, H_FORMATION);
            Go(h.objectiveMarkersHolderObject, Cfg.ShowObjectiveMarkers.Value, H_OBJMARKERS);
            ObjectivesList(h, Cfg.ShowObjectivesList.Value);
            Go(h.enemyIndicatorHolderObject, Cfg.ShowEnemyIndicators.Value, H_ENEMYIND);
            Awareness(Cfg.ShowAwarenessIndicators.Value);
            DamageArrows(h, Cfg.ShowDamageArrows.Value);
            Go(h.scopeOverlayObject, Cfg.ShowScopeOverlay.Value, H_SCOPE);
            if (!Cfg.ShowScopePillarboxes.Value || _hid[H_PILLAR]) BehPair(h.scopeLeftPillarBoxImage, h.scopeRightPillarBoxImage, Cfg.ShowScopePillarboxes.Value, H_PILLAR);
            Go(h.inventoryObject, Cfg.ShowInventory.Value, H_INVENTORY);
            Grp(h.messageCanvasGroup, Cfg.ShowMessages.Value, H_MESSAGES);
            Grp(h.tutorialCanvasGroup, Cfg.ShowTutorialPrompts.Value, H_TUTORIAL);
            Beh(h.lootableNameText, Cfg.ShowLootableName.Value, H_LOOTNAME);
            Beh(h.fpsText, Cfg.ShowGameFpsCounter.Value, H_FPS);
            Go(h.vehicleHUD, Cfg.ShowVehicleHud.Value, H_VEHHUD);
            Grp(h.vehicleControlsCanvasGroup, Cfg.ShowVehicleControls.Value, H_VEHCTRL);
            Grp(h.mg42ControlsCanvasGroup, Cfg.ShowMg42Controls.Value, H_MG42);
        }

        private static void ObjectivesList(HUD h, bool show)
        {
            // With show on and nothing hidden here, this returns early, so nothing is walked each
            // frame.
            if (show && !_hid[H_OBJLIST]) return;
            try
            {
                Beh(h.objectivesHeaderText, show, H_OBJLIST);
                Il2CppReferenceArray<TMPro.TextMeshProUGUI> arr = h.objectivesText;
                // Each entry is shown again only if it was hidden here, so unused slots stay off.
                if (arr != null) for (int i = 0; i < arr.Length; i++) Entry(arr[i], show);
                Il2CppReferenceArray<TMPro.TextMeshProUGUI> pre = h.objectivesPrefixText;
                if (pre != null) for (int i = 0; i < pre.Length; i++) Entry(pre[i], show);
                // Overwrites whatever the header's Beh left in the shared slot. If a walk throws,
                // the slot keeps the header's result.
                _hid[H_OBJLIST] = !show;
            }
            catch { }
        }

        private static void Awareness(bool show)
        {
            if (show && !_hid[H_AWARENESS]) return;
            try
            {
                // With show off, this runs on every call, so indicators added to the list later
                // are hidden on the next pass.
                var list = Scan.Awareness;
                for (int i = 0; i < list.Count; i++)
                {
                    var a = list[i];
                    if (a == null || a.arrowImage == null) continue;
                    Entry(a.arrowImage, show);
                }
                _hid[H_AWARENESS] = !show;
            }
            catch { }
        }

        private static void DamageArrows(HUD h, bool show)
        {
            if (show && !_hid[H_DAMAGEARROW]) return;
            try
            {
                var arr = h.damageArrows;
                if (arr != null)
                {
                    int n = arr.Count;
                    for (int i = 0; i < n; i++)
                    {
                        var d = arr[i];
                        if (d == null || d.rectTransform == null) continue;
                        var go = d.rectTransform.gameObject;
                        // Damage arrows toggle their GameObject, not the image component; only the
                        // arrows turned off here are turned on again.
                        if (!show && go.activeSelf) { go.SetActive(false); _hidEntries.Add(go.GetInstanceID()); }
                        else if (show && _hidEntries.Remove(go.GetInstanceID())) go.SetActive(true);
                    }
                }
                // Like the other two list helpers, the slot is marked even when nothing was found
                // to hide, so a later show walks the arrows once and then stops.
                _hid[H_DAMAGEARROW] = !show;
            }
            catch { }
        }

        internal static string Status()
        {
            // Reports which scaling path ApplyScale would take: the scaler's mode, the canvas
            // scaleFactor, or none.
            if (Scan.Hud == null) return "HUD: not found (load a mission)";
            string mode = Scan.HudScaler != null ? Scan.HudScaler.m_UiScaleMode.ToString()
                        : (Scan.HudCanvas != null ? "Canvas.scaleFactor" : "none");
            return $"HUD: found | scaler {mode} | awareness indicators {Scan.Awareness.Count}";
        }
    }
}

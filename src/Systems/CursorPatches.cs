/*
 * Hooks two game methods with a shared Harmony postfix so that CursorController sees the cursor
 * state after each runs, and records which hooks took. Install resolves the postfix by reflection,
 * then TryPatch looks up each target type and method by name and sorts its label into Installed or
 * Missing. Status and AnyInstalled read those two lists, so they describe only the most recent
 * Install call.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;

namespace UngodlyGFX.Systems
{
    /// <summary>
    /// Hooks the places the game writes the hardware cursor.
    ///
    /// A postfix runs after the game has finished its own write and hands over
    /// to CursorController, which learns what the game intended and, while the
    /// window is open, puts the pointer back.
    ///
    /// Every target is located by name + existence rather than assumed.
    /// </summary>
    internal static class CursorPatches
    {
        /// <summary>
        /// Labels are in "ShortType.Method" form from ShortName, so Status stays short.
        /// </summary>
        private static readonly List<string> Installed = new List<string>();
        private static readonly List<string> Missing = new List<string>();

        internal static string Status
        {
            get
            {
                // With nothing hooked, the result leads with that fact and lists the misses only
                // if there are any.
                if (Installed.Count == 0)
                    return "no cursor writers hooked" +
                           (Missing.Count > 0 ? " (not found: " + string.Join(", ", Missing.ToArray()) + ")" : string.Empty);
                string s = string.Join(", ", Installed.ToArray());
                if (Missing.Count > 0) s += "   (not found: " + string.Join(", ", Missing.ToArray()) + ")";
                return s;
            }
        }

        internal static bool AnyInstalled { get { return Installed.Count > 0; } }

        internal static void Install(Harmony harmony)
        {
            // Clearing first means a second Install reports only its own results rather than
            // piling up labels.
            Installed.Clear();
            Missing.Clear();

            // Found by its string name, so renaming AfterGameCursorWrite, or making it public or
            // an instance method, makes this return null and no hooks are installed.
            var method = typeof(CursorPatches).GetMethod("AfterGameCursorWrite",
                BindingFlags.Static | BindingFlags.NonPublic);
            if (method == null)
            {
                Plugin.Log.LogError("Cursor postfix method could not be resolved; pointer will not be held open.");
                return;
            }
            var post = new HarmonyMethod(method);

            TryPatch(harmony, post, "Gameplay.UI.Widgets.DebugInformation", "Update");

            TryPatch(harmony, post, "PlayMakerGUI", "OnGUI");

            Plugin.Log.LogInfo("Cursor hooks: " + Status);
        }

        private static void TryPatch(Harmony harmony, HarmonyMethod postfix, string typeName, string methodName)
        {
            // For example, "Gameplay.UI.Widgets.DebugInformation" with "Update" gives the label
            // "DebugInformation.Update".
            string label = ShortName(typeName) + "." + methodName;
            try
            {
                var t = AccessTools.TypeByName(typeName);
                if (t == null) { Missing.Add(label); return; }

                var m = AccessTools.Method(t, methodName);
                // Harmony rewrites a method's IL body, so abstract or bodyless methods are
                // recorded as missing instead of being patched.
                if (m == null || m.IsAbstract || m.GetMethodBody() == null)
                {
                    Missing.Add(label);
                    return;
                }

                // Installed gets the label only after Patch returns; a throw lands in the catch,
                // so each target ends up in exactly one list.
                harmony.Patch(m, postfix: postfix);
                Installed.Add(label);
            }
            catch (System.Exception ex)
            {
                // Each target has its own try, so a failure on one still lets the next one be
                // tried.
                Missing.Add(label);
                Plugin.Log.LogWarning("Could not hook " + label + ": " + ex.Message);
            }
        }

        private static string ShortName(string fullName)
        {
            // With no dot, the whole name is returned unchanged.
            int dot = fullName.LastIndexOf('.');
            return dot >= 0 ? fullName.Substring(dot + 1) : fullName;
        }

        // Static postfix shared by both targets.
        private static void AfterGameCursorWrite()
        {
            // Runs inside the game's own method; swallowing errors keeps a controller fault from
            // breaking that method.
            try { CursorController.NoteGameIntentAndEnforce(); }
            catch { }
        }
    }
}

// The host example: does the loader's part (finds the plug-in class, creates it, calls Load and, on quit, Unload),
// builds the game's level and runs the player loop on commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static BasePlugin Plugin;

        public static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null && Execute(line)) { }
            if (line == null) Plugin.Unload();
        }

        /// <summary>Loads the plug-in as the loader does, then builds the level as the game boots.</summary>
        public static void Start()
        {
            // Only the first plug-in class found in this one assembly is created and loaded, with
            // no dependency or process checks, unlike the BepInEx chainloader, which scans the
            // plugins folder and loads every plug-in whose attributes it accepts.
            var type = Assembly.Load("UngodlyGFX").GetTypes()
                .First(t => typeof(BasePlugin).IsAssignableFrom(t) && t.GetCustomAttribute<BepInPlugin>() != null);
            Plugin = (BasePlugin)Activator.CreateInstance(type);
            Plugin.Load();
            Level.Build();
        }

        /// <summary>Runs one command; false after quit.</summary>
        public static bool Execute(string line)
        {
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return true;
            try
            {
                switch (a[0])
                {
                    case "frames": for (int i = int.Parse(a[1]); i > 0; i--) Engine.Frame(1f / 60f); break;
                    case "key": Engine.PressKey(Enum.Parse<KeyCode>(a[1], true)); break;
                    case "screen":
                        for (int i = 0; i < Engine.Controls.Count; i++) Console.WriteLine("#" + i + " " + Engine.Controls[i]);
                        break;
                    case "click": Engine.Click(int.Parse(a[1])); break;
                    case "slide": Engine.Slide(int.Parse(a[1]), F(a[2])); break;
                    case "pick": Engine.Pick(int.Parse(a[1]), int.Parse(a[2])); break;
                    case "mouse":
                        var type = a[1] == "down" ? EventType.MouseDown : a[1] == "up" ? EventType.MouseUp : EventType.MouseDrag;
                        Engine.Mouse(type, new Vector2(F(a[2]), F(a[3])));
                        break;
                    case "wheel": Engine.Wheel(new Vector2(F(a[1]), F(a[2])), F(a[3])); break;
                    case "show": Show(string.Join(" ", a.Skip(1))); break;
                    case "set": Set(string.Join(" ", a[1..^1]), a[^1]); break;
                    case "scene": Engine.LoadScene(a[1]); Level.Build(); break;
                    case "quit": Plugin.Unload(); return false;
                    default: Console.WriteLine("unknown command: " + a[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            return true;
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The fields of a GameObject's components or of an asset, or the static members of a class such as RenderSettings.</summary>
        static void Show(string name)
        {
            var found = Find(name);
            if (found == null)
                foreach (var m in StaticClass(name).GetMembers(Members | BindingFlags.Static)) Print(name, m, null);
            else
                foreach (var c in found is GameObject go ? go.GetComponents<Component>() : new[] { found })
                    for (var t = c.GetType(); t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(UnityEngine.Object); t = t.BaseType)
                        foreach (var m in t.GetMembers(Members | BindingFlags.Instance)) Print(c.GetType().Name, m, c);
        }

        static void Print(string owner, MemberInfo m, object target)
        {
            // Unity's own private state is not shown; the game's private fields are.
            if (m.Name.StartsWith("<") || m is FieldInfo { IsPublic: false } && m.DeclaringType.Namespace?.StartsWith("UnityEngine") == true) return;
            object value;
            try
            {
                if (m is FieldInfo f) value = f.GetValue(target);
                else if (m is PropertyInfo p && p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0) value = p.GetValue(target);
                else return;
            }
            catch (Exception e) { value = "(" + (e.InnerException ?? e).Message + ")"; }
            Console.WriteLine("  " + owner + "." + m.Name + " = " + Text(value));
        }

        /// <summary>Objects by name, lists by items, parameters and settings structs by their public fields.</summary>
        static string Text(object v) => v switch
        {
            null => "null",
            UnityEngine.Object o => o == null ? "null" : o.name + " (" + o.GetType().Name + ")",
            string or Enum or IFormattable => Convert.ToString(v, CultureInfo.InvariantCulture),
            System.Collections.IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
            _ => v.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType is var d && d != typeof(object) && d != typeof(ValueType) ? v.ToString()
                : "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + "=" + Text(f.GetValue(v)))) + "}"
        };

        /// <summary>Writes what the game would write: NAME.Component.member, ASSET.member or Class.member; a member may
        /// be followed by the members of what it holds (Global Bloom.intensity.value).</summary>
        static void Set(string path, string text)
        {
            var parts = path.Split('.');
            var found = Find(parts[0]);
            object target = found is GameObject go ? go.GetComponents<Component>().First(c => c.GetType().Name == parts[1]) : found;
            Type type = target?.GetType() ?? StaticClass(parts[0]);
            for (int i = found is GameObject ? 2 : 1; i < parts.Length; i++)
            {
                var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
                MemberInfo m = null;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = (MemberInfo)t.GetField(parts[i], flags | BindingFlags.DeclaredOnly) ?? t.GetProperty(parts[i], flags | BindingFlags.DeclaredOnly);
                if (m == null) throw new ArgumentException("no member " + parts[i] + " on " + type.Name);
                if (i < parts.Length - 1) target = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
                else if (m is FieldInfo f) f.SetValue(target, Parse(text, f.FieldType));
                else ((PropertyInfo)m).SetValue(target, Parse(text, ((PropertyInfo)m).PropertyType));
                type = target?.GetType();
            }
            Console.WriteLine("  " + path + " = " + text);
        }

        static object Parse(string text, Type type) =>
            type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

        /// <summary>A GameObject by name, else an asset (an object that is neither a GameObject nor a component).</summary>
        static UnityEngine.Object Find(string name)
        {
            var all = Resources.FindObjectsOfTypeAll(Il2CppInterop.Runtime.Il2CppType.Of<UnityEngine.Object>());
            return all.OfType<GameObject>().FirstOrDefault(g => g.name == name)
                ?? all.FirstOrDefault(o => !(o is Component) && !(o is GameObject) && o.name == name);
        }

        static Type StaticClass(string name) =>
            typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.IsPublic)
            ?? throw new ArgumentException("no GameObject or class named " + name);
    }
}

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
                    case "show": Show(a[1]); break;
                    case "set": Set(a[1], string.Join(" ", a.Skip(2))); break;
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

        /// <summary>The fields of a GameObject's components, or the static members of a class such as RenderSettings.</summary>
        static void Show(string name)
        {
            var go = Find(name);
            if (go == null)
            {
                foreach (var m in StaticClass(name).GetMembers(Members | BindingFlags.Static)) Print(name, m, null);
                return;
            }
            foreach (var c in go.GetComponents<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var m in t.GetMembers(Members | BindingFlags.Instance)) Print(c.GetType().Name, m, c);
        }

        static void Print(string owner, MemberInfo m, object target)
        {
            if (m.Name.StartsWith("<")) return;
            object value;
            try
            {
                if (m is FieldInfo f) value = f.GetValue(target);
                else if (m is PropertyInfo p && p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0) value = p.GetValue(target);
                else return;
            }
            catch (Exception e) { value = "(" + (e.InnerException ?? e).Message + ")"; }
            if (value is Array arr) value = "[" + string.Join(", ", arr.Cast<object>().Select(Text)) + "]";
            Console.WriteLine("  " + owner + "." + m.Name + " = " + Text(value));
        }

        static string Text(object v) => v is UnityEngine.Object o ? (o == null ? "null" : o.name + " (" + o.GetType().Name + ")")
            : Convert.ToString(v, CultureInfo.InvariantCulture) ?? "null";

        /// <summary>Writes what the game would write: NAME.Component.member or Class.member.</summary>
        static void Set(string path, string text)
        {
            var parts = path.Split('.');
            object target = null;
            Type type;
            var go = parts.Length == 3 ? Find(parts[0]) : null;
            if (go != null)
            {
                target = go.GetComponents<Component>().First(c => c.GetType().Name == parts[1]);
                type = target.GetType();
            }
            else type = StaticClass(parts[0]);
            string member = parts[parts.Length - 1];
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.GetField(member, flags | BindingFlags.DeclaredOnly) is FieldInfo f) { f.SetValue(target, Parse(text, f.FieldType)); break; }
                if (t.GetProperty(member, flags | BindingFlags.DeclaredOnly) is PropertyInfo p) { p.SetValue(target, Parse(text, p.PropertyType)); break; }
            }
            Console.WriteLine("  " + path + " = " + text);
        }

        static object Parse(string text, Type type) =>
            type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

        static GameObject Find(string name) =>
            Resources.FindObjectsOfTypeAll(Il2CppInterop.Runtime.Il2CppType.Of<GameObject>()).OfType<GameObject>().FirstOrDefault(g => g.name == name);

        static Type StaticClass(string name) =>
            typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.IsPublic)
            ?? throw new ArgumentException("no GameObject or class named " + name);
    }
}

// Stand-in for BepInEx.Configuration: a ConfigFile that binds typed entries to a text file of [sections] and
// "key = value" lines, with acceptable-value ranges (clamped) and lists (unlisted values fall back to the default).
// As the loader's does, it saves the file whenever a bound entry's value changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        readonly List<ConfigEntryBase> _entries = new List<ConfigEntryBase>();
        Dictionary<(string, string), string> _stored = new Dictionary<(string, string), string>();

        public ConfigFile(string configPath)
        {
            ConfigFilePath = Path.GetFullPath(configPath);
            Reload();
        }

        public string ConfigFilePath { get; }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
            Bind(section, key, defaultValue, new ConfigDescription(description));

        /// <summary>Binds once per section and key; a value already in the file wins over the default.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            var found = _entries.FirstOrDefault(e => e.Section == section && e.Key == key);
            if (found != null) return (ConfigEntry<T>)found;
            var entry = new ConfigEntry<T>(section, key, defaultValue, configDescription);
            if (_stored.TryGetValue((section, key), out var text)) entry.SetSerializedValue(text);
            _entries.Add(entry);
            entry.File = this;
            return entry;
        }

        /// <summary>Writes every bound entry under its section, each with its description and default.</summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            using var w = new StreamWriter(ConfigFilePath);
            foreach (var section in _entries.GroupBy(e => e.Section).OrderBy(g => g.Key, StringComparer.Ordinal))
            {
                w.WriteLine("[" + section.Key + "]");
                w.WriteLine();
                foreach (var e in section)
                {
                    foreach (var line in (e.Description?.Description ?? "").Split('\n')) w.WriteLine("## " + line.TrimEnd());
                    w.WriteLine("# Default value: " + ConfigEntryBase.Serialize(e.DefaultValue));
                    w.WriteLine(e.Key + " = " + e.GetSerializedValue());
                    w.WriteLine();
                }
            }
        }

        /// <summary>Re-reads the file and sets every bound entry that it holds.</summary>
        public void Reload()
        {
            _stored = new Dictionary<(string, string), string>();
            if (!File.Exists(ConfigFilePath)) return;
            string section = "";
            foreach (var raw in File.ReadAllLines(ConfigFilePath))
            {
                var line = raw.Trim();
                if (line.StartsWith("#") || line.Length == 0) continue;
                if (line.StartsWith("[") && line.EndsWith("]")) { section = line.Substring(1, line.Length - 2); continue; }
                int eq = line.IndexOf('=');
                if (eq > 0) _stored[(section, line.Substring(0, eq).Trim())] = line.Substring(eq + 1).Trim();
            }
            foreach (var e in _entries)
                if (_stored.TryGetValue((e.Section, e.Key), out var text)) e.SetSerializedValue(text);
        }
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }

        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue) { MinValue = minValue; MaxValue = maxValue; }
        public T MinValue { get; }
        public T MaxValue { get; }
        public override object Clamp(object value) =>
            MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;
    }

    /// <summary>Only the listed values are accepted; anything else is replaced by the entry's default.</summary>
    public class AcceptableValueList<T> : AcceptableValueBase where T : IEquatable<T>
    {
        public AcceptableValueList(params T[] acceptableValues) { AcceptableValues = acceptableValues; }
        public T[] AcceptableValues { get; }
        public override object Clamp(object value) => AcceptableValues.Any(v => v.Equals(value)) ? value : null;
    }

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(string section, string key, object defaultValue, ConfigDescription description)
        {
            Section = section; Key = key; DefaultValue = defaultValue; Description = description;
        }

        public string Section { get; }
        public string Key { get; }
        public object DefaultValue { get; }
        public ConfigDescription Description { get; }
        public abstract object BoxedValue { get; set; }

        protected object ClampValue(object value) =>
            Description?.AcceptableValues == null ? value : Description.AcceptableValues.Clamp(value) ?? DefaultValue;

        internal static string Serialize(object value) =>
            value is IFormattable f && !(value is Enum) ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();

        public string GetSerializedValue() => Serialize(BoxedValue);

        /// <summary>Parses the text into the entry's type (enums by name); text that does not parse leaves the value.</summary>
        public void SetSerializedValue(string text)
        {
            var type = DefaultValue.GetType();
            try
            {
                BoxedValue = type.IsEnum ? Enum.Parse(type, text, true)
                    : type == typeof(string) ? text
                    : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException) { }
        }
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        T _value;
        internal ConfigFile File;

        internal ConfigEntry(string section, string key, T defaultValue, ConfigDescription description)
            : base(section, key, defaultValue, description)
        {
            _value = defaultValue;
        }

        /// <summary>Setting clamps into the acceptable range, or falls back to the default outside the list; a change saves the file.</summary>
        public T Value
        {
            get => _value;
            set
            {
                var clamped = (T)ClampValue(value);
                if (Equals(clamped, _value)) return;
                _value = clamped;
                File?.Save();
            }
        }
        public override object BoxedValue { get => Value; set => Value = (T)value; }
    }
}

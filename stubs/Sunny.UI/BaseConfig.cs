// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds BaseConfig<T>, the base of a settings / translation class T: T.Current (and
// BaseConfig<T>.Current) is the one T instance, made on first use with T's own defaults and then
// overlaid with the values of its file if that exists. The file (ConfigFile, by default
// "<T's name>.ini" beside the program) has "Name=Value" lines for T's public read-write
// properties of simple types. Lines starting with # or ; and [sections] are skipped; \n, \r and
// \\ in values stand for a line break, a carriage return and a backslash.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Sunny.UI;

/// <summary>Base of a settings / translation class T with one shared instance, Current.</summary>
public abstract class BaseConfig<T> where T : BaseConfig<T>, new()
{
    private static readonly object Sync = new object();
    private static T current;

    /// <summary>The shared instance, made and loaded on first use.</summary>
    public static T Current
    {
        get
        {
            if (current != null) return current;
            lock (Sync)
            {
                if (current == null)
                {
                    var config = new T();
                    config.Load();
                    current = config;
                }
                return current;
            }
        }
    }

    /// <summary>Path of the file this instance is loaded from and saved to.</summary>
    [Browsable(false)]
    protected virtual string ConfigFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".ini");

    private IEnumerable<PropertyInfo> Settings() =>
        GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)
                        && p.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false);

    private static bool IsSimple(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
    }

    /// <summary>Overlays this instance with the values in ConfigFile; false when there is no such file.</summary>
    protected virtual bool Load()
    {
        string file = ConfigFile;
        if (string.IsNullOrEmpty(file) || !File.Exists(file)) return false;
        var byName = Settings().ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        foreach (var raw in File.ReadAllLines(file, Encoding.UTF8))
        {
            var line = raw.Trim();
            if (line.Length == 0 || line[0] == '#' || line[0] == ';' || line[0] == '[') continue;
            int eq = line.IndexOf('=');
            if (eq <= 0 || !byName.TryGetValue(line.Substring(0, eq).Trim(), out var prop)) continue;
            try
            {
                var value = Unescape(line.Substring(eq + 1).Trim());
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                object converted = type == typeof(string) ? value
                    : value.Length == 0 && type != prop.PropertyType ? null
                    : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, value);
                prop.SetValue(this, converted);
            }
            catch (Exception)
            {
                // A value that does not convert keeps the default.
            }
        }
        return true;
    }

    private static string Unescape(string s)
    {
        var sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '\\' && i + 1 < s.Length)
            {
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            else sb.Append(s[i]);
        }
        return sb.ToString();
    }
}

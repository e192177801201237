// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds BaseConfig<T>, the base of a settings / translation class T: T.Current (and
// BaseConfig<T>.Current) is the one T instance, made on first use with T's own defaults.
namespace Sunny.UI;

/// <summary>Base of a settings / translation class T with one shared instance, Current.</summary>
public abstract class BaseConfig<T> where T : BaseConfig<T>, new()
{
    private static readonly object Sync = new object();
    private static T current;

    /// <summary>The shared instance, made on first use.</summary>
    public static T Current
    {
        get
        {
            lock (Sync) return current ??= new T();
        }
    }
}

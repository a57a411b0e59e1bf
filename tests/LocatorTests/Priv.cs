/*
 * Finds a method or field by name on the target's runtime type, public or not. Tests run one at a
 * time because they share static Ui answers, the registry and the run folder.
 */
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reaches the forms' private handlers and fields, as their menus and controls do.</summary>
static class Priv
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    public static object Call(object target, string method, params object[] args)
    {
        // Invoke wraps an exception thrown by the method in TargetInvocationException.
        return target.GetType().GetMethod(method, All).Invoke(target, args);
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, All).SetValue(target, value);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, All).GetValue(target);
    }
}

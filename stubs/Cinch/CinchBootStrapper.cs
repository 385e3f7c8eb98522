// Stand-in for Cinch (not served by any registry): only what MusicManager calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cinch
{
    /// <summary>
    /// Registers a view type under a name, for lookup by that name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ViewnameToViewLookupKeyMetadataAttribute : Attribute
    {
        public ViewnameToViewLookupKeyMetadataAttribute(string viewName, Type viewLookupKey)
        {
            ViewName = viewName;
            ViewLookupKey = viewLookupKey;
        }

        public string ViewName { get; private set; }
        public Type ViewLookupKey { get; private set; }
    }

    public static class CinchBootStrapper
    {
        /// <summary>
        /// The view type that each registered name stands for.
        /// </summary>
        public static readonly Dictionary<string, Type> ViewLookup = new Dictionary<string, Type>();

        public static void Initialise(IEnumerable<Assembly> assemblies)
        {
            lock (ViewLookup)
            {
                foreach (Assembly assembly in assemblies)
                    foreach (Type type in assembly.GetTypes())
                        foreach (ViewnameToViewLookupKeyMetadataAttribute view in type.GetCustomAttributes(typeof(ViewnameToViewLookupKeyMetadataAttribute), false))
                            ViewLookup[view.ViewName] = view.ViewLookupKey;
            }
        }
    }

    /// <summary>
    /// Data handed to a view when it is shown as a workspace.
    /// </summary>
    public class WorkspaceData
    {
    }

    public interface IWorkSpaceAware
    {
        WorkspaceData WorkSpaceContextualData { get; set; }
    }
}

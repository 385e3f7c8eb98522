using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MusicManager.Localization
{
    /// <summary>
    /// Keeps objects alive for as long as the object they depend on lives.
    /// </summary>
    public static class ObjectDependencyManager
    {
        /// <summary>
        /// The table holds its keys weakly, and drops an entry with its dependents once the key is
        /// collected.
        /// </summary>
        private static readonly ConditionalWeakTable<object, List<object>> dependencies = new ConditionalWeakTable<object, List<object>>();

        public static void AddObjectDependency(WeakReference target, object dependent)
        {
            object targetObject = target.Target;
            if (targetObject == null)
                return;
            List<object> dependents = dependencies.GetOrCreateValue(targetObject);
            lock (dependents)
                dependents.Add(dependent);
        }
    }
}

// Stand-in for Cinch (not served by any registry): only what MusicManager calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cinch
{
    /// <summary>
    /// Marks a method that receives the Mediator's messages sent under Key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MediatorMessageSinkAttribute : Attribute
    {
        public MediatorMessageSinkAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>
    /// Delivers messages by key to the sinks of registered objects, which it holds weakly.
    /// </summary>
    public sealed class Mediator
    {
        private static readonly Mediator instance = new Mediator();
        public static Mediator Instance { get { return instance; } }

        private readonly Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>> sinks =
            new Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>>();

        private Mediator() { }

        public void Register(object colleague)
        {
            lock (sinks)
            {
                var target = new WeakReference(colleague);
                foreach (MethodInfo method in colleague.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    foreach (MediatorMessageSinkAttribute sink in method.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), true))
                    {
                        List<KeyValuePair<WeakReference, MethodInfo>> list;
                        if (!sinks.TryGetValue(sink.Key, out list))
                            sinks[sink.Key] = list = new List<KeyValuePair<WeakReference, MethodInfo>>();
                        list.Add(new KeyValuePair<WeakReference, MethodInfo>(target, method));
                    }
                }
            }
        }

        public void NotifyColleagues<T>(string key, T message)
        {
            var live = new List<KeyValuePair<object, MethodInfo>>();
            lock (sinks)
            {
                List<KeyValuePair<WeakReference, MethodInfo>> list;
                if (!sinks.TryGetValue(key, out list))
                    return;
                list.RemoveAll(sink => !sink.Key.IsAlive);
                foreach (var sink in list)
                {
                    object target = sink.Key.Target;
                    if (target != null)
                        live.Add(new KeyValuePair<object, MethodInfo>(target, sink.Value));
                }
            }
            // Called outside the lock, so that a sink may register or send in turn.
            foreach (var sink in live)
                sink.Value.Invoke(sink.Key, new object[] { message });
        }
    }
}

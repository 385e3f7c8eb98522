/*
 * Runs a delegate on a dispatcher's thread and returns its result where there is one. From another
 * thread the call blocks on Invoke, and on the dispatcher's own thread the delegate runs directly.
 * Overloads without a priority use Normal.
 */
using System;
using System.Windows.Threading;

namespace MusicManager.Utilities
{
    public static class DispatcherExtensions
    {
        public static T InvokeIfRequired<T>(this Dispatcher dispatcher, Func<T> action, DispatcherPriority priority)
        {
            if (dispatcher.CheckAccess() == false)
            {
                // Invoke returns object, so the result is cast back to T.
                return (T)dispatcher.Invoke(priority, action);
            }
            else
            {
                return action();
            }
        }

        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action, DispatcherPriority priority)
        {
            if (dispatcher.CheckAccess() == false)
            {
                dispatcher.Invoke(priority, action);
            }
            else
            {
                action();
            }
        }

        public static T InvokeIfRequired<T>(this Dispatcher dispatcher, Func<T> action)
        {
            return InvokeIfRequired(dispatcher, action, DispatcherPriority.Normal);
        }

        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            InvokeIfRequired(dispatcher, action, DispatcherPriority.Normal);
        }
    }
}

/*
 * Relays the localization manager's culture-changed event to listeners held weakly by WPF's
 * WeakEventManager, so a listener can be collected without unsubscribing. One manager instance is
 * created lazily and registered for this type, and it imports the localization manager through
 * MEF. AddListener and RemoveListener change the shared listener list and then call
 * StartStopListening. That method subscribes to the localization manager when the first listener
 * arrives and unsubscribes when the list becomes empty. Each culture change is delivered to the
 * listeners with the localization manager as sender and EventArgs.Empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using MusicManager.Localization;
using System.Windows;

namespace MusicManager.Localization
{
    internal sealed class WeakCultureChangedEventManager : WeakEventManager
    {
       
        [Import]
        private ILocalizationManager _localizationManager;

        private WeakCultureChangedEventManager()
        {
            listeners = new ListenerList();
            // Imports are satisfied here, before any listener can be added, because StartListening
            // dereferences _localizationManager.
            CompositionInitializer.SatisfyImports(this);
        }
        
        static WeakCultureChangedEventManager CurrentManager
        {
            get
            {
                var managerType = typeof(WeakCultureChangedEventManager);
                // GetCurrentManager returns null until a manager is registered for this type; the
                // first access creates and registers one, so later calls share its listener list
                // and subscription.
                WeakCultureChangedEventManager manager = (WeakCultureChangedEventManager)GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new WeakCultureChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }

        internal static void AddListener(IWeakEventListener listener)
        {
            CurrentManager.listeners.Add(listener);
            // After the first listener is added, this subscribes to the localization manager.
            CurrentManager.StartStopListening();
        }


        internal static void RemoveListener(IWeakEventListener listener)
        {
            CurrentManager.listeners.Remove(listener);
            // When the last listener is removed, this unsubscribes, so the localization manager no
            // longer holds this manager's handler.
            CurrentManager.StartStopListening();
        }

        /// <summary>
        /// Guards against attaching the handler twice or detaching it when it was never attached.
        /// </summary>
        bool isListening = false;
        WeakEventManager.ListenerList listeners;

        protected override void StartListening(object source)
        {
            lock (this)
            {
                if (isListening == false)
                {
                    _localizationManager.OnCultureChanged += new Action(Instance_OnCultureChanged);
                    isListening = true;
                }
            }
        }

        protected override void StopListening(object source)
        {
            lock (this)
            {
                if (isListening == true)
                {
                    _localizationManager.OnCultureChanged -= new Action(Instance_OnCultureChanged);
                    isListening = false;
                }
            }
        }

        void Instance_OnCultureChanged()
        {
            DeliverEventToList(_localizationManager, EventArgs.Empty, listeners);
        }

        //Ensures that we are listening if there is at least one listener
        void StartStopListening()
        {
            lock (this)
            {
                // Null is passed as source below because StartListening and StopListening ignore
                // it.
                if (listeners.Count > 0)
                {
                    if (isListening == false)
                    {
                        StartListening(null);
                    }
                }
                else
                {
                    if (isListening == true)
                    {
                        StopListening(null);
                    }
                }
            }
        }
    }
}

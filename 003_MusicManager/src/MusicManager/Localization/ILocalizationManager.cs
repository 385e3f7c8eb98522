/*
 * Declares a localization service that reports and switches the current culture, lists available
 * cultures, looks up strings by key, optionally within a named resource, and notifies listeners of
 * culture changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace MusicManager.Localization
{
    public interface ILocalizationManager
    {
        CultureInfo CurrentLanguage { get; }

        event Action OnCultureChanged;

        void AddEventListener(IWeakEventListener listener);
        void RemoveEventListener(IWeakEventListener listener);

        void ChangeCulture(CultureInfo cultureInfo);

        List<CultureInfo> GetAvailableLanguages();

        string GetString(string key);
        string GetString(string key, string resourceName);
    }
}

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml;
using MEFedMVVM.ViewModelLocator;
using log4net;

namespace MusicManager.Localization
{
    [ExportService(ServiceType.Both, typeof(ILocalizationManager))]
    public class LocalizationManager : ILocalizationManager
    {
        public event Action OnCultureChanged;
        /// <summary>
        /// Gives back the key to catch all localizationkeys defined for a viewmodel or view inside one 
        /// translation file. This extraction isn't really nice because it contains some "magic" numbers
        /// like "x.xml" that need to be known for the extraction and building the correct filename. This
        /// absolutely needs to be defined somewhere externally when needed in other classesp
        /// </summary>
        /// <param name="file">MainWindow.de.xml</param>
        /// <param name="culturestring">de</param>
        /// <returns>MainWindow</returns>
        private static string GetKey(string file, string culturestring)
        {
            // Drops ".{culture}.xml" wherever it occurs, and the match is case-sensitive. For
            // example, "MainWindow.de.xml" with "de" gives "MainWindow".
            return file.Replace(string.Format(".{0}.xml", culturestring), "");
        }

        /// <summary>
        /// Holds the available languagefiles of the currently selected Culture
        /// </summary>
        private Dictionary<string, NameValueCollection> _languageFiles = new Dictionary<string, NameValueCollection>();
        /// <summary>
        /// Holds the available cultures with the available langaugefiles
        /// </summary>
        private Dictionary<CultureInfo, List<string>> _cultures = new Dictionary<CultureInfo,List<string>>();

        /// <summary>
        /// The constructor that MEF calls: the language files are in the folder Languages beside the
        /// program.
        /// </summary>
        public LocalizationManager()
            : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"))
        {
        }

        /// <summary>
        /// Creates a new instance of the Language. It needs the languages already define at the constructorcall.
        /// </summary>
        /// <param name="path">Path to the language files</param>
        public LocalizationManager(string path)
        {
            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                // Without the folder there is nothing to load, so construction fails instead of
                // producing an empty manager.
                throw new DirectoryNotFoundException(string.Format("{0} doesn't exist!", path));
            }

            // list of possible translation keys
            var possibleKeys = new List<string>();

            // fill dictionary of available cultures, including the available languagefiles for that culture
            foreach (var fileInfo in directory.GetFiles("*.xml"))
            {
                // check inside file for ID, and extract the first one (should be only one)
                var fileID = string.Empty;
                // Only the ID attribute of the first "Language" node is read. A file without one
                // leaves fileID empty, and the comparison below then throws.
                using (var reader = new XmlTextReader(fileInfo.OpenRead()))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.XmlDeclaration || reader.NodeType == XmlNodeType.Whitespace)
                        {
                            continue;
                        }

                        if (reader.Name == "Language")
                        {
                            fileID = reader.GetAttribute("ID");
                            break;
                        }
                    }
                }

                // assuming that the .xml name is MainWindow.de.xml, will check for the de 
                var nameparts = fileInfo.Name.Split(new[] { "."}, StringSplitOptions.RemoveEmptyEntries);
                // The second-to-last dot segment is the culture name: "MainWindow.de.xml" gives
                // "de".
                var cultureName = nameparts[nameparts.Length - 2];

                // mismatch!
                if (!cultureName.Equals(fileID))
                {
                    // A mismatch aborts the whole constructor, while an unknown culture name below
                    // only skips that file.
                    throw new Exception("The ID given inside the Lanugage file doesn't match the one in the filename (maybe a typing error?)!");
                }

                // if we get a exception, skip adding the culture
                try
                {
                    // An unknown culture name throws here. The file is then skipped and its screen
                    // name is not recorded as a possible key.
                    var culture = new CultureInfo(cultureName);
                    // add or modify
                    if (this._cultures.Keys.Contains(culture))
                    {
                        this._cultures[culture].Add(fileInfo.FullName);
                    }
                    else 
                    {
                        this._cultures.Add(culture, new List<string> { fileInfo.FullName });
                    }

                    // Screen names are gathered across all languages. Every culture is later
                    // completed against this set.
                    var possibleKey = GetKey(fileInfo.Name, cultureName);
                    if (!possibleKeys.Contains(possibleKey))
                    {
                        possibleKeys.Add(possibleKey);
                    }
                }
                catch (Exception)
                {
                }


            }

            #region check if all cultures in _cultures have the same language files available of the firstknown entry
            // this is the 'ground truth', all translation files are checked against this culture
            var fallBackCulture = new CultureInfo("en");
            // Only the per-culture lists are changed inside this loop, never _cultures itself, so
            // the dictionary enumeration stays valid.
            foreach (var pair in this._cultures)
            {
                // this is a possible base we search for
                foreach (var name in possibleKeys.Where(name => !pair.Value.Any(fileName => GetKey(Path.GetFileName(fileName), pair.Key.ToString()) == name)))
                {
                    // first check if we're able to get the "fallBackCulture" / "ground truth" language files
                    // this is needed when there's a mismatch of available languages available
                    // if yes, take this as a reference for all other already given files
                    path = this._cultures.ContainsKey(fallBackCulture) ? this._cultures[fallBackCulture].FirstOrDefault(fileName => GetKey(Path.GetFileName(fileName), fallBackCulture.ToString()) == name) : null;
                    // Null here means there are no "en" files or they also lack this screen, so
                    // another language is tried.
                    if (path == null)
                    {
                        // second option, we don't find the language file in the "fallBackCulture" cultures
                        // try to find one anywhere else, starting from the first culture as the base name
                        var firstCulture = _cultures.Keys.FirstOrDefault(culture => culture != fallBackCulture && _cultures[culture].Any(fileName => GetKey(Path.GetFileName(fileName), culture.ToString()) == name));
                        // Null when no other culture has the screen either. The gap then stays and
                        // lookups fall back to a search across all files.
                        if (firstCulture != null)
                        {
                            var fileNames = _cultures[firstCulture];
                            path = fileNames.FirstOrDefault(fileName => GetKey(Path.GetFileName(fileName), firstCulture.ToString()) == name);
                            // add it, so it's now '2-culture-availabe'
                            pair.Value.Add(path);
                            LogManager.GetLogger("lordaro").Warn(string.Format("Languagefile for {0} not available in {1}", GetKey(Path.GetFileName(path), firstCulture.ToString()), pair.Key.Name));                        
                        }
                    }
                    else
                    {
                        pair.Value.Add(path);
                        LogManager.GetLogger("lordaro").Warn(string.Format("Languagefile for {0} not available in {1}", GetKey(Path.GetFileName(path), pair.Key.ToString()), pair.Key.Name));                        
                    }
                }
            }
            #endregion

            // Load default culture
            this.ChangeCulture(Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Changes the current culture to the specified one
        /// </summary>
        /// <param name="cultureInfo">New culture</param>
        public void ChangeCulture(CultureInfo cultureInfo)
        {
            // Lookups happen per neutral culture, so "de-DE" becomes "de" and neutral cultures
            // stay as they are.
            cultureInfo = cultureInfo.IsNeutralCulture ? cultureInfo : cultureInfo.Parent;

            #region check if new culture is available, if not do try to get the fallback culture (= en)
            // A request for the language already loaded reloads nothing and raises no event.
            if (cultureInfo.Equals(this.CurrentLanguage))
            {
                return;
            }

            // Fallback order is: the requested culture, then "en", then the first known culture.
            // With no cultures at all, nothing changes.
            if (!this._cultures.ContainsKey(cultureInfo))
            {
                var fallBackCulture = CultureInfo.GetCultureInfo("en");
                if (!this._cultures.ContainsKey(fallBackCulture))
                {
                    if (this._cultures.Count == 0)
                    {
                        return;
                    }
                    cultureInfo = this._cultures.Keys.First();
                }
                else 
                {
                    cultureInfo = fallBackCulture;
                }
            }
            #endregion

            // create a new dictionary, so all translations are clear
            this._languageFiles = new Dictionary<string, NameValueCollection>();

            // load specific language files
            foreach (var file in this._cultures[cultureInfo])
            {
                var fileNameValuePair = new NameValueCollection();
                using (var reader = new XmlTextReader(File.OpenRead(file)))
                {
                    // ReadStartElement, ReadInnerXml and Skip already leave the reader on the next
                    // node, so Read is called only where nothing was consumed.
                    while (!reader.EOF)
                    {
                        // IsStartElement moves past an XML declaration and whitespace, so the
                        // "Language" element is entered whether or not a declaration precedes it.
                        if (reader.IsStartElement("Language"))
                        {
                            // check for the first element
                            reader.ReadStartElement("Language");
                        }
                        // add values to dictionary
                        else if (reader.NodeType != XmlNodeType.Whitespace
                                 && reader.NodeType != XmlNodeType.EndElement
                                 && !String.IsNullOrEmpty(reader.Name))
                        {
                            // only the first entry of a key is taken
                            if (string.IsNullOrEmpty(fileNameValuePair[reader.Name]))
                            {
                                // ReadInnerXml moves the reader past this element, so nested
                                // markup is stored as text and not read as separate keys.
                                fileNameValuePair.Add(reader.Name, reader.ReadInnerXml());
                            }
                            else
                            {
                                // Duplicates keep the first value. The later ones are only logged.
                                LogManager.GetLogger("lordaro").Warn(string.Format("Found duplicated entry of \"{0}\" in language file: \"{1}\"", reader.Name, file));
                                reader.Skip();
                            }
                        }
                        else
                        {
                            reader.Read();
                        }
                    }
                }

                // cut everything to the next "." + .xml out of the filename (because it could be something like "de" or "de-DE")
                var langSetting = Path.GetFileName(file);
                // Two cuts remove the extension and then the culture: "MainWindow.de.xml" becomes
                // "MainWindow.de", then "MainWindow".
                langSetting = langSetting.Substring(0, langSetting.LastIndexOf('.'));
                langSetting = langSetting.Substring(0, langSetting.LastIndexOf('.'));
                // Add throws if two files of this culture reduce to the same screen name.
                this._languageFiles.Add(langSetting, fileNameValuePair);                
            }


            // Set culture and raise event for the UI
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            this.CurrentLanguage = cultureInfo;
            if (OnCultureChanged != null)
            {
                // Handlers run synchronously on the caller's thread.
                OnCultureChanged();
            }
        }



        /// <summary>
        /// Returns all available languages
        /// </summary>
        /// <returns></returns>
        public List<CultureInfo> GetAvailableLanguages()
        {
            return this._cultures.Keys.ToList();
        }

        #region Non-static
        /// <summary>
        /// Returns the translated string for a given key for the current selected culture
        /// </summary>
        /// <param name="key">key value</param>
        /// <returns>routed resource of the key</returns>
        public string GetString(string key)
        {
            return GetString(key, "");
        }

        /// <summary>
        /// Returns the translated string inside a resource for a given key for the current selected culture
        /// </summary>
        /// <param name="key">key value</param>
        /// <param name="resourceName">name of the resource file, e.g.: nameofviewmodel, or nameofview</param>
        /// <returns>routed resource of the key in a resource file</returns>
        public string GetString(string key, string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                // Without a screen name, the first loaded file that has the key wins when several
                // files define it.
                var value = _languageFiles.Values.FirstOrDefault(keys => keys[key] != null);
                if (value != null)
                {
                    return value[key];
                }
            }
            // we have a resourcename, try to get it by its name instead of searching for it
            else
            {
                // try to find it by its resource name (if available), if not, fall back to the 
                // default search
                if (!string.IsNullOrEmpty(resourceName) && _languageFiles.Keys.Contains(resourceName))
                {
                    // A named screen is searched alone; the other files are not consulted.
                    if (_languageFiles[resourceName][key] != null)
                    {
                        return _languageFiles[resourceName][key];
                    }
                }
                else 
                {
                    var value = _languageFiles.Values.FirstOrDefault(keys => keys[key] != null);
                    if (value != null)
                    {
                        return value[key];
                    }
                }
            }
            
            if (string.IsNullOrEmpty(resourceName))
            {
                LogManager.GetLogger("lordaro").Warn(string.Format("\"{0}\" not found in language files for: {1}", key, CurrentLanguage.NativeName));
            }
            else
            {
                LogManager.GetLogger("lordaro").Warn(string.Format("\"{0}\" not found in \"{1}\" for: {2}", key, resourceName, CurrentLanguage.NativeName));
            }
            // The key itself is returned, so a missing translation shows up as its key instead of
            // an empty text.
            return key;
        }

        #endregion
        #region ILocalizationManager implementation

        public void AddEventListener(IWeakEventListener listener)
        {
            // Listeners registered here are managed through WeakCultureChangedEventManager and not
            // attached to OnCultureChanged.
            WeakCultureChangedEventManager.AddListener(listener);
        }

        public void RemoveEventListener(IWeakEventListener listener)
        {
            WeakCultureChangedEventManager.RemoveListener(listener);
        }

        /// <summary>
        /// Gets the currently selected language.
        /// </summary>
        public CultureInfo CurrentLanguage { get; private set; }

        #endregion

    }
}

using System;
using System.Windows;

using LanguageManagerCOMLib;

namespace LanguageManager
{
    public class Manager
    {
        /// <summary>
        /// Asks the language COM service for the current language and merges the matching
        /// localization dictionary into the given resources. If that file cannot be loaded, nothing
        /// is merged.
        /// </summary>
        public static void InitializeUILanguage(ResourceDictionary resources) 
        {
            // Get the UI's language.
            ENhLanguage eLang = new ENhLanguage();

            ILanguageManager languageManager = new LanguageManagerCOMClass();
            languageManager.GetNhLanguage(ref eLang);

            // Determine the local XAML to use for the current language.
            string assemblyName = typeof(LanguageManager.Manager).Assembly.GetName().Name;
            string locXAML = GetLocXAML(eLang);

            // Attempt to load localized resource.
            LoadResources(resources, assemblyName, locXAML);
        }

        public static void SetNhLanguage(ENhLanguage lang)
        {
             ILanguageManager languageManager = new LanguageManagerCOMClass();
             languageManager.SetNhLanguage( lang );
        }

        private static string GetLocXAML(ENhLanguage eLang)
        {
            string strComponent = GetLanguageStringComponent(eLang);

             // Build the resource xaml filename based on the Language.
             string locXAML = "Localization\\Localization." + strComponent + ".xaml";
             return locXAML;
        }

        // Given the NH language, and the base name of the XAML file, construct and load the
        // appropriate XAML resource.
        public static void LoadResources(
            ResourceDictionary destResources,
            string assemblyName,
            string xamlResourceFile)
        {
            ResourceDictionary res = new ResourceDictionary();
            
            // Pack URI into this assembly's embedded resources, with the relative file name
            // appended after "component/".
            string fullPath = "pack://application:,,,/" + assemblyName + ";component/" + xamlResourceFile;
            Uri uri = new Uri(fullPath);

            // Setting Source throws for a missing or invalid resource. The exception is swallowed,
            // so the dictionary is simply not merged.
            try
            {
              res.Source = uri;
              destResources.MergedDictionaries.Add(res);
            }
            catch 
            { 
            }
        }

        private static string GetLanguageStringComponent(ENhLanguage eLang)
        {
            Language lang = new Language(eLang);
            return lang.CodeName;
        }
    }
}

/*
 * Lists every entry name in the compiled resource table embedded in the LanguageManager assembly.
 * It then checks that each language value has a localization dictionary compiled to BAML under its
 * lower-cased culture code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using LanguageManager;
using LanguageManagerCOMLib;
using Xunit;

namespace RaltaRix.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void EveryLanguageHasItsCompiledDictionary()
        {
            List<string> names = new List<string>();
            using (ResourceReader reader = new ResourceReader(typeof(Manager).Assembly.GetManifestResourceStream("LanguageManager.g.resources")))
            {
                IDictionaryEnumerator entries = reader.GetEnumerator();
                while (entries.MoveNext())
                    names.Add((string)entries.Key);
            }

            // For German this expects localization/localization.de-de.baml; a value whose CodeName
            // is null would throw inside ToLowerInvariant before the assert runs.
            foreach (ENhLanguage value in Enum.GetValues(typeof(ENhLanguage)))
                Assert.Contains("localization/localization." + new Language(value).CodeName.ToLowerInvariant() + ".baml", names);
        }
    }
}

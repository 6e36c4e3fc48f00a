/*
 * Checks that Language maps each language value to its culture code and display name, with null
 * for both on an unlisted value such as 99, and that Manager.SetNhLanguage reaches the language
 * service.
 */
using LanguageManager;
using LanguageManagerCOMLib;
using Xunit;

namespace RaltaRix.Tests
{
    public class LanguageTests
    {
        [Theory]
        [InlineData(ENhLanguage.NH_GERMAN, "de-DE", "Deutsch")]
        [InlineData(ENhLanguage.NH_DANISH, "da-DK", "Danish")]
        [InlineData(ENhLanguage.NH_PORTUGUESE_BR, "pt-BR", "Português")]
        [InlineData((ENhLanguage)99, null, null)]
        public void MapsLanguageToCodeAndName(ENhLanguage value, string codeName, string friendlyName)
        {
            Language language = new Language(value);

            Assert.Equal(codeName, language.CodeName);
            Assert.Equal(friendlyName, language.FriendlyName);
        }

        [Fact]
        public void SetNhLanguageReachesTheLanguageService()
        {
            Manager.SetNhLanguage(ENhLanguage.NH_JAPANESE);

            // A fresh service object reads the new value because the language is kept in a static
            // field shared by every instance; the English start only gives the ref argument a
            // value.
            ENhLanguage current = ENhLanguage.NH_ENGLISH;
            new LanguageManagerCOMClass().GetNhLanguage(ref current);
            Assert.Equal(ENhLanguage.NH_JAPANESE, current);
        }
    }
}

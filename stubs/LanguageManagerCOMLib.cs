// Stand-in for the vendor's LanguageManagerCOMLib COM type library (the language service), which
// can't be had here. It keeps the current language for the process, starting at English.
namespace LanguageManagerCOMLib
{
    public enum ENhLanguage
    {
        NH_ENGLISH,
        NH_FRENCH,
        NH_GERMAN,
        NH_SIMPLIFIED_CHINESE,
        NH_TRADITIONAL_CHINESE,
        NH_ITALIAN,
        NH_JAPANESE,
        NH_KOREAN,
        NH_RUSSIAN,
        NH_POLISH,
        NH_PORTUGUESE_BR,
        NH_SPANISH,
        NH_DANISH,
        NH_DUTCH,
        NH_HUNGARIAN,
        NH_ROMANIAN,
        NH_SLOVENIAN,
        NH_SWEDISH,
        NH_TURKISH,
        NH_UKRAINIAN
    }

    public interface ILanguageManager
    {
        void GetNhLanguage(ref ENhLanguage language);
        void SetNhLanguage(ENhLanguage language);
    }

    public class LanguageManagerCOMClass : ILanguageManager
    {
        private static ENhLanguage _language = ENhLanguage.NH_ENGLISH;

        public void GetNhLanguage(ref ENhLanguage language)
        {
            language = _language;
        }

        public void SetNhLanguage(ENhLanguage language)
        {
            _language = language;
        }
    }
}

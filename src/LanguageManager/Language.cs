/*
 * Maps an ENhLanguage value to a culture-style code such as "fr-FR" and a display name, filled in
 * whenever ELang is set. Manager builds the localization XAML path from CodeName, so NH_FRENCH
 * loads Localization\Localization.fr-FR.xaml. A value without a case leaves both names as they
 * were: null on a new object, in which case that path becomes Localization\Localization..xaml.
 */
using System;
using LanguageManagerCOMLib;

namespace LanguageManager
{
    public class Language
    {
        /// <summary>
        /// Setting ELang is the only path that runs Fill, which is why the constructor assigns the
        /// property rather than _ELang.
        /// </summary>
        public ENhLanguage ELang
        {
            get { return _ELang; }
            set
            {
                _ELang = value;
                Fill();
            }
        }

        public String FriendlyName { get; private set; }

        public String CodeName { get; private set; }

        private ENhLanguage _ELang;

        /// <summary>
        /// Leaves ELang at the enum default, with CodeName and FriendlyName null until ELang is
        /// set.
        /// </summary>
        public Language() { }

        public Language(ENhLanguage elang)
        {
            ELang = elang;
        }

        /// <summary>
        /// Display names are written in the language itself for the first twelve cases and in
        /// English from NH_DANISH on.
        /// </summary>
        private void Fill()
        {
            switch (_ELang)
            {
                case ENhLanguage.NH_FRENCH:
                    CodeName = "fr-FR";
                    FriendlyName = "Français";
                    break;
                case ENhLanguage.NH_GERMAN:
                    CodeName = "de-DE";
                    FriendlyName = "Deutsch";
                    break;
                case ENhLanguage.NH_SIMPLIFIED_CHINESE:
                    CodeName = "zh-CN";
                    FriendlyName = "简体中文";
                    break;
                case ENhLanguage.NH_TRADITIONAL_CHINESE:
                    CodeName = "zh-TW";
                    FriendlyName = "繁體中文";
                    break;
                case ENhLanguage.NH_ITALIAN:
                    CodeName = "it-IT";
                    FriendlyName = "Italiano";
                    break;
                case ENhLanguage.NH_JAPANESE:
                    CodeName = "ja-JP";
                    FriendlyName = "日本語";
                    break;
                case ENhLanguage.NH_KOREAN:
                    CodeName = "ko-KR";
                    FriendlyName = "한국어";
                    break;
                case ENhLanguage.NH_RUSSIAN:
                    CodeName = "ru-RU";
                    FriendlyName = "Русский";
                    break;
                case ENhLanguage.NH_POLISH:
                    CodeName = "pl-PL";
                    FriendlyName = "Polski";
                    break;
                case ENhLanguage.NH_PORTUGUESE_BR:
                    CodeName = "pt-BR";
                    FriendlyName = "Português";
                    break;
                case ENhLanguage.NH_SPANISH:
                    CodeName = "es-ES";
                    FriendlyName = "Español";
                    break;
                case ENhLanguage.NH_ENGLISH:
                    CodeName = "en-US";
                    FriendlyName = "English";
                    break;
                case ENhLanguage.NH_DANISH:
                    CodeName = "da-DK";
                    FriendlyName = "Danish";
                    break;
                case ENhLanguage.NH_DUTCH:
                    CodeName = "nl-NL";
                    FriendlyName = "Dutch";
                    break;
                case ENhLanguage.NH_HUNGARIAN:
                    CodeName = "hu-HU";
                    FriendlyName = "Hungarian";
                    break;
                case ENhLanguage.NH_ROMANIAN:
                    CodeName = "ro-RO";
                    FriendlyName = "Romanian";
                    break;
                case ENhLanguage.NH_SLOVENIAN:
                    CodeName = "sl-SI";
                    FriendlyName = "Slovenian";
                    break;
                case ENhLanguage.NH_SWEDISH:
                    CodeName = "sv-SE";
                    FriendlyName = "Swedish";
                    break;
                case ENhLanguage.NH_TURKISH:
                    CodeName = "tr-TR";
                    FriendlyName = "Turkish";
                    break;
                case ENhLanguage.NH_UKRAINIAN:
                    CodeName = "uk-UA";
                    FriendlyName = "Ukrainian";
                    break;
                // An unlisted value keeps the previous CodeName and FriendlyName, so reassigning
                // ELang to such a value leaves the old names in place.
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns null when no case has filled FriendlyName.
        /// </summary>
        public override string ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// Hashes by the enum's integer value; Equals is not overridden, so equality stays by
        /// reference.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return (Int32)ELang;
        }
    }
}

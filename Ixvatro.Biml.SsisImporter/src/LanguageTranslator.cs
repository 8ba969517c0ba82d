/*
 * Maps an SSIS LocaleID to the Biml Language enum. The current culture's LCID gives Default and -1
 * gives Unknown. Any other number, such as 1033, is looked up as a member named "Lcid1033",
 * ignoring case, and a failed lookup gives Unknown.
 */
using System;
using System.Globalization;
using Ixvatro.Languages.Biml.Cube;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class LanguageTranslator
    {
        public static Language Translate(int language)
        {
            if (language == CultureInfo.CurrentCulture.LCID)
            {
                return Language.Default;
            }

            if (language == -1)
            {
                return Language.Unknown;
            }

            try
            {
                return (Language) Enum.Parse(typeof(Language), "Lcid" + language, true);
            }
            catch (Exception)
            {
                return Language.Unknown;
            }
        }
    }
}

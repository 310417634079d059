using System;
using System.Linq;
using System.Threading;

namespace Models.Common
{
    /// <summary>
    /// The cultures the screens are written for: Arabic and English. Arabic is "ar-EG", an Arabic culture that
    /// allows the Gregorian calendar the screens set (Mono's neutral "ar" allows only Um Al-Qura).
    /// </summary>
    public static class CultureHelper
    {
        private static readonly string[] ImplementedCultures = { "ar-EG", "en" };

        /// <summary>
        /// The given culture name when it is implemented, else the implemented culture of the same
        /// language, else the default (Arabic).
        /// </summary>
        public static string GetImplementedCulture(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return ImplementedCultures[0];
            if (ImplementedCultures.Any(c => c.Equals(name, StringComparison.OrdinalIgnoreCase)))
                return name;
            var language = name.Split('-')[0];
            return ImplementedCultures.FirstOrDefault(c => c.Split('-')[0].Equals(language, StringComparison.OrdinalIgnoreCase)) ?? ImplementedCultures[0];
        }

        /// <summary>
        /// The two-letter name of the current thread's culture.
        /// </summary>
        public static string GetCurrentCulture()
        {
            return Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
        }
    }
}

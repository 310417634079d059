using System;
using System.Linq;
using System.Threading;

namespace Models.Common
{
    /// <summary>
    /// The cultures the screens are written for: Arabic ("ar") and English ("en").
    /// </summary>
    public static class CultureHelper
    {
        private static readonly string[] ImplementedCultures = { "ar", "en" };

        /// <summary>
        /// The given culture name when it is implemented, else the implemented culture of the same
        /// language, else the default (Arabic).
        /// </summary>
        public static string GetImplementedCulture(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return ImplementedCultures[0];
            if (ImplementedCultures.Any(c => c.Equals(name, StringComparison.OrdinalIgnoreCase)))
                return name.ToLowerInvariant();
            var language = name.Split('-')[0];
            return ImplementedCultures.FirstOrDefault(c => c.Equals(language, StringComparison.OrdinalIgnoreCase)) ?? ImplementedCultures[0];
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

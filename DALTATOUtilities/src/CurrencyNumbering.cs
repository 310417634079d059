/*
 * Turns an amount into words by splitting it into a whole part and a two-digit fraction, spelling
 * each in English or Arabic, and adding the country's currency word after each. Both spellers walk
 * the number in three-digit groups from the lowest up, putting each group's words before the ones
 * already built. The Arabic speller also picks the form of the scale word from the group's count.
 * The word tables are read only by index, so their order must follow the numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALTATO.Utilities
{
    /// <summary>
    /// Writes an amount of money in words, in Arabic (language 1) or English (language 2), with the
    /// currency of the branch's country (EG: pounds and piasters, SA: riyals and halalas; other
    /// countries get the words without a currency name). The fraction is read as hundredths.
    /// </summary>
    public static class CurrencyNumbering
    {
        /// <summary>
        /// Keys are compared ignoring case, so "eg" finds the Egyptian entry. Convert reads each
        /// array by index 0 to 3, in the order the comment inside gives.
        /// </summary>
        private static readonly Dictionary<string, string[]> Currencies = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            // Arabic unit, Arabic sub-unit, English units, English sub-units
            { "EG", new[] { "جنيه مصري", "قرش", "Egyptian Pounds", "Piasters" } },
            { "SA", new[] { "ريال سعودي", "هللة", "Saudi Riyals", "Halalas" } }
        };

        public static string Convert(decimal amount, byte language, string countryCode)
        {
            // The sign is dropped, and the amount is rounded to two places with Math.Round's
            // default banker's rounding: 12.345 becomes 12.34 and 12.355 becomes 12.36.
            amount = Math.Round(Math.Abs(amount), 2);
            long whole = (long)Math.Floor(amount);
            // After rounding, this is an exact count of hundredths: 1234.5 gives whole 1234 and
            // fraction 50.
            int fraction = (int)((amount - whole) * 100);
            // A null or unknown country leaves currency null, and then no unit name is written.
            Currencies.TryGetValue(countryCode ?? string.Empty, out var currency);
            bool arabic = language == 1;

            var text = Join(arabic ? ArabicWords(whole) : EnglishWords(whole), currency == null ? null : currency[arabic ? 0 : 2]);
            // A zero fraction adds nothing. A zero whole part still writes the zero word, so 0.25
            // in English for EG gives "Zero Egyptian Pounds and Twenty-Five Piasters".
            if (fraction > 0)
                text += (arabic ? " و" : " and ") + Join(arabic ? ArabicWords(fraction) : EnglishWords(fraction), currency == null ? null : currency[arabic ? 1 : 3]);
            return text;
        }

        private static string Join(string words, string unit)
        {
            return unit == null ? words : words + " " + unit;
        }

        private static readonly string[] EnOnes = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        private static readonly string[] EnTens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
        private static readonly string[] EnGroups = { "", "Thousand", "Million", "Billion" };

        /// <summary>
        /// For 1234, the low group 234 gives "Two Hundred Thirty-Four", and group 1 puts "One
        /// Thousand" in front of it: "One Thousand Two Hundred Thirty-Four".
        /// </summary>
        private static string EnglishWords(long number)
        {
            if (number == 0)
                return EnOnes[0];
            var parts = new List<string>();
            for (int group = 0; number > 0; group++, number /= 1000)
            {
                int triple = (int)(number % 1000);
                // A group of all zeros adds no words and no scale word, so 1000005 reads "One
                // Million Five".
                if (triple == 0)
                    continue;
                var words = new List<string>();
                if (triple >= 100)
                    words.Add(EnOnes[triple / 100] + " Hundred");
                int rest = triple % 100;
                if (rest >= 20)
                    words.Add(EnTens[rest / 10] + (rest % 10 > 0 ? "-" + EnOnes[rest % 10] : ""));
                else if (rest > 0)
                    words.Add(EnOnes[rest]);
                if (group > 0)
                    words.Add(EnGroups[group]);
                parts.Insert(0, string.Join(" ", words));
            }
            return string.Join(" ", parts);
        }

        private static readonly string[] ArOnes = { "صفر", "واحد", "اثنان", "ثلاثة", "أربعة", "خمسة", "ستة", "سبعة", "ثمانية", "تسعة", "عشرة",
            "أحد عشر", "اثنا عشر", "ثلاثة عشر", "أربعة عشر", "خمسة عشر", "ستة عشر", "سبعة عشر", "ثمانية عشر", "تسعة عشر" };
        private static readonly string[] ArTens = { "", "", "عشرون", "ثلاثون", "أربعون", "خمسون", "ستون", "سبعون", "ثمانون", "تسعون" };
        private static readonly string[] ArHundreds = { "", "مائة", "مائتان", "ثلاثمائة", "أربعمائة", "خمسمائة", "ستمائة", "سبعمائة", "ثمانمائة", "تسعمائة" };
        // one, two, three to ten, eleven and more
        private static readonly string[][] ArGroups =
        {
            null,
            new[] { "ألف", "ألفان", "آلاف", "ألف" },
            new[] { "مليون", "مليونان", "ملايين", "مليون" },
            new[] { "مليار", "ملياران", "مليارات", "مليار" }
        };

        /// <summary>
        /// The hundreds word comes first, then the units before the tens, joined by " و". For 125
        /// the words are ArHundreds[1], ArOnes[5] and ArTens[2], with each pair joined by " و".
        /// </summary>
        private static string ArabicTriple(int triple)
        {
            var words = new List<string>();
            if (triple >= 100)
                words.Add(ArHundreds[triple / 100]);
            int rest = triple % 100;
            if (rest >= 20)
                words.Add(rest % 10 > 0 ? ArOnes[rest % 10] + " و" + ArTens[rest / 10] : ArTens[rest / 10]);
            else if (rest > 0)
                words.Add(ArOnes[rest]);
            return string.Join(" و", words);
        }

        /// <summary>
        /// A group above the lowest takes the scale word in the form ArGroups gives for its count.
        /// A count of 1 or 2 is the scale word alone, in its first or second form. A count of 3 to
        /// 10 goes before the third form, and 11 or more before the fourth. For 2005 the parts are
        /// ArGroups[1][1] and ArOnes[5].
        /// </summary>
        private static string ArabicWords(long number)
        {
            if (number == 0)
                return ArOnes[0];
            var parts = new List<string>();
            for (int group = 0; number > 0; group++, number /= 1000)
            {
                int triple = (int)(number % 1000);
                if (triple == 0)
                    continue;
                if (group == 0)
                    parts.Insert(0, ArabicTriple(triple));
                else if (triple == 1)
                    parts.Insert(0, ArGroups[group][0]);
                else if (triple == 2)
                    parts.Insert(0, ArGroups[group][1]);
                else if (triple <= 10)
                    parts.Insert(0, ArabicTriple(triple) + " " + ArGroups[group][2]);
                else
                    parts.Insert(0, ArabicTriple(triple) + " " + ArGroups[group][3]);
            }
            return string.Join(" و", parts.Where(p => p.Length > 0));
        }
    }
}

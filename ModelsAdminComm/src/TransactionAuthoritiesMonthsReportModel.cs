/*
 * One authority's correspondence counts for a search year: a count for each calendar month from
 * January to December, six numbered slots that each pair a month name with a count, and an average
 * held as text.
 */
namespace Models.AdminComm
{
    public class TransactionAuthoritiesMonthsReportModel
    {
        /// <summary>
        /// A string rather than a number, so it is shown as given and cannot be summed or compared
        /// numerically without parsing.
        /// </summary>
        public string AVG { get; set; }
        /// <summary>
        /// The twelve calendar counts are plain ints, so a month never set reads as zero rather
        /// than missing.
        /// </summary>
        public int TransDecemberCount { get; set; }
        public int TransNovemberCount { get; set; }
        public int TransOctoberCount { get; set; }
        public int TransSeptemberCount { get; set; }
        public int TransAugustCount { get; set; }
        public int TransJulyCount { get; set; }
        public int TransJuneCount { get; set; }
        public int TransMayCount { get; set; }
        public int TransAprilCount { get; set; }
        public int TransMarchCount { get; set; }
        public int TransFebruaryCount { get; set; }
        public int TransJanuaryCount { get; set; }
        public string AuthorityName { get; set; }
        public int SrchYear { get; set; }
        /// <summary>
        /// The first to sixth slots are free text and counts with no link to the calendar fields
        /// above; a slot's name and count match only by their shared ordinal.
        /// </summary>
        public string TransThirdMonthName { get; set; }
        public string TransSecondMonthName { get; set; }
        public string TransFirstMonthName { get; set; }
        public int TransThirdMonthCount { get; set; }
        public int TransSecondMonthCount { get; set; }
        public int TransFirstMonthCount { get; set; }
        public string TransSixthMonthName { get; set; }
        public string TransFifthMonthName { get; set; }
        public string TransFourthtMonthName { get; set; }
        public int TransSixthMonthCount { get; set; }
        public int TransFifthMonthCount { get; set; }
        public int TransFourthtMonthCount { get; set; }
    }
}

/*
 * Builds the authority correspondence reports from the AC tables using DapperDataLayer queries.
 * The monthly and the quarterly or half-yearly statistics both rest on GetMonthCounts, which
 * groups referral counts by authority and month. Each chart method totals the rows its matching
 * statistics call returned, so it must receive that call's output. The period report counts
 * referrals, replies and exports per authority in correlated subqueries, then adds each
 * authority's share in C#. The tracking report runs a filtered search, then a second query for the
 * authorities still owing a reply. Authority and month names follow the repository language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.AdminComm;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The correspondence statistics of the authorities (AC_Authority): how many correspondences each
    /// was referred (AC_TransactionAuthority) and exported (AC_Transaction.AuthorityCode), by month or
    /// over a period, and the tracking list of correspondences. A correspondence is dated by its
    /// referral date, else its own date. The AC mode the callers pass does not change the counts.
    /// </summary>
    public class TransactionAuthoritiesReportRepositoryNew : BaseRepository
    {
        public TransactionAuthoritiesReportRepositoryNew(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// SQL fragment for the authority name column in the repository language. It assumes the
        /// authority table is aliased a, and is spliced into both the SELECT and the GROUP BY of
        /// GetMonthCounts so the two stay identical.
        /// </summary>
        private string AuthorityNameColumn => LanguageId == Languages.Arabic ? "a.[Arabic_Name]" : "a.[Name]";

        /// <summary>
        /// Localized name of a month numbered from 1 for January, using Egyptian Arabic or US
        /// English formatting according to the repository language.
        /// </summary>
        private string MonthName(int month)
        {
            return CultureInfo.GetCultureInfo(LanguageId == Languages.Arabic ? "ar-EG" : "en-US").DateTimeFormat.GetMonthName(month);
        }

        /// <summary>
        /// The correspondences referred to each authority in each month of the year: one row an
        /// authority (of those given, at the locations given when any), with its twelve counts and
        /// their monthly average.
        /// </summary>
        public List<TransactionAuthoritiesMonthsReportModel> GetTransactionAuthStatisticsPerMonth(List<int> authorityCodes, int year, List<int> locationCodes, int acMode)
        {
            // One entry per authority in AuthorityCode order; a month with no referral is absent
            // from its dictionary rather than stored as zero.
            var counts = GetMonthCounts(authorityCodes, year, locationCodes);
            return counts.Select(authority =>
            {
                // Missing months read as 0, so an authority with no referrals in the year still
                // gets a row of twelve zeros.
                Func<int, int> count = month => authority.Value.TryGetValue(month, out var c) ? c : 0;
                // AVG divides the year's total by twelve however many months have data; e.g. a
                // total of 40 gives 40 / 12 = 3.333..., returned as the string 3.33.
                return new TransactionAuthoritiesMonthsReportModel
                {
                    AuthorityName = authority.Key.Name,
                    SrchYear = year,
                    TransJanuaryCount = count(1),
                    TransFebruaryCount = count(2),
                    TransMarchCount = count(3),
                    TransAprilCount = count(4),
                    TransMayCount = count(5),
                    TransJuneCount = count(6),
                    TransJulyCount = count(7),
                    TransAugustCount = count(8),
                    TransSeptemberCount = count(9),
                    TransOctoberCount = count(10),
                    TransNovemberCount = count(11),
                    TransDecemberCount = count(12),
                    AVG = Average(Enumerable.Range(1, 12).Sum(count), 12)
                };
            }).ToList();
        }

        /// <summary>
        /// The monthly totals of the statistics (every authority together), one point a month, for
        /// the chart.
        /// </summary>
        public List<TransactionAuthoritiesMonthChartModel> GetTransactionAuthStatisticMonthChart(List<TransactionAuthoritiesMonthsReportModel> statistics)
        {
            // Index 0 holds January and index 11 December. With no statistics rows every total is
            // 0 and the chart still gets twelve points.
            var totals = new[]
            {
                statistics.Sum(p => p.TransJanuaryCount), statistics.Sum(p => p.TransFebruaryCount), statistics.Sum(p => p.TransMarchCount),
                statistics.Sum(p => p.TransAprilCount), statistics.Sum(p => p.TransMayCount), statistics.Sum(p => p.TransJuneCount),
                statistics.Sum(p => p.TransJulyCount), statistics.Sum(p => p.TransAugustCount), statistics.Sum(p => p.TransSeptemberCount),
                statistics.Sum(p => p.TransOctoberCount), statistics.Sum(p => p.TransNovemberCount), statistics.Sum(p => p.TransDecemberCount)
            };
            // index + 1 turns the array position back into the month number MonthName expects.
            return totals.Select((total, index) => new TransactionAuthoritiesMonthChartModel { MonthName = MonthName(index + 1), MonthCount = total }).ToList();
        }

        /// <summary>
        /// The correspondences referred to each authority in the months given (a quarter: three, half
        /// a year: six, in ascending order), one row an authority with a name and count a month and
        /// their average.
        /// </summary>
        public List<TransactionAuthoritiesMonthsReportModel> GetTransactionAuthStatisticsQuarterlyAndSemiAnnually(List<int> authorityCodes, int year, List<int> locationCodes, List<int> months, int acMode)
        {
            // The counts cover the whole year; the months list only chooses which of them become
            // columns.
            var counts = GetMonthCounts(authorityCodes, year, locationCodes);
            return counts.Select(authority =>
            {
                // Counts follow the order of months, so column n holds the nth month given, not a
                // fixed calendar slot.
                var monthCounts = months.Select(month => authority.Value.TryGetValue(month, out var c) ? c : 0).ToList();
                var names = months.Select(MonthName).ToList();
                // Slots past the months given get count 0 and a null name; e.g. months 4, 5, 6
                // fill the first three columns with April to June and leave the fourth to sixth
                // empty. Months beyond the sixth get no column, yet AVG still sums and divides
                // over every month given, and an empty months list gives AVG "0".
                Func<int, int> count = index => index < monthCounts.Count ? monthCounts[index] : 0;
                Func<int, string> name = index => index < names.Count ? names[index] : null;
                return new TransactionAuthoritiesMonthsReportModel
                {
                    AuthorityName = authority.Key.Name,
                    SrchYear = year,
                    TransFirstMonthName = name(0),
                    TransSecondMonthName = name(1),
                    TransThirdMonthName = name(2),
                    TransFourthtMonthName = name(3),
                    TransFifthMonthName = name(4),
                    TransSixthMonthName = name(5),
                    TransFirstMonthCount = count(0),
                    TransSecondMonthCount = count(1),
                    TransThirdMonthCount = count(2),
                    TransFourthtMonthCount = count(3),
                    TransFifthMonthCount = count(4),
                    TransSixthMonthCount = count(5),
                    AVG = Average(monthCounts.Sum(), months.Count)
                };
            }).ToList();
        }

        /// <summary>
        /// The totals of the quarterly or half-yearly statistics (every authority together), one point
        /// for each of the first monthsCount month columns, named as the statistics name them.
        /// </summary>
        public List<TransactionAuthoritiesMonthChartModel> GetTransactionAuthStatisticQuarterlyAndSemiAnnuallyChart(List<TransactionAuthoritiesMonthsReportModel> statistics, int monthsCount)
        {
            // Month names are read from the first row alone, since every row built by the
            // quarterly statistics shares one months list. With no rows there is nothing to name,
            // so an empty chart is returned.
            var first = statistics.FirstOrDefault();
            if (first == null)
            {
                return new List<TransactionAuthoritiesMonthChartModel>();
            }
            var names = new[] { first.TransFirstMonthName, first.TransSecondMonthName, first.TransThirdMonthName, first.TransFourthtMonthName, first.TransFifthMonthName, first.TransSixthMonthName };
            // Totals line up with the names by column position, each summed over every authority
            // row.
            var totals = new[]
            {
                statistics.Sum(p => p.TransFirstMonthCount), statistics.Sum(p => p.TransSecondMonthCount), statistics.Sum(p => p.TransThirdMonthCount),
                statistics.Sum(p => p.TransFourthtMonthCount), statistics.Sum(p => p.TransFifthMonthCount), statistics.Sum(p => p.TransSixthMonthCount)
            };
            // Points are capped at the six columns; e.g. monthsCount 3 yields the first three
            // columns. A monthsCount above the months actually used yields points with null names
            // and zero totals, and a negative one makes Enumerable.Range throw.
            return Enumerable.Range(0, Math.Min(monthsCount, names.Length))
                .Select(index => new TransactionAuthoritiesMonthChartModel { MonthName = names[index], MonthCount = totals[index] })
                .ToList();
        }

        /// <summary>
        /// For each authority (of those given, at the locations given when any), over the period: the
        /// correspondences referred to it and how many of them it replied to, the correspondences it
        /// exported and how many of them have every reply they need, and its share (in percent) of all
        /// the correspondences counted.
        /// </summary>
        public List<TransactionAuthoritiesReportModel> GetTransactionsStaticsReport(List<int> authorityCodes, DateTime dateFrom, DateTime dateTo, List<int> locationCodes, int acMode)
        {
            // Each count is a correlated subquery per authority, so an authority with no activity
            // still gets a row of zeros. A correspondence falls in the period from the start of
            // dateFrom up to, but excluding, the day after dateTo; e.g. dateTo 31 March 15:00
            // gives the bound 1 April 00:00, so all of 31 March counts. An export is finished when
            // no referral of it still needs an unsent reply. A null or empty location list sets
            // AllLocations, turning the location filter off.
            var rows = DapperDataLayer.Query<TransactionAuthoritiesReportModel>(ConnectionString,
                    "SELECT " + AuthorityNameColumn + " AS [AuthorityName], " +
                    "(SELECT COUNT(*) FROM [dbo].[AC_TransactionAuthority] ta INNER JOIN [dbo].[AC_Transaction] t ON t.[TransactionCode] = ta.[TransactionCode] " +
                    " WHERE ta.[AuthorityCode] = a.[AuthorityCode] AND ISNULL(t.[ReferralDate], t.[TransactionDate]) >= @DateFrom AND ISNULL(t.[ReferralDate], t.[TransactionDate]) < @DateToNext) AS [TransactionsCount], " +
                    "(SELECT COUNT(*) FROM [dbo].[AC_TransactionAuthority] ta INNER JOIN [dbo].[AC_Transaction] t ON t.[TransactionCode] = ta.[TransactionCode] " +
                    " WHERE ta.[AuthorityCode] = a.[AuthorityCode] AND ta.[SentReply] = 1 AND ISNULL(t.[ReferralDate], t.[TransactionDate]) >= @DateFrom AND ISNULL(t.[ReferralDate], t.[TransactionDate]) < @DateToNext) AS [TransactionsFinishedCount], " +
                    "(SELECT COUNT(*) FROM [dbo].[AC_Transaction] t " +
                    " WHERE t.[AuthorityCode] = a.[AuthorityCode] AND ISNULL(t.[ReferralDate], t.[TransactionDate]) >= @DateFrom AND ISNULL(t.[ReferralDate], t.[TransactionDate]) < @DateToNext) AS [TransactionsExportCount], " +
                    "(SELECT COUNT(*) FROM [dbo].[AC_Transaction] t " +
                    " WHERE t.[AuthorityCode] = a.[AuthorityCode] AND ISNULL(t.[ReferralDate], t.[TransactionDate]) >= @DateFrom AND ISNULL(t.[ReferralDate], t.[TransactionDate]) < @DateToNext " +
                    " AND NOT EXISTS (SELECT 1 FROM [dbo].[AC_TransactionAuthority] ta WHERE ta.[TransactionCode] = t.[TransactionCode] AND ta.[NeedReply] = 1 AND ta.[SentReply] = 0)) AS [TransactionsExportFinishedCount] " +
                    "FROM [dbo].[AC_Authority] a WHERE a.[AuthorityCode] IN @AuthorityCodes AND (@AllLocations = 1 OR a.[LocationCode] IN @LocationCodes) " +
                    "ORDER BY a.[AuthorityCode]",
                    new Dictionary<string, object>
                    {
                        { "DateFrom", dateFrom.Date },
                        { "DateToNext", dateTo.Date.AddDays(1) },
                        { "AuthorityCodes", authorityCodes },
                        { "AllLocations", locationCodes == null || locationCodes.Count == 0 },
                        { "LocationCodes", locationCodes ?? new List<int>() }
                    })
                .ToList();
            // The denominator adds referred and exported counts over all rows, so a correspondence
            // exported by one listed authority and referred to another counts twice. E.g. 20
            // referred plus 10 exported out of a total of 120 gives 30 * 100 / 120 = 25. A zero
            // total gives every row 0 instead of dividing by zero.
            var total = rows.Sum(p => p.TransactionsCount + p.TransactionsExportCount);
            foreach (var row in rows)
            {
                // Rows carry back the period as passed, including its time of day, not the
                // truncated bounds used in the query.
                row.DateFrom = dateFrom;
                row.DateTo = dateTo;
                row.TransactionsPercentage = total == 0 ? 0 : Math.Round((decimal)(row.TransactionsCount + row.TransactionsExportCount) * 100 / total, 2);
            }
            return rows;
        }

        /// <summary>
        /// The correspondences that match the search, newest first, each with its exporting authority,
        /// the authorities it still waits a reply from, its location and status: at the locations given, with
        /// the serial, status, external flag and date range when given, pending on one of the
        /// authorities in SrchOnAuthorityPending and exported by one in SrchAuthorityCodeList when
        /// those are given.
        /// </summary>
        public List<TransactionModel> GetTransactionsTrackingReport(TransactionSearch search)
        {
            // Null entries are dropped. A null or empty list becomes an empty one, which turns its
            // filter off through AnyPending or AnyExporter.
            var pendingOn = search.SrchOnAuthorityPending?.Where(p => p.HasValue).Select(p => p.Value).ToList() ?? new List<int>();
            var exportedBy = search.SrchAuthorityCodeList?.Where(p => p.HasValue).Select(p => p.Value).ToList() ?? new List<int>();
            var locations = search.srchUserLocations ?? new List<int>();
            // Only the literal 1 or 0 is spliced into the CASE expressions, choosing Arabic or
            // default names for the exporter, location and status.
            string arabic = LanguageId == Languages.Arabic ? "1" : "0";
            // Unlike the statistics, the date range here tests TransactionDate, with the end moved
            // to the next midnight so the whole last day is included. Each null search value turns
            // its own condition off. The LEFT JOINs keep correspondences lacking an exporter,
            // location or status, with null names. The pending filter matches when at least one
            // listed authority still owes a needed reply. Date ties are ordered by code, so the
            // order is stable.
            var transactions = DapperDataLayer.Query<TransactionModel>(ConnectionString,
                    "SELECT t.[TransactionCode], t.[TransactionEncode], t.[TransactionDate], t.[Subject], ISNULL(t.[ReferralDate], t.[TransactionDate]) AS [ReferralDate], " +
                    "CASE WHEN " + arabic + " = 1 THEN ea.[Arabic_Name] ELSE ea.[Name] END AS [AuthorityName], " +
                    "CASE WHEN " + arabic + " = 1 THEN l.[Arabic_Name] ELSE l.[Name] END AS [LocationName], " +
                    "CASE WHEN " + arabic + " = 1 THEN s.[Arabic_Name] ELSE s.[Name] END AS [TransactionStatusName] " +
                    "FROM [dbo].[AC_Transaction] t " +
                    "LEFT JOIN [dbo].[AC_Authority] ea ON ea.[AuthorityCode] = t.[AuthorityCode] " +
                    "LEFT JOIN [dbo].[Location] l ON l.[LocationCode] = t.[LocationCode] " +
                    "LEFT JOIN [dbo].[AC_TransactionStatus] s ON s.[TransactionStatusCode] = t.[TransactionStatusCode] " +
                    "WHERE (@AllLocations = 1 OR t.[LocationCode] IN @Locations) " +
                    "AND (@Serial IS NULL OR t.[TransactionSerial] = @Serial) " +
                    "AND (@StatusCode IS NULL OR t.[TransactionStatusCode] = @StatusCode) " +
                    "AND (@IsExternal IS NULL OR t.[IsExternal] = @IsExternal) " +
                    "AND (@DateFrom IS NULL OR t.[TransactionDate] >= @DateFrom) " +
                    "AND (@DateTo IS NULL OR t.[TransactionDate] < @DateTo) " +
                    "AND (@AnyPending = 1 OR EXISTS (SELECT 1 FROM [dbo].[AC_TransactionAuthority] ta WHERE ta.[TransactionCode] = t.[TransactionCode] AND ta.[NeedReply] = 1 AND ta.[SentReply] = 0 AND ta.[AuthorityCode] IN @PendingOn)) " +
                    "AND (@AnyExporter = 1 OR t.[AuthorityCode] IN @ExportedBy) " +
                    "ORDER BY t.[TransactionDate] DESC, t.[TransactionCode] DESC",
                    new Dictionary<string, object>
                    {
                        { "AllLocations", locations.Count == 0 },
                        { "Locations", locations },
                        { "Serial", search.SrchTransactionSerial },
                        { "StatusCode", search.SrchTransactionStatusCode },
                        { "IsExternal", search.SrchIsExternal },
                        { "DateFrom", search.SrchTransactionDate?.Date },
                        { "DateTo", search.SrchToTransactionDate?.Date.AddDays(1) },
                        { "AnyPending", pendingOn.Count == 0 },
                        { "PendingOn", pendingOn },
                        { "AnyExporter", exportedBy.Count == 0 },
                        { "ExportedBy", exportedBy }
                    })
                .ToList();
            // With no matches the pending-authority query is skipped, which also avoids sending an
            // empty code list.
            if (transactions.Count == 0)
            {
                return transactions;
            }
            // Only referrals that need a reply not yet sent are read. Ordering by
            // TransactionAuthorityCode keeps each correspondence's names in referral order, and
            // the lookup groups them by correspondence.
            var pending = DapperDataLayer.Query<(int TransactionCode, string AuthorityName)>(ConnectionString,
                    "SELECT ta.[TransactionCode], " + AuthorityNameColumn + " AS [AuthorityName] FROM [dbo].[AC_TransactionAuthority] ta " +
                    "INNER JOIN [dbo].[AC_Authority] a ON a.[AuthorityCode] = ta.[AuthorityCode] " +
                    "WHERE ta.[TransactionCode] IN @TransactionCodes AND ta.[NeedReply] = 1 AND ta.[SentReply] = 0 ORDER BY ta.[TransactionAuthorityCode]",
                    new Dictionary<string, object> { { "TransactionCodes", transactions.Select(p => p.TransactionCode).ToList() } })
                .ToLookup(p => p.TransactionCode, p => p.AuthorityName);
            foreach (var transaction in transactions)
            {
                // A lookup returns an empty sequence for an absent key, so a correspondence owing
                // nothing gets an empty string; two pending authorities give their names joined by
                // a comma and a space. A null TransactionCode looks up 0.
                transaction.PendingAuthorityName = string.Join(", ", pending[transaction.TransactionCode.GetValueOrDefault()]);
            }
            return transactions;
        }

        /// <summary>
        /// For each authority (of those given, at the locations given when any): its name and the
        /// number of correspondences referred to it in each month of the year.
        /// </summary>
        private List<KeyValuePair<(int Code, string Name), Dictionary<int, int>>> GetMonthCounts(List<int> authorityCodes, int year, List<int> locationCodes)
        {
            // Both joins are LEFT JOINs and the year test sits in the join, so an authority with
            // no referrals that year keeps a row with a null Month. COUNT of TransactionCode skips
            // the missing correspondence, so that row's Count is 0. Grouping by authority and
            // month means each month appears at most once per authority.
            var rows = DapperDataLayer.Query<(int AuthorityCode, string AuthorityName, int? Month, int Count)>(ConnectionString,
                    "SELECT a.[AuthorityCode], " + AuthorityNameColumn + " AS [AuthorityName], MONTH(ISNULL(t.[ReferralDate], t.[TransactionDate])) AS [Month], COUNT(t.[TransactionCode]) AS [Count] " +
                    "FROM [dbo].[AC_Authority] a " +
                    "LEFT JOIN [dbo].[AC_TransactionAuthority] ta ON ta.[AuthorityCode] = a.[AuthorityCode] " +
                    "LEFT JOIN [dbo].[AC_Transaction] t ON t.[TransactionCode] = ta.[TransactionCode] AND YEAR(ISNULL(t.[ReferralDate], t.[TransactionDate])) = @Year " +
                    "WHERE a.[AuthorityCode] IN @AuthorityCodes AND (@AllLocations = 1 OR a.[LocationCode] IN @LocationCodes) " +
                    "GROUP BY a.[AuthorityCode], " + AuthorityNameColumn + ", MONTH(ISNULL(t.[ReferralDate], t.[TransactionDate])) " +
                    "ORDER BY a.[AuthorityCode]",
                    new Dictionary<string, object>
                    {
                        { "Year", year },
                        { "AuthorityCodes", authorityCodes },
                        { "AllLocations", locationCodes == null || locationCodes.Count == 0 },
                        { "LocationCodes", locationCodes ?? new List<int>() }
                    })
                .ToList();
            // Rows collapse to one entry per authority, keeping the query's AuthorityCode order.
            // Null-month rows are dropped, leaving an empty dictionary for an authority without
            // referrals that year.
            return rows.GroupBy(p => (p.AuthorityCode, p.AuthorityName))
                .Select(g => new KeyValuePair<(int Code, string Name), Dictionary<int, int>>(g.Key,
                    g.Where(p => p.Month.HasValue).ToDictionary(p => p.Month.Value, p => p.Count)))
                .ToList();
        }

        /// <summary>
        /// Invariant culture keeps a point as the decimal separator even when the language is
        /// Arabic; zero months give "0" rather than dividing by zero.
        /// </summary>
        private static string Average(int total, int months)
        {
            return months == 0 ? "0" : Math.Round((decimal)total / months, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Stores and reads the nomination rounds of each candidacy type in the CandidacySetup table,
 * joined with CandidacyType for the type's name in the user's language. Every read goes through
 * Query, which adds a WHERE fragment to the shared Select text and applies one fixed order.
 * ValidateSave is separate from Add and Edit, so a caller has to run it before saving to keep
 * rounds of one type from clashing. Add, Edit and Delete report their outcome through
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The nomination rounds of the candidacy types (CandidacySetup).
    /// </summary>
    public class CandidacySetupRepository : BaseRepository
    {
        /// <summary>
        /// The AnnualMonthly value that marks a monthly round. ValidateSave treats any other value
        /// as a yearly round.
        /// </summary>
        private const int Monthly = 1;

        public CandidacySetupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// This is rebuilt on each use, so the name column follows LanguageId at call time. The
        /// trailing space lets Query append "WHERE" directly.
        /// </summary>
        private string Select =>
            "SELECT s.[CandidacySetupCode], s.[CandidacyTypeCode], t." + (LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]") + " AS [CandidacyTypeName], " +
            "s.[Year], s.[AnnualMonthly], s.[FromMonth], s.[ToMonth], s.[FromDate], s.[ToDate] " +
            "FROM [dbo].[CandidacySetup] s INNER JOIN [dbo].[CandidacyType] t ON t.[CandidacyTypeCode] = s.[CandidacyTypeCode] ";

        public List<CandidacySetupModel> GetAll()
        {
            // The "1 = 1" fragment lets this read every round through the same WHERE-building path
            // as the filtered reads.
            return Query("1 = 1", new Dictionary<string, object>());
        }

        public CandidacySetupModel GetById(int candidacySetupCode)
        {
            return Query("s.[CandidacySetupCode] = @CandidacySetupCode", new Dictionary<string, object> { { "CandidacySetupCode", candidacySetupCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Every round of the candidacy type.
        /// </summary>
        public List<CandidacySetupModel> GetCandidacySetup(int candidacyTypeCode)
        {
            return Query("s.[CandidacyTypeCode] = @CandidacyTypeCode", new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode } });
        }

        /// <summary>
        /// The rounds of the candidacy type still open for nominations (ToDate not passed).
        /// </summary>
        public List<CandidacySetupModel> GetAvailableCandidacySetup(int candidacyTypeCode)
        {
            return Query("s.[CandidacyTypeCode] = @CandidacyTypeCode AND s.[ToDate] >= @Today",
                new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode }, { "Today", DateTime.Today } });
        }

        /// <summary>
        /// The rounds of the candidacy type in the year.
        /// </summary>
        public List<CandidacySetupModel> GetCandidacySetupSortByYear(int? year, int candidacyTypeCode)
        {
            return Query("s.[CandidacyTypeCode] = @CandidacyTypeCode AND s.[Year] = @Year",
                new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode }, { "Year", year } });
        }

        /// <summary>
        /// The last day of nominations of the round; DateTime.MinValue for an unknown round.
        /// </summary>
        public DateTime GetToDateFromCandidacySetup(int candidacySetupCode)
        {
            // An unknown round gives a null model, which becomes the MinValue fallback.
            return GetById(candidacySetupCode)?.ToDate ?? DateTime.MinValue;
        }

        /// <summary>
        /// The candidacy type of the round; 0 for an unknown round.
        /// </summary>
        public int GetTypeForCandidacySetup(int candidacySetupCode)
        {
            return GetById(candidacySetupCode)?.CandidacyTypeCode ?? 0;
        }

        /// <summary>
        /// -1 when another round of the same type covers the same time: for a yearly round any
        /// round of that year, for a monthly round a yearly round of that year or a monthly one
        /// whose months overlap; else 1.
        /// </summary>
        public int ValidateSave(CandidacySetupModel model)
        {
            // These are the rounds of the same type and year. The round's own code is left out, so
            // an edit is not compared with its stored copy.
            var others = Query("s.[CandidacyTypeCode] = @CandidacyTypeCode AND s.[Year] = @Year",
                    new Dictionary<string, object> { { "CandidacyTypeCode", model.CandidacyTypeCode }, { "Year", model.Year } })
                .Where(p => p.CandidacySetupCode != model.CandidacySetupCode);
            // Take a monthly round for months 3 to 5. A stored monthly round for months 5 to 8
            // clashes, because 5 <= 5 and 3 <= 8. A round for months 6 to 8 does not, because 6 <=
            // 5 is false. A yearly round of the same year always clashes.
            bool overlaps = model.AnnualMonthly != Monthly
                ? others.Any()
                : others.Any(p => p.AnnualMonthly != Monthly || (p.FromMonth <= model.ToMonth && model.FromMonth <= p.ToMonth));
            return overlaps ? -1 : 1;
        }

        public void Add(CandidacySetupModel model)
        {
            // SCOPE_IDENTITY in the same batch returns the identity this insert created, and that
            // code is written back onto the caller's model.
            model.CandidacySetupCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[CandidacySetup] ([CandidacyTypeCode], [Year], [AnnualMonthly], [FromMonth], [ToMonth], [FromDate], [ToDate]) " +
                "VALUES (@CandidacyTypeCode, @Year, @AnnualMonthly, @FromMonth, @ToMonth, @FromDate, @ToDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                Parameters(model));
            // This reports 1 or 0, not the new code. The caller reads the new code from the model.
            OperationResult = model.CandidacySetupCode > 0 ? 1 : 0;
        }

        public void Edit(CandidacySetupModel model)
        {
            // OperationResult is the count Execute returns, so an unknown round code gives 0.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[CandidacySetup] SET [CandidacyTypeCode] = @CandidacyTypeCode, [Year] = @Year, [AnnualMonthly] = @AnnualMonthly, " +
                "[FromMonth] = @FromMonth, [ToMonth] = @ToMonth, [FromDate] = @FromDate, [ToDate] = @ToDate WHERE [CandidacySetupCode] = @CandidacySetupCode",
                Parameters(model));
        }

        public void Delete(int candidacySetupCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[CandidacySetup] WHERE [CandidacySetupCode] = @CandidacySetupCode",
                new Dictionary<string, object> { { "CandidacySetupCode", candidacySetupCode } });
        }

        /// <summary>
        /// The where text is pasted into the SQL, so its values must come from the parameters
        /// dictionary. Rows are sorted newest year first, then by start month and code.
        /// </summary>
        private List<CandidacySetupModel> Query(string where, Dictionary<string, object> parameters)
        {
            return DapperDataLayer.Query<CandidacySetupModel>(ConnectionString,
                    Select + "WHERE " + where + " ORDER BY s.[Year] DESC, s.[FromMonth], s.[CandidacySetupCode]", parameters)
                .ToList();
        }

        private static Dictionary<string, object> Parameters(CandidacySetupModel model)
        {
            return new Dictionary<string, object>
            {
                { "CandidacySetupCode", model.CandidacySetupCode },
                { "CandidacyTypeCode", model.CandidacyTypeCode },
                { "Year", model.Year },
                { "AnnualMonthly", model.AnnualMonthly },
                { "FromMonth", model.FromMonth },
                { "ToMonth", model.ToMonth },
                { "FromDate", model.FromDate },
                { "ToDate", model.ToDate }
            };
        }
    }
}

/*
 * Keeps ExchangeRate rows with Dapper and joins Currency to show a localized currency name. Add
 * and Edit first ask IsDuplicate whether another row has the same currency and day, and write only
 * when none does. Dates are cut to .Date before checking and saving, so two times on one day count
 * as the same day. GetLastDate compares the latest stored rate date with the local clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The rates of the branch's currencies (table ExchangeRate), one a currency and date: a second
    /// rate for the same currency and date is refused (OperationResult -1).
    /// </summary>
    public class ExchangeRateRepository : BaseRepository
    {
        private const string Select =
            "SELECT r.[ExchangeRateId], r.[CurrencyCode], r.[RateDate], r.[Rate], r.[CreatedBy], r.[CreationDate], r.[ModifiedBy], r.[ModificationDate], " +
            "CASE WHEN @Arabic = 1 THEN c.[Arabic_Name] ELSE c.[Name] END AS [CurrencyName] " +
            "FROM [dbo].[ExchangeRate] r INNER JOIN [dbo].[Currency] c ON c.[CurrencyCode] = r.[CurrencyCode]";

        public ExchangeRateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public PagingResult<ExchangeRateModel> GetAll(QuickSearchModel search, PagingRequest pagingRequest)
        {
            // All rates are loaded, newest date first, then filtered and paged in memory.
            var rates = DapperDataLayer.Query<ExchangeRateModel>(ConnectionString, Select + " ORDER BY r.[RateDate] DESC", Arabic()).AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Matching is an in-memory substring test on the currency name and is
                // case-sensitive. A null name is read as empty, so it never throws.
                rates = rates.Where(p => (p.CurrencyName ?? "").Contains(search.SrchQuickSearch));
            }
            return rates.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Null when no rate has this id.
        /// </summary>
        public ExchangeRateModel GetById(int exchangeRateId)
        {
            var parameters = Arabic();
            parameters.Add("ExchangeRateId", exchangeRateId);
            return DapperDataLayer.Query<ExchangeRateModel>(ConnectionString, Select + " WHERE r.[ExchangeRateId] = @ExchangeRateId", parameters).FirstOrDefault();
        }

        public void Add(ExchangeRateModel model)
        {
            // -1 tells the caller the rate was refused, which a 0 row count would not.
            if (IsDuplicate(model))
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[ExchangeRate] ([CurrencyCode], [RateDate], [Rate], [CreatedBy], [CreationDate]) VALUES (@CurrencyCode, @RateDate, @Rate, @CreatedBy, @CreationDate)",
                new Dictionary<string, object>
                {
                    { "CurrencyCode", model.CurrencyCode }, { "RateDate", model.RateDate.Date }, { "Rate", model.Rate },
                    { "CreatedBy", model.CreatedBy }, { "CreationDate", model.CreationDate }
                });
        }

        public void Edit(ExchangeRateModel model)
        {
            // When editing, IsDuplicate skips the row's own id, so saving a rate without changing
            // its day is not refused.
            if (IsDuplicate(model))
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[ExchangeRate] SET [CurrencyCode] = @CurrencyCode, [RateDate] = @RateDate, [Rate] = @Rate, [ModifiedBy] = @ModifiedBy, [ModificationDate] = @ModificationDate WHERE [ExchangeRateId] = @ExchangeRateId",
                new Dictionary<string, object>
                {
                    { "ExchangeRateId", model.ExchangeRateId }, { "CurrencyCode", model.CurrencyCode }, { "RateDate", model.RateDate.Date },
                    { "Rate", model.Rate }, { "ModifiedBy", model.ModifiedBy }, { "ModificationDate", model.ModificationDate }
                });
        }

        public void Delete(int exchangeRateId)
        {
            // OperationResult is 0 when no rate has the id.
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[ExchangeRate] WHERE [ExchangeRateId] = @ExchangeRateId",
                new Dictionary<string, object> { { "ExchangeRateId", exchangeRateId } });
        }

        /// <summary>
        /// The date of the currency's latest rate (today when it has none); currentTimeError is set
        /// when that date lies after today, that is when the machine's clock is behind the rates.
        /// </summary>
        public DateTime GetLastDate(int currencyCode, out bool currentTimeError)
        {
            // MAX gives NULL when the currency has no rates, which arrives as a null DateTime?.
            var lastDate = DapperDataLayer.ExecuteScalar<DateTime?>(ConnectionString,
                "SELECT MAX([RateDate]) FROM [dbo].[ExchangeRate] WHERE [CurrencyCode] = @CurrencyCode",
                new Dictionary<string, object> { { "CurrencyCode", currencyCode } });
            // For example, if the latest rate is dated tomorrow, the flag is true and tomorrow is
            // still returned.
            currentTimeError = lastDate.HasValue && lastDate.Value.Date > DateTime.Now.Date;
            return lastDate ?? DateTime.Now.Date;
        }

        private bool IsDuplicate(ExchangeRateModel model)
        {
            // ISNULL(@ExchangeRateId, 0) lets a new rate with no id compare against 0, so every
            // row with a nonzero id counts. For example, editing id 10 to currency 3 on a day
            // where id 12 already holds currency 3 gives a count of 1, which is refused.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[ExchangeRate] WHERE [CurrencyCode] = @CurrencyCode AND [RateDate] = @RateDate AND [ExchangeRateId] <> ISNULL(@ExchangeRateId, 0)",
                new Dictionary<string, object> { { "CurrencyCode", model.CurrencyCode }, { "RateDate", model.RateDate.Date }, { "ExchangeRateId", model.ExchangeRateId } }) > 0;
        }

        private Dictionary<string, object> Arabic()
        {
            // A new dictionary per call, so GetById can add its key safely.
            return new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } };
        }
    }
}

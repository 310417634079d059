/*
 * Keeps the Currency table's rows in step with the models: reads, pages, adds, edits and deletes.
 * Queries run through DapperDataLayer on the repository's ConnectionString. Each write sets the
 * inherited OperationResult, so callers read it after the call returns. Add and Edit build their
 * parameters with the same helper. A new row can take its code from GetMaxCurrencyCode.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The branch's currencies (table Currency). Code 0 is the default (local) currency; a
    /// currency that exchange rates refer to is not deleted (OperationResult -1).
    /// </summary>
    public class CurrencyRepository : BaseRepository
    {
        /// <summary>
        /// Shared by GetCurrencies and GetById, so both fill the same model fields.
        /// </summary>
        private const string Columns = "[CurrencyCode], [Serial], [Name], [Arabic_Name]";

        public CurrencyRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public PagingResult<CurrencyModel> GetAll(QuickSearchModel search, PagingRequest pagingRequest)
        {
            // Every currency is read first, then filtered and paged in memory. The quick search
            // matches the name, the Arabic name or the serial, but not the code; a null text
            // counts as empty.
            var currencies = GetCurrencies().AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                currencies = currencies.Where(p => (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch) || (p.Serial ?? "").Contains(search.SrchQuickSearch));
            }
            return currencies.ToPagingResult(pagingRequest);
        }

        public List<CurrencyModel> GetCurrencies()
        {
            return DapperDataLayer.Query<CurrencyModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[Currency] ORDER BY [CurrencyCode]").ToList();
        }

        /// <summary>
        /// The foreign currencies: every currency but the default one (code 0).
        /// </summary>
        public List<CurrencyModel> GetCurrenciesWithOutDefault()
        {
            // The exclusion happens in memory after the full read, so the default currency is
            // dropped even though the query returns it.
            return GetCurrencies().Where(p => p.CurrencyCode != 0).ToList();
        }

        /// <summary>
        /// Null when no currency has this code.
        /// </summary>
        public CurrencyModel GetById(int currencyCode)
        {
            return DapperDataLayer.Query<CurrencyModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[Currency] WHERE [CurrencyCode] = @CurrencyCode",
                new Dictionary<string, object> { { "CurrencyCode", currencyCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The code a new currency is offered: one above the highest in use (0 when there is none).
        /// </summary>
        public byte GetMaxCurrencyCode()
        {
            // MAX over an empty table is NULL, so ISNULL gives 0 for the first currency. If the
            // highest code is 4, the result is 5.
            return (byte)DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT ISNULL(MAX([CurrencyCode]) + 1, 0) FROM [dbo].[Currency]", new Dictionary<string, object>());
        }

        public bool CurrencyCodeIsExist(int currencyCode)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[Currency] WHERE [CurrencyCode] = @CurrencyCode",
                new Dictionary<string, object> { { "CurrencyCode", currencyCode } }) > 0;
        }

        /// <summary>
        /// Adds the currency under its code (the next free one when none is given) and returns the code.
        /// </summary>
        public int Add(CurrencyModel model)
        {
            // An explicit code is kept as given, including 0. Only a missing code is replaced by
            // the next one above the highest. OperationResult is the number of rows inserted.
            int code = model.CurrencyCode ?? GetMaxCurrencyCode();
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[Currency] ([CurrencyCode], [Serial], [Name], [Arabic_Name]) VALUES (@CurrencyCode, @Serial, @Name, @Arabic_Name)",
                Parameters(model, code));
            return code;
        }

        public void Edit(CurrencyModel model)
        {
            // A null CurrencyCode becomes 0 through GetValueOrDefault, so the update then targets
            // the default currency.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Currency] SET [Serial] = @Serial, [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [CurrencyCode] = @CurrencyCode",
                Parameters(model, model.CurrencyCode.GetValueOrDefault()));
        }

        public void Delete(int currencyCode)
        {
            var key = new Dictionary<string, object> { { "CurrencyCode", currencyCode } };
            // Exchange rates that refer to this currency block the delete. OperationResult then
            // holds ReferenceToChildRecords; otherwise it holds the number of rows deleted.
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[ExchangeRate] WHERE [CurrencyCode] = @CurrencyCode", key) > 0)
            {
                OperationResult = (int)BLL.Base.OperationResult.ReferenceToChildRecords;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Currency] WHERE [CurrencyCode] = @CurrencyCode", key);
        }

        /// <summary>
        /// The code is passed in separately because Add may have chosen it, rather than taking it
        /// from the model.
        /// </summary>
        private static Dictionary<string, object> Parameters(CurrencyModel model, int code)
        {
            return new Dictionary<string, object>
            {
                { "CurrencyCode", code },
                { "Serial", model.Serial },
                { "Name", model.Name },
                { "Arabic_Name", model.Arabic_Name }
            };
        }
    }
}

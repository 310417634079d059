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
    /// The countries of the branch database (table Country).
    /// </summary>
    public class CountryRepository : BaseRepository
    {
        public CountryRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The countries for a drop-down, named in the user's language (both names given).
        /// </summary>
        public List<LookupModel> GetCountries()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [CountryCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[Country] ORDER BY [CountryCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The countries' codes, each with its names, for looking a country up by its code.
        /// </summary>
        public List<LookupModel> GetCountriesKeys()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [CountryCode] AS [LookupCode], CAST([CountryCode] AS nvarchar(20)) AS [LookUpCodeStr], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[Country] ORDER BY [CountryCode]")
                   .ToList();
        }

        /// <summary>
        /// A page of the countries; a quick search matches the code or either name.
        /// </summary>
        public PagingResult<CountryModel> GetAll(QuickSearchModel search, PagingRequest pagingRequest)
        {
            var countries = DapperDataLayer.Query<CountryModel>(ConnectionString,
                "SELECT [CountryCode], [Name], [Arabic_Name] FROM [dbo].[Country] ORDER BY [CountryCode]").AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                countries = countries.Where(p => p.CountryCode.ToString().Contains(search.SrchQuickSearch) || (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch));
            }
            return countries.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The country with this code, or null.
        /// </summary>
        public CountryModel GetById(int countryCode)
        {
            return DapperDataLayer.Query<CountryModel>(ConnectionString,
                "SELECT [CountryCode], [Name], [Arabic_Name] FROM [dbo].[Country] WHERE [CountryCode] = @CountryCode",
                new Dictionary<string, object> { { "CountryCode", countryCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Adds the country and returns its new code; OperationResult is the rows written.
        /// </summary>
        public int Add(CountryModel model)
        {
            int countryCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[Country] ([Name], [Arabic_Name]) VALUES (@Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            OperationResult = countryCode > 0 ? 1 : 0;
            return countryCode;
        }

        /// <summary>
        /// Changes the country's names; OperationResult is the rows written.
        /// </summary>
        public void Edit(CountryModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Country] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [CountryCode] = @CountryCode",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "CountryCode", model.CountryCode } });
        }

        /// <summary>
        /// Deletes the country; a country that cities belong to is kept (OperationResult -1), else
        /// OperationResult is the rows deleted.
        /// </summary>
        public void Delete(int countryCode)
        {
            var parameters = new Dictionary<string, object> { { "CountryCode", countryCode } };
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[Cities] WHERE [CountryCode] = @CountryCode", parameters) > 0)
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Country] WHERE [CountryCode] = @CountryCode", parameters);
        }
    }
}

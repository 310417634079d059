/*
 * Manages candidacy types in the CandidacyType table and the penalty categories linked to each
 * type through CandidacyTypePenalty. Full models are read with the fixed Columns list. The look-up
 * reads instead alias code and names to LookupCode, LookupName and LookupNameAr, and sort by the
 * name column of the user's language. Writes report through OperationResult, and a delete removes
 * a type's penalty links before the type itself.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The kinds of candidacy (CandidacyType) and the penalty categories that keep an employee from
    /// being nominated for one (CandidacyTypePenalty).
    /// </summary>
    public class CandidacyTypeRepository : BaseRepository
    {
        private const string Columns = "[CandidacyTypeCode], [Name], [Arabic_Name]";

        public CandidacyTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// This picks the column that the look-up lists sort by, following LanguageId on each call.
        /// Both names are still returned.
        /// </summary>
        private string DisplayName => LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]";

        public List<CandidacyTypeModel> GetAll()
        {
            return DapperDataLayer.Query<CandidacyTypeModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[CandidacyType] ORDER BY [CandidacyTypeCode]").ToList();
        }

        public CandidacyTypeModel GetById(int candidacyTypeCode)
        {
            return DapperDataLayer.Query<CandidacyTypeModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[CandidacyType] WHERE [CandidacyTypeCode] = @CandidacyTypeCode",
                    new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The penalty categories that keep an employee from the candidacy type; none without a type.
        /// </summary>
        public List<LookupModel> GetCandidacyTypePenalty(int? candidacyTypeCode)
        {
            // Without a type the method returns an empty list and does not query the database.
            if (!candidacyTypeCode.HasValue)
            {
                return new List<LookupModel>();
            }
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                    "SELECT c.[PenaltyCategoryCode] AS [LookupCode], c.[Name] AS [LookupName], c.[Arabic_Name] AS [LookupNameAr] " +
                    "FROM [dbo].[CandidacyTypePenalty] p INNER JOIN [dbo].[PenaltyCategories] c ON c.[PenaltyCategoryCode] = p.[PenaltyCategoryCode] " +
                    "WHERE p.[CandidacyTypeCode] = @CandidacyTypeCode ORDER BY c.[PenaltyCategoryCode]",
                    new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode.Value } })
                .ToList();
        }

        /// <summary>
        /// Every candidacy type as a look-up list (code and names).
        /// </summary>
        public List<LookupModel> GetCandidacyType()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [CandidacyTypeCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[CandidacyType] ORDER BY " + DisplayName).ToList();
        }

        /// <summary>
        /// The candidacy types open for nominations now: those with a candidacy setup that has not ended.
        /// </summary>
        public List<LookupModel> GetCandidatesTypes()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT t.[CandidacyTypeCode] AS [LookupCode], t.[Name] AS [LookupName], t.[Arabic_Name] AS [LookupNameAr] FROM [dbo].[CandidacyType] t " +
                "WHERE EXISTS (SELECT 1 FROM [dbo].[CandidacySetup] s WHERE s.[CandidacyTypeCode] = t.[CandidacyTypeCode] AND s.[ToDate] >= CAST(GETDATE() AS date)) " +
                "ORDER BY t." + DisplayName).ToList();
        }

        public void Add(CandidacyTypeModel model)
        {
            // The identity made by this insert is written back onto the model.
            model.CandidacyTypeCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[CandidacyType] ([Name], [Arabic_Name]) VALUES (@Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            // The result is 1 or 0, not the new code.
            OperationResult = model.CandidacyTypeCode > 0 ? 1 : 0;
        }

        public void Edit(CandidacyTypeModel model)
        {
            // OperationResult is whatever Execute returns, so a type code that matches no row
            // gives 0.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[CandidacyType] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [CandidacyTypeCode] = @CandidacyTypeCode",
                new Dictionary<string, object> { { "CandidacyTypeCode", model.CandidacyTypeCode }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
        }

        public void Delete(int candidacyTypeCode)
        {
            // Both deletes run in one batch. The penalty links go first, so no
            // CandidacyTypePenalty row is left pointing at the removed type. OperationResult is
            // whatever Execute returns for this batch.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[CandidacyTypePenalty] WHERE [CandidacyTypeCode] = @CandidacyTypeCode; " +
                "DELETE FROM [dbo].[CandidacyType] WHERE [CandidacyTypeCode] = @CandidacyTypeCode",
                new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode } });
        }
    }
}

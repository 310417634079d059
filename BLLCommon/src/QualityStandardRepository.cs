/*
 * Reads and writes quality standards with plain SQL through DapperDataLayer, and both reads select
 * the same three columns. Each write leaves its outcome in OperationResult.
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
    /// The quality standards (QualityStandard) candidates are rated on.
    /// </summary>
    public class QualityStandardRepository : BaseRepository
    {
        /// <summary>
        /// GetAll and GetById share this, so both fill the same model fields.
        /// </summary>
        private const string Columns = "[QualityStandardCode], [Name], [Arabic_Name]";

        public QualityStandardRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every standard, ordered by the name in the current language.
        /// </summary>
        public List<QualityStandardModel> GetAll()
        {
            // The sort column is picked from LanguageId, so Arabic sorts by Arabic_Name and any
            // other language by Name. Only these fixed column names are joined into the SQL.
            return DapperDataLayer.Query<QualityStandardModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[QualityStandard] ORDER BY " + (LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]")).ToList();
        }

        /// <summary>
        /// The standard with the code; null when there is none.
        /// </summary>
        public QualityStandardModel GetById(int qualityStandardCode)
        {
            return DapperDataLayer.Query<QualityStandardModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[QualityStandard] WHERE [QualityStandardCode] = @QualityStandardCode",
                    new Dictionary<string, object> { { "QualityStandardCode", qualityStandardCode } })
                .FirstOrDefault();
        }

        public void Add(QualityStandardModel model)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the code read back is the new
            // row's. It is written into the model for the caller.
            model.QualityStandardCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[QualityStandard] ([Name], [Arabic_Name]) VALUES (@Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            // Reports one row for a positive new code and zero otherwise.
            OperationResult = model.QualityStandardCode > 0 ? 1 : 0;
        }

        public void Edit(QualityStandardModel model)
        {
            // OperationResult is the number of rows updated, or 0 when no standard has the code.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[QualityStandard] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [QualityStandardCode] = @QualityStandardCode",
                new Dictionary<string, object> { { "QualityStandardCode", model.QualityStandardCode }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
        }

        public void Delete(int qualityStandardCode)
        {
            // OperationResult is likewise the number of rows deleted, or 0 for an unknown code.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[QualityStandard] WHERE [QualityStandardCode] = @QualityStandardCode",
                new Dictionary<string, object> { { "QualityStandardCode", qualityStandardCode } });
        }
    }
}

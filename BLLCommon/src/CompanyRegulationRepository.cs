/*
 * Stores the company's regulation documents in the CompanyRegulation table. The table's columns
 * are aliased to the model's names: SecurityUserCode becomes CreatedBy and Name becomes FilePath.
 * Add and Edit first call IsDuplicate with the same parameter set used to save, and refuse to save
 * a file path another document already holds. They report -1 for a refused save and a non-negative
 * value otherwise.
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
    /// The company's regulation documents (CompanyRegulation): the file, who published it and when.
    /// A file name may be published once only.
    /// </summary>
    public class CompanyRegulationRepository : BaseRepository
    {
        /// <summary>
        /// The aliases map the stored columns onto the model properties CreatedBy and FilePath.
        /// </summary>
        private const string Columns = "[CompanyRegulationCode], [SecurityUserCode] AS [CreatedBy], [CreationDate], [Name] AS [FilePath]";

        public CompanyRegulationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<CompanyRegulationModel> GetAll()
        {
            return DapperDataLayer.Query<CompanyRegulationModel>(ConnectionString,
                $"SELECT {Columns} FROM [dbo].[CompanyRegulation] ORDER BY [CreationDate] DESC").ToList();
        }

        public CompanyRegulationModel GetById(int code)
        {
            return DapperDataLayer.Query<CompanyRegulationModel>(ConnectionString,
                    $"SELECT {Columns} FROM [dbo].[CompanyRegulation] WHERE [CompanyRegulationCode] = @Code",
                    new Dictionary<string, object> { { "Code", code } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the new code; OperationResult is -1, and nothing is saved, when the file is
        /// already published.
        /// </summary>
        public int Add(CompanyRegulationModel model)
        {
            if (IsDuplicate(model))
            {
                // -1 sets a refused save apart from a successful one, whose result is the new
                // code.
                OperationResult = -1;
                return 0;
            }
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[CompanyRegulation] ([SecurityUserCode], [CreationDate], [Name]) " +
                "VALUES (@CreatedBy, @CreationDate, @FilePath); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                Parameters(model));
            // On success OperationResult and the return value are both the new identity code.
            OperationResult = code;
            return code;
        }

        /// <summary>
        /// OperationResult is -1, and nothing is saved, when another document has the same file.
        /// </summary>
        public void Edit(CompanyRegulationModel model)
        {
            if (IsDuplicate(model))
            {
                OperationResult = -1;
                return;
            }
            // OperationResult is the count Execute returns, so an unknown code gives 0.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[CompanyRegulation] SET [SecurityUserCode] = @CreatedBy, [CreationDate] = @CreationDate, [Name] = @FilePath " +
                "WHERE [CompanyRegulationCode] = @Code",
                Parameters(model));
        }

        public void Delete(int code)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[CompanyRegulation] WHERE [CompanyRegulationCode] = @Code",
                new Dictionary<string, object> { { "Code", code } });
        }

        private bool IsDuplicate(CompanyRegulationModel model)
        {
            // A null code compares as 0. Say code 7 holds "rules.pdf": editing code 7 with that
            // same path counts 0 rows and saves, while adding "rules.pdf" as a new document counts
            // 1 and is refused.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[CompanyRegulation] WHERE [Name] = @FilePath AND [CompanyRegulationCode] <> ISNULL(@Code, 0)",
                Parameters(model)) > 0;
        }

        private static Dictionary<string, object> Parameters(CompanyRegulationModel model)
        {
            // Add, Edit and IsDuplicate all share this parameter set, named after the model
            // properties the SQL uses.
            return new Dictionary<string, object>
            {
                { "Code", model.CompanyRegulationCode },
                { "CreatedBy", model.CreatedBy },
                { "CreationDate", model.CreationDate },
                { "FilePath", model.FilePath }
            };
        }
    }
}

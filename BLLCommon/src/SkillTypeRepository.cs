/*
 * Reads and writes the SkillType table through DapperDataLayer, with SQL text run against the
 * repository's ConnectionString. Every read adds a DisplayName column, taken from the Arabic or
 * English name according to the language passed to the constructor, and the lists sorted by name
 * use the same column. Add, Edit and Delete report their outcome through the inherited
 * OperationResult, which a caller reads after the call. CheckIfUseInEmployeeSkill is a separate
 * query on EmployeeSkill that a caller can run before Delete.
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
    /// The kinds of skill an employee can be given (SkillType).
    /// </summary>
    public class SkillTypeRepository : BaseRepository
    {
        /// <summary>
        /// Shared by every SELECT so the mapped model fields stay the same; DisplayName is appended
        /// on its own because it changes with the language.
        /// </summary>
        private const string Columns = "[SkillTypeCode], [Name], [Arabic_Name], [CreatedBy], [CreationDate], [ModifiedBy], [ModificationDate]";

        public SkillTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Only Languages.Arabic picks [Arabic_Name]; any other language falls back to [Name]. The
        /// result is a column name, not a value, so it is joined into the SQL text, since a column
        /// can't be passed as a parameter.
        /// </summary>
        private string DisplayName => LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]";

        public List<SkillTypeModel> GetAll()
        {
            // Sorted by code, unlike GetAllDisplyName, which sorts by the name in the site's
            // language.
            return DapperDataLayer.Query<SkillTypeModel>(ConnectionString,
                "SELECT " + Columns + ", " + DisplayName + " AS [DisplayName] FROM [dbo].[SkillType] ORDER BY [SkillTypeCode]").ToList();
        }

        /// <summary>
        /// The skill types by their name in the site's language.
        /// </summary>
        public List<SkillTypeModel> GetAllDisplyName()
        {
            // For Arabic this sorts by [Arabic_Name], otherwise by [Name].
            return DapperDataLayer.Query<SkillTypeModel>(ConnectionString,
                "SELECT " + Columns + ", " + DisplayName + " AS [DisplayName] FROM [dbo].[SkillType] ORDER BY " + DisplayName).ToList();
        }

        /// <summary>
        /// The skill types as a look-up list (code and names) for drop-downs.
        /// </summary>
        public List<LookupModel> GetSkillType()
        {
            // Both names are returned whatever the language; only the sort order follows
            // DisplayName.
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [SkillTypeCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[SkillType] ORDER BY " + DisplayName).ToList();
        }

        public SkillTypeModel GetById(int skillTypeCode)
        {
            // FirstOrDefault gives null when no row has the code.
            return DapperDataLayer.Query<SkillTypeModel>(ConnectionString,
                    "SELECT " + Columns + ", " + DisplayName + " AS [DisplayName] FROM [dbo].[SkillType] WHERE [SkillTypeCode] = @SkillTypeCode",
                    new Dictionary<string, object> { { "SkillTypeCode", skillTypeCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Adds the skill type and returns its code; OperationResult is 1 when it was added.
        /// </summary>
        public int Add(SkillTypeModel model)
        {
            // SkillTypeCode is not inserted, so the database generates it. SCOPE_IDENTITY runs in
            // the same batch, so it returns the identity made by this insert. The Modified columns
            // are left unset.
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[SkillType] ([Name], [Arabic_Name], [CreatedBy], [CreationDate]) VALUES (@Name, @Arabic_Name, @CreatedBy, @CreationDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "CreatedBy", model.CreatedBy }, { "CreationDate", model.CreationDate } });
            // For example, a new code of 12 sets 1, and a result of 0 sets 0.
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        public void Edit(SkillTypeModel model)
        {
            // CreatedBy and CreationDate are not touched. OperationResult takes whatever Execute
            // returns, including when no row has the code.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[SkillType] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name, [ModifiedBy] = @ModifiedBy, [ModificationDate] = @ModificationDate WHERE [SkillTypeCode] = @SkillTypeCode",
                new Dictionary<string, object>
                {
                    { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "ModifiedBy", model.ModifiedBy },
                    { "ModificationDate", model.ModificationDate }, { "SkillTypeCode", model.SkillTypeCode }
                });
        }

        public void Delete(int skillTypeCode)
        {
            // Makes no EmployeeSkill check itself; CheckIfUseInEmployeeSkill is the separate test
            // for that.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[SkillType] WHERE [SkillTypeCode] = @SkillTypeCode",
                new Dictionary<string, object> { { "SkillTypeCode", skillTypeCode } });
        }

        /// <summary>
        /// Whether an employee has been given the skill type (it can't be deleted then).
        /// </summary>
        public bool CheckIfUseInEmployeeSkill(int skillTypeCode)
        {
            // One linked row is enough to return true; an unknown code returns false.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[EmployeeSkill] WHERE [SkillTypeCode] = @SkillTypeCode",
                new Dictionary<string, object> { { "SkillTypeCode", skillTypeCode } }) > 0;
        }
    }
}

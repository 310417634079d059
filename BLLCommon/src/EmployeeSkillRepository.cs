/*
 * Reads and writes employees' skills in the EmployeeSkill table, each named through its SkillType
 * row in Arabic or the other language depending on LanguageId. Most reads go through the private
 * Query, which joins SkillType and sorts by skill code, newest first;
 * GetEmployeeSkillByEmployeeCode runs its own query sorted by skill name.
 * ValidateAddEmployeeSkills rejects a second record of the same skill for one employee, and Edit
 * calls it before updating; Add inserts without running it. Write methods leave their outcome in
 * OperationResult.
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
    /// The skills recorded for employees (EmployeeSkill, named after their SkillType).
    /// </summary>
    public class EmployeeSkillRepository : BaseRepository
    {
        public EmployeeSkillRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The employee's skills with their names in the site's language.
        /// </summary>
        public List<EmployeeSkillModel> GetEmployeeSkillByEmployeeCode(int employeeCode)
        {
            // Both the selected name and the sort use the language's column; SkillTypeCode is not
            // read, so it keeps its default on the returned models.
            string name = LanguageId == Languages.Arabic ? "t.[Arabic_Name]" : "t.[Name]";
            return DapperDataLayer.Query<EmployeeSkillModel>(ConnectionString,
                    "SELECT s.[EmployeeSkillCode], s.[EmployeeCode], " + name + " AS [SkillTypeName], s.[CreatedBy], s.[CreationDate], s.[ModifiedBy], s.[ModificationDate] " +
                    "FROM [dbo].[EmployeeSkill] s INNER JOIN [dbo].[SkillType] t ON t.[SkillTypeCode] = s.[SkillTypeCode] " +
                    "WHERE s.[EmployeeCode] = @EmployeeCode ORDER BY " + name,
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                .ToList();
        }

        /// <summary>
        /// The skills the user recorded.
        /// </summary>
        public List<EmployeeSkillModel> GetAllBycurentUser(int securityUserCode)
        {
            // Uses Query, so the user's skills come newest first.
            return Query("s.[CreatedBy] = @CreatedBy", new Dictionary<string, object> { { "CreatedBy", securityUserCode } });
        }

        /// <summary>
        /// The employee's skills that the user recorded, as the audit log keeps them.
        /// </summary>
        public List<EmployeeSkillModel> GetAllEmployeeLog(int createdBy, int employeeCode)
        {
            // Both the recorder and the employee must match.
            return Query("s.[CreatedBy] = @CreatedBy AND s.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "CreatedBy", createdBy }, { "EmployeeCode", employeeCode } });
        }

        /// <summary>
        /// Null when no skill has this code or its SkillType row is missing, since Query uses an
        /// inner join.
        /// </summary>
        public EmployeeSkillModel GetById(int employeeSkillCode)
        {
            return Query("s.[EmployeeSkillCode] = @EmployeeSkillCode", new Dictionary<string, object> { { "EmployeeSkillCode", employeeSkillCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// -1 when the employee has the skill already (in another record than this one), else 1.
        /// </summary>
        public int ValidateAddEmployeeSkills(EmployeeSkillModel model)
        {
            // The record's own row is left out of the count, so an edit that keeps the same skill
            // is not seen as a duplicate; when EmployeeSkillCode is null, every matching row
            // counts.
            int count = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[EmployeeSkill] WHERE [EmployeeCode] = @EmployeeCode AND [SkillTypeCode] = @SkillTypeCode " +
                "AND (@EmployeeSkillCode IS NULL OR [EmployeeSkillCode] <> @EmployeeSkillCode)",
                new Dictionary<string, object> { { "EmployeeCode", model.EmployeeCode }, { "SkillTypeCode", model.SkillTypeCode }, { "EmployeeSkillCode", model.EmployeeSkillCode } });
            return count > 0 ? -1 : 1;
        }

        /// <summary>
        /// Records the skill and returns its code.
        /// </summary>
        public int Add(EmployeeSkillModel model)
        {
            // SCOPE_IDENTITY returns the code the insert just generated. The duplicate check is
            // not run here, only in ValidateAddEmployeeSkills and Edit.
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[EmployeeSkill] ([EmployeeCode], [SkillTypeCode], [CreatedBy], [CreationDate]) " +
                "VALUES (@EmployeeCode, @SkillTypeCode, @CreatedBy, @CreationDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "EmployeeCode", model.EmployeeCode }, { "SkillTypeCode", model.SkillTypeCode }, { "CreatedBy", model.CreatedBy }, { "CreationDate", model.CreationDate } });
            // 1 when a positive code came back, else 0.
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        /// <summary>
        /// Saves the record; OperationResult is -1, and nothing is saved, when the employee has the
        /// skill in another record.
        /// </summary>
        public void Edit(EmployeeSkillModel model)
        {
            // Checking first means a duplicate leaves the stored record unchanged.
            if (ValidateAddEmployeeSkills(model) == -1)
            {
                OperationResult = -1;
                return;
            }
            // The creation columns are left as they were; OperationResult is the rows updated, 0
            // when no record has the code.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[EmployeeSkill] SET [EmployeeCode] = @EmployeeCode, [SkillTypeCode] = @SkillTypeCode, [ModifiedBy] = @ModifiedBy, " +
                "[ModificationDate] = @ModificationDate WHERE [EmployeeSkillCode] = @EmployeeSkillCode",
                new Dictionary<string, object>
                {
                    { "EmployeeSkillCode", model.EmployeeSkillCode }, { "EmployeeCode", model.EmployeeCode }, { "SkillTypeCode", model.SkillTypeCode },
                    { "ModifiedBy", model.ModifiedBy }, { "ModificationDate", model.ModificationDate }
                });
        }

        /// <summary>
        /// OperationResult is the rows deleted, 0 when the code is not found.
        /// </summary>
        public void Delete(int employeeSkillCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[EmployeeSkill] WHERE [EmployeeSkillCode] = @EmployeeSkillCode",
                new Dictionary<string, object> { { "EmployeeSkillCode", employeeSkillCode } });
        }

        /// <summary>
        /// The where text is joined into the SQL as given, so callers pass fixed conditions and put
        /// values in parameters. Skills whose SkillType row is missing are dropped by the inner
        /// join.
        /// </summary>
        private List<EmployeeSkillModel> Query(string where, Dictionary<string, object> parameters)
        {
            string name = LanguageId == Languages.Arabic ? "t.[Arabic_Name]" : "t.[Name]";
            return DapperDataLayer.Query<EmployeeSkillModel>(ConnectionString,
                    "SELECT s.[EmployeeSkillCode], s.[EmployeeCode], s.[SkillTypeCode], " + name + " AS [SkillTypeName], s.[CreatedBy], s.[CreationDate], s.[ModifiedBy], s.[ModificationDate] " +
                    "FROM [dbo].[EmployeeSkill] s INNER JOIN [dbo].[SkillType] t ON t.[SkillTypeCode] = s.[SkillTypeCode] " +
                    "WHERE " + where + " ORDER BY s.[EmployeeSkillCode] DESC", parameters)
                .ToList();
        }
    }
}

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
            string name = LanguageId == Languages.Arabic ? "t.[Arabic_Name]" : "t.[Name]";
            return DapperDataLayer.Query<EmployeeSkillModel>(ConnectionString,
                    "SELECT s.[EmployeeSkillCode], s.[EmployeeCode], " + name + " AS [SkillTypeName], s.[CreatedBy], s.[CreationDate], s.[ModifiedBy], s.[ModificationDate] " +
                    "FROM [dbo].[EmployeeSkill] s INNER JOIN [dbo].[SkillType] t ON t.[SkillTypeCode] = s.[SkillTypeCode] " +
                    "WHERE s.[EmployeeCode] = @EmployeeCode ORDER BY " + name,
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                .ToList();
        }
    }
}

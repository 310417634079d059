using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The departments of the branch database (table Departments).
    /// </summary>
    public class DepartmentRepository : BaseRepository
    {
        public DepartmentRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every department, by code.
        /// </summary>
        public List<DepartmentModel> GetAllDepartments()
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] ORDER BY [DepartmentCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The departments that have employees at the location (every department when none is
        /// given), for a drop-down: the code is the department code, the text as kind says.
        /// </summary>
        public List<LookupModel> GetDepartments(byte? locationCode, DropDownTextKinds kind)
        {
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT d.[DepartmentCode], d.[Name], d.[Arabic_Name] FROM [dbo].[Departments] d " +
                    "WHERE @LocationCode IS NULL OR EXISTS (SELECT 1 FROM [dbo].[Employees] e WHERE e.[DepartmentCode] = d.[DepartmentCode] AND e.[LocationCode] = @LocationCode) " +
                    "ORDER BY d.[DepartmentCode]",
                    new Dictionary<string, object> { { "LocationCode", locationCode } })
                .ToList();
            return departments.Select(d =>
            {
                string name = LanguageId == Languages.Arabic ? d.Arabic_Name : d.Name;
                switch (kind)
                {
                    case DropDownTextKinds.Code:
                        name = d.DepartmentCode;
                        break;
                    case DropDownTextKinds.WithCode:
                    case DropDownTextKinds.WithCodeFully:
                    case DropDownTextKinds.CodeAndName:
                    case DropDownTextKinds.FullDescription:
                        name = d.DepartmentCode + " - " + name;
                        break;
                    case DropDownTextKinds.ArabicEnglishName:
                        name = d.Arabic_Name + " - " + d.Name;
                        break;
                }
                return new LookupModel { LookUpCodeStr = d.DepartmentCode, LookupName = name };
            }).ToList();
        }

        /// <summary>
        /// The departments of these codes, of the division when one is given, with their names as
        /// kind says (the code before the name for the kinds with a code).
        /// </summary>
        public List<DepartmentModel> GetUserDepartments(List<string> departmentCodes, string divisionCode, DropDownTextKinds kind)
        {
            if (departmentCodes == null || departmentCodes.Count == 0)
            {
                return new List<DepartmentModel>();
            }
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] IN @DepartmentCodes " +
                    "AND (@DivisionCode IS NULL OR [DivisionCode] = @DivisionCode) ORDER BY [DepartmentCode]",
                    new Dictionary<string, object> { { "DepartmentCodes", departmentCodes }, { "DivisionCode", string.IsNullOrEmpty(divisionCode) ? null : divisionCode } })
                .ToList();
            if (kind == DropDownTextKinds.WithCode || kind == DropDownTextKinds.CodeAndName || kind == DropDownTextKinds.NameWithCode || kind == DropDownTextKinds.WithCodeFully)
            {
                departments.ForEach(d =>
                {
                    d.Name = d.DepartmentCode + " - " + d.Name;
                    d.Arabic_Name = d.DepartmentCode + " - " + d.Arabic_Name;
                });
            }
            return departments;
        }

        /// <summary>
        /// The departments of these codes, with their names as textKind says (as GetUserDepartments).
        /// </summary>
        public List<DepartmentModel> GetDepartmentsByCodes(List<string> departmentCodes, DropDownTextKinds textKind = DropDownTextKinds.NameOnly)
        {
            return GetUserDepartments(departmentCodes, null, textKind);
        }

        /// <summary>
        /// The departments among the user's (a comma separated list of codes) whose manager is the
        /// employee.
        /// </summary>
        public List<DepartmentModel> GetUserDepartmentsByManagerCode(string userDepartments, int employeeCode)
        {
            var codes = (userDepartments ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            if (codes.Count == 0)
            {
                return new List<DepartmentModel>();
            }
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] IN @DepartmentCodes AND [ManagerCode] = @ManagerCode ORDER BY [DepartmentCode]",
                       new Dictionary<string, object> { { "DepartmentCodes", codes }, { "ManagerCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// One department by its code; an empty one when there is none.
        /// </summary>
        public DepartmentModel GetDepartmentByCode(string departmentCode)
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] = @DepartmentCode",
                       new Dictionary<string, object> { { "DepartmentCode", departmentCode } })
                   .FirstOrDefault() ?? new DepartmentModel();
        }
    }
}

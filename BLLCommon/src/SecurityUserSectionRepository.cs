using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The sections and employees a user may see at a location (SecurityUserSection,
    /// SecurityUserEmployee), and the departments and divisions above those sections.
    /// </summary>
    public class SecurityUserSectionRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SecurityUserSectionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The employees the user may see at the location. textKind names how a drop-down shows
        /// them; the items carry the employee code and whether the user has the full option.
        /// </summary>
        public List<SecurityUserEmployeeModel> GetEmployeesByUser(int securityUserCode, byte locationCode, DropDownTextKinds textKind = DropDownTextKinds.EmployeeName)
        {
            return _dbContext.Set<SecurityUserEmployee>()
                .Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode)
                .Select(p => new SecurityUserEmployeeModel { EmployeeCode = p.EmployeeCode, FullOption = p.FullOption })
                .ToList();
        }

        /// <summary>
        /// The code of the employee's own user, or null when the employee has none.
        /// </summary>
        public int? GetSecurityUserForEmp(int employeeCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.EmployeeCode == employeeCode)
                .Select(p => (int?)p.SecurityUserCode).FirstOrDefault();
        }

        /// <summary>
        /// Whether the user has the full option on the employee (at any location).
        /// </summary>
        public bool CheckIfSecUserHaveEmployeeFullOption(int securityUserCode, int employeeCode)
        {
            return _dbContext.Set<SecurityUserEmployee>()
                .Any(p => p.SecurityUserCode == securityUserCode && p.EmployeeCode == employeeCode && p.FullOption);
        }

        /// <summary>
        /// The employees the user may see at the location with the full option.
        /// </summary>
        public List<int> GetUserEmployeesFullOption(int securityUserCode, byte locationCode)
        {
            return _dbContext.Set<SecurityUserEmployee>()
                .Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode && p.FullOption)
                .Select(p => p.EmployeeCode)
                .ToList();
        }

        /// <summary>
        /// The sections the user may see at the location (sections given for no location count
        /// at every location).
        /// </summary>
        public List<SecurityUserSectionModel> GetSectionsByUser(int securityUserCode, byte? locationCode, DropDownTextKinds textKind = DropDownTextKinds.Code)
        {
            return _dbContext.Set<SecurityUserSection>()
                .Where(p => p.SecurityUserCode == securityUserCode && (p.LocationCode == null || p.LocationCode == locationCode))
                .Select(p => p.SectionCode).Distinct().ToList()
                .Select(p => new SecurityUserSectionModel { SectionCode = p, IsSelected = true })
                .ToList();
        }

        /// <summary>
        /// The sections the user may see at the location (GetSectionsByUser) with their names as
        /// textKind says, of the division and department when given, whose code or name contains
        /// the filter.
        /// </summary>
        public List<Models.BasicData.SectionModel> GetSectionsByUser(int securityUserCode, byte? locationCode, DropDownTextKinds textKind, string filter, string divisionCode = "", string departmentCode = "")
        {
            return GetSectionsByUserBylistDivistion(securityUserCode, locationCode, textKind, filter, departmentCode,
                string.IsNullOrEmpty(divisionCode) ? null : new List<string> { divisionCode });
        }

        /// <summary>
        /// The sections the user may see at the location with their names as textKind says, of any
        /// of the divisions (every division when none is given) and of the department when given,
        /// whose code or name contains the filter.
        /// </summary>
        public List<Models.BasicData.SectionModel> GetSectionsByUserBylistDivistion(int securityUserCode, byte? locationCode, DropDownTextKinds textKind, string filter, string departmentCode, List<string> divisionCodeList)
        {
            bool allDivisions = divisionCodeList == null || divisionCodeList.Count == 0;
            var sections = DAL.Base45.DapperDataLayer.Query<Models.BasicData.SectionModel>(ConnectionString,
                    "SELECT DISTINCT s.[SectionCode], s.[Name], s.[Arabic_Name] FROM [dbo].[SecurityUserSection] us " +
                    "INNER JOIN [dbo].[Sections] s ON s.[SectionCode] = us.[SectionCode] LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = s.[DepartmentCode] " +
                    "WHERE us.[SecurityUserCode] = @SecurityUserCode AND (us.[LocationCode] IS NULL OR us.[LocationCode] = @LocationCode) " +
                    "AND (@DepartmentCode IS NULL OR s.[DepartmentCode] = @DepartmentCode) AND (@AllDivisions = 1 OR d.[DivisionCode] IN @DivisionCodes) " +
                    "AND (@Filter = '' OR s.[SectionCode] LIKE @Like OR s.[Name] LIKE @Like OR s.[Arabic_Name] LIKE @Like) ORDER BY s.[SectionCode]",
                    new Dictionary<string, object>
                    {
                        { "SecurityUserCode", securityUserCode }, { "LocationCode", (int?)locationCode },
                        { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode },
                        { "AllDivisions", allDivisions ? 1 : 0 }, { "DivisionCodes", allDivisions ? new List<string> { string.Empty } : divisionCodeList },
                        { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" }
                    })
                .ToList();
            if (textKind == DropDownTextKinds.WithCode || textKind == DropDownTextKinds.CodeAndName || textKind == DropDownTextKinds.NameWithCode || textKind == DropDownTextKinds.WithCodeFully)
            {
                sections.ForEach(p =>
                {
                    p.Name = p.SectionCode + " - " + p.Name;
                    p.Arabic_Name = p.SectionCode + " - " + p.Arabic_Name;
                });
            }
            return sections;
        }

        /// <summary>
        /// The sections given to the user at the location, with the user's name.
        /// </summary>
        public List<SecurityUserSectionModel> GetSecurityUserSectionsByUser(byte locationCode, int securityUserCode)
        {
            string userName = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.UserName).FirstOrDefault();
            return _dbContext.Set<SecurityUserSection>()
                .Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode)
                .Select(p => new SecurityUserSectionModel { SectionCode = p.SectionCode, IsSelected = true, UserName = userName })
                .ToList();
        }

        /// <summary>
        /// The employees given to the user at the location, with the user's name.
        /// </summary>
        public List<SecurityUserEmployeeModel> GetSecurityUserEmployeesByUser(byte locationCode, int securityUserCode)
        {
            return _dbContext.Set<SecurityUserEmployee>()
                .Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode)
                .Select(p => new SecurityUserEmployeeModel { EmployeeCode = p.EmployeeCode, FullOption = p.FullOption, UserName = p.SecurityUser.UserName })
                .ToList();
        }

        /// <summary>
        /// The codes of the sections the user may see at the location.
        /// </summary>
        public List<string> GetUserSections(int securityUserCode, byte locationCode)
        {
            return GetSectionsByUser(securityUserCode, locationCode).Select(p => p.SectionCode).ToList();
        }

        /// <summary>
        /// The open sections of the divisions (every division when none is given), only those in
        /// userSections when that list is not empty; each marked IsSelected when the user
        /// (userId) has it at the location. sectionStatus 1 keeps only the selected, 0 only the
        /// others.
        /// </summary>
        public List<SecurityUserSectionModel> GetSecurityUserSections(byte locationCode, int? userId, List<string> divisionCodes, List<string> userSections, int? sectionStatus, int currentUserCode)
        {
            var query = _dbContext.Set<Section>().Where(p => p.Closed != true);
            if (divisionCodes != null && divisionCodes.Any())
            {
                query = query.Where(p => divisionCodes.Contains(p.Department.DivisionCode));
            }
            if (userSections != null && userSections.Any())
            {
                query = query.Where(p => userSections.Contains(p.SectionCode));
            }
            List<string> selected = userId.HasValue
                ? _dbContext.Set<SecurityUserSection>().Where(p => p.SecurityUserCode == userId.Value && (p.LocationCode == null || p.LocationCode == locationCode)).Select(p => p.SectionCode).ToList()
                : new List<string>();
            var sections = query.OrderBy(p => p.SectionCode).Select(p => p.SectionCode).ToList()
                .Select(p => new SecurityUserSectionModel { SectionCode = p, IsSelected = selected.Contains(p) });
            if (sectionStatus.HasValue)
            {
                sections = sections.Where(p => p.IsSelected == (sectionStatus.Value == 1));
            }
            return sections.ToList();
        }

        /// <summary>
        /// The active employees of the location in the sections, each marked IsSelected (with its
        /// full option) when the user (userId) has it there.
        /// </summary>
        public List<SecurityUserEmployeeModel> GetSecurityUserEmployees(byte locationCode, int? userId, List<string> sectionCodes, string countryCode, bool isDALTATO)
        {
            var given = userId.HasValue
                ? _dbContext.Set<SecurityUserEmployee>().Where(p => p.SecurityUserCode == userId.Value && p.LocationCode == locationCode).ToList()
                : new List<SecurityUserEmployee>();
            return _dbContext.Employees
                .Where(p => p.LocationCode == locationCode && p.Active != 0 && sectionCodes.Contains(p.SectionCode))
                .OrderBy(p => p.EmployeeCode).Select(p => p.EmployeeCode).ToList()
                .Select(p => new SecurityUserEmployeeModel
                {
                    EmployeeCode = p,
                    IsSelected = given.Any(g => g.EmployeeCode == p),
                    FullOption = given.Any(g => g.EmployeeCode == p && g.FullOption)
                })
                .ToList();
        }

        /// <summary>
        /// Replaces the user's sections at the location among the listed ones by the selected
        /// ones (given for no location unless the location is mandatory), and the user's
        /// employees at the location by the selected ones. OperationResult is the rows written.
        /// </summary>
        public void SaveUserSectionsNew(List<SecurityUserSectionModel> userSectionsList, int securityUserCode, byte locationCode, List<SecurityUserEmployeeModel> userEmployeesList,
            List<string> divisionCodes, string countryCode, bool locationMandatory, bool isDALTATO, int currentTab)
        {
            if (userSectionsList != null)
            {
                var sections = _dbContext.Set<SecurityUserSection>();
                List<string> listed = userSectionsList.Select(p => p.SectionCode).ToList();
                sections.RemoveRange(sections.Where(p => p.SecurityUserCode == securityUserCode && (p.LocationCode == null || p.LocationCode == locationCode) && listed.Contains(p.SectionCode)).ToList());
                foreach (var section in userSectionsList.Where(p => p.IsSelected))
                {
                    sections.Add(new SecurityUserSection { SecurityUserCode = securityUserCode, SectionCode = section.SectionCode, LocationCode = locationMandatory ? (byte?)locationCode : null });
                }
            }
            if (userEmployeesList != null)
            {
                var employees = _dbContext.Set<SecurityUserEmployee>();
                employees.RemoveRange(employees.Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode).ToList());
                foreach (var employee in userEmployeesList.Where(p => p.IsSelected))
                {
                    employees.Add(new SecurityUserEmployee { SecurityUserCode = securityUserCode, EmployeeCode = employee.EmployeeCode, LocationCode = locationCode, FullOption = employee.FullOption });
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Gives toUser the privileges of fromUser: with copyMenus the page privileges (replacing
        /// toUser's, stamped with the date and who copied them), with copySections the sections and
        /// employees at the location (replacing toUser's there). OperationResult is the rows written.
        /// </summary>
        public void CopyUserPrivileges(int fromUserCode, int toUserCode, byte locationCode, DateTime creationDate, int createdBy, bool copyMenus, bool copySections)
        {
            if (copyMenus)
            {
                _dbContext.SecurityUserDetails.RemoveRange(_dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == toUserCode).ToList());
                foreach (int privilegeId in _dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == fromUserCode).Select(p => p.PrivilegeID).Distinct().ToList())
                {
                    _dbContext.SecurityUserDetails.Add(new SecurityUserDetail { SecurityUserID = toUserCode, PrivilegeID = privilegeId, CreationDate = creationDate, CreatedBy = createdBy });
                }
            }
            if (copySections)
            {
                var sections = _dbContext.Set<SecurityUserSection>();
                sections.RemoveRange(sections.Where(p => p.SecurityUserCode == toUserCode && p.LocationCode == locationCode).ToList());
                foreach (var section in sections.Where(p => p.SecurityUserCode == fromUserCode && p.LocationCode == locationCode).ToList())
                {
                    sections.Add(new SecurityUserSection { SecurityUserCode = toUserCode, SectionCode = section.SectionCode, LocationCode = section.LocationCode, FullOption = section.FullOption });
                }
                var employees = _dbContext.Set<SecurityUserEmployee>();
                employees.RemoveRange(employees.Where(p => p.SecurityUserCode == toUserCode && p.LocationCode == locationCode).ToList());
                foreach (var employee in employees.Where(p => p.SecurityUserCode == fromUserCode && p.LocationCode == locationCode).ToList())
                {
                    employees.Add(new SecurityUserEmployee { SecurityUserCode = toUserCode, EmployeeCode = employee.EmployeeCode, LocationCode = employee.LocationCode, FullOption = employee.FullOption });
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The departments of the sections, as the session keeps them: codes, comma separated.
        /// </summary>
        public string GetDepartmentsByUserSections(List<string> sectionCodes)
        {
            sectionCodes = sectionCodes ?? new List<string>();
            return string.Join(",", _dbContext.Set<Section>()
                .Where(p => sectionCodes.Contains(p.SectionCode) && p.DepartmentCode != null)
                .Select(p => p.DepartmentCode).Distinct().ToList());
        }

        /// <summary>
        /// The divisions of the departments (codes, comma separated), as the session keeps them.
        /// </summary>
        public string GetDivisionsByUserDepartments(string departmentCodes)
        {
            List<string> departments = (departmentCodes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return string.Join(",", _dbContext.Set<Department>()
                .Where(p => departments.Contains(p.DepartmentCode) && p.DivisionCode != null)
                .Select(p => p.DivisionCode).Distinct().ToList());
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

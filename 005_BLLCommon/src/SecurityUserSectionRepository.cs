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

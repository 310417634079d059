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
        public List<SecurityUserSectionModel> GetSectionsByUser(int securityUserCode, byte? locationCode)
        {
            return _dbContext.Set<SecurityUserSection>()
                .Where(p => p.SecurityUserCode == securityUserCode && (p.LocationCode == null || p.LocationCode == locationCode))
                .Select(p => p.SectionCode).Distinct().ToList()
                .Select(p => new SecurityUserSectionModel { SectionCode = p, IsSelected = true })
                .ToList();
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

using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.Personal;

namespace BLL.Common
{
    /// <summary>
    /// The e-mail addresses of the branch's employees, as the e-mail screen lists and changes them.
    /// </summary>
    public class EmailRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public EmailRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The employees of a section with their addresses; without a section, every employee.
        /// </summary>
        public List<EmployeeModel> GetAll(string sectionCode)
        {
            var employees = _dbContext.Employees.AsQueryable();
            if (!string.IsNullOrWhiteSpace(sectionCode))
            {
                employees = employees.Where(p => p.SectionCode == sectionCode);
            }
            return employees.OrderBy(p => p.EmployeeCode).Select(p => new EmployeeModel
            {
                EmployeeCode = p.EmployeeCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                EMail = p.EMail,
                SectionCode = p.SectionCode,
                LocationCode = p.LocationCode
            }).ToList();
        }

        /// <summary>
        /// Gives the employee the new address; OperationResult is 0 when no employee has this code.
        /// </summary>
        public void Editmail(int employeeCode, string email)
        {
            var employee = _dbContext.Employees.SingleOrDefault(p => p.EmployeeCode == employeeCode);
            if (employee == null)
            {
                OperationResult = Result.Failed;
                return;
            }
            employee.EMail = email;
            _dbContext.SaveChanges();
            OperationResult = Result.Successfull;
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

/*
 * Reads and replaces the replacement-employee assignments of one employee through a
 * WorkFlowEntities context that each instance creates from its connection string and releases in
 * Dispose. The read methods filter ReplacementEmployee rows by the owning employee's code and
 * either map them with AutoMapper or join them to Employees to build display models. The save
 * method stages removal of the employee's current rows and insertion of the new ones, then commits
 * both in one SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using AutoMapper;
using DAL.WorkFlow;
using Models.Base;

namespace BLL.WorkFlow
{
    /// <summary>
    /// repo to operate over ReplacementEmployee repo
    /// </summary>
    public class ReplacementEmployeeRepository : BaseRepository
    {
        #region Fields

        /// <summary>
        /// Set by Dispose(bool) so the context is disposed at most once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Owned by this instance: created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public ReplacementEmployeeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion

        #region Destruction

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // The context is already released here, so the finalizer call is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Get

        /// <summary>
        /// Bring list of ReplacementEmployees that assigned according to a specified employeeCode
        /// </summary>
        public List<Models.WorkFlow.ReplacementEmployeeModel> GetReplacementEmployees(int? employeeCode)
        {
            return Mapper.Map<List<ReplacementEmployee>, List<Models.WorkFlow.ReplacementEmployeeModel>>(_dbContext.ReplacementEmployee.Where(p=>p.EmployeeCode == employeeCode).ToList());
        }

        public List<Models.WorkFlow.ReplacementEmployeeModel> GetEmployeesReplacement(int? employeeCode, int replacementEmployeeCode)
        {
            // This query is not run on its own; it is composed into the join below.
            var replacementEmployees = _dbContext.ReplacementEmployee.Where(p=>p.EmployeeCode == employeeCode).AsQueryable();

            // Matches each employee whose code equals a row's ReplacementEmployeeCode, so the
            // model's EmployeeCode is the replacement's code. LanguageId 1 picks Arabic_Name. Name
            // joins code and name, e.g. employee 15 "Sam" gives "15 - Sam".
            return _dbContext.Employees
                .Join(replacementEmployees,
                    emp => emp.EmployeeCode,
                    replacementEmployee => replacementEmployee.ReplacementEmployeeCode,
                    (emp, replacementEmployee) => new Models.WorkFlow.ReplacementEmployeeModel
                    {
                        EmployeeCode = emp.EmployeeCode,
                        ReplacementSectionCode = emp.SectionCode,
                        EmployeeName = (int)LanguageId == 1 ? emp.Arabic_Name : emp.Name,
                        Name = emp.EmployeeCode + " - " + emp.Name,
                        Arabic_Name = emp.EmployeeCode + " - " + emp.Arabic_Name
                    })
                .ToList();
        }

        public List<string> GetReplacementSectionCodes(int? employeeCode)
        {
            return _dbContext.ReplacementEmployee.Where(p=>p.EmployeeCode == employeeCode).Select(p=> p.ReplacementSectionCode).ToList();
        }

        public List<Models.WorkFlow.ReplacementEmployeeModel> GetReplacementEmployeesBySections(int? employeeCode,
            IEnumerable<string> selectedSections)
        {
            // A null code becomes 0, and 0 is then used both in the filter and in the models.
            employeeCode = employeeCode ?? 0;

            var employees = _dbContext.Employees.Where(p => selectedSections.Contains(p.SectionCode)).AsQueryable();
            var replacementEmployees = _dbContext.ReplacementEmployee.Where(p => p.EmployeeCode == employeeCode).AsQueryable();

            // This is a left join: every employee in the selected sections yields a row, and
            // IsSelected shows whether a replacement row exists. E.g. employees 5 and 6 are in a
            // section and employee 10 has replacement 6, so 5 comes out unselected and 6 selected.
            return employees
                .SelectMany(emp => replacementEmployees.Where(p => p.ReplacementEmployeeCode == emp.EmployeeCode).DefaultIfEmpty(),
                    (emp, replacementEmployee) => new Models.WorkFlow.ReplacementEmployeeModel
                    {
                        EmployeeCode = employeeCode ?? 0,
                        ReplacementSectionCode = emp.SectionCode,
                        ReplacementEmployeeCode = emp.EmployeeCode,
                        EmployeeName = (int)LanguageId == 1 ? emp.Arabic_Name : emp.Name,
                        IsSelected = replacementEmployee != null
                    })
                .ToList();
        }

        #endregion

        #region Save

        public void SaveReplacementEmployee(List<Models.WorkFlow.ReplacementEmployeeModel> replacementEmployees)
        {
            // The owner code comes from the first item, so the list must not be empty.
            var employeeCode = replacementEmployees[0].EmployeeCode;

            // The removal is only staged here. It is committed together with the additions by the
            // single SaveChanges below.
            _dbContext.ReplacementEmployee.RemoveRange(_dbContext.ReplacementEmployee.Where(p=>p.EmployeeCode == employeeCode));

            var list = Mapper.Map<List<Models.WorkFlow.ReplacementEmployeeModel>, List<ReplacementEmployee>>(replacementEmployees);

            _dbContext.ReplacementEmployee.AddRange(list);

            OperationResult = _dbContext.SaveChanges();

            // SaveChanges returns the number of affected rows. A zero count is reported as 1.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.Personal;

namespace BLL.Personal
{
    /// <summary>
    /// The delegations of employees: an employee away hands the signatures of some request types
    /// to another employee (the delegator) for a period.
    /// </summary>
    public class EmployeeDelegationRepositry : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public EmployeeDelegationRepositry(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The employee who signs in place of employeeCode on the given day for this request type,
        /// or null when no delegation covers it. A delegation to the requesting employee
        /// (requestEmployeeCode) does not count, since nobody signs their own request. UserId is
        /// the delegator's user, or 0 when the delegator has no user account.
        /// </summary>
        public EmployeeModel GetDelegatorId(DateTime? date, int employeeCode, RequestType requestType, int? requestEmployeeCode)
        {
            var day = date.GetValueOrDefault().Date;
            var delegationType = (int)requestType;
            var delegation = _dbContext.Emp_Delegation
                .Where(p => p.RowStatusCode != (int)RowStatus.Deleted)
                .Where(p => p.EmployeeId == employeeCode && day >= DbFunctions.TruncateTime(p.FromDate) && day <= DbFunctions.TruncateTime(p.ToDate))
                .Where(p => p.Emp_DelegationDetail.Any(d => d.DelegationTypeId == delegationType))
                .Where(p => !requestEmployeeCode.HasValue || p.DelegatorId != requestEmployeeCode)
                .OrderByDescending(p => p.FromDate)
                .FirstOrDefault();
            if (delegation == null)
                return null;

            var delegator = _dbContext.Employees.FirstOrDefault(p => p.EmployeeCode == delegation.DelegatorId);
            var user = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegation.DelegatorId);
            return new EmployeeModel
            {
                EmployeeCode = delegation.DelegatorId.GetValueOrDefault(),
                Name = delegator?.Name,
                Arabic_Name = delegator?.Arabic_Name,
                Active = (byte?)delegator?.Active,
                UserId = user?.SecurityUserCode ?? 0
            };
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

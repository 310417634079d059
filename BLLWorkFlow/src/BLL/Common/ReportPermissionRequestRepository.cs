/*
 * Reads the permission request report for one request, in the current language. A single projected
 * query returns the employee, department, permission type and kind names, the date, the times and
 * the reason. Afterwards the first Company row supplies the company name. The repository owns a
 * WorkFlowEntities context that Dispose releases.
 */
using System;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// The permission request report: the request's details.
    /// </summary>
    public class ReportPermissionRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ReportPermissionRequestRepository(string connectionString, Languages currentLanguage)
            : base(connectionString, currentLanguage)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The request's details with the company's name, or null when the request does not exist.
        /// </summary>
        public PermissionRequestReportMode GetPermissionReportDetails(int permissionRequestId)
        {
            // Each ternary in the projection selects the Arabic or Latin name column on this flag.
            var arabic = LanguageId == Languages.Arabic;
            var row = _dbContext.WF_PermissionRequest.Where(p => p.PermissionRequestId == permissionRequestId)
                .Select(p => new PermissionRequestReportMode
                {
                    PermissionRequestId = p.PermissionRequestId,
                    EmployeeCode = p.EmployeeId,
                    EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                    LocationCode = (int?)p.Employee.LocationCode ?? 0,
                    Department = _dbContext.Departments.Where(x => x.DepartmentCode == p.Employee.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                    PermissionType = arabic ? p.TimePermissionsType.Arabic_Name : p.TimePermissionsType.Name,
                    PermissionKind = arabic ? p.TimePermissionsKind.Arabic_Name : p.TimePermissionsKind.Name,
                    PermissionsDate = p.PermissionsDate,
                    TimeFrom = p.TimeFrom,
                    TimeTo = p.TimeTo,
                    Reason = p.Reason
                }).FirstOrDefault();
            // The Company lookup runs only for an existing request. An empty Company table leaves
            // CompanyName null.
            if (row != null)
            {
                var company = _dbContext.Company.FirstOrDefault();
                row.CompanyName = arabic ? company?.CompanyArabicName : company?.CompanyName;
            }
            return row;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

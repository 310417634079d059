/*
 * Builds the vacation request report for one request, in the current language. A single
 * LINQ-to-Entities query projects the request with its signed signatures. For each row it also
 * looks up the employee's department name. The company name is then copied onto every row in
 * memory. The repository creates its own WorkFlowEntities context in the constructor and releases
 * it only in Dispose, so callers should dispose it after use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// The vacation request report: one row a signature of the request, each with the request's details.
    /// </summary>
    public class ReportCombinedVacationsRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ReportCombinedVacationsRequestRepository(string connectionString, Languages currentLanguage)
            : base(connectionString, currentLanguage)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The request's details, one row a signed step in step order; a request that no one has
        /// signed yet gives one row with empty signature fields. None when the request does not exist.
        /// </summary>
        public List<VacationRequestReportModel> GetVacationRequestReportDetails(int vacationRequestId)
        {
            // Computed once and captured by the query; each ternary on it picks the Arabic_Name
            // column or the Name column.
            var arabic = LanguageId == Languages.Arabic;
            // Unsigned steps (null SignatureDate) are removed before DefaultIfEmpty, so a request
            // whose steps are all unsigned still yields its single row with s null instead of no
            // row.
            var rows = (from v in _dbContext.WF_VacationRequest.Where(v => v.VacationRequestId == vacationRequestId)
                        from s in v.WF_VacationRequestSignature.Where(s => s.SignatureDate != null).OrderBy(s => s.StepNumber).DefaultIfEmpty()
                        select new VacationRequestReportModel
                        {
                            VacationRequestId = v.VacationRequestId,
                            EmployeeCode = v.EmployeeId,
                            EmployeeName = arabic ? v.Employee.Arabic_Name : v.Employee.Name,
                            LocationCode = (int?)v.Employee.LocationCode ?? 0,
                            Department = _dbContext.Departments.Where(x => x.DepartmentCode == v.Employee.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                            VacationType = arabic ? v.VacationType.Arabic_Name : v.VacationType.Name,
                            FromDate = v.FromDate,
                            FromDateHijri = v.FromDateHijri,
                            ToDate = v.ToDate,
                            ToDateHijri = v.ToDateHijri,
                            DaysCount = v.DaysCount,
                            Comment = v.Comment,
                            Canceled = v.Canceled,
                            SignatureUserName = arabic ? s.SecurityUser.Arabic_Name : s.SecurityUser.Name,
                            SignatureDate = s.SignatureDate,
                            SignatureComment = s.SignatureComment,
                            SignatureStatus = arabic ? s.WF_RequestStatus.RequestStatusName : s.WF_RequestStatus.RequestStatusNameEn
                        }).ToList();

            // Only the first Company row is read. When the table is empty, company is null and
            // every row gets a null CompanyName.
            var company = _dbContext.Company.FirstOrDefault();
            rows.ForEach(r => r.CompanyName = arabic ? company?.CompanyArabicName : company?.CompanyName);
            return rows;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

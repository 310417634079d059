/*
 * Builds the promotion request report rows. GetPromotionReportDetails projects one request with
 * its signed steps and with the employee, reason, department and division names in the current
 * language. It then writes the first Company row's name onto each row.
 * GetPromotionReportSalaryDetails starts from those rows and adds the old and new position, level
 * and salary taken from an EmployeeRepository query. The WorkFlowEntities context is owned here
 * and released by Dispose; the EmployeeRepository is created per call from this repository's
 * connection string and language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// The promotion request report: one row a signature of the request, each with the request's details.
    /// </summary>
    public class ReportPromotionRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ReportPromotionRequestRepository(string connectionString, Languages currentLanguage)
            : base(connectionString, currentLanguage)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The request's details, one row a signed step in step order; a request that no one has
        /// signed yet gives one row with empty signature fields. None when the request does not exist.
        /// </summary>
        public List<ReportPromotionRequestModel> GetPromotionReportDetails(int id)
        {
            var arabic = LanguageId == Languages.Arabic;
            // id is matched against PromotionRequestCode. Unsigned steps are filtered out before
            // DefaultIfEmpty, so an unsigned request still gives one row with s null.
            var rows = (from p in _dbContext.WF_PromotionRequest.Where(p => p.PromotionRequestCode == id)
                        from s in p.WF_PromotionRequestSignature.Where(s => s.SignatureDate != null).OrderBy(s => s.StepNumber).DefaultIfEmpty()
                        select new ReportPromotionRequestModel
                        {
                            PromotionRequestCode = p.PromotionRequestCode,
                            EmployeeCode = p.EmployeeCode,
                            EmployeeName = arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                            LocationCode = (int?)p.Employees.LocationCode ?? 0,
                            Closed = p.Closed,
                            CreationDate = p.CreationDate,
                            EffectDate = p.EffectDate,
                            Comment = p.Comment,
                            PromotionReason = arabic ? p.PromotionReasons.Arabic_Name : p.PromotionReasons.Name,
                            Department = _dbContext.Departments.Where(x => x.DepartmentCode == p.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                            Division = _dbContext.Divisions.Where(x => x.DivisionCode == p.DivisionCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                            SignatureUserName = arabic ? s.SecurityUser.Arabic_Name : s.SecurityUser.Name,
                            SignatureDate = s.SignatureDate,
                            SignatureComment = s.SignatureComment,
                            SignatureStatus = arabic ? s.WF_RequestStatus.RequestStatusName : s.WF_RequestStatus.RequestStatusNameEn
                        }).ToList();

            var company = _dbContext.Company.FirstOrDefault();
            rows.ForEach(r => r.CompanyName = arabic ? company?.CompanyArabicName : company?.CompanyName);
            return rows;
        }

        /// <summary>
        /// The rows of <see cref="GetPromotionReportDetails"/> with the positions, levels and
        /// salaries of the employee's latest promotion (EmployeeRepository.GetEmployeesPromotionView).
        /// </summary>
        public List<ReportPromotionRequestModel> GetPromotionReportSalaryDetails(int id)
        {
            var rows = GetPromotionReportDetails(id);
            // Every row belongs to the same request, so the first row's EmployeeCode stands for
            // all of them; with no rows, FirstOrDefault gives null.
            var employeeCode = rows.Select(r => r.EmployeeCode).FirstOrDefault();
            // A missing request, or a null employee code, returns the rows unchanged without
            // querying the promotion view.
            if (employeeCode == null)
            {
                return rows;
            }

            // Only the first row of the employee's promotion view is used. When that view is
            // empty, the salary fields keep whatever the details query left in them.
            var promotion = new EmployeeRepository(ConnectionString, LanguageId).GetEmployeesPromotionView(employeeCode.Value, true).FirstOrDefault();
            if (promotion != null)
            {
                // The same old and new pairs are written onto every signature row.
                rows.ForEach(r =>
                {
                    r.OldPosition = promotion.OldPosition;
                    r.NewPosition = promotion.NewPosition;
                    r.OldLevel = promotion.OldLevel;
                    r.NewLevel = promotion.NewLevel;
                    r.OldSalary = promotion.OldSalary;
                    r.NewSalary = promotion.NewSalary;
                });
            }
            return rows;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

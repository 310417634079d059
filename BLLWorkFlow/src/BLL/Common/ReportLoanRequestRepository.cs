/*
 * Builds loan request report data for one request, in the current language. It can return a single
 * detail row or one row per signed step. Both queries project the request, its employee, its loan
 * type and the department name in the database. Both then hand their rows to SetCompany, which
 * reads the first Company row and writes its name, plus the caller's photo value, onto each row.
 * The instance owns a WorkFlowEntities context created in the constructor and released by Dispose.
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
    /// The loan request report: the request's details, alone or one row a signature of the request.
    /// </summary>
    public class ReportLoanRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ReportLoanRequestRepository(string connectionString, Languages currentLanguage)
            : base(connectionString, currentLanguage)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The request's details with the company's name and photo, or null when the request does not exist.
        /// </summary>
        public LoanRequestReportModel GetLoanRequestReportDetails(int loanRequestId, string companyPhoto)
        {
            // Evaluated once; every ternary in the projection switches between the Arabic and
            // Latin name columns on it.
            var arabic = LanguageId == Languages.Arabic;
            var row = _dbContext.WF_LoanRequest.Where(p => p.LoanRequestId == loanRequestId)
                .Select(p => new LoanRequestReportModel
                {
                    LoanRequestId = p.LoanRequestId,
                    EmployeeCode = p.EmployeeId,
                    EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                    LocationCode = (int?)p.Employee.LocationCode ?? 0,
                    Department = _dbContext.Departments.Where(x => x.DepartmentCode == p.Employee.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                    LoanType = arabic ? p.WF_LoanType.Arabic_Name : p.WF_LoanType.Name,
                    LoanAmount = p.LoanAmount,
                    NumberOfInstallments = p.NumberOfInstallments,
                    RequestDate = p.RequestDate,
                    RequestDateHijri = p.RequestDateHijri,
                    RequestReason = p.RequestReason,
                    Closed = p.Closed
                }).FirstOrDefault();
            // A missing request skips SetCompany, so the null result comes back as is and no
            // Company query runs.
            if (row != null)
            {
                // Wrapped in a one-item list so the single row goes through the same stamping as
                // the signature report's rows.
                SetCompany(new List<LoanRequestReportModel> { row }, companyPhoto);
            }
            return row;
        }

        /// <summary>
        /// The request's details, one row a signed step in step order; a request that no one has
        /// signed yet gives one row with empty signature fields. None when the request does not exist.
        /// </summary>
        public List<LoanRequestReportModel> GetLoanRequestReportWithSignature(int loanRequestId, string companyPhoto)
        {
            var arabic = LanguageId == Languages.Arabic;
            // The same projection as GetLoanRequestReportDetails plus the signature columns. The
            // SignatureDate filter runs before DefaultIfEmpty, so an unsigned request stays as one
            // row with s null.
            var rows = (from p in _dbContext.WF_LoanRequest.Where(p => p.LoanRequestId == loanRequestId)
                        from s in p.WF_LoanRequestSignature.Where(s => s.SignatureDate != null).OrderBy(s => s.StepNumber).DefaultIfEmpty()
                        select new LoanRequestReportModel
                        {
                            LoanRequestId = p.LoanRequestId,
                            EmployeeCode = p.EmployeeId,
                            EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                            LocationCode = (int?)p.Employee.LocationCode ?? 0,
                            Department = _dbContext.Departments.Where(x => x.DepartmentCode == p.Employee.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                            LoanType = arabic ? p.WF_LoanType.Arabic_Name : p.WF_LoanType.Name,
                            LoanAmount = p.LoanAmount,
                            NumberOfInstallments = p.NumberOfInstallments,
                            RequestDate = p.RequestDate,
                            RequestDateHijri = p.RequestDateHijri,
                            RequestReason = p.RequestReason,
                            Closed = p.Closed,
                            SignatureUserName = arabic ? s.SecurityUser.Arabic_Name : s.SecurityUser.Name,
                            SignatureDate = s.SignatureDate,
                            SignatureComment = s.SignatureComment,
                            SignatureStatus = arabic ? s.WF_RequestStatus.RequestStatusName : s.WF_RequestStatus.RequestStatusNameEn
                        }).ToList();
            // Runs even when rows is empty; the Company row is still read, but there is nothing to
            // stamp.
            SetCompany(rows, companyPhoto);
            return rows;
        }

        /// <summary>
        /// Shared by both report methods. companyPhoto is copied onto each row exactly as passed,
        /// null included.
        /// </summary>
        private void SetCompany(List<LoanRequestReportModel> rows, string companyPhoto)
        {
            var arabic = LanguageId == Languages.Arabic;
            // Only the first Company row counts. With none, CompanyName becomes null on every row.
            var company = _dbContext.Company.FirstOrDefault();
            rows.ForEach(r =>
            {
                r.CompanyName = arabic ? company?.CompanyArabicName : company?.CompanyName;
                r.CompanyPhoto = companyPhoto;
            });
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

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
    /// The resignation request report: one row a signature of the request, each with the request's details.
    /// </summary>
    public class ReportResignationRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ReportResignationRequestRepository(string connectionString, Languages currentLanguage)
            : base(connectionString, currentLanguage)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The details of the resignation request resignationRequestCode, opened from the master
        /// request masterRequestCode: one row a signed step in step order; a request that no one
        /// has signed yet gives one row with empty signature fields. None when the request does not exist.
        /// </summary>
        public List<ResignationRequestReportModel> GetResignationRequestReportDetails(int masterRequestCode, int resignationRequestCode)
        {
            var arabic = LanguageId == Languages.Arabic;
            var rows = (from r in _dbContext.WF_ResignationRequest.Where(r => r.ResignationRequestCode == resignationRequestCode)
                        from s in r.WF_ResignationRequestSignature.Where(s => s.SignatureDate != null).OrderBy(s => s.StepNumber).DefaultIfEmpty()
                        select new ResignationRequestReportModel
                        {
                            ResignationRequestCode = r.ResignationRequestCode,
                            EmployeeCode = r.EmployeeCode,
                            EmployeeName = arabic ? r.Employees.Arabic_Name : r.Employees.Name,
                            LocationCode = (int?)r.Employees.LocationCode ?? 0,
                            Department = _dbContext.Departments.Where(x => x.DepartmentCode == r.Employees.DepartmentCode).Select(x => arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                            CreationDate = r.CreationDate,
                            ResignationDate = r.ResignationDate,
                            ResignationReason = arabic ? r.ResignationReasons.Arabic_Name : r.ResignationReasons.Name,
                            Comment = r.Comment,
                            Closed = r.Closed,
                            SignatureUserName = arabic ? s.SecurityUser.Arabic_Name : s.SecurityUser.Name,
                            SignatureDate = s.SignatureDate,
                            SignatureComment = s.SignatureComment,
                            SignatureStatus = arabic ? s.WF_RequestStatus.RequestStatusName : s.WF_RequestStatus.RequestStatusNameEn
                        }).ToList();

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

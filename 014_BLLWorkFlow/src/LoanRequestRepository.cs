using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using AutoMapper;
using BLL.Base;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The loan requests.
    /// </summary>
    public class LoanRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public LoanRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveLoanRequestByTrackId(int trackId)
        {
            return _dbContext.WF_LoanRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public LoanRequestModel GetById(long id)
        {
            return Mapper.Map<WF_LoanRequest, LoanRequestModel>(_dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == id));
        }

        /// <summary>
        /// The request with its signatures (LoanRequestSignatures); null when there is none.
        /// </summary>
        public LoanRequestModel GetLoanRequestWithSigById(long id)
        {
            return GetRequestWithSignByRequestIdz(new List<long> { id }).FirstOrDefault();
        }

        /// <summary>
        /// The requests with these ids, each with its signatures (LoanRequestSignatures).
        /// </summary>
        public List<LoanRequestModel> GetRequestWithSignByRequestIdz(List<long> requestIdz)
        {
            return _dbContext.WF_LoanRequest.Include(p => p.WF_LoanRequestSignature)
                .Where(p => requestIdz.Contains(p.LoanRequestId)).ToList()
                .Select(p =>
                {
                    var request = Mapper.Map<WF_LoanRequest, LoanRequestModel>(p);
                    request.LoanRequestSignatures = Mapper.Map<List<WF_LoanRequestSignature>, List<LoanRequestSignatureModel>>(p.WF_LoanRequestSignature.ToList());
                    return request;
                }).ToList();
        }

        /// <summary>
        /// The salary a loan of this type is measured against: the sum of the employee's salary items
        /// whose bands the loan type lists (SalaryItems, comma separated), else the employee's total salary.
        /// </summary>
        public double GetTotalSalaryForEmployee(int employeeId, int loanTypeCode)
        {
            var salaryItems = _dbContext.WF_LoanTypeDetials.Where(p => p.LoanTypeCode == loanTypeCode).Select(p => p.SalaryItems).FirstOrDefault();
            var employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
            if (!string.IsNullOrEmpty(salaryItems))
            {
                string[] bandCodes = salaryItems.Split(',');
                return employeeRepository.GetEmployeeSalaryDetails(employeeId).Where(s => bandCodes.Contains(s.BandCode.ToString())).Sum(s => s.ItemValue).GetValueOrDefault();
            }
            return employeeRepository.GetEmployeeInfo(employeeId)?.TotalSalary ?? 0;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

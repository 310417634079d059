using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using AutoMapper;
using BLL.Base;
using BLL.Personal;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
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
            var model = Mapper.Map<WF_LoanRequest, LoanRequestModel>(_dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == id));
            model.LoanRequestSplitDetail = GetLoanRequestSplitDetail(id);
            return model;
        }

        /// <summary>
        /// The requests added by the users of the same employees as the searching user (SrchUserId), filtered as
        /// the search asks, a page of them; the newest first when the caller gives no sort.
        /// </summary>
        public PagingResult<LoanRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] { new SortObject { ColumnName = "RecordAddDate", SortDirection = SortDirection.Descending } };
            }
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);

            IQueryable<WF_LoanRequest> requests = _dbContext.WF_LoanRequest;
            if (!searchModel.IsQuickSearch)
            {
                requests = requests
                    .WhereIf(searchModel.SrchFromDate.HasValue, p => p.RecordAddDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate.HasValue, p => p.RecordAddDate <= searchModel.SrchToDate)
                    .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchEmployeeId != null, p => p.EmployeeId == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.DeptPending && p.DepartmentApproval == (int)RequestStatus.Pending)
                                || (searchModel.DeptAccepted && p.DepartmentApproval == (int)RequestStatus.Approved)
                                || (searchModel.DeptRefused && p.DepartmentApproval == (int)RequestStatus.Refused));
            }
            else if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                requests = requests.Where(p => p.RequestReason.Contains(searchModel.SrchQuickSearch)
                                               || p.Employee.Name.Contains(searchModel.SrchQuickSearch)
                                               || p.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                               || p.WF_LoanType.Name.Contains(searchModel.SrchQuickSearch)
                                               || p.WF_LoanType.Arabic_Name.Contains(searchModel.SrchQuickSearch));
            }
            requests = requests.Where(p => securityUserLst.Contains(p.RecordAddBy));
            int count = requests.Count();
            if (count == 0)
            {
                return new PagingResult<LoanRequestModel>();
            }
            var arabic = LanguageId == Languages.Arabic;
            return requests.Select(p => new LoanRequestModel
            {
                LoanRequestId = p.LoanRequestId,
                EmployeeId = p.EmployeeId ?? 0,
                EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                LoanTypeCode = p.LoanTypeCode,
                LoanType = arabic ? p.WF_LoanType.Arabic_Name : p.WF_LoanType.Name,
                MainType = p.MainType,
                TrackCode = p.TrackCode,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == p.DepartmentApproval)
                    .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault(),
                HRApproval = p.HRApproval,
                HaveAnyApproval = p.WF_LoanRequestSignature.Any(s => s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused),
                Closed = p.Closed,
                CancelRequestNumber = p.CancelRequestNumber,
                RecordAddBy = p.RecordAddBy,
                RecordAddDate = p.RecordAddDate,
                RequestDate = p.RequestDate ?? p.RecordAddDate,
                RequestReason = p.RequestReason,
                LoanAmount = (double)p.LoanAmount,
                NumberOfInstallments = p.NumberOfInstallments
            }).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// The request with the names the screens show (employee, loan type, department approval state), whether
        /// any signer decided it, its files and its split rows; Single throws when there is none.
        /// </summary>
        public LoanRequestModel GetDetailsById(long id)
        {
            var entity = _dbContext.WF_LoanRequest.Include(p => p.Employee).Include(p => p.WF_LoanType).Single(p => p.LoanRequestId == id);
            var model = Mapper.Map<WF_LoanRequest, LoanRequestModel>(entity);
            var arabic = LanguageId == Languages.Arabic;
            model.EmployeeName = entity.Employee == null ? null : arabic ? entity.Employee.Arabic_Name : entity.Employee.Name;
            model.LoanType = entity.WF_LoanType == null ? null : arabic ? entity.WF_LoanType.Arabic_Name : entity.WF_LoanType.Name;
            model.DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == entity.DepartmentApproval)
                .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault();
            model.HaveAnyApproval = _dbContext.WF_LoanRequestSignature.Any(s => s.LoanRequestId == id
                                                                               && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused));
            model.RequestsFiles = _dbContext.WF_RequestsFile.Where(w => w.RequestId == id && w.RequestTypeCode == (int)RequestType.LoanRequest)
                .Select(s => new RequestsFileModel
                {
                    RequestFileCode = s.RequestFileCode,
                    RequestId = s.RequestId,
                    FileName = s.FileName,
                    RequestTypeCode = s.RequestTypeCode
                }).ToList();
            model.LoanRequestSplitDetail = GetLoanRequestSplitDetail(id);
            return model;
        }

        /// <summary>
        /// The request as the audit log records it (its stored values, GetById).
        /// </summary>
        public LoanRequestModel GetByIdForlogData(long id)
        {
            return GetById(id);
        }

        /// <summary>
        /// The split rows stored for the request, in the order they were entered.
        /// </summary>
        public List<LoanRequestSplitDetailModel> GetLoanRequestSplitDetail(long loanRequestId)
        {
            return Mapper.Map<List<WF_LoanRequestSplitDetail>, List<LoanRequestSplitDetailModel>>(
                _dbContext.WF_LoanRequestSplitDetail.Where(p => p.LoanRequestId == loanRequestId).OrderBy(p => p.LoanRequestSplitDetailCode).ToList());
        }

        /// <summary>
        /// Stores the request with its split rows; returns the new request's id.
        /// </summary>
        public long Add(LoanRequestModel model)
        {
            var entity = Mapper.Map<LoanRequestModel, WF_LoanRequest>(model);
            _dbContext.WF_LoanRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            AddSplitDetail(entity.LoanRequestId, model.LoanRequestSplitDetail);
            return entity.LoanRequestId;
        }

        /// <summary>
        /// Stores the model's values on the request and replaces its split rows; an edit that changes nothing
        /// still reports success.
        /// </summary>
        public void Edit(LoanRequestModel model)
        {
            var entity = _dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == model.LoanRequestId);
            Mapper.Map(model, entity);
            _dbContext.WF_LoanRequestSplitDetail.RemoveRange(_dbContext.WF_LoanRequestSplitDetail.Where(p => p.LoanRequestId == entity.LoanRequestId));
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            AddSplitDetail(entity.LoanRequestId, model.LoanRequestSplitDetail);
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        private void AddSplitDetail(long loanRequestId, List<LoanRequestSplitDetailModel> splitDetail)
        {
            if (splitDetail == null || splitDetail.Count == 0)
            {
                return;
            }
            var rows = Mapper.Map<List<LoanRequestSplitDetailModel>, List<WF_LoanRequestSplitDetail>>(splitDetail);
            rows.ForEach(p => p.LoanRequestId = loanRequestId);
            _dbContext.WF_LoanRequestSplitDetail.AddRange(rows);
            _dbContext.SaveChanges();
        }

        /// <summary>
        /// Removes the request with its signatures and split rows; deleting a cancellation reopens the request it
        /// cancelled.
        /// </summary>
        public void Delete(long id)
        {
            var request = _dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == id);
            if (request.MainType == (byte)RequestMainType.Cancel)
            {
                var original = _dbContext.WF_LoanRequest.SingleOrDefault(p => p.LoanRequestId == request.CancelRequestNumber);
                if (original != null)
                {
                    original.Closed = false;
                    _dbContext.Entry(original).State = EntityState.Modified;
                }
            }
            _dbContext.WF_LoanRequestSignature.RemoveRange(_dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestId == id));
            _dbContext.WF_LoanRequestSplitDetail.RemoveRange(_dbContext.WF_LoanRequestSplitDetail.Where(p => p.LoanRequestId == id));
            _dbContext.WF_LoanRequest.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Removes the request's signatures (an edited request gets its signatures again).
        /// </summary>
        public void DeleteRequestSig(long loanRequestId)
        {
            _dbContext.WF_LoanRequestSignature.RemoveRange(_dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestId == loanRequestId));
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Closes the request the model cancels (CancelRequestNumber) and stores the model as the new cancellation
        /// request, in one save; returns the new request's id.
        /// </summary>
        public long CancelLoan(LoanRequestModel model)
        {
            var original = _dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == model.CancelRequestNumber);
            original.Closed = true;
            _dbContext.Entry(original).State = EntityState.Modified;
            var entity = Mapper.Map<LoanRequestModel, WF_LoanRequest>(model);
            _dbContext.WF_LoanRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.LoanRequestId;
        }

        /// <summary>
        /// The employee's loan requests that still count: new requests neither refused nor cancelled.
        /// </summary>
        public List<LoanRequestModel> GetEmployeeLoanRequests(int employeeId)
        {
            return Mapper.Map<List<WF_LoanRequest>, List<LoanRequestModel>>(CountingRequests(employeeId).ToList());
        }

        /// <summary>
        /// True when another of the listed requests is of the same loan type and still waits for its decision.
        /// </summary>
        public bool CheckDuplicateLoanRequest(LoanRequestModel model, List<LoanRequestModel> employeeRequests)
        {
            return employeeRequests.Any(p => p.LoanRequestId != model.LoanRequestId
                                             && p.LoanTypeCode == model.LoanTypeCode
                                             && p.DepartmentApproval == (byte)RequestStatus.Pending);
        }

        /// <summary>
        /// How many installment loans the employee requested in the month of the date, the request itself left out.
        /// </summary>
        public int GetEmployeeLoanMonthlyRequestPerMonth(int employeeId, DateTime requestDate, long? loanRequestId)
        {
            return CountingRequests(employeeId)
                .Where(p => p.WF_LoanType.LoanCategoryCode == (int)LoanCategories.Installment
                            && p.RequestDate.Value.Year == requestDate.Year && p.RequestDate.Value.Month == requestDate.Month)
                .WhereIf(loanRequestId != null, p => p.LoanRequestId != loanRequestId)
                .Count();
        }

        /// <summary>
        /// How many installment loans the employee requested in the year of the date.
        /// </summary>
        public int GetEmployeeLoanMonthlyRequestPerYear(int employeeId, DateTime requestDate)
        {
            return CountingRequests(employeeId)
                .Count(p => p.WF_LoanType.LoanCategoryCode == (int)LoanCategories.Installment && p.RequestDate.Value.Year == requestDate.Year);
        }

        /// <summary>
        /// How many annual loans the employee requested in the year of the request, the request itself left out.
        /// </summary>
        public int GetEmployeeLoanAnnualRequestPerYear(LoanRequestModel model)
        {
            int year = model.RequestDate.Year;
            return CountingRequests(model.EmployeeId)
                .Where(p => p.WF_LoanType.LoanCategoryCode == (int)LoanCategories.Annuale && p.RequestDate.Value.Year == year)
                .WhereIf(model.LoanRequestId != null, p => p.LoanRequestId != model.LoanRequestId)
                .Count();
        }

        /// <summary>
        /// How many loans requested this year name the employee as guarantor.
        /// </summary>
        public int GetGuaranteeLoanAnnualCountPerYear(int guarantorCode)
        {
            int year = DateTime.Now.Year;
            return _dbContext.WF_LoanRequest.Count(p => p.GuarantorCode == guarantorCode && p.MainType == (byte)RequestMainType.Add && !p.Closed
                                                        && p.DepartmentApproval != (byte)RequestStatus.Refused && p.RequestDate.Value.Year == year);
        }

        /// <summary>
        /// True when the employee guarantees another loan whose installments still run at the date.
        /// </summary>
        public bool EmployeeIsGuarantee(long? loanRequestId, int employeeId, DateTime requestDate)
        {
            return _dbContext.WF_LoanRequest
                .Where(p => p.GuarantorCode == employeeId && p.MainType == (byte)RequestMainType.Add && !p.Closed
                            && p.DepartmentApproval != (byte)RequestStatus.Refused && p.RequestDate <= requestDate)
                .WhereIf(loanRequestId != null, p => p.LoanRequestId != loanRequestId)
                .ToList()
                .Any(p => p.RequestDate.Value.AddMonths(Math.Max(p.NumberOfInstallments ?? 1, 1)) > requestDate);
        }

        /// <summary>
        /// True when the employee already has a loan of the request's type that forbids this one: any such loan when
        /// the type allows no repeat (LoanRepeatTypes.Disable), else one less than repeatNumber months before the
        /// request; loanDate is the first date a new loan of the type is allowed.
        /// </summary>
        public bool CheckEmployeeHaveRepeatLoan(int repeatLoan, int? repeatNumber, LoanRequestModel model, out DateTime? loanDate)
        {
            loanDate = null;
            var lastDate = CountingRequests(model.EmployeeId)
                .Where(p => p.LoanTypeCode == model.LoanTypeCode)
                .WhereIf(model.LoanRequestId != null, p => p.LoanRequestId != model.LoanRequestId)
                .Max(p => p.RequestDate);
            if (lastDate == null)
            {
                return false;
            }
            if (repeatLoan == (int)LoanRepeatTypes.Disable)
            {
                return true;
            }
            loanDate = lastDate.Value.AddMonths(repeatNumber ?? 0);
            return model.RequestDate < loanDate;
        }

        private IQueryable<WF_LoanRequest> CountingRequests(int employeeId)
        {
            return _dbContext.WF_LoanRequest.Where(p => p.EmployeeId == employeeId && p.MainType == (byte)RequestMainType.Add && !p.Closed
                                                        && p.DepartmentApproval != (byte)RequestStatus.Refused);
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

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The promotion requests.
    /// </summary>
    public class PromotionRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public PromotionRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHavePromotionRequestByTrackId(int trackId)
        {
            return _dbContext.WF_PromotionRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id and its salary bands (the edit form, the cancellation's copy and the audit log's old
        /// entry read them); Single throws when there is none.
        /// </summary>
        public PromotionRequestModel GetById(int id)
        {
            return GetByIdForLogData(id);
        }

        /// <summary>
        /// The request as the screens show it: its track's name in the current language and its
        /// approval state's name; null for an unknown id.
        /// </summary>
        public PromotionRequestModel GetDetails(int id)
        {
            var entity = _dbContext.WF_PromotionRequest.Include(p => p.WF_Track).Include(p => p.DepartmentApprovalStatus).Include(p => p.Employees)
                .SingleOrDefault(p => p.PromotionRequestCode == id);
            if (entity == null)
                return null;
            var model = Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(entity);
            model.DepartmentApprovalName = entity.DepartmentApprovalStatus == null ? null
                : LanguageId == Languages.Arabic ? entity.DepartmentApprovalStatus.RequestStatusName : entity.DepartmentApprovalStatus.RequestStatusNameEn;
            model.EmployeeName = entity.Employees == null ? null : LanguageId == Languages.Arabic ? entity.Employees.Arabic_Name : entity.Employees.Name;
            model.HaveAnyApproval = _dbContext.WF_PromotionRequestSignature.Any(s => s.PromotionRequestCode == id && (s.Approved == (int)Request_Status.Approved || s.Approved == (int)Request_Status.Refused));
            return model;
        }

        /// <summary>
        /// The request with its signatures; Single throws when there is none.
        /// </summary>
        public PromotionRequestModel GetPromotionRequestWithSigById(int id)
        {
            var entity = _dbContext.WF_PromotionRequest.Include(p => p.WF_PromotionRequestSignature).Single(p => p.PromotionRequestCode == id);
            var model = Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(entity);
            model.PromotionRequestSignatures = Mapper.Map<List<WF_PromotionRequestSignature>, List<PromotionRequestSignatureModel>>(entity.WF_PromotionRequestSignature.ToList());
            return model;
        }

        /// <summary>
        /// One page of the promotion requests of the employees the user may see, newest first when
        /// the grid gives no sort.
        /// </summary>
        public PagingResult<PromotionRequestModel> GetAll(RequestSearch search, PagingRequest pagingRequest)
        {
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new[] { new SortObject() { ColumnName = "CreationDate", SortDirection = SortDirection.Descending } };
            }

            var requests = GetPromotionRequestQueryable(search);
            var resultCount = requests.Count();
            if (resultCount == 0) return new PagingResult<PromotionRequestModel>();

            return requests.Select(p => new PromotionRequestModel
            {
                PromotionRequestCode = p.PromotionRequestCode,
                TrackCode = p.TrackCode,
                TrackName = LanguageId == Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                EmployeeCode = p.EmployeeCode ?? 0,
                EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                CreationDate = p.CreationDate,
                CreationDateHijri = p.CreationDateHijri,
                EffectDate = p.EffectDate ?? p.CreationDate,
                EffectDateHijri = p.EffectDateHijri,
                CreatedBy = p.CreatedBy,
                PromotionName = LanguageId == Languages.Arabic ? p.PromotionReasons.Arabic_Name : p.PromotionReasons.Name,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApproval = p.HRApproval,
                HRApprovalName = LanguageId == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                HaveAnyApproval = p.WF_PromotionRequestSignature.Any(s => s.Approved == (int)Request_Status.Approved || s.Approved == (int)Request_Status.Refused),
                Closed = p.Closed,
                MainType = p.MainType,
                CancelRequestNumber = p.CancelRequestNumber,
                IsFromAppraisal = p.IsFromAppraisal
            }).ToPagingResult(pagingRequest, resultCount);
        }

        private IQueryable<WF_PromotionRequest> GetPromotionRequestQueryable(RequestSearch search)
        {
            var secUser = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode);
            var secUserEmployees = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode);
            var requests = _dbContext.WF_PromotionRequest.AsQueryable();

            if (!search.IsQuickSearch)
            {
                requests = requests.WhereIf(search.SrchFromDate.HasValue, p => p.CreationDate >= search.SrchFromDate)
                    .WhereIf(search.SrchToDate.HasValue, p => p.CreationDate <= search.SrchToDate)
                    .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                    .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employees.SectionCode == search.SrchSection)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchDivision), p => p.DivisionCode == search.SrchDivision)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.DepartmentCode == search.SrchDepartment)
                    .Where(p => (search.DeptPending && p.DepartmentApproval == 0)
                             || (search.DeptAccepted && p.DepartmentApproval == 1)
                             || (search.DeptRefused && p.DepartmentApproval == 2));
            }
            else if (!string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                DateTime? searchDate = Base.CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
                requests = requests.Where(p => p.Employees.Arabic_Name.Contains(search.SrchQuickSearch)
                    || p.Employees.Name.Contains(search.SrchQuickSearch)
                    || p.EmployeeCode.ToString() == search.SrchQuickSearch
                    || p.Employees.SectionCode == search.SrchQuickSearch
                    || p.DepartmentApprovalStatus.RequestStatusName.Contains(search.SrchQuickSearch)
                    || p.DepartmentApprovalStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch)
                    || p.PromotionReasons.Name.Contains(search.SrchQuickSearch)
                    || p.PromotionReasons.Arabic_Name.Contains(search.SrchQuickSearch)
                    || DbFunctions.TruncateTime(p.EffectDate) == searchDate
                    || DbFunctions.TruncateTime(p.CreationDate) == searchDate);
            }

            // Only requests of employees linked to the user, or of the user's own employee.
            return requests.Where(p => secUserEmployees.Contains(p.EmployeeCode ?? 0) || secUser.Contains(p.EmployeeCode))
                .OrderByDescending(p => p.CreationDate);
        }

        /// <summary>
        /// The request with its salary bands, for the audit log; Single throws when there is none.
        /// </summary>
        public PromotionRequestModel GetByIdForLogData(int id)
        {
            var model = Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(_dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == id));
            model.LstPromotionRequestDetail = Mapper.Map<List<WF_PromotionRequestDetail>, List<PromotionRequestDetailModel>>(
                _dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == id).ToList());
            return model;
        }

        /// <summary>
        /// Saves a new request with its salary bands; returns its code.
        /// </summary>
        public int Add(PromotionRequestModel model)
        {
            var entity = Mapper.Map<PromotionRequestModel, WF_PromotionRequest>(model);
            _dbContext.WF_PromotionRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            SaveDetails(entity.PromotionRequestCode, model.LstPromotionRequestDetail);
            return entity.PromotionRequestCode;
        }

        /// <summary>
        /// Updates the request and replaces its salary bands; an edit that changes nothing still counts as done.
        /// </summary>
        public void Edit(PromotionRequestModel model)
        {
            var entity = _dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == model.PromotionRequestCode);
            _dbContext.Entry(entity).CurrentValues.SetValues(Mapper.Map<PromotionRequestModel, WF_PromotionRequest>(model));
            _dbContext.WF_PromotionRequestDetail.RemoveRange(_dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == entity.PromotionRequestCode));
            OperationResult = _dbContext.SaveChanges();
            SaveDetails(entity.PromotionRequestCode, model.LstPromotionRequestDetail);
            if (OperationResult == 0) OperationResult = 1;
        }

        private void SaveDetails(int promotionRequestCode, List<PromotionRequestDetailModel> details)
        {
            if (details == null || details.Count == 0) return;
            var entities = Mapper.Map<List<PromotionRequestDetailModel>, List<WF_PromotionRequestDetail>>(details);
            entities.ForEach(p => p.PromotionRequestCode = promotionRequestCode);
            _dbContext.WF_PromotionRequestDetail.AddRange(entities);
            OperationResult += _dbContext.SaveChanges();
        }

        /// <summary>
        /// Removes the request with its signatures and salary bands; deleting a cancellation reopens
        /// the request it cancelled.
        /// </summary>
        public void Delete(int id)
        {
            var entity = _dbContext.WF_PromotionRequest.Include(p => p.WF_PromotionRequestSignature).Single(p => p.PromotionRequestCode == id);
            if (entity.MainType == (byte)PromotionRequestModel.PromotionRequestMainTypes.Cancelled)
            {
                var cancelled = _dbContext.WF_PromotionRequest.SingleOrDefault(p => p.PromotionRequestCode == entity.CancelRequestNumber);
                if (cancelled != null)
                {
                    cancelled.Closed = false;
                }
            }
            _dbContext.WF_PromotionRequestSignature.RemoveRange(entity.WF_PromotionRequestSignature);
            _dbContext.WF_PromotionRequestDetail.RemoveRange(_dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == id));
            _dbContext.WF_PromotionRequest.Remove(entity);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Stores the cancellation as a new request and closes the request it cancels; returns the new code.
        /// </summary>
        public int CancelPromotionRequest(PromotionRequestModel model)
        {
            var entity = Mapper.Map<PromotionRequestModel, WF_PromotionRequest>(model);
            _dbContext.WF_PromotionRequest.Add(entity);
            var cancelled = _dbContext.WF_PromotionRequest.SingleOrDefault(p => p.PromotionRequestCode == model.CancelRequestNumber);
            if (cancelled != null)
            {
                cancelled.Closed = true;
            }
            OperationResult = _dbContext.SaveChanges();
            return entity.PromotionRequestCode;
        }

        /// <summary>
        /// Writes the HR approval of the request: its state, who approved it and when.
        /// </summary>
        public void ConfirmApproval(PromotionRequestModel model)
        {
            var entity = _dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == model.PromotionRequestCode);
            entity.HRApproval = model.HRApproval;
            entity.HRApprovalUserCode = model.HRApprovalUserCode;
            entity.HRApprovalDate = model.HRApprovalDate;
            entity.HRApprovalDateHijri = model.HRApprovalDateHijri;
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// -1 when the employee has another open promotion request (pending HR, not closed, not
        /// refused by the department), else 1.
        /// </summary>
        public int ValidatePromotionRequest(PromotionRequestModel model)
        {
            var openRequests = _dbContext.WF_PromotionRequest
                .Where(p => p.EmployeeCode == model.EmployeeCode
                    && p.HRApproval == (int)Request_Status.Pending
                    && p.MainType == (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal
                    && !p.Closed
                    && p.DepartmentApproval != (int)Request_Status.Refused)
                .Where(p => !model.PromotionRequestCode.HasValue || p.PromotionRequestCode != model.PromotionRequestCode)
                .Count();
            return openRequests > 0 ? -1 : 1;
        }

        /// <summary>
        /// False when another HR-approved promotion of the employee takes effect on or after this effect date.
        /// </summary>
        public bool ValidatePromotionDate(PromotionRequestModel model)
        {
            return !_dbContext.WF_PromotionRequest.Any(p => p.EmployeeCode == model.EmployeeCode
                && p.HRApproval == (int)Request_Status.Approved
                && p.MainType == (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal
                && !p.Closed
                && p.EffectDate >= model.EffectDate
                && (!model.PromotionRequestCode.HasValue || p.PromotionRequestCode != model.PromotionRequestCode));
        }

        /// <summary>
        /// The salary bands of the request with their amounts before the promotion.
        /// </summary>
        public List<SalaryItemModel> GetEmpSalaryDetails(int promotionRequestCode)
        {
            return _dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == promotionRequestCode)
                .OrderBy(p => p.BandCode).ToList()
                .Select(p => new SalaryItemModel { BandCode = p.BandCode, ItemValue = (double)p.OldAmount }).ToList();
        }

        /// <summary>
        /// The conditions of the position, each with whether it must be met.
        /// </summary>
        public List<PromotionRequestConditionModel> GetPromotionPositionCondition(string positionCode, int? promotionRequestCode)
        {
            return _dbContext.PositionCondition.Where(p => p.PositionCode == positionCode).Select(p => new PromotionRequestConditionModel
            {
                PositionConditionCode = p.PositionConditionCode,
                ConditionName = LanguageId == Languages.English ? p.Condition.Name : p.Condition.Arabic_Name,
                IsMandatory = p.IsMandatory,
                ConditionCategoryCode = p.Condition.ConditioncategoryCode
            }).ToList();
        }

        /// <summary>
        /// The employee's department-approved penalties, counted by penalty category.
        /// </summary>
        public List<Models.Payroll.PromotionPenaltyCategoryModel> GetPromotionPenalty(int? employeeCode)
        {
            var penalties = _dbContext.WF_PenaltyRequest.Where(p => p.EmployeeCode == employeeCode
                    && p.DepartmentApproval == (int)Request_Status.Approved
                    && p.MainType == (byte)RequestMainType.Add
                    && p.Closed != true)
                .Select(p => p.PenaltiesList.PenaltyCategoryCode);
            return _dbContext.PenaltyCategories.Select(c => new Models.Payroll.PromotionPenaltyCategoryModel
            {
                PenaltyCategoryCode = c.PenaltyCategoryCode,
                PenaltyCategoryName = LanguageId == Languages.Arabic ? c.Arabic_Name : c.Name,
                PenaltiesCount = penalties.Count(k => k == c.PenaltyCategoryCode)
            }).Where(p => p.PenaltiesCount > 0).ToList();
        }

        /// <summary>
        /// The total of the request's salary bands after the promotion.
        /// </summary>
        public double? GetSumNewAmountSalary(int promotionRequestCode)
        {
            return (double?)_dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == promotionRequestCode).Sum(p => (decimal?)p.NewAmount);
        }

        /// <summary>
        /// The total of the request's salary bands before the promotion.
        /// </summary>
        public double? GetSumOldAmountSalary(int promotionRequestCode)
        {
            return (double?)_dbContext.WF_PromotionRequestDetail.Where(p => p.PromotionRequestCode == promotionRequestCode).Sum(p => (decimal?)p.OldAmount);
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

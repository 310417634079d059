/*
 * Reads, filters, pages, creates, edits, cancels and deletes vacation requests, and runs the
 * overlap and balance checks used to validate them. The repository owns one WorkFlowEntities
 * context, which it creates in the constructor and releases in Dispose. The search methods chain
 * LINQ filters that Entity Framework turns into a single SQL query. Each search limits rows to
 * employees linked to the searching security user and shows names in Arabic or English according
 * to LanguageId. The write methods change tracked entities and keep the count returned by
 * SaveChanges in OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.WorkFlow;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using AutoMapper;
using Models.Base;
using System.Data.Entity;

namespace BLL.WorkFlow
{
    public class VacationRequestRepository : BaseRepository, Base.IRepository<VacationRequestModel, long>
    {

        #region Constructor

        public VacationRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // The repository builds its own context from the connection string, so every query and
            // save in this class goes through this one instance until Dispose releases it.
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion

        #region IRepository Members

        /// <summary>
        /// Builds the whole filtered list in one query. Unlike GetVacationRequestQueryable, it
        /// applies no signature-date filters and no ordering. If all six status flags are false,
        /// the status predicate is false for every row and the list comes back empty.
        /// </summary>
        public List<VacationRequestModel> GetAll(RequestSearch searchModel)
        {
            // Neither subquery runs on its own. Both stay IQueryable and are composed into the
            // main SQL as Contains (IN) conditions.
            var secUser = _dbContext.SecurityUsers.Where(p =>
                p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            var secUserEmployees = _dbContext.SecurityUserEmployees.Where(p =>
                p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            // A null or empty search field turns its condition into true, so that filter is
            // skipped. For example, with no SrchFromDate, requests of any AddDate pass.
            return _dbContext.WF_VacationRequest
                .Where(p => !searchModel.SrchMainType.HasValue || p.MainType == searchModel.SrchMainType)
                .Where(p => !searchModel.SrchFromDate.HasValue || p.AddDate >= searchModel.SrchFromDate)
                .Where(p => !searchModel.SrchToDate.HasValue || p.AddDate <= searchModel.SrchToDate)
                .Where(p => secUserEmployees.Contains(p.EmployeeId) || secUser.Contains(p.EmployeeId))
                .Where(p => !searchModel.SrchEmployeeId.HasValue || p.EmployeeId == searchModel.SrchEmployeeId)
                .Where(p => string.IsNullOrEmpty(searchModel.SrchDepartment) || p.Employee.SectionCode == searchModel.SrchDepartment)
                .Where(p => (searchModel.DeptPending && p.DepartmentApproval == 0)
                            || (searchModel.DeptAccepted && p.DepartmentApproval == 1)
                            || (searchModel.DeptRefused && p.DepartmentApproval == 2)
                            || (searchModel.HRPending && p.HRApproval == 0)
                            || (searchModel.HRAccepted && p.HRApproval == 1)
                            || (searchModel.HRRefused && p.HRApproval == 2))
                .Select(p => new VacationRequestModel()
                {
                    VacationRequestId = p.VacationRequestId,
                    EmployeeId = p.EmployeeId,
                    EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                    VacationTypeName = (int)LanguageId == (int)Languages.Arabic ? p.VacationType.Arabic_Name : p.VacationType.Name,
                    FromDate = p.FromDate,
                    ToDate = p.ToDate,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                    HRApproval = p.HRApproval,
                    HRApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                    AddDate = p.AddDate,
                    Comment = p.Comment,
                    HaveAnyApproval = p.WF_VacationRequestSignature.Any(s => s.Approved == (int)RequestStatus.Accepted || s.Approved == (int)RequestStatus.Refused),
                    Canceled = p.Canceled,
                    MainType = p.MainType,

                    UserPendingName = p.WF_VacationRequestSignature.Where(w => w.Turn == 0
                    && w.Approved == 0).Select(m => ((int)LanguageId == (int)Languages.Arabic
                     ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Employee.Name)).FirstOrDefault()

                }).ToList();
        }

        /// <summary>
        /// Eager-loads Employee and VacationType in the same query so that AutoMapper can read them
        /// from the loaded entities.
        /// </summary>
        public List<VacationRequestModel> GetAll()
        {
            return Mapper.Map<List<WF_VacationRequest>, List<VacationRequestModel>>
                (_dbContext.WF_VacationRequest.Include(p => p.Employee).Include(p => p.VacationType).ToList());
        }

        /// <summary>
        /// Runs two queries: a count over the filtered, unprojected rows, then the projected rows.
        /// Both use the same filters, so the total matches the rows being paged.
        /// </summary>
        public PagingResult<VacationRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            var totalRecords = GetVacationRequestQueryable(searchModel).Count();

            return GetAllQueryable(searchModel).ToPagingResult(pagingRequest, totalRecords);
        }

        /// <summary>
        /// Returns a deferred query. Nothing runs until the caller enumerates it or pages it, and
        /// it keeps the newest-first ordering from GetVacationRequestQueryable.
        /// </summary>
        public IQueryable<VacationRequestModel> GetAllQueryable(RequestSearch searchModel)
        {
            return GetVacationRequestQueryable(searchModel)
           .Select(p => new VacationRequestModel()
           {
               VacationRequestId = p.VacationRequestId,
               EmployeeId = p.EmployeeId,
               EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
               VacationTypeName = (int)LanguageId == (int)Languages.Arabic ? p.VacationType.Arabic_Name : p.VacationType.Name,
               FromDate = p.FromDate,
               ToDate = p.ToDate,

               DepartmentApproval = p.DepartmentApproval,
               DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
               HRApproval = p.HRApproval,
               HRApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
               AddDate = p.AddDate,
               Comment = p.Comment,
               HaveAnyApproval = p.WF_VacationRequestSignature.Any(s => s.Approved == (int)RequestStatus.Accepted || s.Approved == (int)RequestStatus.Refused),
               Canceled = p.Canceled,
               MainType = p.MainType,


               UserPendingName = p.WF_VacationRequestSignature.Where(w => w.Turn == 0
                   && w.Approved == 0).Select(m => ((int)LanguageId == (int)Languages.Arabic
                    ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Employee.Name)).FirstOrDefault()


           });
        }
        /// <summary>
        /// The common filter chain behind the paged search. It adds optional signature-date filters
        /// and sorts by AddDate, newest first, which paging needs for a stable order.
        /// </summary>
        private IQueryable<WF_VacationRequest> GetVacationRequestQueryable(RequestSearch searchModel)
        {
            var secUser = _dbContext.SecurityUsers.Where(p =>
              p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();


            var secUserEmployees = _dbContext.SecurityUserEmployees.Where(p =>
              p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();
            return _dbContext.WF_VacationRequest
                .Where(p => !searchModel.SrchMainType.HasValue || p.MainType == searchModel.SrchMainType)
                .Where(p => !searchModel.SrchFromDate.HasValue || p.AddDate >= searchModel.SrchFromDate)
                .Where(p => !searchModel.SrchToDate.HasValue || p.AddDate <= searchModel.SrchToDate)
                .Where(p => secUserEmployees.Contains(p.EmployeeId) || secUser.Contains(p.EmployeeId))
                .Where(p => !searchModel.SrchEmployeeId.HasValue || p.EmployeeId == searchModel.SrchEmployeeId)
                .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.WF_VacationRequestSignature
                    .Any(x => x.SignatureDate >= searchModel.SrchSignatureFromDate))
                .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.WF_VacationRequestSignature.
                    Any(x => x.SignatureDate <= searchModel.SrchSignatureToDate))
                .Where(p => string.IsNullOrEmpty(searchModel.SrchDepartment) || p.Employee.SectionCode == searchModel.SrchDepartment)
                .Where(p => (searchModel.DeptPending && p.DepartmentApproval == 0)
                            || (searchModel.DeptAccepted && p.DepartmentApproval == 1)
                            || (searchModel.DeptRefused && p.DepartmentApproval == 2)
                            || (searchModel.HRPending && p.HRApproval == 0)
                            || (searchModel.HRAccepted && p.HRApproval == 1)
                            || (searchModel.HRRefused && p.HRApproval == 2))
                .OrderByDescending(x => x.AddDate).AsQueryable();
        }

        /// <summary>
        /// Returns null when no request has this id. The model carries only display fields, and
        /// VacationRequestId itself is not set.
        /// </summary>
        public VacationRequestModel GetDetailsById(long id)
        {
            return _dbContext.WF_VacationRequest.Where(p => p.VacationRequestId == id).Select(p => new VacationRequestModel()
            {
                EmployeeId = p.EmployeeId,
                EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                VacationTypeName = (int)LanguageId == (int)Languages.Arabic ? p.VacationType.Arabic_Name : p.VacationType.Name,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
                FromDateHijri = p.FromDateHijri,
                ToDateHijri = p.ToDateHijri,
                DaysCount = p.DaysCount,

                Comment = p.Comment,

                AddByName = p.SecurityUser.UserName,
                AddDate = p.AddDate,
                DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                HRApprovalComment = p.HRApprovalComment,

            }).SingleOrDefault();
        }

        /// <summary>
        /// Single throws when the id does not exist. WF_Track is included because TrackName is read
        /// from it after mapping.
        /// </summary>
        public VacationRequestModel GetById(long id)
        {
            var vacationRequest = _dbContext.WF_VacationRequest.Include(p => p.WF_Track).Single(p => p.VacationRequestId == id);

            var result = Mapper.Map<WF_VacationRequest, VacationRequestModel>(vacationRequest);
            // The track name is set by hand after mapping and chosen by language, Arabic or
            // English.
            result.TrackName = (LanguageId == Languages.Arabic) ? vacationRequest.WF_Track.TrackName : vacationRequest.WF_Track.TrackNameEn;
            return result;
        }
        /// <summary>
        /// The returned id is read after SaveChanges, once the database has assigned the key to the
        /// new entity.
        /// </summary>
        public long Add(VacationRequestModel model)
        {
            var entity = Mapper.Map<VacationRequestModel, WF_VacationRequest>(model);
            _dbContext.WF_VacationRequest.Add(entity);

            OperationResult = _dbContext.SaveChanges();
            return entity.VacationRequestId;
        }

        public void Edit(VacationRequestModel model)
        {
            var entity = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.VacationRequestId);

            // SetValues copies properties whose names match from the model onto the tracked
            // entity. Only values that differ are marked as modified.
            _dbContext.Entry(entity).CurrentValues.SetValues(model);
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when nothing changed. Setting 1 makes an edit with identical
            // values report the same result as one that changed a row.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        /// <summary>
        /// Single throws when the id is missing. The signatures are loaded with the request so they
        /// can be removed in the same save.
        /// </summary>
        public void Delete(long id)
        {

            var model = _dbContext.WF_VacationRequest
                .Include(p => p.WF_VacationRequestSignature)
                .Single(p => p.VacationRequestId == id);

            // Child signature rows are removed together with their parent request, and one
            // SaveChanges writes both deletions.
            _dbContext.WF_VacationRequestSignature.RemoveRange(model.WF_VacationRequestSignature);
            _dbContext.WF_VacationRequest.Remove(model);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Cancelling marks the request named by CancelRequestNumber as canceled and inserts a new
        /// request mapped from the model. One SaveChanges writes both changes, and the new
        /// request's id is returned.
        /// </summary>
        public long CancelVacation(VacationRequestModel model)
        {
            var entity = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.CancelRequestNumber);

            entity.Canceled = true;

            // Sets the state explicitly so the canceled entity is saved as modified in the same
            // SaveChanges as the inserted one.
            _dbContext.Entry(entity).State = EntityState.Modified;

            var result = Mapper.Map<VacationRequestModel, WF_VacationRequest>(model);
            _dbContext.WF_VacationRequest.Add(result);

            OperationResult = _dbContext.SaveChanges();
            return result.VacationRequestId;
        }

        #endregion

        #region CheckValidation

        /// <summary>
        /// Returns true when the employee already has another request, not refused by the
        /// department, whose dates overlap the model's range, boundaries included. When
        /// VacationRequestId is set, that request is excluded, so editing a request does not clash
        /// with itself.
        /// </summary>
        public bool CheckDuplicateVacationRequest(VacationRequestModel model)
        {
            return _dbContext.WF_VacationRequest.Count(p => p.EmployeeId == model.EmployeeId
                                                             && (!model.VacationRequestId.HasValue ||
                                                                 p.VacationRequestId != model.VacationRequestId)
                                                             && p.DepartmentApproval != (int)RequestStatus.Refused
                                                             && ((p.FromDate == model.FromDate ||
                                                                  p.ToDate == model.FromDate ||
                                                                  (p.FromDate < model.FromDate &&
                                                                   p.ToDate > model.FromDate) ||
                                                                  p.ToDate == (DateTime?)model.ToDate ||
                                                                  p.FromDate == (DateTime?)model.ToDate ||
                                                                  (p.FromDate < (DateTime?)model.ToDate &&
                                                                   p.ToDate > (DateTime?)model.ToDate) ||
                                                                  (p.FromDate >= model.FromDate &&
                                                                   p.FromDate <= model.ToDate) ||
                                                                  (p.ToDate >= model.FromDate &&
                                                                   p.ToDate <= model.ToDate)))) > 0;
        }

        /// <summary>
        /// Example: the setting is enabled, the allowed extra is 5 and the balance is 3.5. A
        /// request of 8 days passes, since 8 &lt;= 8.5, and 9 days fails. When the setting is not
        /// exactly "true", the method returns false whatever the balance.
        /// </summary>
        public bool CanTakeVacationAboveBalance(byte vacationDaysCount, double balance)
        {
            // Loads configuration category 2 once. Both keys are then read from memory, and Single
            // throws if either key is missing or appears twice.
            var parameters = _dbContext.ConfigParameters.Where(p => p.ConfigCategoryCode == 2).ToList();

            var vacationAboveBalance = parameters.Single(p => p.ConfigKey == "VacVacationAboveBalance");
            if (vacationAboveBalance.ConfigValue == "true")
            {
                var vacationAboveBalanceDays = parameters.Single(p => p.ConfigKey == "VacAboveBalanceDaysCount");
                return vacationDaysCount <= (Convert.ToDouble(vacationAboveBalanceDays.ConfigValue) + balance);
            }
            return false;
        }

        /// <summary>
        /// The same overlap test as CheckDuplicateVacationRequest, run on the replacement
        /// employee's own requests. It expects ReplacementEmployeeCode to have a value.
        /// </summary>
        public bool CheckDuplicateReplacementRequest(VacationRequestModel model)
        {
            return _dbContext.WF_VacationRequest.Count(p => p.EmployeeId == model.ReplacementEmployeeCode.Value
                                                            && (!model.VacationRequestId.HasValue ||
                                                                p.VacationRequestId != model.VacationRequestId)
                                                            && p.DepartmentApproval != (int)RequestStatus.Refused
                                                            && ((p.FromDate == model.FromDate ||
                                                                 p.ToDate == model.FromDate ||
                                                                 (p.FromDate < model.FromDate &&
                                                                  p.ToDate > model.FromDate) ||
                                                                 p.ToDate == (DateTime?)model.ToDate ||
                                                                 p.FromDate == (DateTime?)model.ToDate ||
                                                                 (p.FromDate < (DateTime?)model.ToDate &&
                                                                  p.ToDate > (DateTime?)model.ToDate) ||
                                                                 (p.FromDate >= model.FromDate &&
                                                                  p.FromDate <= model.ToDate) ||
                                                                 (p.ToDate >= model.FromDate &&
                                                                  p.ToDate <= model.ToDate)))) > 0;
        }

        /// <summary>
        /// Checks the replacement employee's recorded leave transactions for overlap, boundaries
        /// included. There is no refused-status or self-exclusion filter, because these rows are
        /// not requests.
        /// </summary>
        public bool CheckDuplicateReplacementVacation(VacationRequestModel model)
        {
            return _dbContext.LeaveTransactions.Count(p => p.EmployeeCode == model.ReplacementEmployeeCode.Value
                                                           && ((p.FromDate == model.FromDate ||
                                                                p.ToDate == model.FromDate ||
                                                                (p.FromDate < model.FromDate &&
                                                                 p.ToDate > model.FromDate) ||
                                                                p.ToDate == (DateTime?)model.ToDate ||
                                                                p.FromDate == (DateTime?)model.ToDate ||
                                                                (p.FromDate < (DateTime?)model.ToDate &&
                                                                 p.ToDate > (DateTime?)model.ToDate) ||
                                                                (p.FromDate >= model.FromDate &&
                                                                 p.FromDate <= model.ToDate) ||
                                                                (p.ToDate >= model.FromDate &&
                                                                 p.ToDate <= model.ToDate)))) > 0;
        }

        /// <summary>
        /// True when any request on the track is still pending department approval. Requests that
        /// are only pending HR approval are not counted.
        /// </summary>
        public bool CheckHaveVacationRequestByTrackId(int trackId)
        {
            return _dbContext.WF_VacationRequest.Where(w =>
                w.TrackCode == trackId
                && w.DepartmentApproval == (int)RequestStatus.Pending).Any();
        }

        #endregion

        #region Disponible

        /// <summary>
        /// Makes a second Dispose call skip releasing the context again.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Assigned only in the constructor. The repository owns this context and disposes it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// The context is released only when disposing is true, which happens on the call from the
        /// public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
                if (disposing)
                    _dbContext.Dispose();
            this._disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The context has already been released here, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

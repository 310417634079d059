/*
 * Reads and writes fingerprint correction requests through one WorkFlowEntities context owned by
 * each repository instance, mapping entities to FingerPrintRequestModel with AutoMapper. GetAll
 * pages the query built by GetFingerPrintRequestQueryable, which applies either the advanced
 * filters or the quick-search text and then keeps only rows added by users linked to the searching
 * user's employees. The Check methods only count or match over an in-memory list, such as the one
 * GetEmployeeFingerPrintRequests returns, so callers load that list first. Add, Edit, Delete and
 * CancelFingerPrint each save at once and leave the result in OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DAL.Base45;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The fingerprint correction requests.
    /// </summary>
    public class FingerPrintRequestRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Every query and save in the class goes through this context, so an entity loaded by one
        /// call stays tracked for the next save until Dispose releases it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// The language goes only to the base class; the methods below read LanguageId to choose
        /// between the Arabic and English track names.
        /// </summary>
        public FingerPrintRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveFingerPrintRequestByTrackId(int trackId)
        {
            // Compares against RequestStatus.Pending and ignores MainType, so a pending
            // cancellation on the track counts as well.
            return _dbContext.WF_FingerPrintRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// A page of the requests created by the users linked to the same employees as the
        /// searching user, newest first unless the caller sorts.
        /// </summary>
        public PagingResult<FingerPrintRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // The default sort is written into the caller's pagingRequest, and only when it has no
            // Sort.
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] {
                    new SortObject(){
                        ColumnName ="RecordAddDate",SortDirection= DALTATOArchitectureBase.Paging.SortDirection.Descending
                    }
                };
            }
            var query = GetFingerPrintRequestQueryable(searchModel);
            // The total is counted before paging; with zero rows an empty result is returned and
            // the projection query never runs.
            int count = query.Count();
            if (count == 0)
            {
                return new PagingResult<FingerPrintRequestModel>();
            }
            // The projection runs in SQL: a null EmployeeId or RecordAddBy becomes 0, a missing
            // RequestDate falls back to RecordAddDate and a null Closed to false. HaveAnyApproval
            // is true only when some signature is Approved or Refused, so pending signatures alone
            // leave it false.
            return query.Select(p => new FingerPrintRequestModel
            {
                FingerPrintRequestId = p.FingerPrintRequestId,
                EmployeeId = p.EmployeeId ?? 0,
                FingerPrintTypeCode = p.FingerPrintTypeCode,
                RequestDate = p.RequestDate ?? p.RecordAddDate,
                RequestDateHijri = p.RequestDateHijri,
                RecordAddBy = p.RecordAddBy ?? 0,
                RecordAddDate = p.RecordAddDate,
                DepartmentApproval = (byte)p.DepartmentApproval,
                MainType = p.MainType,
                Closed = p.Closed ?? false,
                CancelRequestNumber = p.CancelRequestNumber,
                TrackCode = p.TrackCode,
                TrackName = LanguageId == Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                HaveAnyApproval = p.WF_FingerPrintRequestSignature.Any(s => s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused)
            }).ToPagingResult(pagingRequest, count);
        }

        private IQueryable<WF_FingerPrintRequest> GetFingerPrintRequestQueryable(RequestSearch search)
        {
            // The employee codes are loaded into memory, while the user query below stays
            // unexecuted and becomes a subquery of the final filter. A user with no linked
            // employees gets an empty list and so sees no requests.
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => (int?)p.SecurityUserCode);

            var requests = _dbContext.WF_FingerPrintRequest.AsQueryable();
            // The date bounds on RecordAddDate are inclusive. The three department flags are ORed:
            // with only DeptPending set, only pending rows pass; with none set, no row passes.
            if (!search.IsQuickSearch)
            {
                requests = requests
                    .WhereIf(search.SrchFromDate.HasValue, p => p.RecordAddDate >= search.SrchFromDate)
                    .WhereIf(search.SrchToDate.HasValue, p => p.RecordAddDate <= search.SrchToDate)
                    .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                    .Where(p => (search.DeptPending && p.DepartmentApproval == (int)RequestStatus.Pending)
                                || (search.DeptAccepted && p.DepartmentApproval == (int)RequestStatus.Approved)
                                || (search.DeptRefused && p.DepartmentApproval == (int)RequestStatus.Refused));
            }
            else if (!string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The quick-search text is matched against notes and both track names, and is also
                // tried as a date compared with the day part of RequestDate and RecordAddDate. An
                // empty quick search adds no filter here.
                DateTime? date = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
                requests = requests.Where(p => p.Notes.Contains(search.SrchQuickSearch)
                                               || p.WF_Track.TrackName.Contains(search.SrchQuickSearch)
                                               || p.WF_Track.TrackNameEn.Contains(search.SrchQuickSearch)
                                               || DbFunctions.TruncateTime(p.RequestDate) == date
                                               || DbFunctions.TruncateTime(p.RecordAddDate) == date);
            }
            // Applies in both search modes; the user codes are cast to int? so they can be
            // compared with the nullable RecordAddBy.
            return requests.Where(p => securityUserLst.Contains(p.RecordAddBy));
        }

        /// <summary>
        /// What the screens check before an edit or delete: whether a signer acted, the main type
        /// and the creator; null for an unknown id.
        /// </summary>
        public FingerPrintRequestModel GetDetailsById(long id)
        {
            // Only the fields needed for that check are selected.
            return _dbContext.WF_FingerPrintRequest.Where(p => p.FingerPrintRequestId == id)
                .Select(p => new FingerPrintRequestModel
                {
                    FingerPrintRequestId = p.FingerPrintRequestId,
                    HaveAnyApproval = p.WF_FingerPrintRequestSignature.Any(s => s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused),
                    MainType = p.MainType,
                    RecordAddBy = p.RecordAddBy ?? 0
                }).SingleOrDefault();
        }

        /// <summary>
        /// Single throws for an unknown id; the track is included so its name can be picked without
        /// a second query.
        /// </summary>
        public FingerPrintRequestModel GetById(long id)
        {
            var entity = _dbContext.WF_FingerPrintRequest.Include(p => p.WF_Track).Single(p => p.FingerPrintRequestId == id);
            var model = Mapper.Map<WF_FingerPrintRequest, FingerPrintRequestModel>(entity);
            model.TrackName = LanguageId == Languages.Arabic ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            return model;
        }

        /// <summary>
        /// Loads the row without its track; Single throws for an unknown id.
        /// </summary>
        public FingerPrintRequestModel GetByIdForlog(long id)
        {
            return Mapper.Map<WF_FingerPrintRequest, FingerPrintRequestModel>(_dbContext.WF_FingerPrintRequest.Single(p => p.FingerPrintRequestId == id));
        }

        /// <summary>
        /// The request with its signatures, or null.
        /// </summary>
        public FingerPrintRequestModel GetFingerPrintRequestWithSigById(long id)
        {
            // Signatures are loaded with the request and mapped on their own into
            // FingerPrintRequestSignatures.
            var entity = _dbContext.WF_FingerPrintRequest.Include(p => p.WF_FingerPrintRequestSignature).SingleOrDefault(p => p.FingerPrintRequestId == id);
            if (entity == null)
                return null;
            var model = Mapper.Map<WF_FingerPrintRequest, FingerPrintRequestModel>(entity);
            model.FingerPrintRequestSignatures = Mapper.Map<List<WF_FingerPrintRequestSignature>, List<FingerPrintRequestSignatureModel>>(entity.WF_FingerPrintRequestSignature.ToList());
            return model;
        }

        /// <summary>
        /// The listed requests with their signatures.
        /// </summary>
        public List<FingerPrintRequestModel> GetListRequestWithSigByRequestIdz(List<long> idz)
        {
            // ToList runs the query before mapping, since the mapper cannot be turned into SQL.
            // Ids with no row are skipped, and the order is the database's, not that of idz.
            return _dbContext.WF_FingerPrintRequest.Include(p => p.WF_FingerPrintRequestSignature).Where(p => idz.Contains(p.FingerPrintRequestId)).ToList()
                .Select(entity =>
                {
                    var model = Mapper.Map<WF_FingerPrintRequest, FingerPrintRequestModel>(entity);
                    model.FingerPrintRequestSignatures = Mapper.Map<List<WF_FingerPrintRequestSignature>, List<FingerPrintRequestSignatureModel>>(entity.WF_FingerPrintRequestSignature.ToList());
                    return model;
                }).ToList();
        }

        /// <summary>
        /// The last closed year, or the current year when nothing is closed.
        /// </summary>
        public int GetClosingYear()
        {
            // Max over a nullable column gives null on an empty table instead of throwing.
            // Example: closings for 2022 and 2023 give 2023; no closings give DateTime.Now.Year.
            return _dbContext.Closings.Max(p => (int?)p.PYear) ?? DateTime.Now.Year;
        }

        /// <summary>
        /// The last closed period of the year (the request screen opens the month after it), 1 when nothing is closed.
        /// </summary>
        public int GetClosingMonth(int year)
        {
            // A year with no closing rows yields null here, which becomes 1.
            byte? period = _dbContext.Closings.Where(p => p.PYear == year).Max(p => (byte?)p.period);
            if (!period.HasValue)
                return 1;
            return period.Value;
        }

        /// <summary>
        /// The employee's requests that still count: new requests neither refused nor cancelled.
        /// </summary>
        public List<FingerPrintRequestModel> GetEmployeeFingerPrintRequests(int employeeId)
        {
            // Keeps rows with MainType 0, so cancellation rows are left out, and drops refused and
            // closed rows; pending and approved requests remain.
            var entities = _dbContext.WF_FingerPrintRequest
                .Where(p => p.EmployeeId == employeeId && p.MainType == 0 && p.DepartmentApproval != (int)RequestStatus.Refused && !(p.Closed ?? false))
                .ToList();
            return Mapper.Map<List<WF_FingerPrintRequest>, List<FingerPrintRequestModel>>(entities);
        }

        /// <summary>
        /// True when another of the listed requests is on the same day at the same time.
        /// </summary>
        public bool CheckDuplicateFingerPrintRequest(FingerPrintRequestModel model, List<FingerPrintRequestModel> employeeRequests)
        {
            // The request itself is skipped by id so an edit does not match its own row. Only the
            // date, hour and minute are compared: 08:15:10 and 08:15:50 on the same day are
            // duplicates.
            return employeeRequests.Any(p => p.FingerPrintRequestId != model.FingerPrintRequestId
                                             && p.RequestDate.Date == model.RequestDate.Date
                                             && p.RequestTime.Hours == model.RequestTime.Hours && p.RequestTime.Minutes == model.RequestTime.Minutes);
        }

        /// <summary>
        /// How many other listed requests of the same type fall on the request's day.
        /// </summary>
        public int CheckmaximumLimitFingerPrintRequestPerDay(FingerPrintRequestModel model, List<FingerPrintRequestModel> employeeRequests)
        {
            // Returns a count for the caller to compare with its limit. Example: two other
            // requests of the same type on that day give 2, whatever their times.
            return employeeRequests.Count(p => p.FingerPrintRequestId != model.FingerPrintRequestId
                                               && p.FingerPrintTypeCode == model.FingerPrintTypeCode
                                               && p.RequestDate.Date == model.RequestDate.Date);
        }

        /// <summary>
        /// How many other listed requests of the same type fall in the period fromDate..toDate.
        /// </summary>
        public int CheckMaxNumberFingerPrintRequest(FingerPrintRequestModel model, List<FingerPrintRequestModel> employeeRequests, DateTime fromDate, DateTime toDate)
        {
            // Both ends of the period are inclusive and compared by date only, so requests on
            // fromDate and on toDate both count.
            return employeeRequests.Count(p => p.FingerPrintRequestId != model.FingerPrintRequestId
                                               && p.FingerPrintTypeCode == model.FingerPrintTypeCode
                                               && p.RequestDate.Date >= fromDate.Date && p.RequestDate.Date <= toDate.Date);
        }

        public long Add(FingerPrintRequestModel model)
        {
            var entity = Mapper.Map<FingerPrintRequestModel, WF_FingerPrintRequest>(model);
            _dbContext.WF_FingerPrintRequest.Add(entity);
            // The id is read after saving, once the store has filled in the new key.
            OperationResult = _dbContext.SaveChanges();
            return entity.FingerPrintRequestId;
        }

        public void Edit(FingerPrintRequestModel model)
        {
            var entity = _dbContext.WF_FingerPrintRequest.Single(p => p.FingerPrintRequestId == model.FingerPrintRequestId);
            // The model's values are copied onto the tracked entity; DetectChanges makes the
            // context see them before saving.
            Mapper.Map(model, entity);
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            // A save that changed no rows is reported as OperationsResult.NoChanges instead of 0.
            if (OperationResult == 0)
            {
                OperationResult = (int)OperationsResult.NoChanges;
            }
        }

        /// <summary>
        /// Deletes the request with its signatures; deleting a cancellation reopens the request it
        /// cancelled.
        /// </summary>
        public void Delete(long id)
        {
            // Single throws for an unknown id; signatures are included so they can be removed with
            // the request.
            var request = _dbContext.WF_FingerPrintRequest.Include(p => p.WF_FingerPrintRequestSignature).Single(p => p.FingerPrintRequestId == id);
            if (request.CancelRequestNumber.HasValue)
            {
                // Reopening the cancelled request is saved in the same SaveChanges call as the
                // delete, so both take effect together.
                var cancelled = _dbContext.WF_FingerPrintRequest.SingleOrDefault(p => p.FingerPrintRequestId == request.CancelRequestNumber);
                if (cancelled != null)
                    cancelled.Closed = false;
            }
            _dbContext.WF_FingerPrintRequestSignature.RemoveRange(request.WF_FingerPrintRequestSignature);
            _dbContext.WF_FingerPrintRequest.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Stores the cancellation as a new request and closes the request it cancels.
        /// </summary>
        public long CancelFingerPrint(FingerPrintRequestModel model)
        {
            // The new cancellation row and the closing of the original are saved in one
            // SaveChanges call; an unknown CancelRequestNumber still saves the new row.
            var entity = Mapper.Map<FingerPrintRequestModel, WF_FingerPrintRequest>(model);
            _dbContext.WF_FingerPrintRequest.Add(entity);
            var cancelled = _dbContext.WF_FingerPrintRequest.SingleOrDefault(p => p.FingerPrintRequestId == model.CancelRequestNumber);
            if (cancelled != null)
                cancelled.Closed = true;
            OperationResult = _dbContext.SaveChanges();
            return entity.FingerPrintRequestId;
        }

        /// <summary>
        /// Ends the context; the repository must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

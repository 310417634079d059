/*
 * Reads and writes compensation requests for a day of rest through one Entity Framework context
 * that the repository owns and closes in Dispose. GetAll builds its query in GetRequestQueryable,
 * which limits the results to requests recorded by users who share an employee with the searching
 * user, then projects, counts and pages them in the database. The single-record readers map
 * entities with AutoMapper and add names in the current language. The writers save through
 * SaveChanges and store the row count in OperationResult. A cancellation is itself a request with
 * MainType 1 whose CancelRequestNumber points at the request it closes, and Delete reopens that
 * request when the cancellation is removed.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The compensation requests for a day of rest.
    /// </summary>
    public class CompensationRequestForADayOfRestRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Every method uses this one context, so an entity loaded or changed in one call stays
        /// tracked for later calls until Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public CompensationRequestForADayOfRestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveCompensationRequestForADayOfRestByTrackId(int trackId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The requests the user (SrchUserId) may see, filtered as the search asks, a page of them; the newest
        /// first when the caller gives no sort.
        /// </summary>
        public PagingResult<CompensationRequestForADayOfRestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // The default sort is written into the caller's PagingRequest, so the caller sees it
            // set after the call.
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] { new SortObject { ColumnName = "RecordAddDate", SortDirection = SortDirection.Descending } };
            }
            var requests = GetRequestQueryable(searchModel);
            // The total is counted in its own query before paging and is passed to ToPagingResult.
            // A count of zero returns early, so the projection below never runs for an empty
            // result.
            int count = requests.Count();
            if (count == 0)
            {
                // The empty result holds only the defaults its constructor sets.
                return new PagingResult<CompensationRequestForADayOfRestModel>();
            }
            // The language is read once into a bool, so the conditionals in the projection compare
            // a captured value and pick either column in the database query.
            var arabic = LanguageId == Languages.Arabic;
            // The projection is translated to SQL, and the two lookups below become subqueries for
            // each row. HaveAnyApproval is true once any signature is approved or refused, and
            // pending signatures don't count. A null EmployeeCode becomes 0, a null Closed becomes
            // false, and a null RequestDate falls back to RecordAddDate.
            return requests.Select(p => new CompensationRequestForADayOfRestModel
            {
                CompensationRequestForADayOfRestId = p.CompensationRequestForADayOfRestId,
                EmployeeCode = p.EmployeeCode ?? 0,
                EmployeeName = arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                AllowanceType = p.AllowanceType,
                AllowanceTypeName = arabic ? p.WF_CompensationAllowanceTypes.Arabic_Name : p.WF_CompensationAllowanceTypes.Name,
                MainType = p.MainType,
                TrackCode = p.TrackCode,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == p.DepartmentApproval)
                    .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault(),
                HaveAnyApproval = _dbContext.WF_CompensationRequestForADayOfRestSignature.Any(s => s.CompensationRequestForADayOfRestId == p.CompensationRequestForADayOfRestId
                                                                                                   && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused)),
                Closed = p.Closed ?? false,
                CancelRequestNumber = p.CancelRequestNumber,
                RecordAddBy = p.RecordAddBy,
                RecordAddDate = p.RecordAddDate,
                RequestDate = p.RequestDate ?? p.RecordAddDate,
                RequestReason = p.RequestReason,
                Factor = p.Factor,
                FactorTypeCode = p.FactorTypeCode
            }).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// The requests added by the users of the same employees as the searching user, with the search's filters
        /// (or its quick search text on the reason and the approval state).
        /// </summary>
        private IQueryable<WF_CompensationRequestForADayOfRest> GetRequestQueryable(RequestSearch search)
        {
            // The searching user's employee codes are loaded into a list so that Contains becomes
            // an IN list. The matching users are left as a query and run as a subquery in the
            // final filter. For example, if user 7 is linked to employees 100 and 101, and users 7
            // and 12 belong to those employees, then requests recorded by 7 or 12 pass.
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);

            IQueryable<WF_CompensationRequestForADayOfRest> requests = _dbContext.WF_CompensationRequestForADayOfRest;
            // In a full search, the date and main-type filters apply only when their values are
            // set. The approval-state flags are joined with OR, so with all three false no request
            // passes.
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
                // The quick-search text matches the reason or the status name in either language.
                // Empty text leaves the requests unfiltered except for the user scope.
                requests = requests.Where(p => p.RequestReason.Contains(search.SrchQuickSearch)
                                               || _dbContext.WF_RequestStatus.Any(s => s.RequestStatusCode == p.DepartmentApproval
                                                                                       && (s.RequestStatusName.Contains(search.SrchQuickSearch) || s.RequestStatusNameEn.Contains(search.SrchQuickSearch))));
            }
            // The user scope is applied last, so it holds in every branch above.
            return requests.Where(p => securityUserLst.Contains(p.RecordAddBy));
        }

        /// <summary>
        /// The request with this id and the name of its track; Single throws when there is none.
        /// </summary>
        public CompensationRequestForADayOfRestModel GetById(long id)
        {
            // Include loads the track in the same query, so TrackName needs no second round trip.
            // A request without a track gets a null TrackName.
            var entity = _dbContext.WF_CompensationRequestForADayOfRest.Include(p => p.WF_Track).Single(p => p.CompensationRequestForADayOfRestId == id);
            var model = Mapper.Map<WF_CompensationRequestForADayOfRest, CompensationRequestForADayOfRestModel>(entity);
            model.TrackName = entity.WF_Track == null ? null : LanguageId == Languages.Arabic ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            return model;
        }

        /// <summary>
        /// The employee's requests that still count: new requests neither refused nor cancelled.
        /// </summary>
        public List<CompensationRequestForADayOfRestModel> GetEmployeeCompensationRequestForADayOfRest(int employeeCode)
        {
            // MainType 0 marks a new request, as opposed to a cancellation, and a null Closed
            // counts as open. This list is what CheckDuplicateCompensationRequestForADayOfRest
            // expects as input.
            var entities = _dbContext.WF_CompensationRequestForADayOfRest
                .Where(p => p.EmployeeCode == employeeCode && p.MainType == 0 && p.DepartmentApproval != (int)RequestStatus.Refused && !(p.Closed ?? false))
                .ToList();
            return Mapper.Map<List<WF_CompensationRequestForADayOfRest>, List<CompensationRequestForADayOfRestModel>>(entities);
        }

        /// <summary>
        /// True when another of the listed requests is for the same day.
        /// </summary>
        public bool CheckDuplicateCompensationRequestForADayOfRest(CompensationRequestForADayOfRestModel model, List<CompensationRequestForADayOfRestModel> employeeRequests)
        {
            // Only the date parts are compared. Skipping the same id lets an edited request be
            // checked without matching itself. For example, model id 5 at 10:00 ignores list entry
            // 5 but matches entry 8 on the same day at 08:00.
            return employeeRequests.Any(p => p.CompensationRequestForADayOfRestId != model.CompensationRequestForADayOfRestId
                                             && p.RequestDate.Date == model.RequestDate.Date);
        }

        /// <summary>
        /// Maps the model to a new entity and saves it. The id is read after SaveChanges, so a key
        /// generated by the database is the one returned.
        /// </summary>
        public long Add(CompensationRequestForADayOfRestModel model)
        {
            var entity = Mapper.Map<CompensationRequestForADayOfRestModel, WF_CompensationRequestForADayOfRest>(model);
            _dbContext.WF_CompensationRequestForADayOfRest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.CompensationRequestForADayOfRestId;
        }

        /// <summary>
        /// Stores the model's values on the request; an edit that changes nothing still reports success.
        /// </summary>
        public void Edit(CompensationRequestForADayOfRestModel model)
        {
            // Single throws when the id is unknown, before anything is changed. Mapping onto the
            // tracked entity, rather than attaching a new one, lets the change tracker save only
            // the columns that differ.
            var entity = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == model.CompensationRequestForADayOfRestId);
            Mapper.Map(model, entity);
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        /// <summary>
        /// Removes the request with its signatures; deleting a cancellation reopens the request it cancelled.
        /// </summary>
        public void Delete(long id)
        {
            var request = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == id);
            // MainType 1 marks a cancellation. SingleOrDefault lets the reopen step be skipped
            // when the cancelled request no longer exists.
            if (request.MainType == 1)
            {
                var original = _dbContext.WF_CompensationRequestForADayOfRest.SingleOrDefault(p => p.CompensationRequestForADayOfRestId == request.CancelRequestNumber);
                if (original != null)
                {
                    original.Closed = false;
                    _dbContext.Entry(original).State = EntityState.Modified;
                }
            }
            // Both kinds of signature rows are removed along with the request. One SaveChanges
            // writes all of these deletions and the reopen together in a single transaction.
            _dbContext.WF_CompensationRequestForADayOfRestSignature.RemoveRange(_dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestId == id));
            _dbContext.WF_CompensationRequestFinalDayRestSignature.RemoveRange(_dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestForADayOfRestId == id));
            _dbContext.WF_CompensationRequestForADayOfRest.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Closes the request the model cancels (CancelRequestNumber) and stores the model as the new cancellation
        /// request, in one save; returns the new request's id.
        /// </summary>
        public long CancelCompensation(CompensationRequestForADayOfRestModel model)
        {
            // Single throws when CancelRequestNumber matches no request, before anything is
            // changed. The close and the insert then go out in the same SaveChanges.
            var original = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == model.CancelRequestNumber);
            original.Closed = true;
            _dbContext.Entry(original).State = EntityState.Modified;
            var entity = Mapper.Map<CompensationRequestForADayOfRestModel, WF_CompensationRequestForADayOfRest>(model);
            _dbContext.WF_CompensationRequestForADayOfRest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.CompensationRequestForADayOfRestId;
        }

        /// <summary>
        /// The request as the audit log records it (its stored values, GetById).
        /// </summary>
        public CompensationRequestForADayOfRestModel GetByIdForLogData(long id)
        {
            // The log reuses GetById, so the logged model includes TrackName in the current
            // language.
            return GetById(id);
        }

        /// <summary>
        /// The request with the names the screens show: the employee, the allowance type and the department
        /// approval state; Single throws when there is none.
        /// </summary>
        public CompensationRequestForADayOfRestModel GetDetailsById(long id)
        {
            // Both Includes load the related rows in one query. A missing employee or allowance
            // type leaves its name, and BalanceFactor, null.
            var entity = _dbContext.WF_CompensationRequestForADayOfRest.Include(p => p.Employees).Include(p => p.WF_CompensationAllowanceTypes)
                .Single(p => p.CompensationRequestForADayOfRestId == id);
            var model = Mapper.Map<WF_CompensationRequestForADayOfRest, CompensationRequestForADayOfRestModel>(entity);
            var arabic = LanguageId == Languages.Arabic;
            model.EmployeeName = entity.Employees == null ? null : arabic ? entity.Employees.Arabic_Name : entity.Employees.Name;
            model.AllowanceTypeName = entity.WF_CompensationAllowanceTypes == null ? null : arabic ? entity.WF_CompensationAllowanceTypes.Arabic_Name : entity.WF_CompensationAllowanceTypes.Name;
            model.BalanceFactor = entity.WF_CompensationAllowanceTypes?.BalanceFactor;
            model.DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == entity.DepartmentApproval)
                .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault();
            // HaveAnyApproval follows the same rule as in GetAll: at least one signature is
            // approved or refused.
            model.HaveAnyApproval = _dbContext.WF_CompensationRequestForADayOfRestSignature.Any(s => s.CompensationRequestForADayOfRestId == id
                                                                                                    && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused));
            return model;
        }

        /// <summary>
        /// The requests with these ids, each with its signatures (CompensationRequestForADayOfRestSignatures).
        /// </summary>
        public List<CompensationRequestForADayOfRestModel> GetRequestWithSignByRequestIdz(List<long> requestIdz)
        {
            // All signatures for the ids are loaded in one query and matched to their requests in
            // memory, instead of one query per request.
            var signatures = Mapper.Map<List<WF_CompensationRequestForADayOfRestSignature>, List<CompensationRequestForADayOfRestSignatureModel>>(
                _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => requestIdz.Contains(p.CompensationRequestForADayOfRestId)).ToList());
            // ToList runs the query before Mapper.Map, which can't be translated to SQL. Ids with
            // no request produce no entry, and the result follows the database's order rather than
            // the order of requestIdz.
            return _dbContext.WF_CompensationRequestForADayOfRest.Where(p => requestIdz.Contains(p.CompensationRequestForADayOfRestId)).ToList()
                .Select(p =>
                {
                    var request = Mapper.Map<WF_CompensationRequestForADayOfRest, CompensationRequestForADayOfRestModel>(p);
                    request.CompensationRequestForADayOfRestSignatures = signatures.Where(s => s.CompensationRequestForADayOfRestId == p.CompensationRequestForADayOfRestId).ToList();
                    return request;
                }).ToList();
        }

        /// <summary>
        /// Closes the shared context; the repository can't be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

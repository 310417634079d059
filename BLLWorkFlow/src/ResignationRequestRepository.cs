/*
 * Reads and writes resignation requests and their signature rows through one WorkFlowEntities
 * context, which the repository creates from the connection string and releases in Dispose. Reads
 * turn entities into ResignationRequestModel with AutoMapper and add display values in the
 * language given by LanguageId. Writes map the model back onto an entity, save it, and leave the
 * saved row count in OperationResult for the caller. Searches only return requests created by
 * security users linked to the searching user's employees. Cancelling a request, and deleting a
 * cancellation, keep the Closed flag of the cancelled request in step.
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
    /// The resignation requests.
    /// </summary>
    public class ResignationRequestRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Owned by this repository. Every method runs on this one context, so entities read by one
        /// call stay tracked for later calls, and Dispose releases the context.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public ResignationRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveResignationRequestByTrackId(int trackId)
        {
            // Compares against RequestStatus.Pending, which is 0. A request the department has
            // already approved (1), refused (2) or returned (3) does not count.
            return _dbContext.WF_ResignationRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public ResignationRequestModel GetById(int id)
        {
            return Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(_dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == id));
        }

        /// <summary>
        /// The request as the screens show it, with its track's name in the current language and
        /// whether a signer has acted; Single throws when there is none.
        /// </summary>
        public ResignationRequestModel GetDetails(int id)
        {
            // Both navigations are included so that the track name and the signature check below
            // read data loaded by this one query.
            var entity = _dbContext.WF_ResignationRequest.Include(p => p.WF_Track).Include(p => p.WF_ResignationRequestSignature).Single(p => p.ResignationRequestCode == id);
            var model = Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(entity);
            // Example: signatures with Approved values 0, 3 and 2 give true because of the 2.
            // Signatures with only 0 and 3 give false.
            model.HaveAnyApproval = entity.WF_ResignationRequestSignature.Any(s => s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused);
            // Any language other than Arabic gets the English track name.
            model.TrackName = LanguageId == Languages.Arabic ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            model.TrackIsOrdered = entity.WF_Track.IsOrdered;
            return model;
        }

        /// <summary>
        /// The request with its signatures; Single throws when there is none.
        /// </summary>
        public ResignationRequestModel GetResignationRequestWithSigById(int id)
        {
            var entity = _dbContext.WF_ResignationRequest.Include(p => p.WF_ResignationRequestSignature).Single(p => p.ResignationRequestCode == id);
            var model = Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(entity);
            // Set explicitly from the included collection, overwriting whatever the first mapping
            // put in ResignationRequestSignatures.
            model.ResignationRequestSignatures = Mapper.Map<List<WF_ResignationRequestSignature>, List<ResignationRequestSignatureModel>>(entity.WF_ResignationRequestSignature.ToList());
            return model;
        }

        /// <summary>
        /// One page of the requests created by the users of the searching user's employees, newest
        /// first when no sort is given.
        /// </summary>
        public PagingResult<ResignationRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // A caller that passes no sort gets one written into its own PagingRequest, so that
            // object stays changed after the call.
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] { new SortObject { ColumnName = "CreationDate", SortDirection = SortDirection.Descending } };
            }
            var requests = GetResignationRequestQueryable(searchModel);
            // The count runs the filter as a query of its own. With no match the method returns an
            // empty result and never runs the projection.
            var count = requests.Count();
            if (count == 0)
            {
                return new PagingResult<ResignationRequestModel>();
            }
            // Projected inside the query, so the names come from joined employee and status rows
            // in the chosen language. HaveAnyApproval uses the same 1-or-2 rule as GetDetails.
            return requests.Select(p => new ResignationRequestModel
            {
                ResignationRequestCode = p.ResignationRequestCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                ResignationDate = (DateTime)p.ResignationDate,
                PostingDate = p.PostingDate,
                Comment = p.Comment,
                CreationDate = p.CreationDate,
                CreatedBy = p.CreatedBy,
                MainType = p.MainType,
                Closed = p.Closed,
                CancelRequestNumber = p.CancelRequestNumber,
                TrackCode = p.TrackCode,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApproval = p.HRApproval,
                HRApprovalName = LanguageId == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                HaveAnyApproval = p.WF_ResignationRequestSignature.Any(s => s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused)
            }).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// Builds the filtered query without running it, apart from the employee lookup. GetAll
        /// then counts it and pages it.
        /// </summary>
        private IQueryable<WF_ResignationRequest> GetResignationRequestQueryable(RequestSearch search)
        {
            // Runs at once. ToList turns the searching user's employee codes into a list, which
            // the next query sends as a set of values. A user with no linked employees gets an
            // empty list, and then no request passes the final filter.
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            // Not run here: it stays a query and becomes a subquery of the final filter.
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);

            var requests = _dbContext.WF_ResignationRequest.AsQueryable();
            // Full search: the date range and the main type are passed together with HasValue of
            // their fields. The three department flags are joined with OR, so if all three flags
            // are false no request matches.
            if (!search.IsQuickSearch)
            {
                requests = requests.WhereIf(search.SrchFromDate.HasValue, p => p.CreationDate >= search.SrchFromDate)
                                   .WhereIf(search.SrchToDate.HasValue, p => p.CreationDate <= search.SrchToDate)
                                   .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                                   .Where(p => (search.DeptPending && p.DepartmentApproval == (int)RequestStatus.Pending)
                                               || (search.DeptAccepted && p.DepartmentApproval == (int)RequestStatus.Approved)
                                               || (search.DeptRefused && p.DepartmentApproval == (int)RequestStatus.Refused));
            }
            else if (!string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // One parsed date serves both date tests. Each test compares only the day part of
                // the stored value, so a request created at any time on that day matches.
                var date = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
                // Any one match is enough: the text found in the comment or in either employee
                // name, an employee code equal to the whole text, or a creation or resignation day
                // equal to the parsed date.
                requests = requests.Where(p => p.Comment.Contains(search.SrchQuickSearch)
                                               || p.Employees.Name.Contains(search.SrchQuickSearch)
                                               || p.Employees.Arabic_Name.Contains(search.SrchQuickSearch)
                                               || p.EmployeeCode.ToString() == search.SrchQuickSearch
                                               || DbFunctions.TruncateTime(p.CreationDate) == date
                                               || DbFunctions.TruncateTime(p.ResignationDate) == date);
            }
            // Applied in every mode. A quick search with empty text skips the else-if branch, so
            // only this filter applies.
            return requests.Where(p => securityUserLst.Contains(p.CreatedBy));
        }

        /// <summary>
        /// The request with its signatures, for the audit log; Single throws when there is none.
        /// </summary>
        public ResignationRequestModel GetByIdForLogData(int id)
        {
            return GetResignationRequestWithSigById(id);
        }

        public int Add(ResignationRequestModel model)
        {
            var entity = Mapper.Map<ResignationRequestModel, WF_ResignationRequest>(model);
            _dbContext.WF_ResignationRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            // The key is read after SaveChanges so that a value the database assigns is the one
            // returned.
            return entity.ResignationRequestCode;
        }

        public void Edit(ResignationRequestModel model)
        {
            // Loads the tracked row first, so Mapper.Map copies the model onto that row instead of
            // creating a new object. Single throws if the id is not found.
            var entity = _dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.ResignationRequestCode);
            Mapper.Map(model, entity);
            // Makes the context compare the entity with its loaded values before saving, so the
            // copied properties are sent as updates.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns the number of rows written. 0 means every mapped value equalled
            // the stored one, and that is reported as OperationsResult.NoChanges.
            if (OperationResult == 0)
            {
                OperationResult = (int)OperationsResult.NoChanges;
            }
        }

        /// <summary>
        /// Removes the request with its signatures; deleting a cancellation reopens the request it cancelled.
        /// </summary>
        public void Delete(int id)
        {
            // Signatures are included so they can be removed in the same save as the request.
            var entity = _dbContext.WF_ResignationRequest.Include(p => p.WF_ResignationRequestSignature).Single(p => p.ResignationRequestCode == id);
            if (entity.MainType == (byte)RequestMainType.Cancel)
            {
                // SingleOrDefault is used so that the deletion still goes ahead when the cancelled
                // request no longer exists.
                var cancelled = _dbContext.WF_ResignationRequest.SingleOrDefault(p => p.ResignationRequestCode == entity.CancelRequestNumber);
                if (cancelled != null)
                {
                    cancelled.Closed = false;
                }
            }
            // The signatures and the request are removed in one SaveChanges, which Entity
            // Framework runs as one transaction.
            _dbContext.WF_ResignationRequestSignature.RemoveRange(entity.WF_ResignationRequestSignature);
            _dbContext.WF_ResignationRequest.Remove(entity);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Stores the cancellation as a new request and closes the request it cancels.
        /// </summary>
        public int CancelResignationRequest(ResignationRequestModel model)
        {
            var entity = Mapper.Map<ResignationRequestModel, WF_ResignationRequest>(model);
            _dbContext.WF_ResignationRequest.Add(entity);
            // Single throws when CancelRequestNumber names no request. The throw comes before
            // SaveChanges, so the new cancellation is not stored either.
            var cancelled = _dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.CancelRequestNumber);
            // Closing happens in the same save as the insert. Delete clears the flag again when
            // the cancellation is removed.
            cancelled.Closed = true;
            OperationResult = _dbContext.SaveChanges();
            return entity.ResignationRequestCode;
        }

        /// <summary>
        /// EmpHaveResignationRequest when the employee has another resignation request that is neither
        /// refused nor closed; EmpHaveOtherRequests when the employee still has master requests pending
        /// department approval; else ValidRequest.
        /// </summary>
        public int ValidateResignationRequest(ResignationRequestModel model)
        {
            // Excluding the model's own code lets an edited request pass this check against
            // itself. Only normal (Add) requests that are still open and not refused by the
            // department block a new one, so a pending or returned request blocks it.
            if (_dbContext.WF_ResignationRequest.Any(p => p.EmployeeCode == model.EmployeeCode && p.ResignationRequestCode != model.ResignationRequestCode
                                                          && p.MainType == (byte)RequestMainType.Add && !p.Closed
                                                          && p.DepartmentApproval != (int)RequestStatus.Refused))
            {
                return (int)ResignationRequestResult.EmpHaveResignationRequest;
            }
            // Checked only after the first test passes, so an employee with both conditions gets
            // EmpHaveResignationRequest. Canceled != true also treats rows whose Canceled is null
            // as not cancelled.
            if (_dbContext.WF_MasterRequests.Any(p => p.EmployeeCode == model.EmployeeCode && p.Canceled != true
                                                      && p.DepartmentApproval == (int)RequestStatus.Pending))
            {
                return (int)ResignationRequestResult.EmpHaveOtherRequests;
            }
            return (int)ResignationRequestResult.ValidRequest;
        }

        public void Dispose()
        {
            // After this the repository's context is gone, so no method may be called again.
            _dbContext.Dispose();
        }
    }
}

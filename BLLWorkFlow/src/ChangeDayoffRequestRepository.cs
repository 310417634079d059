/*
 * Stores, searches and changes change-dayoff workflow requests through an Entity Framework context
 * that each instance creates in its constructor and releases in Dispose. Reads go through
 * GetChangeDayoffRequestQueryable, which applies either the full search filters or the
 * quick-search text and then keeps only requests of employees linked to the searching user.
 * GetAllQueryable projects that query into language-dependent models, and the paged GetAll counts
 * it first. Add, Edit, Delete and CancelChangeDayoff each end with one SaveChanges whose row count
 * is stored in OperationResult. Cancelling closes the original request and inserts a cancel
 * request, and deleting a cancel request reopens the original.
 */
using AutoMapper;
using BLL.Base;
using Models.Base;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using AppContext = DAL.WorkFlow.WorkFlowEntities;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Data;
using DAL.WorkFlow;
using DALTATOArchitectureBase.Paging;

namespace BLL.WorkFlow
{

    /// <summary>
    /// Repository for WF_ChangeDayoffRequest rows; the base class receives the connection string
    /// and language, and LanguageId picks Arabic or English names in every projection.
    /// </summary>
    public class ChangeDayoffRequestRepository : BaseRepository, IRepository<Models.WorkFlow.ChangeDayoffRequestModel, long>
    {
        #region Properties
        /// <summary>
        /// Set by Dispose(bool) so that a second call does nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Shared by every query and save in this instance, so entities tracked by one call stay
        /// tracked for the next; disposed by Dispose(bool).
        /// </summary>
        private readonly AppContext _dbContext;

        #endregion
        #region Constructors

        public ChangeDayoffRequestRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            _dbContext = new AppContext(connectionString);
        }
        #endregion

        #region // Get //
        /// <summary>
        /// Getr All WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="pagingRequest"></param>
        /// <returns></returns>
        public PagingResult<Models.WorkFlow.ChangeDayoffRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // The caller's PagingRequest is changed in place: with no sort given, the newest
            // RecordAddDate comes first.
            if (pagingRequest.Sort == null)//set default sorting 
            {
                pagingRequest.Sort = new[] {
                        new SortObject { ColumnName = "RecordAddDate", SortDirection = SortDirection.Descending }
                    };
            }
            // Counts the filtered entity query without the projection; when nothing matches, an
            // empty PagingResult is returned and the projection and paging query never run.
            var recordsTotal = GetChangeDayoffRequestQueryable(searchModel).Count();
            return recordsTotal == 0 ? new PagingResult<Models.WorkFlow.ChangeDayoffRequestModel>() : GetAllQueryable(searchModel).ToPagingResult(pagingRequest, recordsTotal);
        }

        /// <summary>
        /// Get All WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public List<Models.WorkFlow.ChangeDayoffRequestModel> GetAll(RequestSearch searchModel)
        {
            return GetAllQueryable(searchModel).ToList();
        }

        /// <summary>
        /// Getr All WF_ChangeDayoffRequest Queryable
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public IQueryable<Models.WorkFlow.ChangeDayoffRequestModel> GetAllQueryable(RequestSearch searchModel)
        {
            // Read once per call from the request type row for change dayoff. When it is 0, the
            // pending signer is shown by the name of the linked employee, otherwise by the
            // security user's own name.
            var displayUserName = _dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestTypes.ChangeDayOff).Select(p => p.DisplayUserName).FirstOrDefault();


            // The projection runs in the database. HaveAnyApproval is true as soon as one
            // signature is approved or refused. UserPendingName is filled only while
            // DepartmentApproval is 0, from the first pending signature with Turn 0; otherwise it
            // is an empty string.
            return GetChangeDayoffRequestQueryable(searchModel).Select(p => new Models.WorkFlow.ChangeDayoffRequestModel()
            {
                ChangeDayoffRequestId = p.ChangeDayoffRequestId,
                EmployeeId = p.EmployeeId,
                EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                RequestDate = p.RequestDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName :
                p.WF_RequestStatus.RequestStatusNameEn,
                HaveAnyApproval = p.WF_ChangeDayoffRequestSignature.Any(s => s.Approved == (int)SignatureApproved.Approved || s.Approved == (int)SignatureApproved.Refused),
                RecordAddDate = p.RecordAddDate,
                RecordAddBy = p.RecordAddBy,
                Notes = p.Notes,
                Closed = p.Closed ?? false,
                MainType = p.MainType,
                UserPendingName = p.DepartmentApproval == 0 ?
                p.WF_ChangeDayoffRequestSignature
                            .Where(w => w.Turn == 0 && w.Approved == (int)SignatureApproved.Pending)
                            .Select(m => LanguageId == Languages.Arabic ? displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name :
                m.SecurityUser.Arabic_Name : displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault() : string.Empty,
            });

        }

        /// <summary>
        /// Get WF_ChangeDayoffRequest Routable
        /// </summary>
        /// <param name="searchModel"></param>        
        /// <returns></returns>
        private IQueryable<WF_ChangeDayoffRequest> GetChangeDayoffRequestQueryable(RequestSearch searchModel)
        {
            // Both lookups stay as queries and become subqueries of the visibility filter below:
            // the employee code of the searching user's own account, and the employee codes
            // assigned to that user.
            var secUser = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();
            var secUserEmployees = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            var lstCasualRequests = _dbContext.WF_ChangeDayoffRequest.AsQueryable();
            // In full search, each WhereIf adds its condition only when that field is set. The
            // status filter is always applied: DepartmentApproval 0, 1 and 2 pass only when
            // DeptPending, DeptAccepted or DeptRefused is set, so with all three false no request
            // matches.
            if (!searchModel.IsQuickSearch)
            {
                lstCasualRequests = lstCasualRequests
                 //search fields
                 .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                 .WhereIf(searchModel.SrchFromDate.HasValue, p => p.RecordAddDate >= searchModel.SrchFromDate)
                 .WhereIf(searchModel.SrchToDate.HasValue, p => p.RecordAddDate <= searchModel.SrchToDate)
                 .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.EmployeeId == searchModel.SrchEmployeeId)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.Employees.DivisionCode == searchModel.SrchDivision)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.Employees.DepartmentCode == searchModel.SrchDepartment)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.Employees.SectionCode == searchModel.SrchSection)
                 //check status Approved Refused or pending
                 .Where(p => (searchModel.DeptPending && p.DepartmentApproval == 0) || (searchModel.DeptAccepted && p.DepartmentApproval == 1) || (searchModel.DeptRefused && p.DepartmentApproval == 2))
                 .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.WF_ChangeDayoffRequestSignature.Any(x => x.SignatureDate >= searchModel.SrchSignatureFromDate))
                 .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.WF_ChangeDayoffRequestSignature.Any(x => x.SignatureDate <= searchModel.SrchSignatureToDate));
            }
            else
            {
                // A quick search with empty text adds no filter, so only the visibility filter
                // below limits the result.
                if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
                {
                    lstCasualRequests = ApplayQuickSearch(searchModel, lstCasualRequests);
                }
            }
            // Applied in both search modes: a request is visible only if its employee is the
            // user's own employee or one assigned to the user.
            lstCasualRequests = lstCasualRequests
                .Where(p => secUserEmployees.Contains(p.EmployeeId) ||
                            secUser.Contains(p.EmployeeId))
                .OrderByDescending(x => x.NewRestDate);
            return lstCasualRequests;
        }

        /// <summary>
        /// apply quick search on the quried data 
        /// quick search matches the employee name, id, section, job title, the request status or the request and add dates
        /// </summary>
        /// <param name="searchModel">the search model</param>
        /// <param name="lstCasualRequests">the main quiry</param>
        /// <returns></returns>
        private IQueryable<WF_ChangeDayoffRequest> ApplayQuickSearch(RequestSearch searchModel, IQueryable<WF_ChangeDayoffRequest> lstCasualRequests)
        {
            // General types hold the job titles, which are matched by the employee's
            // GeneralTypeCode.
            var secGeneralTypes = _dbContext.GeneralTypes.AsQueryable();
            // The parsed date is compared with the day part of RequestDate and RecordAddDate, so a
            // time of day stored in either column does not stop a match.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);
            // Employee, section and status names match on any substring, while the employee id and
            // section code must equal the whole text. Job titles are tested by set membership, so
            // the whole title must match: for "Manager", a title of "Manager" matches but "Sales
            // Manager" does not.
            lstCasualRequests = lstCasualRequests.Where(p =>
            p.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||//search in the arabic employee's name
            p.Employees.Name.Contains(searchModel.SrchQuickSearch) ||//search in the english employee's name
            p.EmployeeId.ToString() == searchModel.SrchQuickSearch ||//search in the employee's id
            p.Employees.SectionCode == searchModel.SrchQuickSearch ||//search in the employee's section code 
             p.Employees.Section.Name.Contains(searchModel.SrchQuickSearch) ||//search in the employee's section name 
            p.Employees.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||//search in the employee's arabic section name 
            secGeneralTypes.Where(x => x.GeneralTypeCode == p.Employees.GeneralTypeCode).Select(x => x.Arabic_Name).Contains(searchModel.SrchQuickSearch) ||//search in the employee's arabic job title name         
            secGeneralTypes.Where(x => x.GeneralTypeCode == p.Employees.GeneralTypeCode).Select(x => x.Name).Contains(searchModel.SrchQuickSearch) ||//search in the employee's english job title name         
            p.WF_RequestStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||//search in the request status arabic name
            p.WF_RequestStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||//search in the request status english name
            (DbFunctions.TruncateTime(p.RequestDate) == dateNewFromat) || //search in the request date
            (DbFunctions.TruncateTime(p.RecordAddDate) == dateNewFromat)); //search in the record add date
           
            return lstCasualRequests;
        }

        /// <summary>
        /// Get All WF_ChangeDayoffRequest
        /// </summary>
        /// <returns></returns>
        public List<Models.WorkFlow.ChangeDayoffRequestModel> GetAll()
        {
            // Loads every request row into memory with no filter and maps the list with
            // AutoMapper.
            var lstWFChangeDayoffRequest = _dbContext.WF_ChangeDayoffRequest.ToList();

            return Mapper.Map<List<WF_ChangeDayoffRequest>, List<Models.WorkFlow.ChangeDayoffRequestModel>>(lstWFChangeDayoffRequest);
        }


        /// <summary>
        /// Returns null when no request has this id and throws when more than one does. All values,
        /// including the adder's name and the localised status, are read inside the projection.
        /// </summary>
        public Models.WorkFlow.ChangeDayoffRequestModel GetDetailsById(long id)
        {
            return _dbContext.WF_ChangeDayoffRequest
                .Include(p => p.Employees).Include(p => p.SecurityUser).Include(p => p.WF_RequestStatus)
                .Where(p => p.ChangeDayoffRequestId == id).Select(p => new Models.WorkFlow.ChangeDayoffRequestModel()
                {
                    EmployeeId = p.EmployeeId,
                    EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                    RequestDate = p.RequestDate,
                    RequestDateHijri = p.RequestDateHijri,
                    Notes = p.Notes,
                    AddByName = LanguageId == Languages.Arabic ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    RecordAddDate = p.RecordAddDate,
                    DepartmentApprovalName =
                        LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    RecordAddBy = p.RecordAddBy,
                    HaveAnyApproval =
                        p.WF_ChangeDayoffRequestSignature.Any(s => s.Approved == (int) SignatureApproved.Approved || s.Approved == (int) SignatureApproved.Refused),
                    MainType = p.MainType
                })
                .SingleOrDefault();
        }
        /// <summary>
        /// Get WF_ChangeDayoffRequest By Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ChangeDayoffRequestModel GetById(long id)
        {
            // Single throws when the id does not exist. The track is loaded so that TrackName can
            // be set after mapping, in Arabic or English depending on LanguageId.
            var dbChangeDayoffRequest = _dbContext.WF_ChangeDayoffRequest.Include(p => p.WF_Track)
                .Include(p => p.WF_ChangeDayoffRequestSignature).Single(p => p.ChangeDayoffRequestId == id);

            var model = Mapper.Map<WF_ChangeDayoffRequest, ChangeDayoffRequestModel>(dbChangeDayoffRequest);
            model.TrackName = LanguageId == Languages.Arabic ? dbChangeDayoffRequest.WF_Track.TrackName : dbChangeDayoffRequest.WF_Track.TrackNameEn;
            return model;
        }

        /// <summary>
        /// Get WF_ChangeDayoffRequest By Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ChangeDayoffRequestModel GetByIdForLogData(long id)
        {
            // Same load as GetById, but without the track or a track name, for use with log data.
            var dbChangeDayoffRequest = _dbContext.WF_ChangeDayoffRequest
                .Include(p => p.WF_ChangeDayoffRequestSignature).Single(p => p.ChangeDayoffRequestId == id);

            return Mapper.Map<WF_ChangeDayoffRequest, ChangeDayoffRequestModel>(dbChangeDayoffRequest);
        }
        #endregion

        #region // Add //
        /// <summary>
        /// Add WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public long Add(ChangeDayoffRequestModel model)
        {
            // After SaveChanges, Entity Framework fills in the generated key on the added entity,
            // so the new id can be returned.
            var wfChangeDayoffRequest = Mapper.Map<ChangeDayoffRequestModel, WF_ChangeDayoffRequest>(model);
            _dbContext.WF_ChangeDayoffRequest.Add(wfChangeDayoffRequest);
            OperationResult = _dbContext.SaveChanges();

            return wfChangeDayoffRequest.ChangeDayoffRequestId;
        }
        #endregion

        #region // Edit //
        /// <summary>
        /// Edit WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="model"></param>
        public void Edit(ChangeDayoffRequestModel model)
        {
            // SetValues copies each model property whose name matches an entity property onto the
            // tracked row. Other columns keep their stored values. Single throws when the id does
            // not exist.
            var dbOperationDelegation = _dbContext.WF_ChangeDayoffRequest.Single(p => p.ChangeDayoffRequestId == model.ChangeDayoffRequestId);
            _dbContext.Entry(dbOperationDelegation).CurrentValues.SetValues(model);

            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when the copied values equal the stored ones, so
            // OperationResult is forced to 1 and an unchanged edit still reports success.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }
        #endregion

        #region // Delete //
        /// <summary>
        /// Delete WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="id"></param>
        public void Delete(long id)
        {
            // Signatures are loaded with the request so that they can be removed with it in the
            // same save.
            var changeDayoffRequest = _dbContext.WF_ChangeDayoffRequest
                .Include(p => p.WF_ChangeDayoffRequestSignature)
                .Single(p => p.ChangeDayoffRequestId == id);

            //if it's cancel type need to update closed = false for the original request
            if (changeDayoffRequest.MainType == (byte)RequestMainType.Cancel)
            {
                // CancelRequestNumber points to the request that this one cancelled. When that
                // request no longer exists, only the deletion goes ahead.
                var originalChangeDayoff = _dbContext.WF_ChangeDayoffRequest.SingleOrDefault(p => p.ChangeDayoffRequestId == changeDayoffRequest.CancelRequestNumber);
                if (originalChangeDayoff != null)
                {
                    originalChangeDayoff.Closed = false;
                    _dbContext.Entry(originalChangeDayoff).State = EntityState.Modified;
                }
            }

            // The signatures, the request and any reopened original request are written by one
            // SaveChanges call, which commits them together.
            _dbContext.WF_ChangeDayoffRequestSignature.RemoveRange(changeDayoffRequest.WF_ChangeDayoffRequestSignature);
            _dbContext.WF_ChangeDayoffRequest.Remove(changeDayoffRequest);
            OperationResult = _dbContext.SaveChanges();
        }
        #endregion

        #region // Cancel //
        /// <summary>
        /// CancelChangeDayoff WF_ChangeDayoffRequest
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public long CancelChangeDayoff(ChangeDayoffRequestModel model)
        {
            // The request being cancelled is found through the model's CancelRequestNumber, and
            // Single throws when it does not exist. Closing it and inserting the cancel request
            // are saved by one SaveChanges call.
            var wfChangeDayOffRequest = _dbContext.WF_ChangeDayoffRequest.Single(p => p.ChangeDayoffRequestId == model.CancelRequestNumber);
            // set the request closed property = true
            wfChangeDayOffRequest.Closed = true;
            _dbContext.Entry(wfChangeDayOffRequest).State = EntityState.Modified;

            // insert the cancel request Id 
            var wfCancelChangeDayOffRequest = Mapper.Map<ChangeDayoffRequestModel, WF_ChangeDayoffRequest>(model);
            _dbContext.WF_ChangeDayoffRequest.Add(wfCancelChangeDayOffRequest);

            OperationResult = _dbContext.SaveChanges();
            // Returns the id of the new cancel request, not the id of the request it closes.
            return wfCancelChangeDayOffRequest.ChangeDayoffRequestId;
        }
        #endregion
        #region // Custom Function //
        /// <summary>
        /// Check if there is double change deyoff request or not
        /// </summary>
        /// <param name="model">as a referance to get the request dates to compare with</param>
        /// <param name="employeeRequests">all the employee change dayoff request</param>
        /// <returns></returns>
        public bool CheckDuplicateChangeDayoffRequest(ChangeDayoffRequestModel model, List<ChangeDayoffRequestModel> employeeRequests)
        {
            // Runs in memory over the given list. A request counts as a duplicate when it has the
            // same employee and exactly the same RequestDate, is not the request being edited, is
            // not closed and was not refused. Example: a new request (no id) for employee 5 on
            // date D, with a list holding open pending request 10 for employee 5 on D, returns
            // true; when editing request 10 itself, that entry is skipped.
            return employeeRequests.Count(p => p.EmployeeId == model.EmployeeId && (!model.ChangeDayoffRequestId.HasValue || p.ChangeDayoffRequestId != model.ChangeDayoffRequestId)
           && p.RequestDate == model.RequestDate && !p.Closed.GetValueOrDefault() && p.DepartmentApproval != (byte)RequestStatus.Refused) > 0;
        }

        /// <summary>
        /// Standard dispose pattern: the context is released only when called from Dispose(), not
        /// from a finaliser.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            // Set even when disposing is false, so a later Dispose() does not release the context.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // The context has already been released, so finalisation is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get employee change dayoff requests
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public List<ChangeDayoffRequestModel> GetEmployeeChangeDayoffRequests(int employeeId)
        {
            // Loads all of the employee's requests, in every status, as a list of the shape that
            // CheckDuplicateChangeDayoffRequest takes.
            return Mapper.Map<List<WF_ChangeDayoffRequest>, List<ChangeDayoffRequestModel>>(_dbContext.WF_ChangeDayoffRequest.Where(p => p.EmployeeId == employeeId).ToList());
        }

        #region Employee custom functions
        /// <summary>
        /// Check if the employee change dayoff requests on the passed day
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="requestDate"></param>
        /// <returns></returns>
        public bool CheckEmployeeChangeDayOff(int employeeId, DateTime requestDate)
        {
            // Only requests whose DepartmentApproval equals the approved signature value count.
            // The dates are compared exactly, so a requestDate carrying a time of day matches only
            // rows stored with that same time.
            return _dbContext.WF_ChangeDayoffRequest.Any(p => p.EmployeeId == employeeId && p.RequestDate == requestDate && p.DepartmentApproval == (int)SignatureApproved.Approved);
        }
        #endregion

        public ChangeDayoffRequestModel GetChangeDayOffRequestWithSig(int id)
        {
            // SingleOrDefault yields no entity when the id is missing, and the signatures are
            // loaded along with the request before it is mapped.
            return Mapper.Map<WF_ChangeDayoffRequest, ChangeDayoffRequestModel>(_dbContext.WF_ChangeDayoffRequest.Include(x => x.WF_ChangeDayoffRequestSignature).SingleOrDefault(p => p.ChangeDayoffRequestId == id));
        }

        /// <summary>
        /// check if we have change dayoff request by track id
        /// </summary>
        /// <param name="trackId"></param>
        /// <returns></returns>
        public bool CheckHaveChangeDayoffRequestByTrackId(int trackId)
        {
            // True when any request on the track is still waiting for department approval
            // (DepartmentApproval 0).
            return _dbContext.WF_ChangeDayoffRequest.Where(w => w.TrackCode == trackId && w.DepartmentApproval == 0).Any();
        }

        #endregion

    }
}

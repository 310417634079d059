/*
 * Reads and writes new-employees requests, with their staff replacements and signatures, through
 * one WorkFlowEntities context that the repository creates and disposes itself. List calls all
 * start from GetNewEmployeesRequestQueryable. It applies either the detailed filters or the quick
 * search, then limits rows to those created by the searching user or by users linked to the same
 * employees. GetAllQueryable projects those rows into models with names in the current language,
 * and both GetAll overloads materialize that projection. Writes map models to entities with
 * AutoMapper and store the SaveChanges row count in OperationResult.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace BLL.WorkFlow
{
    public class NewEmployeesRequestRepository : BaseRepository,
        IRepository<NewEmployeesRequestModel, int>, IDisposable
    {
        /// <summary>
        /// Created in the constructor and shared by every method, so tracked entities persist
        /// between calls until the repository is disposed.
        /// </summary>
        readonly WorkFlowEntities dbContext;

        /// <summary>
        /// Guards Dispose(bool) so the context is disposed at most once even if Dispose is called
        /// repeatedly.
        /// </summary>
        private bool disposed = false;

        #region ctor
        public NewEmployeesRequestRepository(string connectionString, Languages language) :
            base(connectionString, language)
        { dbContext = new WorkFlowEntities(connectionString); }
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The context is released only on an explicit Dispose call; when disposing is
                // false, managed objects are left alone.
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Get all New employees request with paging result
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="pagingRequest"></param>
        /// <returns></returns>
        public PagingResult<NewEmployeesRequestModel> GetAll(
            RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // With no sort supplied, paging falls back to newest CreationDate first.
            if (pagingRequest.Sort == null)
                pagingRequest.Sort = new SortObject[] { new SortObject()
                { ColumnName="CreationDate",SortDirection=SortDirection.DESC} };

            // The count runs on the unprojected filtered query; when it is 0, an empty result is
            // returned and the projection query never runs.
            var count = GetNewEmployeesRequestQueryable(searchModel).Count();
            if (count == 0) return new PagingResult<NewEmployeesRequestModel>();
            return GetAllQueryable(searchModel).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// Get all  New employees request list
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public List<NewEmployeesRequestModel> GetAll(RequestSearch searchModel)
        {
            return GetAllQueryable(searchModel).ToList();
        }

        /// <summary>
        /// get all new employees requet queryable form 
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public IQueryable<NewEmployeesRequestModel> GetAllQueryable(RequestSearch searchModel)
        {
            // Read once before building the projection, from the request type whose id is 14. When
            // the value is 0, pending names come from the linked employee record, otherwise from
            // the security user record.
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 14).Select(p => p.DisplayUserName).FirstOrDefault();

            return GetNewEmployeesRequestQueryable(searchModel).Select(p => new NewEmployeesRequestModel
            {
                NewEmployeesRequestCode = p.NewEmployeesRequestCode,
                RequestDate = p.RequestDate,
                CreationDate = p.CreationDate,
                CreatedBy = p.CreatedBy,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = (int)LanguageId == 1 ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = (int)LanguageId == 1 ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                HaveAnyApproval = p.WF_NewEmployeesRequestSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                Canceled = p.Canceled,
                MainType = p.MainType,
                PendingUserName = p.DepartmentApproval != 0 ? string.Empty :
                    p.WF_NewEmployeesRequestSignature.Where(w => w.Turn == 0 && w.Approved == 0).
                    Select(m =>
                    (int)LanguageId == 1 ? displayUserName == 0 ?
                    m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name :
                    displayUserName == 0 ?
                    m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault(),
                RequiredNumber = p.RequiredNumber,
                PositionName = LanguageId == Languages.Arabic ? p.Positions.Arabic_Name : p.Positions.Name,
                AdditionalStaffCount = p.AdditionalStaffCount,
                ReplacementCount = p.ReplacementCount,
                TrackCanceledExist = dbContext.WF_NewEmployeesRequest.Any(x => x.CancelRequestNumber == p.NewEmployeesRequestCode),
            });
        }

        /// <summary>
        /// get  new employees requests as queryable interface
        /// </summary>
        /// <param name="search" ></param>
        /// <returns></returns>
        IQueryable<WF_NewEmployeesRequest> GetNewEmployeesRequestQueryable(RequestSearch search)
        {
            // Materialized with ToList so the employee codes can be used in Contains, which
            // becomes an IN list. The security user query below stays deferred and runs as a
            // subquery.
            var employeeCodeLst = dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).
                Select(p => p.EmployeeCode).ToList();
            var securityUserLst = dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains((int)p.EmployeeCode)).
                Select(p => p.SecurityUserCode).AsQueryable();

            var lstNewEmployeesRequests = dbContext.WF_NewEmployeesRequest.AsQueryable();

            if (!search.IsQuickSearch)
            {
                // Each WhereIf adds its filter only when the matching search value has a value, so
                // a null date or type leaves that condition out.
                lstNewEmployeesRequests = lstNewEmployeesRequests.WhereIf(search.SrchFromDate.HasValue,
                    p => p.CreationDate >= search.SrchFromDate).
                    WhereIf(search.SrchToDate.HasValue,
                    p => p.CreationDate <= search.SrchToDate).
                    WhereIf(search.SrchMainType.HasValue,
                    p => p.MainType == search.SrchMainType).
                    WhereIf(search.SrchSignatureFromDate.HasValue,
                    p => p.WF_NewEmployeesRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate)).
                     WhereIf(search.SrchSignatureToDate.HasValue,
                    p => p.WF_NewEmployeesRequestSignature.
                    Any(x => x.SignatureDate <= search.SrchSignatureToDate)).
                    Where(
                      p => (search.DeptPending && p.DepartmentApproval == 0) ||
                           (search.DeptAccepted && p.DepartmentApproval == 1) ||
                           (search.DeptRefused && p.DepartmentApproval == 2)
                    ).AsQueryable();
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                lstNewEmployeesRequests = ApplayQuickSearch(search, lstNewEmployeesRequests);
            }
            // Applied in every branch: a row is kept when the searching user created it or when
            // its creator shares an employee link with that user.
            lstNewEmployeesRequests = lstNewEmployeesRequests.Where(p => p.CreatedBy == search.SrchUserId ||
                securityUserLst.Contains(p.CreatedBy)).OrderByDescending(x => x.CreationDate);
            return lstNewEmployeesRequests;
        }

        /// <summary>
        /// Apply quick search function
        /// </summary>
        /// <param name="search"></param>
        /// <param name="lstNewEmployeesRequests"></param>

        private IQueryable<WF_NewEmployeesRequest> ApplayQuickSearch(RequestSearch search,
            IQueryable<WF_NewEmployeesRequest> lstNewEmployeesRequests)
        {
            // The same text is compared as a substring against names and as a date against the
            // request and creation days, so one input can match either way.
            var dateNewFromat = search.SrchQuickSearch.TryParseStringToDate();
            lstNewEmployeesRequests = lstNewEmployeesRequests.Where(p => p.Positions.Name.Contains(search.SrchQuickSearch) ||
            p.Positions.Arabic_Name.Contains(search.SrchQuickSearch) || p.DepartmentApprovalStatus.RequestStatusName.Contains(search.SrchQuickSearch)
            || p.DepartmentApprovalStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch)
            || DbFunctions.TruncateTime(p.RequestDate) == dateNewFromat
            || DbFunctions.TruncateTime(p.CreationDate) == dateNewFromat
            );
            return lstNewEmployeesRequests;
        }

        /// <summary>
        /// Get by new employees request id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NewEmployeesRequestModel GetById(int id)
        {
            // Single throws when no request has this id. The includes load the track, position and
            // creator needed for the localized names below.
            var dbModel = dbContext.WF_NewEmployeesRequest.Include(p => p.WF_StaffReplacement)
                .Include(p => p.WF_Track).Include(p => p.Positions)
                .Include(p => p.CreatorUser).
                Include(p => p.WF_NewEmployeesRequestSignature).Single(p => p.NewEmployeesRequestCode == id);
            var model = Mapper.Map<WF_NewEmployeesRequest, NewEmployeesRequestModel>(dbModel);
            model.TrackName = LanguageId == Languages.Arabic ? dbModel.WF_Track.TrackName : dbModel.WF_Track.TrackNameEn;
            model.PositionName = LanguageId == Languages.Arabic ? dbModel.Positions.Arabic_Name : dbModel.Positions.Name;
            model.CreatorName = LanguageId == Languages.Arabic ? dbModel.CreatorUser.Arabic_Name : dbModel.CreatorUser.Name;
            return model;
        }

        /// <summary>
        /// Get by new employees request id for log data
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NewEmployeesRequestModel GetByIdForLogData(int id)
        {

            // Only signatures are eager-loaded here, so navigations such as track or position are
            // not included in this load.
            return Mapper.Map<WF_NewEmployeesRequest, NewEmployeesRequestModel>(dbContext.WF_NewEmployeesRequest.Include(p => p.WF_NewEmployeesRequestSignature).
                Single(p => p.NewEmployeesRequestCode == id));
        }

        /// <summary>
        /// Get New employees request details by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NewEmployeesRequestModel GetDetailsById(long id)
        {
            // Projects just the approval flag, creator and main type. SingleOrDefault returns null
            // when the id is not found.
            var model = dbContext.WF_NewEmployeesRequest.Where(p => p.NewEmployeesRequestCode == id).Select(p =>
               new NewEmployeesRequestModel
               {
                   HaveAnyApproval = p.WF_NewEmployeesRequestSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                   CreatedBy = p.CreatedBy,
                   MainType = p.MainType,
               }).SingleOrDefault();
            return model;
        }

        public int Add(NewEmployeesRequestModel model)
        {
            var dbModel = Mapper.Map<NewEmployeesRequestModel, WF_NewEmployeesRequest>(model);
            dbContext.WF_NewEmployeesRequest.Add(dbModel);
            // After SaveChanges, the database-generated key is written back onto dbModel, which is
            // why its code is read afterwards.
            OperationResult = dbContext.SaveChanges();
            return dbModel.NewEmployeesRequestCode;
        }

        public void Edit(NewEmployeesRequestModel model)
        {
            // WF_StaffReplacement is included so the existing replacement rows are tracked and can
            // be removed below.
            var dbModel = dbContext.WF_NewEmployeesRequest.Include(p => p.WF_StaffReplacement).
                Single(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);

            // SetValues copies the model's properties onto the tracked entity by matching name;
            // child collections are not touched by this call.
            dbContext.Entry(dbModel).CurrentValues.SetValues(model);

            // All existing replacements are deleted and then re-added from the model, so the saved
            // set always equals model.StaffReplacements.
            dbContext.WF_StaffReplacement.RemoveRange(dbModel.WF_StaffReplacement);

            foreach (var staff in model.StaffReplacements)
            {
                var mapedStaff = Mapper.Map<StaffReplacementModel, WF_StaffReplacement>(staff);
                dbModel.WF_StaffReplacement.Add(mapedStaff);
            }
            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();
            // An edit that changes no row makes SaveChanges return 0; it is raised to 1 so the
            // result does not read as a failed save.
            if (OperationResult == 0) { OperationResult = 1; };
        }

        public void Delete(int id)
        {
            var request = dbContext.WF_NewEmployeesRequest.
                Include(p => p.WF_StaffReplacement).
                Include(p => p.WF_NewEmployeesRequestSignature).
                Single(p => p.NewEmployeesRequestCode == id);
            // A request with MainType 1 refers to another request through CancelRequestNumber. For
            // example, deleting such a request whose CancelRequestNumber is 40 sets request 40's
            // Canceled back to false.
            if (request.MainType == 1)
            {
                var main = dbContext.WF_NewEmployeesRequest.SingleOrDefault(p => p.NewEmployeesRequestCode == request.CancelRequestNumber);
                if (main != null)
                {
                    main.Canceled = false;
                    dbContext.Entry(main).State = EntityState.Modified;
                }
            }
            // Replacements and signatures are removed before the request itself, all in the one
            // SaveChanges call.
            dbContext.WF_StaffReplacement.RemoveRange(request.WF_StaffReplacement);
            dbContext.WF_NewEmployeesRequestSignature.RemoveRange(request.WF_NewEmployeesRequestSignature);
            dbContext.WF_NewEmployeesRequest.Remove(request);
            OperationResult = dbContext.SaveChanges();
        }

        public int CancelNewEmployeesRequest(NewEmployeesRequestModel model)
        {
            // Works the same way as Add: the cancel request is inserted as a new row, and its
            // generated code is returned.
            var dbModel = Mapper.Map<NewEmployeesRequestModel, WF_NewEmployeesRequest>(model);
            dbContext.WF_NewEmployeesRequest.Add(dbModel);
            OperationResult = dbContext.SaveChanges();
            return dbModel.NewEmployeesRequestCode;
        }

        /// <summary>
        /// Get New employees request with signatures by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NewEmployeesRequestModel GetNewEmployeesRequestWithSig(int id)
        {
            // SingleOrDefault yields null when the id is not found, and that null is then passed
            // to the mapper.
            var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Include(p => p.WF_NewEmployeesRequestSignature)
                .SingleOrDefault(p => p.NewEmployeesRequestCode == id);
            var model = Mapper.Map<WF_NewEmployeesRequest, NewEmployeesRequestModel>(newEmployeesRequest);

            return model;
        }

        public List<NewEmployeesRequestModel> GetRequestWithSignByRequestIdz(List<int> idz)
        {
            // Contains becomes an IN query; ids with no matching request simply produce no entry
            // in the returned list.
            var dbNewEmployeesRequest = dbContext.WF_NewEmployeesRequest
                .Include(p => p.WF_NewEmployeesRequestSignature)
                .Where(p => idz.Contains(p.NewEmployeesRequestCode)).ToList();

            var lstRequests = Mapper.Map<List<WF_NewEmployeesRequest>, List<NewEmployeesRequestModel>>(dbNewEmployeesRequest);
            return lstRequests;
        }

        /// <summary>
        /// return if have new employeess request by track id
        /// </summary>
        /// <param name="trackId"></param>
        /// <returns></returns>
        public bool CheckHaveNewEmployeesRequestByTrackId(int trackId)
        {
            // True when any request on the given track still has DepartmentApproval 0, i.e. is
            // pending at the department.
            return dbContext.WF_NewEmployeesRequest.Where(w => w.TrackCode == trackId &&
            w.DepartmentApproval == 0).Any();
        }
    }
}

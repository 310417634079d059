/*
 * Provides data access for casual requests through one WorkFlowEntities context: paged and unpaged
 * searches, lookups by id, adding, editing, deleting and recording cancellation requests. Every
 * search goes through a private queryable that applies either the detailed filters or the quick
 * search. It then keeps only requests created by security users tied to the searching user's
 * employees. GetAllQueryable projects that query onto the model with language-dependent names, and
 * write methods store the SaveChanges result in the inherited OperationResult.
 */
using DALTATOArchitectureBase.Paging;
using DALTATOArchitectureBase.ExtensionMethods;

using AutoMapper;

using BLL.Base;
using BLL.Personal;

using DAL.WorkFlow;

using Models.Personal;
using Models.WorkFlow;

using System;
using System.Collections.Generic;
using System.Linq;
using Models.Common;
using System.Data.Entity;
using Models.Base;
using DAL.Base45;
using DALTATOWeb.Helper;


namespace BLL.WorkFlow
{
    public class CasualRequestRepository : BaseRepository, IRepository<CasualRequestModel, int>, IDisposable
    {
        /// <summary>
        /// Set once Dispose(bool) has run, so later calls skip disposing the context again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Created in the constructor and shared by every method, so all queries and saves on one
        /// repository use the same change tracker.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        public CasualRequestRepository(string connectionString, Languages language)
             : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }
        #region Dispose
        /// <summary>
        /// Disposes the context only when called with true from Dispose(); with false it only marks
        /// the instance as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                    dbContext.Dispose();
            }
            disposed = true;
        }

        public void Dispose()
        {

            Dispose(true);

            // Tells the runtime that finalization is no longer needed for this instance, because
            // its resources are already released.
            GC.SuppressFinalize(this);

        }
        #endregion
        /// <summary>
        /// When the caller gives no sort, the passed pagingRequest itself is changed to sort by
        /// CreationDate newest first. The total is counted on the filtered entity query before
        /// projection. A zero count returns an empty result without running the paged query.
        /// </summary>
        public PagingResult<CasualRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] {
                    new SortObject(){
                        ColumnName ="CreationDate",SortDirection= DALTATOArchitectureBase.Paging.SortDirection.Descending
                    }
                };
            }
            int count = GetCasualRequestQueryable(searchModel).Count();
            if (count == 0)
            {
                return new PagingResult<CasualRequestModel>();
            }
            return GetAllQueryable(searchModel).ToPagingResult(pagingRequest, count);
        }
        public List<CasualRequestModel> GetAll(RequestSearch searchModel)
        {
            return GetAllQueryable(searchModel).ToList();
        }
        public IQueryable<CasualRequestModel> GetAllQueryable(RequestSearch searchModel)
        {
            // Read once per call from the casual request type's settings. A value of 0 takes
            // pending user names from the linked employee record and any other value from the
            // security user's own name. With no matching row FirstOrDefault yields 0, so employee
            // names are used.
            byte displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestTypes.CasualRequest).Select(p => p.DisplayUserName).FirstOrDefault();
            IQueryable<WF_CasualRequest> casualRequestQ = GetCasualRequestQueryable(searchModel);
            #region projection
            // The projection is translated to SQL, so it can use only expressions the provider
            // supports. Closed treats null as false. TrackCanceledExist is true when some other
            // request names this one as its CancelRequestNumber. UserPendingName is empty unless
            // department approval is pending. It then takes the first pending department-manager
            // signature, or null if there is none.
            var lstCasualRequest = casualRequestQ.Select(p => new CasualRequestModel
            {
                CasualRequestCode = p.CasualRequestCode,
                EventDateFrom = p.EventDateFrom,
                EventDateTo = p.EventDateTo,
                EventLocation = p.EventLocation,
                AttendeesCount = p.AttendeesCount,
                Comment = p.Comment,
                CreationDate = p.CreationDate,
                CreatedBy = p.CreatedBy,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = LanguageId == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                HaveAnyApproval = p.WF_CasualRequestSignature.Any(s => s.Approved == (int)Approved.Approved || s.Approved == (int)Approved.Refused),
                Closed = p.Closed ?? false,
                MainType = p.MainType,
                TrackCanceledExist = dbContext.WF_CasualRequest.Any(x => x.CancelRequestNumber == p.CasualRequestCode),

                //Current user when pending
                UserPendingName = p.DepartmentApproval != (int)Approved.Pending ? string.Empty
                          : p.WF_CasualRequestSignature.Where(w => w.Turn == (int)SignaturTurns.DepartmentManager && w.Approved == (int)Approved.Pending).Select(m => LanguageId == Languages.Arabic ? displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name
                                                                                                                                          : displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault(),

            });


            #endregion
            return lstCasualRequest;
        }
        private IQueryable<WF_CasualRequest> GetCasualRequestQueryable(RequestSearch search)
        {
            // Materialized so that Contains becomes an IN list of employee codes. securityUserLst
            // below stays a query and is composed into the final SQL as a subquery.
            var employeeCodeLst = dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode).AsQueryable();

            IQueryable<WF_CasualRequest> lstCasualRequests = dbContext.WF_CasualRequest.AsQueryable();
            // Date bounds are inclusive and apply only when set. The department-status Where is
            // always applied: if none of DeptPending, DeptAccepted or DeptRefused is true, no
            // request matches. Each signature-date bound uses its own Any, so the from and to
            // bounds can be met by different signatures.
            if (!search.IsQuickSearch)
            {
                lstCasualRequests = lstCasualRequests
                       .WhereIf(search.SrchFromDate.HasValue, p => p.CreationDate >= search.SrchFromDate)
                       .WhereIf(search.SrchToDate.HasValue, p => p.CreationDate <= search.SrchToDate)

                       .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                       .Where(p => (search.DeptPending && p.DepartmentApproval == (int)Approved.Pending)
                                                  || (search.DeptAccepted && p.DepartmentApproval == (int)Approved.Approved)
                                                  || (search.DeptRefused && p.DepartmentApproval == (int)Approved.Refused)
                                            )
                       .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WF_CasualRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
                       .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WF_CasualRequestSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate))
                       .AsQueryable();
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Reached only in quick-search mode with non-empty text. Quick search with empty
                // text skips both filter sets, leaving only the ownership restriction below.
                lstCasualRequests = ApplayQuickSearch(search, lstCasualRequests);
            }
            // Applied on every path, so a search never returns requests created outside the user's
            // linked security users.
            lstCasualRequests = lstCasualRequests.Where(p => securityUserLst.Contains(p.CreatedBy)).AsQueryable();
            return lstCasualRequests;
        }

        private IQueryable<WF_CasualRequest> ApplayQuickSearch(RequestSearch search, IQueryable<WF_CasualRequest> lstCasualRequests)
        {
            // The quick-search text is tried as a date so one input can match either text fields
            // or dates. Text fields use substring matching and AttendeesCount must equal the text
            // exactly. Dates are compared by day only through TruncateTime, so a request created
            // at 14:30 matches a search for that day.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
            lstCasualRequests = lstCasualRequests.Where(p => p.EventLocation.Contains(search.SrchQuickSearch)
                                                             || p.AttendeesCount.ToString() == search.SrchQuickSearch
                                                             || p.Comment.Contains(search.SrchQuickSearch)
                                                             || p.DepartmentApprovalStatus.RequestStatusName.Contains(search.SrchQuickSearch)
                                                             || p.DepartmentApprovalStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch)
                                                             || p.EventLocation.Contains(search.SrchQuickSearch)
                                                             || p.AttendeesCount.ToString() == search.SrchQuickSearch
                                                             || DbFunctions.TruncateTime(p.CreationDate) == dateNewFromat
                                                             || DbFunctions.TruncateTime(p.EventDateFrom) == dateNewFromat
                                                             || DbFunctions.TruncateTime(p.EventDateTo) == dateNewFromat).AsQueryable();
            return lstCasualRequests;
        }
        public CasualRequestModel GetById(int id)
        {
            // Single throws unless exactly one request has this code. The track, sections and
            // signatures are eagerly loaded so the mapper and the TrackName line can read them.
            var entity = dbContext.WF_CasualRequest.Include(p => p.WF_Track)
                                           .Include(p => p.WF_CasualRequestSection)
                                           .Include(p => p.WF_CasualRequestSignature)
                                           .Single(p => p.CasualRequestCode == id);
            var model = Mapper.Map<WF_CasualRequest, CasualRequestModel>(entity);

            // TrackName is set after mapping, in Arabic or English according to the repository
            // language.
            model.TrackName = (LanguageId == Languages.Arabic) ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            return model;
        }
        /// <summary>
        /// Loads only the signatures, so TrackName is not filled here.
        /// </summary>
        public CasualRequestModel GetByIdForLogData(int id)
        {
            var entity = dbContext.WF_CasualRequest.Include(p => p.WF_CasualRequestSignature).Single(p => p.CasualRequestCode == id);
            var model = Mapper.Map<WF_CasualRequest, CasualRequestModel>(entity);
            return model;
        }
        public CasualRequestModel GetDetailsById(long id)
        {
            // Fetches just the fields needed for permission checks in one query. SingleOrDefault
            // returns null when no request has this code.
            var lst = dbContext.WF_CasualRequest.Where(p => p.CasualRequestCode == id)
                                                 .Select(p => new CasualRequestModel
                                                 {
                                                     HaveAnyApproval = p.WF_CasualRequestSignature.Any(s => s.Approved == (int)Approved.Approved || s.Approved == (int)Approved.Refused),
                                                     CreatedBy = p.CreatedBy,
                                                     MainType = p.MainType
                                                 })
                                                 .SingleOrDefault();
            return lst;
        }
        public int Add(CasualRequestModel model)
        {
            var entity = Mapper.Map<CasualRequestModel, WF_CasualRequest>(model);
            dbContext.WF_CasualRequest.Add(entity);
            OperationResult = dbContext.SaveChanges();
            // SaveChanges fills in the generated key, so the new code can be returned to the
            // caller.
            return entity.CasualRequestCode;
        }
        public void Edit(CasualRequestModel model)
        {
            // SetValues copies scalar properties from the model whose names match the entity. The
            // section collection is then replaced wholesale: existing rows are removed and the
            // model's sections, which must not be null, are added as new rows.
            var entity = dbContext.WF_CasualRequest.Include(p => p.WF_CasualRequestSection).Single(p => p.CasualRequestCode == model.CasualRequestCode);
            dbContext.Entry(entity).CurrentValues.SetValues(model);
            dbContext.WF_CasualRequestSection.RemoveRange(entity.WF_CasualRequestSection);

            foreach (var item in model.CasualRequestSections)
            {
                var casualRequestSectionEntity = Mapper.Map<CasualRequestSectionModel, WF_CasualRequestSection>(item);
                entity.WF_CasualRequestSection.Add(casualRequestSectionEntity);
            }
            // Makes sure the collection changes are picked up before saving.
            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();
            // A save that changed no rows is reported as the NoChanges code instead of 0.
            if (OperationResult == 0)
            {
                OperationResult = (int)OperationsResult.NoChanges;
            }

        }
        public void Delete(int id)
        {
            var casualRequest = dbContext.WF_CasualRequest.Include(p => p.WF_CasualRequestSection).Include(p => p.WF_CasualRequestSignature).Single(p => p.CasualRequestCode == id);

            // Deleting a cancellation request reopens the request it pointed to by setting Closed
            // back to false. A missing referenced request is ignored.
            if (casualRequest.MainType == (int)CasualRequestMainType.Cancellation)
            {
                var referedRequest = dbContext.WF_CasualRequest.SingleOrDefault(p => p.CasualRequestCode == casualRequest.CancelRequestNumber);
                if (referedRequest != null)
                {
                    referedRequest.Closed = false;
                    dbContext.Entry(referedRequest).State = EntityState.Modified;
                }
            }
            // Child sections and signatures are removed with the parent, so all deletions are sent
            // in the single SaveChanges below.
            dbContext.WF_CasualRequestSection.RemoveRange(casualRequest.WF_CasualRequestSection);
            dbContext.WF_CasualRequestSignature.RemoveRange(casualRequest.WF_CasualRequestSignature);
            dbContext.WF_CasualRequest.Remove(casualRequest);
            OperationResult = dbContext.SaveChanges();
        }
        /// <summary>
        /// A cancellation is stored as a new request row. This method does not itself change the
        /// Closed flag of the request being cancelled.
        /// </summary>
        public int CancelCasualRequest(CasualRequestModel model)
        {
            var entity = AutoMapper.Mapper.Map<CasualRequestModel, WF_CasualRequest>(model);
            dbContext.WF_CasualRequest.Add(entity);
            OperationResult = dbContext.SaveChanges();
            return entity.CasualRequestCode;

        }
        public CasualRequestModel GetCasualRequestWithSig(int id)
        {

            // SingleOrDefault is used here, so a missing code does not throw at the query.
            var entity = dbContext.WF_CasualRequest.Include(p => p.WF_CasualRequestSignature)
                                .SingleOrDefault(p => p.CasualRequestCode == id);
            var model = Mapper.Map<WF_CasualRequest, CasualRequestModel>(entity);
            return model;
        }
        public List<CasualRequestModel> GetListRequestWithSigByRequestIdz(List<int> idz)
        {

            // The id list becomes an SQL IN clause. An empty list returns an empty result.
            var entity = dbContext.WF_CasualRequest.Include(p => p.WF_CasualRequestSignature)
                                .Where(p => idz.Contains(p.CasualRequestCode)).ToList();
            var model = Mapper.Map<List<WF_CasualRequest>, List<CasualRequestModel>>(entity);
            return model;
        }
        public bool CheckHaveCasualRequestByTrackId(int trackId)
        {
            // True when the track still has a request waiting for department approval.
            return dbContext.WF_CasualRequest.Where(w => w.TrackCode == trackId && w.DepartmentApproval == (int)Approved.Pending)
                                        .Any();

        }

    }
}

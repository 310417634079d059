/*
 * Reads and writes reimbursement workflow requests by adding reimbursement data (member number,
 * beneficiary name, documents) on top of the generic master request handling of the base
 * repository. Read methods start from base queries, add Include paths for the request's own
 * reimbursement row and its parent request's row, and project into MasterRequestsModel. When
 * MainType is not 0, the reimbursement fields are taken from ParentRequestNavigation instead of
 * the request itself. Add and Edit call the base operation first, then stage reimbursement rows
 * and documents on the shared WF_Context and save signatures; they call SaveChanges only when the
 * signatures succeed, and they record the row count in OperationResult.
 */
using AutoMapper;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Personal;
using Models.WorkFlow;
using DALTATO.Utilities;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Repository for reimbursement requests; all data access goes through the WF_Context and the
    /// helper queries inherited from MasterRequestsSignatureRepository.
    /// </summary>
    public class ReimbursementRequestRepository : MasterRequestsSignatureRepository
    {
        #region Base Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public ReimbursementRequestRepository(string connectionString, Models.Base.Languages language)
            : base(connectionString, language)
        {
        }

        #endregion

        #region ReimbursementService

        /// <summary>
        /// Get Masterrequests By Criteria
        /// </summary>
        /// <param name="search">Search Criteria</param>
        /// <returns>Paged Masterrequests List</returns>
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search)
        {
            // Sets the CreationDate descending sort on the search object before the base GetAll
            // reads it, so paged results come newest first.
            search.SetSortByCustomColumn("CreationDate", SortDirection.Descending);
            // Read once, outside the projection, from the reimbursement request type row.
            // FirstOrDefault yields 0 when that row is missing. The value picks which name is
            // shown for pending signers: when ToBool gives false, the signer's employee name is
            // used; otherwise the security user's own name is used.
            byte displayUserName = WF_Context.WF_RequestType.Where(p => p.RequestTypeId == (short)Enums.RequestType.ReimburshmentRequest).Select(p => p.DisplayUserName).FirstOrDefault();


            // Each master request becomes one model row. MainType 0 takes MemberNumber and
            // BeneficiaryName from the request's own reimbursement row; any other MainType reads
            // them through ParentRequestNavigation. UserPendingName is empty once
            // DepartmentApproval is non-zero; otherwise it is the first signer with Turn 0 still
            // Pending, or null if there is none. TrackCanceledExist is true when any request names
            // this one in CancelRequestNumber, and UserPendingCanceledName applies the same
            // pending-signer rule to those requests' signatures.
            var result = GetAll(search, Getpredicate(search))
                 .Include(p => p.WF_ReimbursementRequest)
                 .Include(p => p.WF_ReimbursementRequest.WF_ReimbursementDocument)
                 .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Select
                (p => new MasterRequestsModel()
                {
                    EmployeeCode = p.EmployeeCode ?? 0,
                    EmployeeName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.Employee.Arabic_Name
                    : p.Employee.Name,
                    WF_ReimbursementRequest = p.MainType == 0 ? new ReimbursementRequestModel
                    {
                        MemberNumber = p.WF_ReimbursementRequest.MemberNumber,
                        BeneficiaryName = p.WF_ReimbursementRequest.BeneficiaryName
                    } : new ReimbursementRequestModel
                    {
                        MemberNumber = p.ParentRequestNavigation.WF_ReimbursementRequest.MemberNumber,
                        BeneficiaryName = p.ParentRequestNavigation.WF_ReimbursementRequest.BeneficiaryName
                    },
                    HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == (byte)Enums.MasterRequestStatus.Approved || s.Approved == (byte)Enums.MasterRequestStatus.Rejected),
                    DepartmentApprovalName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    UserPendingName = p.DepartmentApproval != 0 ? string.Empty :
                    p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == (byte)Enums.MasterRequestStatus.Pending)
                    .Select(m => (int)LanguageId == (byte)Enums.Language.Arabic ?
                    !displayUserName.ToBool() ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name
                    : !displayUserName.ToBool() ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault(),
                    RequestDate = p.RequestDate,
                    RequestDateHijri = p.RequestDateHijri,
                    MasterRequestCode = p.MasterRequestCode,
                    TrackCode = p.TrackCode,
                    RequestTypeCode = p.RequestTypeCode,
                    CreationDate = p.CreationDate,
                    CreationDateHijri = p.CreationDateHijri,
                    Notes = p.Notes,
                    DepartmentApproval = p.DepartmentApproval,
                    Canceled = p.Canceled ?? false,
                    MainType = p.MainType,
                    CreatedByUser = (int)LanguageId == (byte)Enums.Language.Arabic ? p.CreationSecurityUser.Arabic_Name
                    : p.CreationSecurityUser.Name,
                    TrackName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                    CreatedBy = p.CreatedBy,

                    TrackCanceledExist = WF_Context.WF_MasterRequests.Any(x => x.CancelRequestNumber == p.MasterRequestCode),
                    CancelRequestNumber = p.CancelRequestNumber,
                    UserPendingCanceledName = p.DepartmentApproval != 0 ? string.Empty :
                    WF_Context.WF_MasterRequests.Where(r => r.CancelRequestNumber == p.MasterRequestCode).SelectMany(x => x.WF_MasterRequestsSignature).Where(w => w.Turn == 0 && w.Approved == (byte)Enums.MasterRequestStatus.Pending)
                    .Select(m => (int)LanguageId == (byte)Enums.Language.Arabic ?
                    !displayUserName.ToBool() ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name
                    : !displayUserName.ToBool() ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault()

                });
            // The query is only a definition until this call, which applies search.PagingRequest
            // to the projected rows and runs it.
            return result.ToPagingResult(search.PagingRequest);
        }
        #endregion

        /// <summary>
        /// Filters only in quick search with non-empty text, matching a substring of
        /// BeneficiaryName or MemberNumber on the request's own reimbursement row, not the
        /// parent's. In every other case it returns null, which is passed straight to the base
        /// GetAll.
        /// </summary>
        private Expression<Func<WF_MasterRequests, bool>> Getpredicate(RequestSearch search)
        {
            if (search.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(search.SrchQuickSearch))
                    return p => p.WF_ReimbursementRequest.BeneficiaryName.Contains(search.SrchQuickSearch)
                    || p.WF_ReimbursementRequest.MemberNumber.Contains(search.SrchQuickSearch)
                    ;
            }
            return null;
        }
        /// <summary>
        /// Get Reimbursement Request Details By ID
        /// </summary>
        /// <param name="id">Reimbursement Request ID</param>
        /// <returns>Reimbursement Request With all details</returns>
        public MasterRequestsModel GetDetails(int id)
        {
            // Same projection as GetAll, except that the pending signer is always shown by
            // employee name, with no request type switch. There is no TrackCanceledExist or
            // UserPendingCanceledName. The reimbursement model built here carries no documents;
            // they are loaded separately below.
            var result = base.GetDetails(id).Include(p => p.WF_MasterRequestsSignature)
                .Include(p => p.WF_ReimbursementRequest)
                .Include(p => p.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Select(
             p => new MasterRequestsModel()
             {
                 EmployeeCode = p.EmployeeCode ?? 0,
                 EmployeeName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.Employee.Arabic_Name
                 : p.Employee.Name,
                 WF_ReimbursementRequest = p.MainType == 0 ? new ReimbursementRequestModel
                 {
                     MemberNumber = p.WF_ReimbursementRequest.MemberNumber,
                     BeneficiaryName = p.WF_ReimbursementRequest.BeneficiaryName
                 } : new ReimbursementRequestModel
                 {
                     MemberNumber = p.ParentRequestNavigation.WF_ReimbursementRequest.MemberNumber,
                     BeneficiaryName = p.ParentRequestNavigation.WF_ReimbursementRequest.BeneficiaryName
                 },
                 HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == (byte)Enums.MasterRequestStatus.Approved || s.Approved == (byte)Enums.MasterRequestStatus.Rejected),
                 DepartmentApprovalName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                 UserPendingName = p.DepartmentApproval != 0 ? string.Empty :
                      p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == (byte)Enums.MasterRequestStatus.Pending)
                     .Select(m => (int)LanguageId == (byte)Enums.Language.Arabic ?
                     m.SecurityUser.Employee.Arabic_Name
                     : m.SecurityUser.Employee.Name).FirstOrDefault(),
                 RequestDate = p.RequestDate,
                 RequestDateHijri = p.RequestDateHijri,
                 MasterRequestCode = p.MasterRequestCode,
                 TrackCode = p.TrackCode,
                 RequestTypeCode = p.RequestTypeCode,
                 CreationDate = p.CreationDate,
                 CreationDateHijri = p.CreationDateHijri,
                 Notes = p.Notes,
                 DepartmentApproval = p.DepartmentApproval,
                 Canceled = p.Canceled ?? false,
                 MainType = p.MainType,
                 CreatedByUser = (int)LanguageId == (byte)Enums.Language.Arabic ? p.CreationSecurityUser.Arabic_Name
                 : p.CreationSecurityUser.Name,
                 TrackName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                 CreatedBy = p.CreatedBy,
                 CancelRequestNumber = p.CancelRequestNumber
             }).FirstOrDefault();
            result.WF_ReimbursementRequest.WF_ReimbursementDocument = new List<ReimbursementDocumentModel>();
            // Chooses whose documents to load. For a MainType above Origin, the documents belong
            // to the request in CancelRequestNumber; for Origin they belong to id itself. Example:
            // id 130 with a MainType above Origin and CancelRequestNumber 120 loads the documents
            // stored under code 120.
            int? documentMasterRequestCode = result.MainType > (byte)Models.WorkFlow.Enums.MasterRequestMainType.Origin ? result.CancelRequestNumber : id;
            // ToList runs the document query first, then AutoMapper converts the entity list to
            // ReimbursementDocumentModel items.
            List<ReimbursementDocumentModel> documents = Mapper.Map<List<WF_ReimbursementDocument>, List<ReimbursementDocumentModel>>(
              WF_Context.WF_ReimbursementDocument.Where(p => p.MasterRequestCode == documentMasterRequestCode).ToList());
            result.WF_ReimbursementRequest.WF_ReimbursementDocument = documents;
            return result;
        }

        /// <summary>
        /// Get Reimbursement Request By ID
        /// </summary>
        /// <param name="id">Reimbursement Request ID</param>
        /// <returns>Reimbursement Request With all details</returns>
        public MasterRequestsModel GetById(int id)
        {

            // Single throws unless the base query returns exactly one request for id. The Include
            // paths load the creator, the modifier, and both the own and parent reimbursement rows
            // with their documents before the base GetModelFromEntity converts the graph.
            var leave = GetMasterRequestById(id)
                .Include(p => p.CreationSecurityUser)
                .Include(p => p.ModificationSecurityUser)
                .Include(p => p.WF_ReimbursementRequest)
                .Include(p => p.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Single();
            // The model shape comes entirely from the base GetModelFromEntity; this method only
            // decides which related rows are loaded beforehand.
            MasterRequestsModel result = GetModelFromEntity(leave);

            return result;
        }


        /// <summary>
        /// Get Reimbursement Request by Id for Log Data
        /// </summary>
        /// <param name="id">Reimbursement Request Id</param>
        /// <returns>Reimbursement Request data</returns>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            // Maps the whole loaded entity graph with AutoMapper. Single throws unless exactly one
            // request matches id.
            var LogData = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(GetMasterRequestByIdForLogData(id)
                .Include(p => p.WF_ReimbursementRequest)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_ReimbursementRequest).Single());
            // For a request whose MainType is not 0, the parent's reimbursement data is moved up
            // onto this model. The parent navigation is then cleared, so the log data holds the
            // reimbursement fields at the top level without the parent request graph.
            if (LogData.MainType > 0)
            {
                LogData.WF_ReimbursementRequest = LogData.ParentRequestNavigation.WF_ReimbursementRequest;
                LogData.ParentRequestNavigation = null;
            }
            return LogData;
        }


        /// <summary>
        /// Add Reimbursement Request
        /// </summary>
        /// <param name="model">Reimbursement Request model</param>
        /// <param name="errorMessage">error Message</param>
        /// <param name="lstMailAddresses">lstMail Addresses</param>
        /// <param name="userIdz">user Idz</param>
        /// <returns>true or false</returns>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // The mapped entity carries the nested WF_ReimbursementRequest that is added to the
            // context below.
            WF_MasterRequests entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);

            //add the ReimbursementRequest reuest to wf requests
            bool provideWorkflowAtAnytime = model.ProvideWorkflowAtAnyTime;
            // The base adds the master request and fills errorMessage on failure. If it fails,
            // nothing reimbursement-specific is staged and false is returned.
            if (!base.Add(entity, ref errorMessage, true, provideWorkflowAtAnytime))
                return false;
            //add ReimbursementRequest request

            WF_Context.WF_ReimbursementRequest.Add(entity.WF_ReimbursementRequest);

            //add request signature
            bool Result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);

            // SaveChanges runs only when the signatures were saved, so the master request, the
            // reimbursement row and the signatures are written in one call. On failure they stay
            // staged but unsaved, and OperationResult keeps its earlier value.
            if (Result)
                OperationResult = WF_Context.SaveChanges();

            // Copies the entity's code back into the caller's model so the caller can refer to the
            // new request.
            model.MasterRequestCode = entity.MasterRequestCode;
            return Result;
        }


        /// <summary>
        /// Edit Reimbursement Request
        /// </summary>
        /// <param name="model">Reimbursement Request model</param>
        /// <param name="errorMessage">error Message</param>
        /// <param name="lstMailAddresses">List of Mail Addresses</param>
        /// <param name="userIdz">user Idz</param>
        /// <returns>true or false</returns>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Mapped only to obtain the new document list used below; this entity is never
            // attached or updated itself.
            WF_MasterRequests entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);

            // The base edits the master request from the model; on failure it returns before any
            // reimbursement change is staged.
            if (!base.Edit(model, ref errorMessage))
                return false;

            // Documents are replaced wholesale: every stored document of the request is removed,
            // and the submitted list is added back.
            var docsToBeRemoved = WF_Context.WF_ReimbursementDocument.Where(p => p.MasterRequestCode == model.MasterRequestCode);

            WF_Context.WF_ReimbursementDocument.RemoveRange(docsToBeRemoved);

            // Single throws if the request has no reimbursement row. SetValues copies matching
            // scalar values from the submitted reimbursement model onto the tracked row.
            var requestEntity = WF_Context.WF_ReimbursementRequest.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            WF_Context.Entry(requestEntity).CurrentValues.SetValues(model.WF_ReimbursementRequest);

            WF_Context.WF_ReimbursementDocument.AddRange(entity.WF_ReimbursementRequest.WF_ReimbursementDocument);
            // Edit passes false here where Add passes true; errorMessage, lstMailAddresses and
            // userIdz are filled through the same references.
            bool Result = SaveRequestSignatures(model, false, ref errorMessage, ref lstMailAddresses, ref userIdz);

            if (Result)
            {
                // DetectChanges makes sure the values set through SetValues and the staged
                // removals and additions are picked up before saving.
                WF_Context.ChangeTracker.DetectChanges();
                OperationResult = WF_Context.SaveChanges();
            }
            // A save that writes no rows leaves OperationResult at 0. It is raised to 1 so an edit
            // with nothing changed is still reported as done. This also runs when the signatures
            // failed, in which case the earlier value is kept unless it was 0.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
            return Result;
        }


        /// <summary>
        /// Delete Reimbursement Request
        /// </summary>
        /// <param name="id">Reimbursement Request Id</param>
        public void Delete(int id)
        {
            // The base delete comes first. The documents and the reimbursement row of that request
            // are then staged for removal and written by the single SaveChanges at the end. Single
            // throws if the reimbursement row does not exist.
            base.Delete(id);
            var docsToBeRemoved = WF_Context.WF_ReimbursementDocument.Where(p => p.MasterRequestCode == id);
            WF_Context.WF_ReimbursementDocument.RemoveRange(docsToBeRemoved);
            var reimbursementToRemove = WF_Context.WF_ReimbursementRequest.Single(p => p.MasterRequestCode == id);
            WF_Context.WF_ReimbursementRequest.Remove(reimbursementToRemove);
            OperationResult = WF_Context.SaveChanges();
        }



        /// <summary>
        /// Reimbursement Request Data
        /// </summary>
        /// <param name="id">Reimbursement Request Id</param>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            // Loads the request through the base query without signatures, together with its own
            // reimbursement row and documents. Single throws unless exactly one row matches. The
            // base MapMasterRequestEntityToModel converts the graph.
            var result = GetMasterRequestWithOutSigById(id)
                .Include(p => p.WF_ReimbursementRequest)
                .Include(p => p.WF_ReimbursementRequest.WF_ReimbursementDocument)
                .Single();
            return MapMasterRequestEntityToModel(result);
        }

        /// <summary>
        /// Cancel Reimbursement Request
        /// </summary>
        /// <param name="masterRequestCode">Reimbursement Request Id</param>
        /// <param name="userCode">user Code</param>
        /// <param name="clientDateTime">Client DateTime</param>
        /// <param name="clientHijriDateTime">Client HijriDateTime</param>
        /// <param name="message">message</param>
        /// <param name="toMailingList">To MailingList</param>
        /// <param name="userIdz">user Idz</param>
        /// <returns>true or false</returns>
        public bool CancelRequest(int masterRequestCode, int userCode, DateTime clientDateTime,
            string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {
            // Loads and maps the request, then clears WF_ReimbursementRequest, so the model handed
            // to base.CancelRequest carries only master request data. Message, mailing list and
            // user ids come back through the references.
            var entity = GetMasterRequestWithOutSigById(masterRequestCode).Single();
            MasterRequestsModel request = MapMasterRequestEntityToModel(entity);
            request.WF_ReimbursementRequest = null;
            return base.CancelRequest(request, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }


        #region Read

        /// <summary>
        /// Get My Request Signatures  By Criteria 
        /// </summary>
        /// <param name="searchModel">search Model</param>
        /// <returns>List of Request Signature</returns>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            // One model per signature row of the user, with the parent request's data. The same
            // MainType rule picks the own or the parent's reimbursement fields. The list is
            // ordered by MasterRequestSignatureCode descending and fully loaded by ToList.
            var result = GetMasterRequestSignaturesByUser(searchModel, GetSignaturepredicate(searchModel))
          .Include(p => p.WF_MasterRequests.WF_ReimbursementRequest)
            .Include(p => p.WF_MasterRequests.WF_ReimbursementRequest.WF_ReimbursementDocument)
            .Select
                (p => new MasterRequestsModel()
                {
                    WF_ReimbursementRequest = p.WF_MasterRequests.MainType == 0 ? new ReimbursementRequestModel
                    {
                        MemberNumber = p.WF_MasterRequests.WF_ReimbursementRequest.MemberNumber,
                        BeneficiaryName = p.WF_MasterRequests.WF_ReimbursementRequest.BeneficiaryName
                    } : new ReimbursementRequestModel
                    {
                        MemberNumber = p.WF_MasterRequests.ParentRequestNavigation.WF_ReimbursementRequest.MemberNumber,
                        BeneficiaryName = p.WF_MasterRequests.ParentRequestNavigation.WF_ReimbursementRequest.BeneficiaryName
                    },
                    MasterRequestCode = p.MasterRequestCode,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    SignatureApprove = p.Approved,
                    CreatedByUser = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_MasterRequests.CreationSecurityUser.Arabic_Name
                : p.WF_MasterRequests.CreationSecurityUser.Name,
                    RequestDate = p.WF_MasterRequests.RequestDate,
                    Notes = p.WF_MasterRequests.Notes,
                    CreationDate = p.WF_MasterRequests.CreationDate,
                    DepartmentApprovalName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                    SignatureComment = p.SignatureComment,
                    MainType = p.WF_MasterRequests.MainType,
                    DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                    EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                    EmployeeName = (int)LanguageId == (byte)Enums.Language.Arabic ? p.WF_MasterRequests.Employee.Arabic_Name
                 : p.WF_MasterRequests.Employee.Name

                }).OrderByDescending(p => p.MasterRequestSignatureCode).ToList();

            return result;
        }

        /// <summary>
        /// Same quick search rule as Getpredicate, applied through each signature's request: a
        /// substring of BeneficiaryName or MemberNumber on the request's own reimbursement row. It
        /// returns null when quick search is off or the text is empty.
        /// </summary>
        private Expression<Func<WF_MasterRequestsSignature, bool>> GetSignaturepredicate(RequestSearch search)
        {
            if (search.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(search.SrchQuickSearch))
                    return p => p.WF_MasterRequests.WF_ReimbursementRequest.BeneficiaryName.Contains(search.SrchQuickSearch)
                    || p.WF_MasterRequests.WF_ReimbursementRequest.MemberNumber.Contains(search.SrchQuickSearch)
                    ;
            }
            return null;
        }

        #endregion
    }
}

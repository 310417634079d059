/*
 * Reads, validates and writes workflow master requests of type code 19, each paired with a
 * general-request detail row and a signature chain, on top of the shared master request and
 * signature logic in the base repository. List, detail and per-user signature queries project
 * entities into MasterRequestsModel. They pick Arabic or English text when LanguageId is 1 or not,
 * and they take the general type from the parent request when MainType is not 0. Add and Edit run
 * the base step first, then the detail row, then SaveRequestSignatures, and save only when the
 * signatures succeed. CheckRequestNumberPerDayAndMonth enforces the per-type daily and monthly
 * limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using DAL.WorkFlow;
using Models.WorkFlow;
using Models.Base;
using BLL.Base;
using DALTATOArchitectureBase.Paging;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Data.Entity;
using Models.Personal;

using WF = DAL.WorkFlow;
using Resource = Models.WorkFlow.Resources.GeneralRequestRes;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Repository for master requests that carry a general-request detail row, sharing one
    /// WF_Context with its base class across every call.
    /// </summary>
    public class GeneralRequestRepository : MasterRequestsSignatureRepository
    {

        #region Ctor
        public GeneralRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        { }
        #endregion

        #region Get List
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search)
        {
            // Newest requests come first unless the base paging applies another order.
            search.SetSortByCustomColumn("CreationDate", SortDirection.Descending);
            // DisplayUserName of request type 19 selects which name shows for the pending signer;
            // with no such row FirstOrDefault gives 0, which means the employee name.
            byte displayUserName = WF_Context.WF_RequestType.Where(p => p.RequestTypeId == 19).Select(p => p.DisplayUserName).FirstOrDefault();
            // The base query is narrowed by the quick-search predicate, which may be null, and is
            // projected in the database. A request with MainType 0 shows its own general type, and
            // any other request shows its parent's.
            var masterRequestQuery = base.GetAll(search, GetNewRequestPredicate(search), false)
                .Include(p => p.WF_GeneralsRequest)
                .Include(p => p.WF_GeneralsRequest.WF_GeneralRequestType)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType)
                .Select(p => new MasterRequestsModel()
                {
                    EmployeeCode = p.EmployeeCode ?? 0,
                    EmployeeName = (int)LanguageId == 1 ? p.Employee.Arabic_Name : p.Employee.Name,
                    WF_GeneralsRequest = (p.MainType == 0) ? new GeneralsRequestModel()
                    {
                        GeneralType = (int)LanguageId == 1 ? p.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.WF_GeneralsRequest.WF_GeneralRequestType.Name
                    } : new GeneralsRequestModel()
                    {
                        GeneralType = (int)LanguageId == 1 ? p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Name
                    },
                    HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                    DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature
                        .Where(w => w.Turn == 0 && w.Approved == 0)
                        .Select(m => (int)LanguageId == 1 ?
                            displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name :
                            displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name)
                        .FirstOrDefault(),
                    RequestDate = p.RequestDate,
                    RequestDateHijri = p.RequestDateHijri,
                    MasterRequestCode = p.MasterRequestCode,
                    TrackCode = p.TrackCode,
                    CreationDate = p.CreationDate,
                    CreationDateHijri = p.CreationDateHijri,
                    Notes = p.Notes,
                    DepartmentApproval = p.DepartmentApproval,
                    Canceled = p.Canceled ?? false,
                    MainType = p.MainType,
                    CreatedByUser = (int)LanguageId == 1 ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                    TrackName = (int)LanguageId == 1 ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                    CreatedBy = p.CreatedBy,
                    RequestTypeCode = p.RequestTypeCode,
                    TrackCanceledExist = WF_Context.WF_MasterRequests.Any
                    (
                        x => x.CancelRequestNumber == p.MasterRequestCode
                    ),
                });

            // Paging runs on the projected query, so only the requested page is materialised.
            return masterRequestQuery.ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Builds the quick-search filter: null when quick search is off or its text is empty,
        /// otherwise type code 19 plus a match on the type's Arabic or English name.
        /// </summary>
        private Expression<Func<WF.WF_MasterRequests, bool>> GetNewRequestPredicate(RequestSearch search)
        {
            //Return null if there is no search criteria.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch)) return null;
            // search is captured in the expression, so the text is read when the query runs, not
            // when the predicate is built.
            return p => p.RequestTypeCode == 19 &&
                (p.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name.Contains(search.SrchQuickSearch) || p.WF_GeneralsRequest.WF_GeneralRequestType.Name.Contains(search.SrchQuickSearch));
        }

        #endregion

        #region Get Details
        /// <summary>
        /// Same projection as GetAll, plus attached file rows. The pending signer here is always
        /// shown by employee name, with no DisplayUserName switch, and the result is null when no
        /// request matches id.
        /// </summary>
        public MasterRequestsModel GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.WF_MasterRequestsSignature)
                .Include(p => p.WF_GeneralsRequest)
                .Include(p => p.WF_GeneralsRequest.WF_GeneralRequestType)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType)
                .Select(p => new MasterRequestsModel()
                {
                    EmployeeCode = p.EmployeeCode ?? 0,
                    EmployeeName = (int)LanguageId == 1 ? p.Employee.Arabic_Name : p.Employee.Name,
                    WF_GeneralsRequest = (p.MainType == 0) ? new GeneralsRequestModel()
                    {
                        GeneralType = (int)LanguageId == 1 ? p.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.WF_GeneralsRequest.WF_GeneralRequestType.Name
                    } : new GeneralsRequestModel()
                    {
                        GeneralType = (int)LanguageId == 1 ? p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Name
                    },
                    HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                    DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature
                        .Where(w => w.Turn == 0 && w.Approved == 0)
                        .Select(m => (int)LanguageId == 1 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Employee.Name)
                        .FirstOrDefault(),
                    RequestDate = p.RequestDate,
                    RequestDateHijri = p.RequestDateHijri,
                    MasterRequestCode = p.MasterRequestCode,
                    TrackCode = p.TrackCode,
                    CreationDate = p.CreationDate,
                    CreationDateHijri = p.CreationDateHijri,
                    Notes = p.Notes,
                    DepartmentApproval = p.DepartmentApproval,
                    Canceled = p.Canceled ?? false,
                    MainType = p.MainType,
                    CreatedByUser = (int)LanguageId == 1 ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                    TrackName = (int)LanguageId == 1 ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                    CreatedBy = p.CreatedBy,
                    RequestTypeCode = p.RequestTypeCode,
                    WF_MasterRequestsFiles = p.WF_MasterRequestsFiles
                        .Select(x => new MasterRequestsFileModel()
                        {
                            MasterRequestFileCode = x.MasterRequestFileCode,
                            MasterRequestCode = x.MasterRequestCode,
                            FileName = x.FileName,
                            FileType = x.FileType
                        }).ToList(),
                }).FirstOrDefault();
        }
        #endregion

        #region Get
        /// <summary>
        /// Single throws unless exactly one request matches id, so a missing id raises an exception
        /// instead of returning null.
        /// </summary>
        public MasterRequestsModel GetById(int id)
        {
            var masterRequestEntity = GetMasterRequestById(id).Include(p => p.CreationSecurityUser)
                .Include(p => p.ModificationSecurityUser)
                .Include(p => p.WF_GeneralsRequest)
                .Include(p => p.WF_GeneralsRequest.WF_GeneralRequestType)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType).Single();
            // The signature and user navigations loaded above feed the base conversion to a model.
            return GetModelFromEntity(masterRequestEntity);
        }
        /// <summary>
        /// Builds a model for logging via AutoMapper, using the base log-data query; it throws if
        /// the id does not match exactly one row.
        /// </summary>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            MasterRequestsModel masterRequestModel = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(GetMasterRequestByIdForLogData(id).Include(p => p.WF_GeneralsRequest)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_GeneralsRequest)
                .Single());

            // A request with a positive MainType has no detail of its own, so the parent's
            // general-request detail is moved onto it and the parent link is cleared, leaving a
            // flat model to log.
            if (masterRequestModel.MainType > 0)
            {
                masterRequestModel.WF_GeneralsRequest = masterRequestModel.ParentRequestNavigation.WF_GeneralsRequest;
                masterRequestModel.ParentRequestNavigation = null;
            }
            return masterRequestModel;
        }
        #endregion

        #region Add
        /// <summary>
        /// Returns false and sets errorMessage when the base add or the signature step fails. Mail
        /// addresses and user ids collected for notification come back through the ref lists.
        /// </summary>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
          
            var requestEntity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);

            // ProvideWorkflowAtAnyTime is passed as isItMainType, while the base
            // providWorkflowAtAnyTime flag is always false here.
            var isItMainType = model.ProvideWorkflowAtAnyTime;


            // Base validation and insert of the master row come first; on failure nothing in this
            // method touches the detail row.
            if (!Add(model: requestEntity, errorMessage: ref errorMessage, isProvideErrorMessage: false, isItMainType:  isItMainType, providWorkflowAtAnyTime: false))
                return false;

            // The mapped detail entity is attached for insert in the same context, so it is saved
            // together with the master row.
            WF_Context.WF_GeneralsRequest.Add(requestEntity.WF_GeneralsRequest);

            // Builds the signature chain for a new request; its result decides whether anything is
            // written.
            bool isSaveComplete = SaveRequestSignatures(model: model, isNewRequest: true, errorMessage: ref errorMessage, lstMailAddresses: ref lstMailAddresses, userIdz: ref userIdz);

            // When signatures fail, SaveChanges is skipped and OperationResult keeps its earlier
            // value.
            if (isSaveComplete)
                OperationResult = WF_Context.SaveChanges();

            //Setting masterRequestCode into the requestModel
            model.MasterRequestCode = requestEntity.MasterRequestCode;

            // MasterRequestCode is copied back after the save, so the caller sees any key assigned
            // while saving.
            return isSaveComplete;
        }
        #endregion

        #region Edit
        /// <summary>
        /// Updates the master row via the base Edit, then the general-request detail, then the
        /// signatures, with the same ref outputs as Add.
        /// </summary>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var requestEntity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);

            // Failure in the base edit returns before the detail row is loaded.
            if (!Edit(requestModel: model, errorMessage: ref errorMessage, isProvideErrorMessage: false))
                return false;

            // Single throws if the request has no detail row or has more than one.
            var requestGeneralEntity = WF_Context.WF_GeneralsRequest.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            // SetValues copies matching scalar properties from the model's detail onto the tracked
            // entity, marking only changed values as modified.
            WF_Context.Entry(requestGeneralEntity).CurrentValues.SetValues(model.WF_GeneralsRequest);

            // isNewRequest false makes the signature step treat the chain as an update.
            bool isSaveComplete = SaveRequestSignatures(model: model, isNewRequest: false, errorMessage: ref errorMessage, lstMailAddresses: ref lstMailAddresses, userIdz: ref userIdz);

            if (isSaveComplete)
            {
                // Detect changes in relations
                WF_Context.ChangeTracker.DetectChanges();
                // DetectChanges first makes relation edits done during the signature step visible
                // to this save.
                OperationResult = WF_Context.SaveChanges();
            }

            // Any zero result, whether from a save with no changed rows or from a skipped save, is
            // reported as 1.
            if (OperationResult == 0)
                OperationResult = 1;

            return isSaveComplete;

        }

        #endregion

        /// <summary>
        /// Returns false with a formatted message when the employee already has as many requests of
        /// this general type on the request date, or in the monthly window, as the type allows.
        /// </summary>
        public bool CheckRequestNumberPerDayAndMonth(Models.WorkFlow.MasterRequestsModel model, int startPeriodTransaction, ref string errorMessage)
        {
            // GetValueOrDefault turns a missing date into 1 January of year 1.
            int year = model.RequestDate.GetValueOrDefault().Year;
            int month = model.RequestDate.GetValueOrDefault().Month;

            // The window runs from the configured start day of the request's month to the day
            // before that day in the next month. With a start of 25 in March, it covers 25 March
            // to 24 April. A start day past the month's length is moved to the month's last day,
            // and a missing request date gives year 1, month 1.
            int startDay = Math.Min(startPeriodTransaction, DateTime.DaysInMonth(year, month));
            DateTime monthStartDate = new DateTime(year, month, startDay);
            DateTime monthEndDate = new DateTime(year, month, startDay).AddMonths(1).AddDays(-1);

            // A date before this month's start day belongs to the previous window: with start 25
            // and a date of 10 March, the window becomes 25 February to 24 March. A null date
            // compares false, so the window is not shifted.
            if (model.RequestDate < monthEndDate && model.RequestDate < monthStartDate)
            {
                monthStartDate = new DateTime(year, month, startDay).AddMonths(-1);
                monthEndDate = new DateTime(year, month, startDay).AddDays(-1);
            }

            // Daily limit of the request's general type; if that type has no row the limit is 0,
            // every count reaches it, and the request is rejected.
            int maxRequestNumberPerDay = WF_Context.WF_GeneralRequestType.Where(x => x.GeneralRequestTypeCode == model.WF_GeneralsRequest.GeneralRequestTypeCode).Select(x => x.MaxGeneralRequestTypePerDay).FirstOrDefault();

            // Counts the employee's live requests of the same type: MainType 0, not canceled,
            // DepartmentApproval not 2, and the edited request itself excluded. The date must
            // equal the request date, and every date counts when the date is null.
            if (WF_Context.WF_MasterRequests.Include(p => p.WF_GeneralsRequest)
           .Where(p => p.EmployeeCode == model.EmployeeCode &&
               p.MainType == 0 &&
               p.Canceled != true &&
               p.DepartmentApproval != 2 &&
               (!model.MasterRequestCode.HasValue || p.MasterRequestCode != model.MasterRequestCode) &&
                p.RequestTypeCode == 19 &&
                p.WF_GeneralsRequest.GeneralRequestTypeCode == model.WF_GeneralsRequest.GeneralRequestTypeCode &&
                (!model.RequestDate.HasValue || p.RequestDate == model.RequestDate)).Count() >= maxRequestNumberPerDay)
            {
                // The message shows the limit, not the current count.
                errorMessage = string.Format(Resource.MsgMaximumRequestNumberPerDay, maxRequestNumberPerDay);
                return false;
            }



            // Monthly limit, read the same way as the daily one and with the same 0 outcome for an
            // unknown type.
            int maxRequestNumberPerMonth = WF_Context.WF_GeneralRequestType.Where(x => x.GeneralRequestTypeCode == model.WF_GeneralsRequest.GeneralRequestTypeCode).Select(x => x.MaxGeneralRequestTypePerMonth).FirstOrDefault();
            // Same filters as the daily count, with the date bounded inclusively by the window
            // worked out above, and the edited request excluded through WhereIf.
            if (WF_Context.WF_MasterRequests.Include(p => p.WF_GeneralsRequest)
                .WhereIf(model.MasterRequestCode.HasValue, p => p.MasterRequestCode != model.MasterRequestCode)
                .Where(p => p.EmployeeCode == model.EmployeeCode && p.DepartmentApproval != 2 && p.Canceled != true && p.MainType == 0)
                .Where(p => p.RequestTypeCode == 19 && p.WF_GeneralsRequest.GeneralRequestTypeCode == model.WF_GeneralsRequest.GeneralRequestTypeCode && p.RequestDate >= monthStartDate && p.RequestDate <= monthEndDate).Count() >= maxRequestNumberPerMonth)
            {
                errorMessage = string.Format(Resource.MsgMaximumRequestNumberPerMonth, maxRequestNumberPerMonth);
                return false;
            }
            return true;
        }

        #region Delete
        /// <summary>
        /// The base delete runs first. The detail row is then looked up by the same code, with
        /// Single throwing if it is missing, and removed, and one SaveChanges commits what is
        /// pending in the context.
        /// </summary>
        public void Delete(int id)
        {
            base.Delete(id);
            var requestGeneralEntity = WF_Context.WF_GeneralsRequest.Single(p => p.MasterRequestCode == id);
            WF_Context.WF_GeneralsRequest.Remove(requestGeneralEntity);
            OperationResult = WF_Context.SaveChanges();
        }
        #endregion


        /// <summary>
        /// Loads the request without its signatures, including the detail row, and throws unless
        /// exactly one matches.
        /// </summary>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            var masterRequestEntity = GetMasterRequestWithOutSigById(id).Include(p => p.WF_GeneralsRequest).Single();
            return MapMasterRequestEntityToModel(masterRequestEntity);
        }

        /// <summary>
        /// Cancels through the base logic, passing back its message, recipient list and user ids.
        /// </summary>
        public bool CancelRequest(int masterRequestCode, int userCode, DateTime clientDateTime, string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {

            var requestEntity = GetMasterRequestWithOutSigById(masterRequestCode).Single();  
            var requestModel = MapMasterRequestEntityToModel(requestEntity);
            // The detail is cleared, so the base cancellation receives only the master request
            // data.
            requestModel.WF_GeneralsRequest = null;
            return base.CancelRequest(requestModel, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }

        /// <summary>
        /// Lists the signatures assigned to the user in searchModel with their request data, newest
        /// signature code first and the whole list materialised. The general type is chosen by
        /// MainType as in GetAll.
        /// </summary>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            return GetMasterRequestSignaturesByUser(searchModel, GetSignaturepredicate(searchModel)).Select(p => new MasterRequestsModel
            {
                WF_GeneralsRequest = (p.WF_MasterRequests.MainType == 0) ? new GeneralsRequestModel
                {
                    GeneralType = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Name
                } : new GeneralsRequestModel
                {
                    GeneralType = (int)LanguageId == 1 ? p.WF_MasterRequests.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name : p.WF_MasterRequests.ParentRequestNavigation.WF_GeneralsRequest.WF_GeneralRequestType.Name
                },
                MasterRequestCode = p.MasterRequestCode,
                MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                SignatureApprove= p.Approved,
                CreatedByUser = (int)LanguageId ==1 ?p.WF_MasterRequests.CreationSecurityUser.Arabic_Name: p.WF_MasterRequests.CreationSecurityUser.Name,  
                RequestDate = p.WF_MasterRequests.RequestDate,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                MainType = p.WF_MasterRequests.MainType,
                DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = (int)LanguageId == 1 ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name
            }
     ).OrderByDescending(p => p.MasterRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Signature-side quick-search filter: null without quick-search text, otherwise type code
        /// 19 plus a match on the request's general type name in either language.
        /// </summary>
        private Expression<Func<WF_MasterRequestsSignature, bool>> GetSignaturepredicate(RequestSearch search)
        {
            //Return null if there is no search criteria.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch)) return null;
            return p => p.WF_MasterRequests.RequestTypeCode == 19 && (p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Arabic_Name.Contains(search.SrchQuickSearch) ||
            p.WF_MasterRequests.WF_GeneralsRequest.WF_GeneralRequestType.Name.Contains(search.SrchQuickSearch));
        }
    }
}

/*
 * Repository for store transaction requests, built on the master-request signature repository. It
 * lists, reads, adds, edits, deletes and cancels master requests that link to a store transaction
 * row and its detail lines, and it manages the store-keeper signatures on those requests. A
 * request with MainType 0 carries its own store transaction row, while one with MainType above
 * zero takes its store codes from its parent request's row, so most queries also include
 * ParentRequestNavigation. Add and Edit first run the base master-request operation, then stage
 * the store rows, then save signatures, and they commit only when signature saving succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using System.Linq.Expressions;
using BLL.Personal;
using DALTATOWeb.Helper.ConstantsAndUtilities;
using BLL.Common;
using DALTATOWeb.Helper;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Relies on WF_Context, LanguageId, ConnectionString and OperationResult, which this class
    /// does not declare and inherits. Each public write method here records the SaveChanges row
    /// count in OperationResult.
    /// </summary>
    public class StoreTransactionRequestsRepository : MasterRequestsSignatureRepository
    {
        public StoreTransactionRequestsRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Returns a paged list of store transaction requests projected into MasterRequestsModel.
        /// The projection runs as part of the database query, and the language setting chooses
        /// between Arabic and English names.
        /// </summary>
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search)
        {
            // The sort is set to CreationDate descending before the base GetAll builds its query.
            search.SetSortByCustomColumn("CreationDate", SortDirection.Descending);

            // DisplayUserName of the searched request type decides whose name is shown for a
            // pending signer. A value of 0 uses the linked employee's name; any other value uses
            // the security user's own name. If no request type matches, FirstOrDefault gives 0, so
            // the employee name is used.
            var displayUserName = WF_Context.WF_RequestType.Where(p => p.RequestTypeId == search.SrchRequestType).Select(p => p.DisplayUserName).FirstOrDefault();

            // The two store filters apply only when SrchStoreIdz has entries. With SrchMainType 0,
            // requests are matched on their own StoreCode; with SrchMainType above 0, they are
            // matched on the parent request's StoreCode. For example, ids [5] with SrchMainType 0
            // keep only requests whose own StoreCode is 5. A negative SrchMainType applies neither
            // filter.
            var result = GetAll(search, Getpredicate(search), true).Include(p => p.WF_StoreTransactionRequests).Include(p => p.WF_StoreTransactionRequests.WF_Customer)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests.WF_Customer)
                .WhereIf(search.SrchStoreIdz != null && search.SrchStoreIdz.Count > 0 && search.SrchMainType == 0, p => search.SrchStoreIdz.Contains(p.WF_StoreTransactionRequests.StoreCode))
                .WhereIf(search.SrchStoreIdz != null && search.SrchStoreIdz.Count > 0 && search.SrchMainType > 0, p => search.SrchStoreIdz.Contains(p.ParentRequestNavigation.WF_StoreTransactionRequests.StoreCode));
            // UserPendingName is empty once DepartmentApproval is nonzero. Otherwise it holds the
            // name of the first signature whose turn is Fresh and whose status is Waiting.
            // TrackCanceledExist is true when any master request holds this request's code in
            // CancelRequestNumber.
            return result.Select(p => new MasterRequestsModel
            {
                HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == ((short)WF_Constants.SignatureStatus.Approved) || s.Approved == ((short)WF_Constants.SignatureStatus.Rejected)),
                DepartmentApprovalName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == ((int)WF_Constants.RequestSignatureTurn.Fresh) && w.Approved == ((short)WF_Constants.SignatureStatus.Waiting))
                    .Select(m => (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr
                        ? (displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name)
                        : (displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name)).FirstOrDefault(),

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
                CreatedBy = p.CreatedBy,
                CreatedByUser = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr
                        ? p.CreationSecurityUser.Arabic_Name
                        : p.CreationSecurityUser.Name,
                TrackName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                WF_StoreTransactionRequests = p.MainType == 0 ? new StoreTransactionRequestsModel() { StoreCode = p.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.WF_StoreTransactionRequests.FromStoreCode } :
                    new StoreTransactionRequestsModel() { StoreCode = p.ParentRequestNavigation.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.ParentRequestNavigation.WF_StoreTransactionRequests.FromStoreCode },

                TrackCanceledExist = WF_Context.WF_MasterRequests
                                          .Any(x => x.CancelRequestNumber == p.MasterRequestCode),

            }).ToPagingResult();
        }

        /// <summary>
        /// Builds an extra filter only for a quick search with non-empty text. The filter keeps
        /// store transaction requests whose customer's Arabic or English name contains that text.
        /// In every other case it returns null, which is passed to the base GetAll as the
        /// predicate.
        /// </summary>
        private Expression<Func<WF_MasterRequests, bool>> Getpredicate(RequestSearch search)
        {
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                return _ => _.RequestTypeCode == (int)WF_Constants.RequestType.StoreTransactionRequests &&
                (_.WF_StoreTransactionRequests.WF_Customer.Arabic_Name.Contains(search.SrchQuickSearch) || _.WF_StoreTransactionRequests.WF_Customer.Name.Contains(search.SrchQuickSearch));
            }
            return null;
        }

        /// <summary>
        /// Creates a master request together with its store transaction row, detail lines and
        /// signatures. The result is the outcome of signature saving, and the store rows are
        /// committed only when that outcome is true.
        /// </summary>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // The mapped entity carries the store transaction row and its details, which are added
            // to the context below.
            var req = Mapper.Map<WF_MasterRequests>(model);
            var provideWorkflowAtAnyTime = model.ProvideWorkflowAtAnyTime;

            //master request
            if (!Add(req, ref errorMessage, false, provideWorkflowAtAnyTime))
            {
                return false;
            }

            // The details and the store row are registered in the context explicitly, so they are
            // staged for the same SaveChanges as the signatures.
            WF_Context.WF_StoreTransactionRequestsDetails.AddRange(req.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails);
            WF_Context.WF_StoreTransactionRequests.Add(req.WF_StoreTransactionRequests);
            var resultSaveSigniture = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);
            if (resultSaveSigniture)
            {
                OperationResult = WF_Context.SaveChanges();
            }
            // The key held by the entity at this point is copied back to the model, whether or not
            // signature saving succeeded.
            model.MasterRequestCode = (int?)req.MasterRequestCode;

            return resultSaveSigniture;
        }
        /// <summary>
        /// Creates one store-keeper signature for each user id at the track's store-keeper step.
        /// When editing, the request's existing store-keeper signatures are removed first, so the
        /// new list replaces them. The track must have a store-keeper detail row; otherwise
        /// FirstOrDefault gives null.
        /// </summary>
        public void SaveStoreUserRequestSignature(List<int> userIdz, MasterRequestsModel model, bool isEdit, ref List<EmployeeModel> lstMailAddresses)
        {
            if (isEdit) //edit
            {
                var lastSignatures = WF_Context.WF_MasterRequestsSignature.Where(p => p.MasterRequestCode == model.MasterRequestCode && p.UserTypeCode == (int)WF_Constants.UserType.StoreKeeper);
                if (lastSignatures.Any())
                {
                    WF_Context.WF_MasterRequestsSignature.RemoveRange(lastSignatures);
                }
            }

            var empRep = new EmployeeRepository(ConnectionString, LanguageId);
            var empModel = new EmployeeModel();

            var lstSignatures = new List<MasterRequestsSignatureModel>();
            var trackRep = new TrackRepository(ConnectionString, LanguageId);
            var trackDetail = trackRep.GetById((int)model.TrackCode).WF_TrackDetail.FirstOrDefault(p => p.UserTypeId == (int)WF_Constants.UserType.StoreKeeper);
            // A store-keeper step that is the first step starts with turn 0, and any later step
            // starts with 2. For example, StepNumber 1 gives 0 and StepNumber 3 gives 2.
            var turn = trackDetail.StepNumber == 1 ? 0 : 2;
            foreach (var item in userIdz)
            {
                lstSignatures.Add(new MasterRequestsSignatureModel
                {
                    UserCode = item,
                    StepNumber = trackDetail.StepNumber,
                    Approved = 0,
                    Turn = turn,
                    MasterRequestCode = model.MasterRequestCode.GetValueOrDefault(),
                    UserTypeCode = trackDetail.UserTypeId
                });
                // Only a first-step store keeper is added to the mail list, because only that
                // signer is active as soon as the request is created.
                if (trackDetail.StepNumber == 1)
                {
                    empModel = empRep.GetEmployeeTargetByUser(item);
                    lstMailAddresses.Add(empModel);
                }
            }

            // SaveChanges below runs even when userIdz is empty, so removals made during an edit
            // are still committed.
            if (lstSignatures.Any())
            {
                var entity = Mapper.Map<List<MasterRequestsSignatureModel>, List<WF_MasterRequestsSignature>>(lstSignatures);
                WF_Context.WF_MasterRequestsSignature.AddRange(entity);
            }
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Hides the base Delete. After the base removal, it removes the request's store
        /// transaction rows and their details, and all of the removals staged here are committed by
        /// the SaveChanges at the end.
        /// </summary>
        public new void Delete(int id)
        {
            base.Delete(id);

            //delete details request
            var pPurchaseDetails = WF_Context.WF_StoreTransactionRequests.Include(p => p.WF_StoreTransactionRequestsDetails).Where(p => p.MasterRequestCode == id);
            // The details are taken through SelectMany over the same query, so every detail line
            // of each matching store row is removed before the rows themselves.
            WF_Context.WF_StoreTransactionRequestsDetails.RemoveRange(pPurchaseDetails.SelectMany(p => p.WF_StoreTransactionRequestsDetails));

            //delete master request
            WF_Context.WF_StoreTransactionRequests.RemoveRange(pPurchaseDetails);
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Updates a request's store transaction row, replaces all of its detail lines and rebuilds
        /// its signatures. Mapping the model to an entity supplies the new detail entities.
        /// </summary>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var req = Mapper.Map<WF_MasterRequests>(model);

            if (!Edit(model, ref errorMessage, false))
            {
                return false;
            }

            // Single throws if the request has no store transaction row.
            var storePurchase = WF_Context.WF_StoreTransactionRequests.Include(p => p.WF_StoreTransactionRequestsDetails).Single(p => p.MasterRequestCode == model.MasterRequestCode);

            // delete all old relations
            WF_Context.WF_StoreTransactionRequestsDetails.RemoveRange(storePurchase.WF_StoreTransactionRequestsDetails);

            // insert news relations
            WF_Context.WF_StoreTransactionRequestsDetails.AddRange(req.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails);
            // Copies the matching scalar values from the model's store transaction data onto the
            // tracked entity. Its detail collection was already replaced in the steps above.
            WF_Context.Entry(storePurchase).CurrentValues.SetValues(model.WF_StoreTransactionRequests);

            var resultSaveSigniture = SaveRequestSignatures(model, false, ref errorMessage, ref lstMailAddresses, ref userIdz);
            if (resultSaveSigniture)
            {
                // Change detection runs before saving, so the values copied by SetValues and the
                // collection changes are included in the save.
                WF_Context.ChangeTracker.DetectChanges();
                OperationResult = WF_Context.SaveChanges();
            }
            // An OperationResult of 0 is replaced by 1, so an edit that changed no rows still
            // reports 1. The return value still comes from signature saving.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
            return resultSaveSigniture;
        }

        /// <summary>
        /// Hides the base GetById. It eagerly loads the creator, the modifier, the store row with
        /// its customer and details, and the same store data of the parent request, then converts
        /// the result with GetModelFromEntity. Single throws when no request has this id.
        /// </summary>
        public new MasterRequestsModel GetById(int id)
        {
            var entity = GetMasterRequestById(id)
                .Include(p => p.CreationSecurityUser)
                .Include(p => p.ModificationSecurityUser)
                .Include(p => p.WF_StoreTransactionRequests)
                .Include(p => p.WF_StoreTransactionRequests.WF_Customer)
                .Include(p => p.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests.WF_Customer)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails)
                .Single(p => p.MasterRequestCode == id);

            return GetModelFromEntity(entity);
        }

        /// <summary>
        /// Projects a single request's details the same way GetAll does. The difference is that the
        /// pending signer's name always comes from the linked employee, whatever the request type's
        /// DisplayUserName is. Returns null when no row matches.
        /// </summary>
        public new MasterRequestsModel GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.WF_MasterRequestsSignature)
                .Include(p => p.WF_StoreTransactionRequests)
                .Include(p => p.WF_StoreTransactionRequests.WF_Customer)
                .Include(p => p.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests.WF_Customer)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails)
                .Select(p => new MasterRequestsModel
                {
                    WF_StoreTransactionRequests = p.MainType == 0 ? new StoreTransactionRequestsModel() { StoreCode = p.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.WF_StoreTransactionRequests.FromStoreCode } :
                        new StoreTransactionRequestsModel() { StoreCode = p.ParentRequestNavigation.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.ParentRequestNavigation.WF_StoreTransactionRequests.FromStoreCode },

                    HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == ((short)WF_Constants.SignatureStatus.Approved)
                                                                            || s.Approved == ((short)WF_Constants.SignatureStatus.Rejected)),
                    DepartmentApprovalName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature
                        .Where(w => w.Turn == ((int)WF_Constants.RequestSignatureTurn.Fresh) && w.Approved == ((short)WF_Constants.SignatureStatus.Waiting))
                        .Select(m => (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Employee.Name)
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
                    CreatedBy = p.CreatedBy,
                    CreatedByUser = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr
                        ? p.CreationSecurityUser.Arabic_Name
                        : p.CreationSecurityUser.Name,
                    TrackName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn
                })
                .FirstOrDefault();
        }

        /// <summary>
        /// Lists the signature rows returned by the base query for a user, newest signature code
        /// first, without paging. A store code filter uses the request's own store when
        /// SrchMainType is 0 and the parent's store only when SrchMainType is exactly 1.
        /// </summary>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            return
                GetMasterRequestSignaturesByUser(searchModel, GetSignaturepredicate(searchModel))
                .Include(p => p.WF_MasterRequests.WF_StoreTransactionRequests)
                .Include(p => p.WF_MasterRequests.ParentRequestNavigation.WF_StoreTransactionRequests)
                .WhereIf(searchModel.SrchStoreCode != null && searchModel.SrchMainType == 0, p => p.WF_MasterRequests.WF_StoreTransactionRequests.StoreCode == searchModel.SrchStoreCode)
                .WhereIf(searchModel.SrchStoreCode != null && searchModel.SrchMainType == 1, p => p.WF_MasterRequests.ParentRequestNavigation.WF_StoreTransactionRequests.StoreCode == searchModel.SrchStoreCode)
                .Select(p => new MasterRequestsModel
                {
                    WF_StoreTransactionRequests = p.WF_MasterRequests.MainType == 0 ? new StoreTransactionRequestsModel() { StoreCode = p.WF_MasterRequests.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.WF_MasterRequests.WF_StoreTransactionRequests.FromStoreCode } :
                       new StoreTransactionRequestsModel() { StoreCode = p.WF_MasterRequests.ParentRequestNavigation.WF_StoreTransactionRequests.StoreCode, FromStoreCode = p.WF_MasterRequests.ParentRequestNavigation.WF_StoreTransactionRequests.FromStoreCode },

                    MasterRequestCode = p.MasterRequestCode,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    SignatureApprove = p.Approved,
                    CreatedByUser = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr
                          ? p.WF_MasterRequests.CreationSecurityUser.Arabic_Name
                          : p.WF_MasterRequests.CreationSecurityUser.Name,
                    RequestDate = p.WF_MasterRequests.RequestDate,
                    RequestDateHijri = p.WF_MasterRequests.RequestDateHijri,
                    Notes = p.WF_MasterRequests.Notes,
                    CreationDate = p.WF_MasterRequests.CreationDate,
                    DepartmentApprovalName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                    SignatureComment = p.SignatureComment,
                    MainType = p.WF_MasterRequests.MainType,
                    DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                    EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                    EmployeeName = (int)LanguageId == DALTATOSharedConstantsAndUtilities.LanguageIdAr ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                    UserTypeCode = p.UserTypeCode
                }).OrderByDescending(p => p.MasterRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Works the same way as Getpredicate but starts from a signature row, reaching the request
        /// and its customer through WF_MasterRequests.
        /// </summary>
        private Expression<Func<WF_MasterRequestsSignature, bool>> GetSignaturepredicate(RequestSearch search)
        {
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                return _ => _.WF_MasterRequests.RequestTypeCode == (int)WF_Constants.RequestType.StoreTransactionRequests &&
                (_.WF_MasterRequests.WF_StoreTransactionRequests.WF_Customer.Arabic_Name.Contains(search.SrchQuickSearch) ||
                 _.WF_MasterRequests.WF_StoreTransactionRequests.WF_Customer.Name.Contains(search.SrchQuickSearch));
            }
            return null;
        }

        #region internal actions

        /// <summary>
        /// Loads a request without its signatures, together with its store row and details. Single
        /// throws unless exactly one row is returned.
        /// </summary>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            var entity = GetMasterRequestWithOutSigById(id).Include(p => p.WF_StoreTransactionRequests)
                .Include(p => p.WF_StoreTransactionRequests.WF_StoreTransactionRequestsDetails)
                .Single();

            return MapMasterRequestEntityToModel(entity);
        }

        /// <summary>
        /// Loads and maps the request, then clears its store transaction data before passing it to
        /// the base CancelRequest. As a result, the base cancellation receives only the master
        /// request fields.
        /// </summary>
        public bool CancelRequest(int masterRequestCode, int userCode, DateTime clientDateTime, string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {
            var entity = GetMasterRequestWithOutSigById(masterRequestCode).Single();
            var masterRequest = MapMasterRequestEntityToModel(entity);
            masterRequest.WF_StoreTransactionRequests = null;

            return base.CancelRequest(masterRequest, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }

        #endregion

        /// <summary>
        /// Reports whether the step after the given one has a store-keeper signature on this
        /// request. For example, stepNumber 2 checks the signatures at step 3.
        /// </summary>
        public bool IsNextSignatureStoreKeeper(int stepNumber, int masterRequestCode)
        {
            stepNumber = stepNumber + 1;
            return WF_Context.WF_MasterRequestsSignature.Any(p => p.MasterRequestCode == masterRequestCode && p.StepNumber == stepNumber && p.UserTypeCode == (int)WF_Constants.UserType.StoreKeeper);
        }
        /// <summary>
        /// Records the current signer's decision, then activates every signature at the next step
        /// and returns the user codes now expected to sign. Each next signature is set to turn 0
        /// and Waiting, and all changes are committed in one SaveChanges.
        /// </summary>
        public List<int> UpdateStoreUserSignature(MasterRequestsSignatureModel model)
        {
            var masterRequests = base.GetById(model.MasterRequestCode);
            var trackRep = new TrackRepository(ConnectionString, LanguageId);
            trackRep.GetById((int)masterRequests.TrackCode);

            var masterRequestsSignature = WF_Context.WF_MasterRequestsSignature
                .Single(p => p.MasterRequestSignatureCode == model.MasterRequestSignatureCode);

            masterRequestsSignature.SignatureComment = model.SignatureComment;
            masterRequestsSignature.Turn = model.Turn;
            masterRequestsSignature.Approved = model.Approved;
            masterRequestsSignature.SignatureDate = model.SignatureDate;
            masterRequestsSignature.SignatureDateHijri = model.SignatureDateHijri;
            masterRequestsSignature.SignatureTime = model.SignatureTime;
            WF_Context.Entry(masterRequestsSignature).State = EntityState.Modified;

            // The next step is the updated signature's step plus one. For example, a signature at
            // step 2 activates the rows at step 3 of the same request.
            var nextSignatures = WF_Context.WF_MasterRequestsSignature.Where(p => p.StepNumber == (masterRequestsSignature.StepNumber + 1) && p.MasterRequestCode == masterRequestsSignature.MasterRequestCode).ToList();

            var userIdz = new List<int>();
            foreach (var masterRequestsSignatureNext in nextSignatures)
            {

                #region Delegate
                //Delegate
                var employeeId = WF_Context.SecurityUsers.First(p => p.SecurityUserCode == masterRequestsSignatureNext.UserCode).EmployeeCode;
                // Looks for a delegation that is not deleted, belongs to the next signer's
                // employee, covers the request's creation date inclusively and has a detail of the
                // type checked here. More than one match makes SingleOrDefault throw.
                var delegator = WF_Context.Emp_Delegation
                    .Where(p => p.RowStatusCode != (int)DALTATOSharedConstantsAndUtilities.RowStatus.Deleted)
                    .SingleOrDefault(w => w.EmployeeId == employeeId && masterRequests.CreationDate >= w.FromDate && masterRequests.CreationDate <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == 28));


                // When a matching delegation and a user for its delegator exist, the next
                // signature is reassigned to that user, and the list returned holds the user who
                // now signs.
                if (delegator != null)
                {
                    // The delegator must map to exactly one security user. If there is none, the
                    // original signer stays; if there is more than one, SingleOrDefault throws.
                    var delegatorSecurityUser = WF_Context.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                    if (delegatorSecurityUser != null)
                    {
                        masterRequestsSignatureNext.UserCode = delegatorSecurityUser.SecurityUserCode;
                    }
                }
                #endregion

                // The code added here is the one left after any delegation is applied, so the
                // caller notifies the user who actually signs.
                userIdz.Add(masterRequestsSignatureNext.UserCode);
                masterRequestsSignatureNext.Turn = 0;
                masterRequestsSignatureNext.Approved = ((byte)WF_Constants.SignatureStatus.Waiting);
                WF_Context.Entry(masterRequestsSignatureNext).State = EntityState.Modified;
            }
            // Change detection runs before saving, so the UserCode reassignments are picked up
            // along with the explicit Modified states.
            WF_Context.ChangeTracker.DetectChanges();
            OperationResult = WF_Context.SaveChanges();

            return userIdz;

        }
        /// <summary>
        /// Records a store keeper's supply quantities and signature. The request is complete only
        /// if every line is fully supplied; otherwise the signature stays open.
        /// </summary>
        public void SaveStoreUserSignature(ApiMasterRequestsSignatureModel model, List<StoreTransactionRequestsDetailsModel> StoreTransactionDetail)
        {
            int Turn = 1;
            byte Approved = 1;

            // A null QuantitySupplied counts as 0. For example, a line with Quantity 10 and
            // QuantitySupplied 7 sets Turn 0 and Approved 0; when every line is fully supplied,
            // both stay 1.
            if (StoreTransactionDetail.Any(p => p.Quantity > p.QuantitySupplied.GetValueOrDefault()))
            {
                Turn = 0;
                Approved = 0;
            }

            foreach (var item in StoreTransactionDetail)
            {
                // Each detail code must exist, or Single throws and nothing is saved.
                var purchaseReqDetailRequest = WF_Context.WF_StoreTransactionRequestsDetails
                    .Single(p => p.StoreTransactionRequestDetailCode == item.StoreTransactionRequestDetailCode);

                purchaseReqDetailRequest.QuantitySupplied = item.QuantitySupplied;
                WF_Context.Entry(purchaseReqDetailRequest).State = EntityState.Modified;
            }

            // The computed values overwrite whatever the caller put in the model, and they are
            // then copied to every store-keeper signature updated below.
            model.Turn = Turn;
            model.Approved = Approved;

            var masterRequestsSignature = WF_Context.WF_MasterRequestsSignature.Single(p => p.MasterRequestSignatureCode == model.MasterRequestSignatureCode);

            masterRequestsSignature.SignatureComment = model.SignatureComment;
            masterRequestsSignature.Turn = model.Turn;
            masterRequestsSignature.Approved = model.Approved;
            masterRequestsSignature.SignatureDate = model.SignatureDate;
            masterRequestsSignature.SignatureDateHijri = model.SignatureDateHijri;
            masterRequestsSignature.SignatureTime = model.SignatureTime;
            WF_Context.Entry(masterRequestsSignature).State = EntityState.Modified;

            // The other store keepers' signatures on this request receive the same turn and
            // status, so one store keeper's action settles them all.
            var prvSignatures =
                WF_Context.WF_MasterRequestsSignature.Where(p => p.UserCode != masterRequestsSignature.UserCode && p.MasterRequestCode == masterRequestsSignature.MasterRequestCode && p.UserTypeCode == (int)WF_Constants.UserType.StoreKeeper).ToList();
            foreach (var masterRequestsSignaturePrv in prvSignatures)
            {
                masterRequestsSignaturePrv.Turn = model.Turn;
                masterRequestsSignaturePrv.Approved = model.Approved;
                WF_Context.Entry(masterRequestsSignaturePrv).State = EntityState.Modified;
            }


            // When every line is fully supplied, the request itself is marked with
            // DepartmentApproval 1 in the same save.
            if (Approved == 1)
            {
                var masterRequests = WF_Context.WF_MasterRequests.Single(p => p.MasterRequestCode == model.MasterRequestCode);
                masterRequests.DepartmentApproval = 1;
                WF_Context.Entry(masterRequests).State = EntityState.Modified;
            }

            WF_Context.ChangeTracker.DetectChanges();
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Sets DepartmentApproval to 1 directly, without touching any signatures. Single throws if
        /// the code does not exist.
        /// </summary>
        public void CloseRequest(int masterRequestCode)
        {
            var masterRequest = WF_Context.WF_MasterRequests.Single(p => p.MasterRequestCode == masterRequestCode);
            masterRequest.DepartmentApproval = 1;
            WF_Context.Entry(masterRequest).State = EntityState.Modified;

            WF_Context.ChangeTracker.DetectChanges();
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Loads a request with its own and its parent's store rows for logging. When MainType is
        /// above 0, the parent's store row is moved into the result and the parent navigation is
        /// cleared, so the log holds one store row in the same place for both kinds of request.
        /// </summary>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            var data = GetMasterRequestByIdForLogData(id)
                .Include(p => p.WF_StoreTransactionRequests)
                .Include(p => p.ParentRequestNavigation)
                .Include(p => p.ParentRequestNavigation.WF_StoreTransactionRequests)
                .Single();

            var result = Mapper.Map<MasterRequestsModel>(data);
            if (result.MainType > 0)
            {
                result.WF_StoreTransactionRequests = result.ParentRequestNavigation.WF_StoreTransactionRequests;
                result.ParentRequestNavigation = null;
            }
            return result;
        }
    }
}

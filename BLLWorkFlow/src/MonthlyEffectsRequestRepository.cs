/*
 * Manages monthly effect requests: each request is a master workflow request plus one effect row
 * holding the amount, payroll year and period for an employee. Writes go through the Entity
 * Framework context inherited from the base repository. The base method stages the master row,
 * this class stages or updates the effect row, SaveRequestSignatures builds the signatures, and a
 * single SaveChanges commits them together. Reads project requests into MasterRequestsModel. A
 * cancellation (MainType other than 0) has no effect row of its own, so readers substitute the
 * effect of the parent request it cancels. Currency lookups and the change history use raw SQL
 * through DapperDataLayer on the same connection string.
 */
using AutoMapper;
using BLL.Base;
using DAL.Base45;
using DAL.WorkFlow;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The monthly effects requests: master requests whose WF_MonthlyEffectsRequest row holds the
    /// effect (type, amount, payroll year and period) for one employee.
    /// </summary>
    public class MonthlyEffectsRequestRepository : MasterRequestsSignatureRepository, IDisposable
    {
        public MonthlyEffectsRequestRepository(string connectionString, Languages language) : base(connectionString, language)
        {
        }

        /// <summary>
        /// One page of the requests of the searched type the user may see, newest first when the
        /// grid gives no sort.
        /// </summary>
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search)
        {
            search.SetSortByCustomColumn("CreationDate", SortDirection.Descending);
            // The request type's DisplayUserName is read once, before the projection, so the query
            // uses it as a constant. When it is 0, the pending signer is shown by the name of the
            // employee linked to that user; otherwise the security user's own name is shown.
            var displayUserName = WF_Context.WF_RequestType.Where(p => p.RequestTypeId == search.SrchRequestType).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs on the base query and reads this request's own effect row.
            // UserPendingName is empty once DepartmentApproval is non-zero; before that it is the
            // first signature with Turn 0 that is still unapproved (Approved 0). HaveAnyApproval
            // counts signatures with Approved 1 or 2. TrackCanceledExist is true when some other
            // master request names this one in its CancelRequestNumber.
            return GetAll(search, null).Select(p => new MasterRequestsModel
            {
                WF_MonthlyEffectsRequest = new MonthlyEffectsRequestModel
                {
                    Amount = p.WF_MonthlyEffectsRequest.Amount,
                    PYear = p.WF_MonthlyEffectsRequest.PYEAR,
                    Period = p.WF_MonthlyEffectsRequest.Period
                },
                HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                    .Select(m => (int)LanguageId == (int)Languages.Arabic ? displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name
                    : displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault(),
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
                EmployeeCode = p.EmployeeCode,
                EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                TrackName = (int)LanguageId == (int)Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                TrackCanceledExist = WF_Context.WF_MasterRequests.Any(x => x.CancelRequestNumber == p.MasterRequestCode)
            }).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Stages the master request, then its effect row, builds the signatures from the track and
        /// saves all at once; nothing is saved when a step fails.
        /// </summary>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // The mapped entity carries its WF_MonthlyEffectsRequest navigation, which is added to
            // the context below.
            var entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);
            // When the base add fails, it returns before the effect row or any signature is
            // staged, so nothing of this request reaches the context.
            if (!Add(entity, ref errorMessage, false, model.ProvideWorkflowAtAnyTime))
            {
                return false;
            }
            // The effect row is staged only after the master request is staged, and it is
            // committed in the same SaveChanges.
            WF_Context.WF_MonthlyEffectsRequest.Add(entity.WF_MonthlyEffectsRequest);

            // Signatures are built from the model and its track; when this fails, the staged rows
            // are never saved here.
            var result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);
            if (result)
            {
                // One SaveChanges writes the master request, the effect row and the signatures
                // together. The number of affected rows is kept in OperationResult.
                OperationResult = WF_Context.SaveChanges();
            }
            // The code is copied back to the model even on failure; it holds whatever the entity
            // carried, so callers such as SaveChangeMonthlyEffectsRequest should use it only when
            // the result is true.
            model.MasterRequestCode = entity.MasterRequestCode;
            return result;
        }

        /// <summary>
        /// Updates the master request and its effect row and rebuilds the signatures when the
        /// settings ask for it; an edit that changes nothing still counts as done.
        /// </summary>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // The base edit runs first; when it fails, the effect row and the signatures stay
            // untouched.
            if (!Edit(model, ref errorMessage))
            {
                return false;
            }
            // Single throws when the request has no effect row (for example, a cancellation) or
            // has more than one.
            var effect = WF_Context.WF_MonthlyEffectsRequest.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            // Mapping onto the tracked entity, not a new one, lets the context see each changed
            // field as a modification.
            Mapper.Map(model.WF_MonthlyEffectsRequest, effect);

            var result = SaveRequestSignatures(model, false, ref errorMessage, ref lstMailAddresses, ref userIdz);
            if (result)
            {
                // Makes sure the field changes applied by Mapper.Map to the tracked entities are
                // detected before the save.
                WF_Context.ChangeTracker.DetectChanges();
                OperationResult = WF_Context.SaveChanges();
            }
            // Also runs when the signatures failed; OperationResult then keeps its earlier value,
            // or becomes 1 if that was 0, while the method still returns false.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
            return result;
        }

        /// <summary>
        /// Removes the request with its signatures, files, conditions and effect row.
        /// </summary>
        public new void Delete(int id)
        {
            // SingleOrDefault rather than Single, because a cancellation request has no effect row
            // and must still be deletable.
            var effect = WF_Context.WF_MonthlyEffectsRequest.SingleOrDefault(p => p.MasterRequestCode == id);
            if (effect != null)
            {
                WF_Context.WF_MonthlyEffectsRequest.Remove(effect);
            }
            // The effect row is staged for removal before the base delete, so both are committed
            // by the SaveChanges below.
            base.Delete(id);
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// The request with its track, signatures, conditions, files and effect row; a cancellation
        /// shows the effect of the request it cancels. Single throws when there is none.
        /// </summary>
        public new MasterRequestsModel GetById(int id)
        {
            // The parent and its effect row are included so that SetParentEffect can show a
            // cancellation's effect. Single throws when the id is not found.
            var entity = GetMasterRequestById(id).Include(p => p.WF_MonthlyEffectsRequest)
                .Include(p => p.ParentRequestNavigation).Include(p => p.ParentRequestNavigation.WF_MonthlyEffectsRequest).Single();
            var model = GetModelFromEntity(entity);
            // Must run after the model is built, because it reads and then clears
            // ParentRequestNavigation on the model.
            SetParentEffect(model);
            return model;
        }

        /// <summary>
        /// The request with its signatures and effect row, for the audit log.
        /// </summary>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            // Same includes as GetById, but the entity is mapped directly by AutoMapper instead of
            // going through GetModelFromEntity.
            var model = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(GetMasterRequestByIdForLogData(id).Include(p => p.WF_MonthlyEffectsRequest)
                .Include(p => p.ParentRequestNavigation).Include(p => p.ParentRequestNavigation.WF_MonthlyEffectsRequest).Single());
            // Gives a cancellation the parent's effect in the log data, as GetById does.
            SetParentEffect(model);
            return model;
        }

        /// <summary>
        /// The request without its signatures, with its effect row.
        /// </summary>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            // The parent is not included and SetParentEffect is not applied, so a cancellation
            // comes back with only its own (absent) effect row.
            return MapMasterRequestEntityToModel(GetMasterRequestWithOutSigById(id).Include(p => p.WF_MonthlyEffectsRequest).Single());
        }

        /// <summary>
        /// The request as the detail and signing screens show it (null when there is none).
        /// </summary>
        public new MasterRequestsModel GetDetails(int id)
        {
            // MainType 0 reads the request's own effect row; any other main type reads the effect
            // of ParentRequestNavigation. Unlike GetAll, the pending signer is always named from
            // the linked employee, with no DisplayUserName switch. FirstOrDefault returns null for
            // an unknown id.
            return base.GetDetails(id).Select(p => new MasterRequestsModel
            {
                WF_MonthlyEffectsRequest = p.MainType == 0 ? new MonthlyEffectsRequestModel
                {
                    MasterRequestCode = p.WF_MonthlyEffectsRequest.MasterRequestCode,
                    Amount = p.WF_MonthlyEffectsRequest.Amount,
                    BandCode = p.WF_MonthlyEffectsRequest.BandCode,
                    CalculatedByCode = p.WF_MonthlyEffectsRequest.CalculatedByCode,
                    IsFixed = p.WF_MonthlyEffectsRequest.IsFixed,
                    FactorTypeCode = p.WF_MonthlyEffectsRequest.FactorTypeCode,
                    PYear = p.WF_MonthlyEffectsRequest.PYEAR,
                    Period = p.WF_MonthlyEffectsRequest.Period
                } : new MonthlyEffectsRequestModel
                {
                    MasterRequestCode = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.MasterRequestCode,
                    Amount = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.Amount,
                    BandCode = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.BandCode,
                    CalculatedByCode = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.CalculatedByCode,
                    IsFixed = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.IsFixed,
                    FactorTypeCode = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.FactorTypeCode,
                    PYear = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.PYEAR,
                    Period = p.ParentRequestNavigation.WF_MonthlyEffectsRequest.Period
                },
                HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                    .Select(m => (int)LanguageId == (int)Languages.Arabic ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Employee.Name).FirstOrDefault(),
                RequestDate = p.RequestDate,
                RequestDateHijri = p.RequestDateHijri,
                MasterRequestCode = p.MasterRequestCode,
                RequestTypeCode = p.RequestTypeCode,
                TrackCode = p.TrackCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                CreationDate = p.CreationDate,
                CreationDateHijri = p.CreationDateHijri,
                Notes = p.Notes,
                DepartmentApproval = p.DepartmentApproval,
                Canceled = p.Canceled ?? false,
                CancelRequestNumber = p.CancelRequestNumber,
                MainType = p.MainType,
                CreatedBy = p.CreatedBy,
                CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                TrackName = (int)LanguageId == (int)Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn
            }).FirstOrDefault();
        }

        /// <summary>
        /// The user's signatures on requests of the searched type, newest first.
        /// </summary>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            // Each effect field is chosen separately: a request with MainType 0 uses its own row,
            // a cancellation uses its parent's. Ordering by MasterRequestSignatureCode descending
            // puts the latest signature first.
            return GetMasterRequestSignaturesByUser(searchModel).Select(p => new MasterRequestsModel
            {
                WF_MonthlyEffectsRequest = new MonthlyEffectsRequestModel
                {
                    Amount = p.WF_MasterRequests.MainType == 0 ? p.WF_MasterRequests.WF_MonthlyEffectsRequest.Amount : p.WF_MasterRequests.ParentRequestNavigation.WF_MonthlyEffectsRequest.Amount,
                    PYear = p.WF_MasterRequests.MainType == 0 ? p.WF_MasterRequests.WF_MonthlyEffectsRequest.PYEAR : p.WF_MasterRequests.ParentRequestNavigation.WF_MonthlyEffectsRequest.PYEAR,
                    Period = p.WF_MasterRequests.MainType == 0 ? p.WF_MasterRequests.WF_MonthlyEffectsRequest.Period : p.WF_MasterRequests.ParentRequestNavigation.WF_MonthlyEffectsRequest.Period
                },
                MasterRequestCode = p.MasterRequestCode,
                MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                SignatureApprove = p.Approved,
                CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.CreationSecurityUser.Arabic_Name : p.WF_MasterRequests.CreationSecurityUser.Name,
                RequestDate = p.WF_MasterRequests.RequestDate,
                RequestDateHijri = p.WF_MasterRequests.RequestDateHijri,
                Notes = p.WF_MasterRequests.Notes,
                CreationDate = p.WF_MasterRequests.CreationDate,
                DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                MainType = p.WF_MasterRequests.MainType,
                DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name
            }).OrderByDescending(p => p.MasterRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Cancels the request: a new request of main type Return pointing back to it, with its
        /// signatures from the track.
        /// </summary>
        public bool CancelRequest(int masterRequestCode, int userCode, DateTime clientDateTime, string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {
            // The request is loaded without signatures; Single throws when the code is not found.
            // The base method builds the cancellation from this model.
            var model = MapMasterRequestEntityToModel(GetMasterRequestWithOutSigById(masterRequestCode).Single());
            return base.CancelRequest(model, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }

        /// <summary>
        /// The employees with these codes, each with the amount 0 to fill in; empty for no codes.
        /// </summary>
        public List<MonthlyEffectEmployeesModel> GetEmployeesByCodes(List<int> employeeCodes)
        {
            // A null or empty list returns at once, with no database query.
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<MonthlyEffectEmployeesModel>();
            }
            // Contains becomes a SQL IN list. Codes with no employee are dropped, and duplicate
            // codes still yield one row per employee, so the result can be shorter than the input.
            return WF_Context.Employees.Where(p => employeeCodes.Contains(p.EmployeeCode)).Select(p => new MonthlyEffectEmployeesModel
            {
                EmployeeCode = p.EmployeeCode,
                EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.Arabic_Name : p.Name
            }).ToList();
        }

        /// <summary>
        /// The currency of the monthly effect type (null when the type or its currency is not found).
        /// </summary>
        public CurrencyModel GetMonthlyEffectsRequestCurrency(int? monthlyEffectTypeCode)
        {
            // The INNER JOIN drops a type whose currency row is missing, so that case and an
            // unknown type code both give null through FirstOrDefault. The type code is sent as a
            // parameter, not spliced into the SQL.
            return DapperDataLayer.Query<CurrencyModel>(ConnectionString,
                "SELECT c.[CurrencyCode], c.[Serial], c.[Name], c.[Arabic_Name] FROM [dbo].[WF_MonthlyEffectType] t " +
                "INNER JOIN [dbo].[Currency] c ON c.[CurrencyCode] = t.[CurrencyCode] WHERE t.[MonthlyEffectTypeCode] = @MonthlyEffectTypeCode",
                new Dictionary<string, object> { { "MonthlyEffectTypeCode", monthlyEffectTypeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Records the request's effect as it is now in the change history; returns the rows written.
        /// </summary>
        public int SaveChangeMonthlyEffectsRequest(MasterRequestsModel model)
        {
            // Requires the model's WF_MonthlyEffectsRequest to be set, since its fields are read
            // with no null check.
            var effect = model.WF_MonthlyEffectsRequest;
            // A missing MasterRequestCode becomes 0. Who and when fall back from modification to
            // creation. For example, a request just added has no ModifiedBy, so CreatedBy and
            // CreationDate are recorded.
            return InsertChange(model.MasterRequestCode.GetValueOrDefault(), effect.Amount, effect.PYear, effect.Period,
                model.ModifiedBy ?? model.CreatedBy, model.ModificationDate ?? model.CreationDate);
        }

        /// <summary>
        /// A signer's change to the effect: the amount (when given), year and period are written to
        /// the effect row and recorded in the change history with who changed them when.
        /// </summary>
        public void UpdateMonthlyEffectsRequestChange(MonthlyEffectsRequestSignatureSaveModel model)
        {
            // Single throws when the request has no effect row, for example a cancellation.
            var effect = WF_Context.WF_MonthlyEffectsRequest.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            // A null Amount keeps the stored amount, while year and period are always overwritten,
            // even with the same values.
            if (model.Amount.HasValue)
            {
                effect.Amount = model.Amount.Value;
            }
            effect.PYEAR = model.PYear;
            effect.Period = model.Period;
            // The effect row is saved first; the history insert then runs as a separate Dapper
            // command, outside this SaveChanges.
            OperationResult = WF_Context.SaveChanges();
            // The history records the values now on the row, so an amount kept because none was
            // given is recorded as well.
            InsertChange(model.MasterRequestCode, effect.Amount, effect.PYEAR, effect.Period, model.CreatedBy, model.CreationDate);
        }

        /// <summary>
        /// Parameter types follow the effect row's fields (short year, byte period), so values
        /// taken from the row pass through unchanged. Returns the count that
        /// DapperDataLayer.Execute reports.
        /// </summary>
        private int InsertChange(int masterRequestCode, double amount, short pYear, byte period, int createdBy, DateTime creationDate)
        {
            return DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[WF_MonthlyEffectsRequestChange] ([MasterRequestCode], [Amount], [PYEAR], [Period], [CreatedBy], [CreationDate]) " +
                "VALUES (@MasterRequestCode, @Amount, @PYEAR, @Period, @CreatedBy, @CreationDate)",
                new Dictionary<string, object>
                {
                    { "MasterRequestCode", masterRequestCode }, { "Amount", amount }, { "PYEAR", pYear },
                    { "Period", period }, { "CreatedBy", createdBy }, { "CreationDate", creationDate }
                });
        }

        // A cancellation keeps no effect row of its own: it shows the one of the request it cancels.
        private static void SetParentEffect(MasterRequestsModel model)
        {
            // Only a non-ordinary request (MainType above 0) whose parent was loaded is changed;
            // an ordinary request, or a cancellation without its parent, is left as it is.
            if (model.MainType > 0 && model.ParentRequestNavigation != null)
            {
                model.WF_MonthlyEffectsRequest = model.ParentRequestNavigation.WF_MonthlyEffectsRequest;
                // Clearing the parent leaves the model with one effect and no nested parent
                // request.
                model.ParentRequestNavigation = null;
            }
        }
    }
}

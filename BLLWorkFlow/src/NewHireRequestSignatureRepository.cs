/*
 * Stores and reads the approval signatures attached to new-hire requests through an Entity
 * Framework context that is created in the constructor and released in Dispose. Listing methods
 * shape signature rows into view models, choosing Arabic or English fields by the inherited
 * LanguageId, and filter them by search settings and the signing user. SaveSignature drives the
 * workflow: it records one user's decision, hands the turn to the next step or back to the
 * previous one, resolves delegation, and can sign further steps for the same user by calling
 * itself. UdatetDepartmentApprovalRequest and CancelNewHireRequest then update the parent request.
 * Each write ends in SaveChanges, and its result is added into the inherited OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Every operation shares the single dbContext field, so entities loaded in one step stay
    /// tracked and are saved by later SaveChanges calls in the same instance.
    /// </summary>
    public class NewHireRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        private bool _disposed;
        private readonly WorkFlowEntities dbContext;
        #region Constructor

        /// <summary>
        /// The context is opened with the same connection string that is passed to the base class;
        /// SaveSignature later reuses that string for the other repositories it creates.
        /// </summary>
        public NewHireRequestSignatureRepository(String connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion
        /// <summary>
        /// The _disposed flag makes repeated calls harmless, but the context is disposed only when
        /// disposing is true, that is, through the public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
                if (disposing)
                {
                    dbContext.Dispose();
                }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Replaces the whole signature set of one request. All items are assumed to belong to the
        /// request of the first element, so the list must not be empty. Old rows are removed only
        /// when that code is positive, which lets a new request (code 0) insert without deleting
        /// anything. The removals and inserts go through one SaveChanges, so they commit together,
        /// and OperationResult is overwritten here rather than added to.
        /// </summary>
        public void AddRange(List<NewHireRequestSignatureModel> lstRequestSignatures)
        {
            var requestId = lstRequestSignatures[0].NewHireRequestCode;
            if (requestId > 0)
            {
                dbContext.WF_NewHireRequestSignature.RemoveRange(dbContext.WF_NewHireRequestSignature.Where(x => x.NewHireRequestCode == requestId).ToList());
            }
            var requestSignatures = Mapper.Map<List<NewHireRequestSignatureModel>, List<WF_NewHireRequestSignature>>(lstRequestSignatures);
            dbContext.WF_NewHireRequestSignature.AddRange(requestSignatures);
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// Reads the name-display setting of request type 5. When the setting is 0, the linked
        /// employee's name is shown; otherwise the security user's own name is shown. Language 1
        /// picks the Arabic name and status fields. For example, user "ahmad" with language 1 and
        /// setting 0 becomes "ahmad - " followed by the employee's Arabic_Name.
        /// </summary>
        public List<NewHireRequestSignatureModel> GetNewHireRequestSignatures(int id)
        {
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 5).Select(p => p.DisplayUserName).FirstOrDefault();
            
            return dbContext.WF_NewHireRequestSignature.Where(p => p.NewHireRequestCode == id).Select(p => new NewHireRequestSignatureModel
                {
                    UserName = p.SecurityUser.UserName+" - "+ ((int)LanguageId == 1 ? (displayUserName ==0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) :  (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                    ApprovalName = (int)LanguageId == 1? p.WF_RequestStatus.RequestStatusName:p.WF_RequestStatus.RequestStatusNameEn,
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    SignatureCommentInverse = p.SignatureCommentInverse
                }).ToList();
        }

        /// <summary>
        /// Returns the signature rows of one user, each joined with its request data, newest
        /// signature code first. Status flags are ORed together. In a detailed search, at least one
        /// department or HR flag and one signature flag must be set, or the fixed Where clauses
        /// match nothing. A quick search with empty text adds no filter.
        /// </summary>
        public List<NewHireRequestModel> GetNewHireRequestsByUser(RequestSearch searchModel)
        {
            var lstNewHireRequests = dbContext.WF_NewHireRequestSignature.AsQueryable();
            if (!searchModel.IsQuickSearch)
            {
                lstNewHireRequests =
                            lstNewHireRequests.WhereIf(searchModel.SrchMainType.HasValue, p => (int)p.WF_NewHireRequest.MainType == searchModel.SrchMainType)
                                                .WhereIf(searchModel.SrchFromDate.HasValue, p => p.WF_NewHireRequest.CreationDate >= searchModel.SrchFromDate)
                                                .WhereIf(searchModel.SrchToDate.HasValue, p => p.WF_NewHireRequest.CreationDate <= searchModel.SrchToDate)
                                                .Where(p => searchModel.DeptPending && p.WF_NewHireRequest.DepartmentApproval == 0 || searchModel.DeptAccepted && p.WF_NewHireRequest.DepartmentApproval == 1 || searchModel.DeptRefused && p.WF_NewHireRequest.DepartmentApproval == 2
                                                        || searchModel.HRPending && p.WF_NewHireRequest.HRApproval == 0 || searchModel.HRAccepted && p.WF_NewHireRequest.HRApproval == 1 || searchModel.HRRefused && p.WF_NewHireRequest.HRApproval == 2)

                                                 .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && (p.WF_NewHireRequest.WF_NewHireRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == 1)))
                                                .Where(p => searchModel.SignaturePending && p.Approved == 0 && p.WF_NewHireRequest.DepartmentApproval == 0 || searchModel.SignatureAccepted && p.Approved == 1 || searchModel.SignatureRefused && p.Approved == 2)

                                                .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                                                .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                                                .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.NewHireRequestCode == searchModel.SrchMasterRequestCode);
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                lstNewHireRequests = AppalyQuickSearch(searchModel, lstNewHireRequests);
            }
            // Applied after either search path, so a result always belongs to
            // searchModel.SrchUserId and has Turn 0 or 1. Rows with Turn 2, the value
            // SaveSignature gives a signature that sent the request back, are excluded.
            lstNewHireRequests = lstNewHireRequests.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserCode == searchModel.SrchUserId);
            return lstNewHireRequests.Select(p => new NewHireRequestModel
            {
                NewHireRequestCode = p.NewHireRequestCode,
                NewHireRequestSignatureCode = p.NewHireRequestSignatureCode,
                SignatureApprove = p.Approved,
                EmployeeCode = p.WF_NewHireRequest.EmployeeCode,
                Name = p.WF_NewHireRequest.Name,
                Arabic_Name = p.WF_NewHireRequest.Arabic_Name,
                DepartmentApproval = p.WF_NewHireRequest.DepartmentApproval,
                CreationDate = p.WF_NewHireRequest.CreationDate,
                DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_NewHireRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_NewHireRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = (int)LanguageId == 1 ? p.WF_NewHireRequest.HRApprovalStatus.RequestStatusName : p.WF_NewHireRequest.HRApprovalStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                Comment = p.WF_NewHireRequest.Comment,
                SignatureCommentInverse = p.SignatureCommentInverse,
                MainType = p.WF_NewHireRequest.MainType
            }).OrderByDescending(p => p.NewHireRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Matches the text as a substring of the English or Arabic name or any status name in
        /// either language, or as an exact employee code. It also matches when the text parses to a
        /// date equal to the creation day, with the time of day removed by TruncateTime.
        /// </summary>
        private IQueryable<WF_NewHireRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_NewHireRequestSignature> lstNewHireRequests)
        {
            var dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            lstNewHireRequests = lstNewHireRequests.Where(p =>
                              p.WF_NewHireRequest.Name.Contains(searchModel.SrchQuickSearch) ||
                              p.WF_NewHireRequest.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                              p.WF_NewHireRequest.EmployeeCode.ToString() ==
                              searchModel.SrchQuickSearch ||

                              p.WF_NewHireRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                              p.WF_NewHireRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
                              p.WF_NewHireRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                              p.WF_NewHireRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||

                              DbFunctions.TruncateTime(p.WF_NewHireRequest.CreationDate) == dateNewFromat);
            return lstNewHireRequests;
        }

        /// <summary>
        /// Counts the signatures waiting for this user, with Turn 0, on requests where both
        /// department and HR approval are still 0.
        /// </summary>
        public int GetCountByUser(int userId, int requestType = 0)
        {

            return dbContext.WF_NewHireRequestSignature
                    .Where(p => p.Turn == 0
                    && p.UserCode == userId
                    && p.WF_NewHireRequest.DepartmentApproval == 0
                    && p.WF_NewHireRequest.HRApproval == 0
                    ).Count();
        }

        public NewHireRequestSignatureModel GetById(int newHireRequestSignatureCode)
        {
            return Mapper.Map<WF_NewHireRequestSignature, NewHireRequestSignatureModel>(dbContext.WF_NewHireRequestSignature.FirstOrDefault(p => p.NewHireRequestSignatureCode == newHireRequestSignatureCode));
        }

        /// <summary>
        /// The ids are compared with NewHireRequestCode, so this returns every signature of the
        /// listed requests, not signatures by their own codes.
        /// </summary>
        public List<NewHireRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            return Mapper.Map<List<WF_NewHireRequestSignature>, List<NewHireRequestSignatureModel>>(dbContext.WF_NewHireRequestSignature.Where(p => listIdz.Contains(p.NewHireRequestCode)).ToList());
        }

        /// <summary>
        /// Records one user's decision on a signature and moves the workflow on. It returns the
        /// user code of the next signer on an ordered track after an approval, the result of a
        /// chained call, or 0 when no next signer was chosen.
        /// </summary>
        public int SaveSignature(NewHireRequestSignatureModel model)
        {

            // A missing setting gives null here, which Convert.ToBoolean turns into false.
            var signatureContinuesSave = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());

            int userCode = 0;
            // Single throws unless the signature code belongs to model.UserCode, so a user can
            // only sign a row assigned to them.
            var newHireRequestSignature = dbContext.WF_NewHireRequestSignature.Single(p => p.NewHireRequestSignatureCode == model.NewHireRequestSignatureCode && p.UserCode == model.UserCode);
            var newSignatureIfAutoApproveAndSequence = new WF_NewHireRequestSignature();

            var newHireRequestRepo = new NewHireRequestRepository(ConnectionString, LanguageId);
            var newHireRequest = newHireRequestRepo.GetById(model.NewHireRequestCode);

            var trackRepo = new TrackRepository(ConnectionString, LanguageId);
            var track = trackRepo.GetById(newHireRequest.TrackCode);

            // The signature one step before the current one. It is needed only when the request is
            // sent back.
            var lastSignature = dbContext.WF_NewHireRequestSignature.SingleOrDefault(p => p.NewHireRequestCode == model.NewHireRequestCode && p.StepNumber == (newHireRequestSignature.StepNumber - 1));
            // Approved 3 returns the request to the previous step: the earlier signer gets the
            // turn again (Turn 0, Approved 0) and receives this comment as
            // SignatureCommentInverse, while the current row gets Turn 2. On step 1 there is no
            // previous row, so the else branch stores the decision as given.
            if ((model.Approved == 3) && (lastSignature != null))
            {
                lastSignature.SignatureCommentInverse = model.SignatureComment;
                lastSignature.Turn = 0;
                lastSignature.Approved = 0;
                lastSignature.SignatureDate = model.SignatureDate;
                lastSignature.SignatureDateHijri = model.SignatureDateHijri;
                lastSignature.SignatureTime = model.SignatureTime;

                newHireRequestSignature.Turn = 2;
                dbContext.Entry(lastSignature).State = EntityState.Modified;
            }
            else
            {
                newHireRequestSignature.SignatureComment = model.SignatureComment;
                newHireRequestSignature.Turn = model.Turn;
                newHireRequestSignature.Approved = model.Approved;
            }

            newHireRequestSignature.Approved = model.Approved;
            newHireRequestSignature.SignatureDate = model.SignatureDate;
            newHireRequestSignature.SignatureDateHijri = model.SignatureDateHijri;
            newHireRequestSignature.SignatureTime = model.SignatureTime;
            dbContext.Entry(newHireRequestSignature).State = EntityState.Modified;
            // This count runs as a database query, so it sees the stored Turn values and not the
            // changes made above that are not yet saved. For example, with three signatures and
            // none at Turn 1, the count is 3 and the branch below runs on approval.
            int numSignature = dbContext.WF_NewHireRequestSignature.Count(b => b.NewHireRequestCode == model.NewHireRequestCode && b.Turn != 1);
            if (model.Approved == 1 && numSignature > 1)
            {
                
                // On an ordered track, the row at StepNumber + 1 becomes the active one. First
                // throws if the current step is the last one.
                if (track.IsOrdered)
                {
                    newSignatureIfAutoApproveAndSequence = dbContext.WF_NewHireRequestSignature.First(p => p.StepNumber == (newHireRequestSignature.StepNumber + 1) && p.NewHireRequestCode == newHireRequestSignature.NewHireRequestCode);
                    userCode = newSignatureIfAutoApproveAndSequence.UserCode;
                    var employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;
                    var requestType = 5;
                    // An active delegation of type 5 for the next signer's employee, covering the
                    // signature date, replaces that signer with the security user whose
                    // EmployeeCode equals DelegatorId. SingleOrDefault throws if more than one
                    // delegation matches.
                    var delegator = dbContext.Emp_Delegation.Where(p=>p.RowStatusCode!=0).SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                    if (delegator != null)
                    {
                        var user = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                        if (user != null)
                        {
                            userCode = user.SecurityUserCode;
                        }
                    }
                    newSignatureIfAutoApproveAndSequence.Turn = 0;
                    newSignatureIfAutoApproveAndSequence.UserCode = userCode;
                    newSignatureIfAutoApproveAndSequence.Approved = 0;
                    dbContext.Entry(newSignatureIfAutoApproveAndSequence).State = EntityState.Modified;
                }
                else
                {
                    // On an unordered track, the request is approved by the department on this
                    // single approval only when WFAllUserMustApprove is present and false. An
                    // empty or missing setting leaves the decision to the other signers.
                    var allUserMustApprove = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                    if (!string.IsNullOrEmpty(allUserMustApprove) && !Convert.ToBoolean(allUserMustApprove))
                    {
                        var tmpNewHireRequest = dbContext.WF_NewHireRequest.Single(p => p.NewHireRequestCode == model.NewHireRequestCode);
                        tmpNewHireRequest.DepartmentApproval = 1;
                        CancelNewHireRequest(tmpNewHireRequest);
                        dbContext.Entry(tmpNewHireRequest).State = EntityState.Modified;
                    }
                    // When one user may not sign the same request more than once, every other row
                    // of this user on this request gets the same decision with Turn 1. Those rows
                    // then stop counting as pending.
                    if (!signatureContinuesSave)
                    {
                        var lstSignaturesForUser = dbContext.WF_NewHireRequestSignature.Where(p => p.NewHireRequestSignatureCode != model.NewHireRequestSignatureCode && p.NewHireRequestCode == model.NewHireRequestCode && p.UserCode == model.UserCode).ToList();
                        foreach (var item in lstSignaturesForUser)
                        {
                            item.SignatureComment = newHireRequestSignature.SignatureComment;
                            item.Approved = newHireRequestSignature.Approved;
                            item.SignatureDate = newHireRequestSignature.SignatureDate;
                            item.SignatureTime = newHireRequestSignature.SignatureTime;
                            item.SignatureDateHijri = newHireRequestSignature.SignatureDateHijri;
                            item.Turn = 1;
                            dbContext.Entry(item).State = EntityState.Modified;
                        }
                        dbContext.ChangeTracker.DetectChanges();

                        OperationResult += dbContext.SaveChanges();
                    }
                }
            }
            dbContext.ChangeTracker.DetectChanges();

            OperationResult += dbContext.SaveChanges();

            // Runs after the save above, so its count of rows that are not at Turn 1 sees this
            // decision.
            UdatetDepartmentApprovalRequest(model.NewHireRequestCode, model.Approved);

            // userCode is set only in the ordered-approval branch. If the next step belongs to the
            // same user and repeat signing is not allowed, that step is signed with the same
            // decision through a recursive call. The recursion stops at a step owned by someone
            // else or at the last step, where First throws.
            if (track.IsOrdered && userCode == newHireRequestSignature.UserCode && !signatureContinuesSave)
            {
                newSignatureIfAutoApproveAndSequence.SignatureComment = newHireRequestSignature.SignatureComment;
                newSignatureIfAutoApproveAndSequence.Approved = newHireRequestSignature.Approved;
                newSignatureIfAutoApproveAndSequence.SignatureDate = newHireRequestSignature.SignatureDate;
                newSignatureIfAutoApproveAndSequence.SignatureTime = newHireRequestSignature.SignatureTime;
                newSignatureIfAutoApproveAndSequence.SignatureDateHijri = newHireRequestSignature.SignatureDateHijri;
                newSignatureIfAutoApproveAndSequence.Turn = 1;
                newSignatureIfAutoApproveAndSequence.UserCode = userCode;
                var newSignatureModelIfAutoApproveAndSequence =
                   Mapper.Map<WF_NewHireRequestSignature, NewHireRequestSignatureModel>(
                       newSignatureIfAutoApproveAndSequence);
                SaveSignature(newSignatureModelIfAutoApproveAndSequence);
            }

            // With AutoApproveSigSequence on, a next signer who has already approved this request
            // at another step is signed automatically with that earlier comment. The result of the
            // recursive call becomes the return value.
            if (track.IsOrdered && track.AutoApproveSigSequence && userCode > 0)
            {
                if (dbContext.WF_NewHireRequestSignature.Any(p => p.NewHireRequestCode == model.NewHireRequestCode && p.UserCode == userCode && p.Approved == 1 && p.StepNumber != newHireRequestSignature.StepNumber))
                {
                    var autoSignature = dbContext.WF_NewHireRequestSignature.FirstOrDefault(p => p.NewHireRequestCode == model.NewHireRequestCode && p.UserCode == userCode && p.Approved == 1);
                    newSignatureIfAutoApproveAndSequence.SignatureComment = autoSignature.SignatureComment;
                    newSignatureIfAutoApproveAndSequence.Approved = autoSignature.Approved;
                    newSignatureIfAutoApproveAndSequence.SignatureDate = newHireRequestSignature.SignatureDate;
                    newSignatureIfAutoApproveAndSequence.SignatureTime = newHireRequestSignature.SignatureTime;
                    newSignatureIfAutoApproveAndSequence.SignatureDateHijri = newHireRequestSignature.SignatureDateHijri;
                    newSignatureIfAutoApproveAndSequence.Turn = 1;
                    newSignatureIfAutoApproveAndSequence.UserCode = userCode;
                    var newSignatureModelIfAutoApproveAndSequence =
                        Mapper.Map<WF_NewHireRequestSignature, NewHireRequestSignatureModel>(
                            newSignatureIfAutoApproveAndSequence);
                    return SaveSignature(newSignatureModelIfAutoApproveAndSequence);
                }
            }

            return userCode;

        }

        /// <summary>
        /// Updates the department decision on the parent request. Approved 2 marks it refused (2).
        /// Approved 1 marks it approved (1) once no signature remains outside Turn 1, or at once on
        /// an unordered track when WFAllUserMustApprove is false. Other values leave the request
        /// unchanged, but the method still saves.
        /// </summary>
        private void UdatetDepartmentApprovalRequest(int newHireRequestCode, int approved)
        {
            var newHireRequest = dbContext.WF_NewHireRequest.Single(p => p.NewHireRequestCode == newHireRequestCode);
            if (approved == 2)
            {
                newHireRequest.DepartmentApproval = 2;
                dbContext.Entry(newHireRequest).State = EntityState.Modified;
            }
            else if (approved == 1)
            {
                // The track is read with language 1 whatever LanguageId is, and only its IsOrdered
                // flag is used here.
                var trackRepo = new TrackRepository(ConnectionString, (Languages)1);
                var track = trackRepo.GetById(newHireRequest.TrackCode);
                if (!dbContext.WF_NewHireRequestSignature.Any(x => x.NewHireRequestCode == newHireRequestCode && x.Turn != 1))
                {
                    newHireRequest.DepartmentApproval = 1;
                    dbContext.Entry(newHireRequest).State = EntityState.Modified;
                    CancelNewHireRequest(newHireRequest);
                }
                else if (!track.IsOrdered)
                {
                    var allUserMustApprove = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                    if (!string.IsNullOrEmpty(allUserMustApprove) && !Convert.ToBoolean(allUserMustApprove))
                    {
                        newHireRequest.DepartmentApproval = 1;
                        dbContext.Entry(newHireRequest).State = EntityState.Modified;
                        CancelNewHireRequest(newHireRequest);
                    }
                }
            }
            dbContext.ChangeTracker.DetectChanges();
            OperationResult += dbContext.SaveChanges();
        }

        /// <summary>
        /// Only requests with MainType 1 that name another request in CancelRequestNumber take
        /// effect: the named request is marked Closed. Nothing is saved here; the caller's
        /// SaveChanges commits it. Single throws if the named request does not exist.
        /// </summary>
        private void CancelNewHireRequest(WF_NewHireRequest newHireRequest)
        {
            if (newHireRequest.MainType == 1)
            {
                if (newHireRequest.CancelRequestNumber != null)
                {
                    var newHireRequestJoin = dbContext.WF_NewHireRequest.Single(p => p.NewHireRequestCode == newHireRequest.CancelRequestNumber);
                    newHireRequestJoin.Closed = true;
                    dbContext.Entry(newHireRequestJoin).State = EntityState.Modified;
                }
            }
        }

        public NewHireRequestModel GetNewHireRequest(int id)
        {
            return Mapper.Map<WF_NewHireRequest, NewHireRequestModel>(dbContext.WF_NewHireRequest.SingleOrDefault(p => p.NewHireRequestCode == id));
        }

        public List<NewHireRequestSignatureModel> GetAll(int id)
        {
            return Mapper.Map<List<WF_NewHireRequestSignature>, List<NewHireRequestSignatureModel>>(dbContext.WF_NewHireRequestSignature.Where(p => p.NewHireRequestCode == id).ToList());
        }

        /// <summary>
        /// Applies one shared decision to each listed signature and runs it through SaveSignature.
        /// A failure on one id, including an id with no row, is logged, and pending changes are
        /// undone through UndoChanges. The loop then goes on with the next id.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var requestSignature = dbContext.WF_NewHireRequestSignature.Where(p => p.NewHireRequestSignatureCode == signatureId).FirstOrDefault();
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    // The model is built from the tracked row after it is changed, so
                    // SaveSignature receives this row's user, request and step together with the
                    // shared decision.
                    var newHireRequestSignatureModel = Mapper.Map<WF_NewHireRequestSignature, NewHireRequestSignatureModel>(requestSignature);

                    SaveSignature(newHireRequestSignatureModel);


                }
                catch (Exception ex)
                {

                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature New Hire Request Signature Error", false);
                    dbContext.UndoChanges();

                }
            }

        }
    }
}

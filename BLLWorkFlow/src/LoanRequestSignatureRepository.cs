/*
 * Records and queries the approval signatures of loan requests through an Entity Framework context
 * that each repository instance creates and owns, mapping rows to models with AutoMapper or with
 * inline projections that pick Arabic or English names from LanguageId. SaveSignature does most of
 * the work. It stores one signer's decision or sends the request back a step, and on an ordered
 * track it hands the turn to the next step, possibly to a delegator. It then calls
 * UdatetDepartmentApprovalRequest to settle the request's department approval, and it can call
 * itself again to sign the following step automatically. Every method shares the one context, so
 * changes tracked in one step are written by whichever SaveChanges runs next.
 */
using System.Data.Entity;
using System.Linq.Expressions;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Serves the loan-request workflow through IWorkFlowSignatureRepository and, through
    /// BaseRepository, exposes OperationResult, the running count of rows written by the last save
    /// operation.
    /// </summary>
    public class LoanRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        /// <summary>
        /// Set after the first Dispose call so that a later call does not dispose the context
        /// again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The single context behind every query and save in this class; entities it tracks stay
        /// attached between method calls until it is disposed.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        /// <summary>
        /// Connection string and language go to the base class; ConnectionString is reused later to
        /// build the track and loan-request repositories, and LanguageId picks which name columns
        /// the projections return.
        /// </summary>
        public LoanRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }
 
        /// <summary>
        /// Builds display rows for every signature of one request; the signer's name comes from the
        /// employee record when the Advance request type's DisplayUserName is 0, and from the
        /// security user's own name otherwise.
        /// </summary>
        public List<LoanRequestSignatureModel> GetAllByLoanRequest(long id)
        {
            // Read once before the main query so it reaches the projection as a constant; with no
            // request-type row it takes the default value of its type.
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == (byte)RequestTypes.Advance).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs in the database; for example, with Arabic selected and
            // DisplayUserName 0 the name reads as the user name, " - ", then the employee's Arabic
            // name.
            return dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestId == id).Select(p =>
                new LoanRequestSignatureModel
                {
                    UserName = p.SecurityUser.UserName + " - " + ((int)LanguageId == (int)Languages.Arabic ? (displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) : (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                    ApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    EmployeeName = p.WF_LoanRequest.EmployeeId + " - " + ((int)LanguageId == (int)Languages.Arabic ? p.WF_LoanRequest.Employee.Arabic_Name : p.WF_LoanRequest.Employee.Name),
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    Email = p.SecurityUser.Employee.EMail,
                    SignatureCommentInverse = p.SignatureCommentInverse
                }).ToList();
        }

        /// <summary>
        /// Contains becomes an IN list over LoanRequestId, so an empty list returns an empty
        /// result, and signatures of several requests come back in one list.
        /// </summary>
        public List<LoanRequestSignatureModel> GetAllByIdz(List<long> listIdz)
        {
            return Mapper.Map<List<WF_LoanRequestSignature>, List<LoanRequestSignatureModel>>(dbContext.WF_LoanRequestSignature.Where(p => listIdz.Contains(p.LoanRequestId)).ToList());
        }

        /// <summary>
        /// Same row selection as GetAllByLoanRequest, but mapped by AutoMapper with no
        /// language-dependent names.
        /// </summary>
        public List<LoanRequestSignatureModel> GetAll(long id)
        {
            return Mapper.Map<List<WF_LoanRequestSignature>, List<LoanRequestSignatureModel>>(dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestId == id).ToList());
        }

        public LoanRequestSignatureModel GetById(long loanRequestSignatureId)
        {
            // FirstOrDefault leaves the mapping with nothing to map when no signature has this id.
            return Mapper.Map<WF_LoanRequestSignature, LoanRequestSignatureModel>(dbContext.WF_LoanRequestSignature.FirstOrDefault(p => p.LoanRequestSignatureId == loanRequestSignatureId));
        }

        public long GetSignatureIdForNotificationFirstSign(long loanRequestId)
        {
            // Returns the id of the step-1 signature, or 0 when the request has none.
            return dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestId == loanRequestId && p.StepNumber == 1).Select(p => p.LoanRequestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// اضافة توقيع جديد للموظف بطلب استعانة
        /// </summary>
        /// <param name="model">مودل التوقيع</param>
        /// <returns>رقم التوقيع</returns>
        public long Add(LoanRequestSignatureModel model)
        {
            var loanRequestSignature = Mapper.Map<LoanRequestSignatureModel, WF_LoanRequestSignature>(model);

            dbContext.WF_LoanRequestSignature.Add(loanRequestSignature);

            // Assigns rather than adds, so OperationResult holds only this save's count.
            OperationResult = dbContext.SaveChanges();

            // Read after SaveChanges, which writes back any key generated by the database.
            return loanRequestSignature.LoanRequestSignatureId;
        }

        /// <summary>
        /// حفظ التوقيع
        /// </summary>
        /// <param name="model">مودل التوقيع</param>
        public int SaveSignature(LoanRequestSignatureModel model, out long nextSignId)
        {
            // Convert.ToBoolean reads a missing row (null string) as false and throws on text
            // other than true or false.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            // Stays 0 unless an ordered track moves the turn forward; it is the method's return
            // value, the user who now holds the turn.
            var userId = 0;
            // Single throws unless exactly one row matches both the signature id and the user, so
            // only the owner of the row can sign it.
            var loanRequestSignature = dbContext.WF_LoanRequestSignature.Single(p => p.LoanRequestSignatureId == model.LoanRequestSignatureId && p.UserId == model.UserId);
            nextSignId = 0;
            // Detached placeholder; it is replaced by a tracked row only in the ordered branch,
            // and the later auto-sign checks read it.
            WF_LoanRequestSignature nextLoanRequestSignature = new WF_LoanRequestSignature();

            // Helper repositories are built with Arabic because only the track code and the track
            // flags are read from them.
            LoanRequestRepository loanRequestRepository = new LoanRequestRepository(ConnectionString, Languages.Arabic);
            LoanRequestModel loanRequestModel = loanRequestRepository.GetById(model.LoanRequestId);

            TrackRepository trackRepository = new TrackRepository(ConnectionString, Languages.Arabic);
            // IsOrdered and AutoApproveSigSequence on this track decide which of the branches
            // below run.
            TrackModel trackModel = trackRepository.GetById(loanRequestModel.TrackCode);

            // The step just before the current one; null for step 1, and SingleOrDefault throws if
            // two rows of the request share that step number.
            WF_LoanRequestSignature previousLoanRequestSignature = dbContext.WF_LoanRequestSignature.SingleOrDefault(p => p.LoanRequestId == model.LoanRequestId && p.StepNumber == loanRequestSignature.StepNumber - 1);

            // An Approved value of 3 with an earlier step present sends the request back. The
            // previous row is reopened with turn 0 and no decision, the comment goes into its
            // SignatureCommentInverse, and the current row gets turn 2. The current row's own
            // comment and Approved value are left as they were.
            if (model.Approved == 3 && previousLoanRequestSignature != null)
            {
                previousLoanRequestSignature.SignatureCommentInverse = model.SignatureComment;
                previousLoanRequestSignature.Turn = 0;
                previousLoanRequestSignature.Approved = (byte)Approved.None;
                previousLoanRequestSignature.SignatureDate = model.SignatureDate;
                previousLoanRequestSignature.SignatureDateHijri = model.SignatureDateHijri;
                previousLoanRequestSignature.SignatureTime = model.SignatureTime;
                loanRequestSignature.Turn = 2;
                dbContext.Entry(previousLoanRequestSignature).State = EntityState.Modified;

                // The returned next signature is the reopened previous step.
                nextSignId = previousLoanRequestSignature.LoanRequestSignatureId;
            }
            else
            {
                // A normal decision, or a value of 3 on step 1 where there is nothing to return
                // to, is stored on the current row as sent.
                loanRequestSignature.SignatureComment = model.SignatureComment;
                loanRequestSignature.Turn = model.Turn;
                loanRequestSignature.Approved = model.Approved;
            }

            // Date and time are stamped on the current row in both branches.
            loanRequestSignature.SignatureDate = model.SignatureDate;
            loanRequestSignature.SignatureDateHijri = model.SignatureDateHijri;
            loanRequestSignature.SignatureTime = model.SignatureTime;
            dbContext.Entry(loanRequestSignature).State = EntityState.Modified;

            // Count queries the database, so it sees stored Turn values and not the edits above
            // that are still unsaved; notification-only rows are left out of the count.
            var signitureCount = dbContext.WF_LoanRequestSignature.Count(b => b.LoanRequestId == model.LoanRequestId && b.Turn != (byte)RequestStatus.SignatureNotificationOnly);
            // Only approvals on requests with more than one signing row move the turn on; a sole
            // signer's approval goes straight to the department-approval check.
            if (model.Approved == (byte)Approved.Yes && signitureCount > 1)
            {
                if (trackModel.IsOrdered)
                {
                    // First requires a row at StepNumber + 1 for this request and throws when
                    // there is none.
                    nextLoanRequestSignature = dbContext.WF_LoanRequestSignature.First(p => p.StepNumber == (loanRequestSignature.StepNumber + 1) && p.LoanRequestId == loanRequestSignature.LoanRequestId);
                    userId = nextLoanRequestSignature.UserId;

                    // The next signer's employee code, used to look up an active delegation; First
                    // throws if the user is missing.
                    var employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == userId).EmployeeCode;
                    // Delegations are matched on the Advance request type, the same type
                    // GetAllByLoanRequest uses.
                    int requestType = (int)RequestTypes.Advance;

                    // Matches an active delegation (RowStatusCode not 0) of that employee whose
                    // date range, compared by date only, covers the signature date and includes an
                    // Advance detail; SingleOrDefault throws if more than one matches.
                    Emp_Delegation delegator = dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0).SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                    //Check delegation
                    if (delegator != null)
                    {
                        //Get SecurityUserCode
                        SecurityUser securityUser = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                        // If the delegating employee has no security user, the turn stays with the
                        // original next signer.
                        if (securityUser != null)
                        {
                            userId = securityUser.SecurityUserCode;
                        }
                    }
                    // The next step is opened with turn 0 and no decision, and it is reassigned
                    // when a delegation applies; its id is handed back through nextSignId.
                    nextLoanRequestSignature.Turn = 0;
                    nextLoanRequestSignature.UserId = userId;
                    nextLoanRequestSignature.Approved = (byte)Approved.None;
                    dbContext.Entry(nextLoanRequestSignature).State = EntityState.Modified;
                    nextSignId = nextLoanRequestSignature.LoanRequestSignatureId;
                }
                else
                {
                    // Unordered track with multi-signing off: every other row of this user on the
                    // same request takes this decision and becomes notification-only, so one
                    // approval covers all of that user's rows.
                    if (!allowDoMultiSignatureForSameRequest)
                    {
                        foreach (var loanRequestSignatureElement in dbContext.WF_LoanRequestSignature.Where(
                            p => p.LoanRequestSignatureId != model.LoanRequestSignatureId &&
                            p.LoanRequestId == model.LoanRequestId &&
                            p.UserId == model.UserId).ToList())
                        {
                            loanRequestSignatureElement.SignatureComment = loanRequestSignature.SignatureComment;
                            loanRequestSignatureElement.Approved = loanRequestSignature.Approved;
                            loanRequestSignatureElement.SignatureDate = loanRequestSignature.SignatureDate;
                            loanRequestSignatureElement.SignatureTime = loanRequestSignature.SignatureTime;
                            loanRequestSignatureElement.SignatureDateHijri = loanRequestSignature.SignatureDateHijri;
                            loanRequestSignatureElement.Turn = (byte)RequestStatus.SignatureNotificationOnly;
                            dbContext.Entry(loanRequestSignatureElement).State = EntityState.Modified;
                        }
                        dbContext.ChangeTracker.DetectChanges();
                        // Adds to OperationResult, which already holds counts from earlier saves
                        // in this call.
                        OperationResult += dbContext.SaveChanges();
                    }
                }
            }
            dbContext.ChangeTracker.DetectChanges();
            // Writes every change made so far in one save: current row, previous or next row, and
            // any copied rows.
            OperationResult += dbContext.SaveChanges();

            // Runs after the save so that its query over Turn values sees the rows just updated.
            UdatetDepartmentApprovalRequest(model.LoanRequestId, model.Approved);

            // When the next step, after any delegation, falls to the same user who just signed,
            // that step is signed at once with the same decision as notification-only. The
            // recursive call repeats this down a run of consecutive steps held by that user, its
            // nextSignId replaces this one, and its return value is not used here.
            if (trackModel.IsOrdered && userId == loanRequestSignature.UserId && !allowDoMultiSignatureForSameRequest)
            {
                nextLoanRequestSignature.SignatureComment = loanRequestSignature.SignatureComment;
                nextLoanRequestSignature.Approved = loanRequestSignature.Approved;
                nextLoanRequestSignature.SignatureDate = loanRequestSignature.SignatureDate;
                nextLoanRequestSignature.SignatureTime = loanRequestSignature.SignatureTime;
                nextLoanRequestSignature.SignatureDateHijri = loanRequestSignature.SignatureDateHijri;
                nextLoanRequestSignature.Turn = (byte)RequestStatus.SignatureNotificationOnly;
                nextLoanRequestSignature.UserId = userId;
                LoanRequestSignatureModel nextLoanRequestSignatureNew =
                Mapper.Map<WF_LoanRequestSignature, LoanRequestSignatureModel>(nextLoanRequestSignature);
                // The recursive call's Single query finds the next row because its UserId was
                // saved at the write above.
                SaveSignature(nextLoanRequestSignatureNew, out nextSignId);
            }

            // With AutoApproveSigSequence on, if the next signer already approved another step of
            // this request, the next step copies that earlier approval and is signed by the
            // recursive call, whose result becomes this method's result.
            if (trackModel.IsOrdered && trackModel.AutoApproveSigSequence && userId > 0)
            {
                var samePersonSignature = dbContext.WF_LoanRequestSignature.Any(p =>
p.LoanRequestId == model.LoanRequestId && p.UserId == userId && p.Approved == (int)Approved.Yes && p.StepNumber != loanRequestSignature.StepNumber);

                if (samePersonSignature)
                {
                    // Not limited to other steps, unlike the check above, so the first approved
                    // row of this user may be any of their steps.
                    var approvedSignature = dbContext.WF_LoanRequestSignature.FirstOrDefault(p =>
p.LoanRequestId == model.LoanRequestId && p.UserId == userId && p.Approved == (int)Approved.Yes);

                    nextLoanRequestSignature.SignatureComment = approvedSignature.SignatureComment;
                    nextLoanRequestSignature.Approved = approvedSignature.Approved;
                    nextLoanRequestSignature.SignatureDate = loanRequestSignature.SignatureDate;
                    nextLoanRequestSignature.SignatureTime = loanRequestSignature.SignatureTime;
                    nextLoanRequestSignature.SignatureDateHijri = loanRequestSignature.SignatureDateHijri;
                    nextLoanRequestSignature.Turn = (byte)RequestStatus.SignatureNotificationOnly;
                    nextLoanRequestSignature.UserId = userId;
                    LoanRequestSignatureModel nextLoanRequestSignatureNew = Mapper.Map<WF_LoanRequestSignature, LoanRequestSignatureModel>(nextLoanRequestSignature);
                    return SaveSignature(nextLoanRequestSignatureNew, out nextSignId);
                }
            }
            // Returns the user holding the next turn, or 0 when the turn did not move forward.
            return userId;
        }

        /// <summary>
        /// تحديث حالة اعتماد القسم بالحارة
        /// </summary>
        /// <param name="loanRequestId">رقم تسلسل الطلب</param>
        /// <param name="approved">حالة اعتماد الطلب</param>
        private void UdatetDepartmentApprovalRequest(long loanRequestId, int approved)
        {
            // Single throws if the request row does not exist.
            var loanRequest = dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == loanRequestId);

            // A rejection from any signer rejects the whole request at department level at once.
            if (approved == (int)Approved.No)
            {
                loanRequest.DepartmentApproval = (byte)Status.Reject;
                dbContext.Entry(loanRequest).State = EntityState.Modified;
                // Rejection and approval both run the allowance-cancellation step below.
                CancelLoanRequest(loanRequest);
            }
            else if (approved == (int)Approved.Yes)
            {
                var trackRepository = new TrackRepository(ConnectionString, Languages.Arabic);
                var trackModel = trackRepository.GetById(loanRequest.TrackCode);

                // Approval becomes final once no row of the request is left with a Turn other than
                // SignatureNotificationOnly.
                if (!dbContext.WF_LoanRequestSignature.Any(x => x.LoanRequestId == loanRequestId && x.Turn != (byte)RequestStatus.SignatureNotificationOnly))
                {

                    loanRequest.DepartmentApproval = (byte)Status.Approve;
                    dbContext.Entry(loanRequest).State = EntityState.Modified;
                    CancelLoanRequest(loanRequest);
                }
                else
                {
                    // On an unordered track with rows still open, the WFAllUserMustApprove setting
                    // decides; only an explicit false lets this single approval approve the
                    // request, and a missing or empty value leaves it pending.
                    if (!trackModel.IsOrdered)
                    {

                        string canRequestApproveFromOneUserOnly =
                           dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove")
                               .Select(a => a.ConfigValue)
                               .FirstOrDefault();

                        if (!String.IsNullOrEmpty(canRequestApproveFromOneUserOnly))
                        {
                            if (!Convert.ToBoolean(canRequestApproveFromOneUserOnly))
                            {

                                loanRequest.DepartmentApproval = (byte)Status.Approve;
                                dbContext.Entry(loanRequest).State = EntityState.Modified;
                                CancelLoanRequest(loanRequest);
                            }
                        }

                    }
                }
            }
            // Saves even when neither branch changed anything, adding any count to
            // OperationResult.
            dbContext.ChangeTracker.DetectChanges();
            OperationResult += dbContext.SaveChanges();
        }

        private void CancelLoanRequest(WF_LoanRequest loanRequest)
        {
            // Only allowance requests that point to another request through CancelRequestNumber
            // have a target; that target is marked Closed.
            if (loanRequest.MainType == (int)EnumRequestMainTypes.Allowance)
            {
                if (loanRequest.CancelRequestNumber != null)
                {
                    // Single throws if the referenced request is missing; the change is written by
                    // the caller's SaveChanges.
                    var cancelingLoanRequest = dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == loanRequest.CancelRequestNumber);
                    cancelingLoanRequest.Closed = true;
                    dbContext.Entry(cancelingLoanRequest).State = EntityState.Modified;
                }
            }
        }


        /// <summary>
        /// اضافة مجموعة من مودل التوقيعات للطلب
        /// </summary>
        /// <param name="lstRequestSignatures">مجموعة مودل التوقيعات</param>
        public void AddRange(List<LoanRequestSignatureModel> lstRequestSignatures)
        {
            // Every item is taken to belong to the request of the first one; an empty list throws
            // here.
            var requestId = lstRequestSignatures[0].LoanRequestId;
            if (requestId > 0)
            {
                // Existing signatures of a saved request are removed so the new list replaces
                // them; request id 0 skips the removal.
                dbContext.WF_LoanRequestSignature.RemoveRange(dbContext.WF_LoanRequestSignature.Where(x => x.LoanRequestId == requestId).ToList());
            }

            var loanRequestSignatures = Mapper.Map<List<LoanRequestSignatureModel>, List<WF_LoanRequestSignature>>(lstRequestSignatures);


            dbContext.WF_LoanRequestSignature.AddRange(loanRequestSignatures);

            // Removal and insertion go through one SaveChanges, so both are committed together.
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// Standard dispose pattern: the context is released only on an explicit Dispose, and the
        /// flag is set on every path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Nothing is left for a finalizer to do once the context is disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Lists the requests waiting on or handled by one user, filtered either by the detailed
        /// search fields or by one quick-search text, newest signature first.
        /// </summary>
        public List<LoanRequestModel> GetLoanRequestByUser(RequestSearch searchModel)
        {
            IQueryable<WF_LoanRequestSignature> lstLoanRequestsSignature = dbContext.WF_LoanRequestSignature.AsQueryable();

            // Each WhereIf pairs an optional search field with its predicate; every clause is
            // composed onto the same IQueryable and runs as one query.
            if (!searchModel.IsQuickSearch)
            {
                // The two plain Where clauses OR their flags together; for example, only
                // DeptPending set keeps requests with DepartmentApproval 0, and no department, HR
                // or signature flag set at all returns nothing.
                lstLoanRequestsSignature = lstLoanRequestsSignature
                    .WhereIf(searchModel.SrchMainType != null,
                        p => p.WF_LoanRequest.MainType == (int)searchModel.SrchMainType)
                    .WhereIf(
                        searchModel.SrchFromDate != null,
                        p => p.WF_LoanRequest.RecordAddDate >= searchModel.SrchFromDate)
                    .WhereIf(
                        searchModel.SrchToDate != null,
                        p => p.WF_LoanRequest.RecordAddDate <= searchModel.SrchToDate)
                    .WhereIf(
                        searchModel.SrchEmployeeId != null,
                        p => p.WF_LoanRequest.EmployeeId == searchModel.SrchEmployeeId)
                    .WhereIf(
                        !String.IsNullOrEmpty(searchModel.SrchDivision),
                        p => p.WF_LoanRequest.Employee.DivisionCode == searchModel.SrchDivision)
                    .WhereIf(
                        !String.IsNullOrEmpty(searchModel.SrchDepartment),
                        p => p.WF_LoanRequest.Employee.DepartmentCode == searchModel.SrchDepartment)
                    .WhereIf(
                        !String.IsNullOrEmpty(searchModel.SrchSection),
                        p => p.WF_LoanRequest.Employee.SectionCode == searchModel.SrchSection)
                    .Where(p => (searchModel.DeptPending && p.WF_LoanRequest.DepartmentApproval == 0) ||
                    (searchModel.DeptAccepted && p.WF_LoanRequest.DepartmentApproval == 1) ||
                    (searchModel.DeptRefused && p.WF_LoanRequest.DepartmentApproval == 2) ||
                    (searchModel.HRPending && p.WF_LoanRequest.HRApproval == 0) ||
                    (searchModel.HRAccepted && p.WF_LoanRequest.HRApproval == 1) ||
                    (searchModel.HRRefused && p.WF_LoanRequest.HRApproval == 2))
                    .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && p.WF_LoanRequest.WF_LoanRequestSignature.Where(x => x.LoanRequestId == p.LoanRequestId && x.UserId == p.UserId).Any(x => x.Approved == 1))
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_LoanRequest.DepartmentApproval == 0) ||
                                    (searchModel.SignatureAccepted && p.Approved == 1) ||
                                    (searchModel.SignatureRefused && p.Approved == 2))
                    .WhereIf(
                        searchModel.SrchSignatureFromDate != null,
                        p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                    .WhereIf(
                        searchModel.SrchSignatureToDate != null,
                        p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                    .WhereIf(
                        searchModel.SrchMasterRequestCode > 0,
                        p => p.LoanRequestId == searchModel.SrchMasterRequestCode);
            }
            else if (searchModel.IsQuickSearch && !String.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // Reached only when quick search has text; quick search with empty text skips to
                // the user and turn filters.
                lstLoanRequestsSignature = AppalyQuickSearch(searchModel, lstLoanRequestsSignature);
            }

            // Always applied: only rows of the searched user whose Turn is Current or Other.
            lstLoanRequestsSignature =
                lstLoanRequestsSignature.Where(p => p.Turn == (byte)RequestStatus.Current ||
                                                    p.Turn == (byte)RequestStatus.Other)
                    .Where(p => p.UserId == searchModel.SrchUserId).AsQueryable();
            // RequestDate falls back to RecordAddDate when empty, and HaveAnyApproval is true
            // whenever the signature is no longer Pending.
            return
                lstLoanRequestsSignature.Select(
                    p => new LoanRequestModel
                    {
                        LoanRequestId = p.LoanRequestId,
                        EmployeeId = p.WF_LoanRequest.EmployeeId ?? 0,
                        EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.WF_LoanRequest.Employee.Arabic_Name : p.WF_LoanRequest.Employee.Name,
                        LoanType = (int)LanguageId == (int)Languages.Arabic ? p.WF_LoanRequest.WF_LoanType.Arabic_Name : p.WF_LoanRequest.WF_LoanType.Name,
                        DepartmentApproval = p.WF_LoanRequest.DepartmentApproval,
                        DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_LoanRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_LoanRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                        HRApproval = p.WF_LoanRequest.HRApproval,
                        HRApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_LoanRequest.HRApprovalStatus.RequestStatusName : p.WF_LoanRequest.HRApprovalStatus.RequestStatusNameEn,
                        LoanTypeCode = p.WF_LoanRequest.LoanTypeCode,

                        RecordAddDate = p.WF_LoanRequest.RecordAddDate,
                        RequestDate = p.WF_LoanRequest.RequestDate ?? p.WF_LoanRequest.RecordAddDate,

                        RequestReason = p.WF_LoanRequest.RequestReason,
                        NumberOfInstallments = p.WF_LoanRequest.NumberOfInstallments,
                        LoanAmount = (double)p.WF_LoanRequest.LoanAmount,
                        HaveAnyApproval = p.Approved != (byte)RequestStatus.Pending,
                        SignatureApprove = p.Approved,
                        LoanRequestSignatureId = p.LoanRequestSignatureId,

                        MainType = p.WF_LoanRequest.MainType

                    }).OrderByDescending(p => p.LoanRequestSignatureId)
                     .ToList();
        }

        /// <summary>
        /// Matches the quick-search text against any of many request fields at once: names by
        /// substring, ids, amounts and instalment counts by exact text, and request or record dates
        /// by calendar day.
        /// </summary>
        private IQueryable<WF_LoanRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_LoanRequestSignature> lstLoanRequestsSignature)
        {
            // The text is also tried as a date, so one input can match either a text field or a
            // date.
            var dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            lstLoanRequestsSignature = lstLoanRequestsSignature.AsQueryable()
                 .Where(p => p.WF_LoanRequest.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.Employee.Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.EmployeeId.ToString() == searchModel.SrchQuickSearch ||
                             p.WF_LoanRequest.Employee.SectionCode == searchModel.SrchQuickSearch ||
                            p.WF_LoanRequest.Employee.Section.Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.Employee.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.WF_LoanType.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.WF_LoanType.Name.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.LoanAmount.ToString() == searchModel.SrchQuickSearch ||
                            p.WF_LoanRequest.NumberOfInstallments.ToString() == searchModel.SrchQuickSearch ||
                            p.WF_LoanRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                            p.WF_LoanRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
                            DbFunctions.TruncateTime(p.WF_LoanRequest.RequestDate) == dateNewFromat ||
                            DbFunctions.TruncateTime(p.WF_LoanRequest.RecordAddDate) == dateNewFromat);
            // Returns the filtered query unexecuted; the caller adds more filters before it runs.
            return lstLoanRequestsSignature;
        }

        /// <summary>
        /// get Loan Request By  EmployeeId  And LoanTypeCode
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns>LoanRequest</returns>
        public List<LoanRequestModel> GetemployeeIdAndLoanTypeCode(int id)
        {
            // Yields one item per signature row of the request, so the same employee and loan-type
            // pair repeats once for each signer; a null EmployeeId becomes 0.
            return dbContext.WF_LoanRequestSignature
                .Where(p => p.WF_LoanRequest.LoanRequestId == id)
                .Select(p =>
                    new LoanRequestModel
                    {
                        EmployeeId = p.WF_LoanRequest.EmployeeId ?? 0,
                        LoanTypeCode = p.WF_LoanRequest.WF_LoanType.LoanTypeCode
                    }).ToList();
        }

        /// <summary>
        /// جلب عدد الطلبات التي ينتظر البريد الوارد توقيع الموظف عليها
        /// </summary>
        ///<param name="userId"> userId</param>
        /// <returns>مجموعة طلبات الاستعانة</returns>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts rows where it is this user's current turn and both department and HR approval
            // are still 0.
            return dbContext.WF_LoanRequestSignature
                .Where(p => p.Turn == (byte)RequestStatus.Current)
                .Where(p => p.UserId == userId)
                .Where(p => p.WF_LoanRequest.DepartmentApproval == 0)
                .Where(p => p.WF_LoanRequest.HRApproval == 0)
                .Count();
        }

        /// <summary>
        /// جلب مجموعة طلبات الاستعانة لموظف معين خلال فترة زمنية محددة
        /// </summary>
        /// <param name="searchHistoryModel">مودل البحث</param>
        /// <param name="id">رقم القسم</param>
        /// <returns>مجموعة طلبات الاستعانة</returns>
        public List<EmployeeRequestHistoryModel> GetLoanRequestHistory(HistorySearch searchHistoryModel, int id)
        {
            // Both date bounds are inclusive and optional; with no status chosen, every decided
            // request (any DepartmentApproval other than Pending) is returned.
            return dbContext.WF_LoanRequest
                .Where(p => !searchHistoryModel.SrchHistoryFromDate.HasValue || p.RequestDate >= searchHistoryModel.SrchHistoryFromDate)
                .Where(p => !searchHistoryModel.SrchHistoryToDate.HasValue || p.RequestDate <= searchHistoryModel.SrchHistoryToDate)
                .Where(p => p.EmployeeId == searchHistoryModel.HistoryEmployeeId)
                .Where(p => searchHistoryModel.SrchHistoryResultStatus == null ? p.DepartmentApproval != (byte)Status.Pending : p.DepartmentApproval == (int)searchHistoryModel.SrchHistoryResultStatus)
                .Select(p =>
                    new EmployeeRequestHistoryModel
                    {
                        EmployeeCode = p.EmployeeId,
                        RequestDate = p.RequestDate,
                        DepartmentApproval = p.DepartmentApproval,
                        DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                    }).ToList();
        }

        /// <summary>
        /// Signs each listed signature with the same decision through SaveSignature, so every turn
        /// move, delegation and department-approval update applies as for a manual signature.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                // Each id has its own try, so one failure is logged and rolled back without
                // stopping the rest of the list.
                try
                {
                    // A missing id leaves a null here, and the next line then throws into the
                    // catch below.
                    var loanRequestSignature = dbContext.WF_LoanRequestSignature
                        .Where(p => p.LoanRequestSignatureId == signatureId)
                        .FirstOrDefault();

                    loanRequestSignature.SignatureDate = signature.SignatureDate;
                    loanRequestSignature.SignatureTime = signature.SignatureTime;
                    loanRequestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    loanRequestSignature.Turn = signature.Turn;
                    loanRequestSignature.Approved = signature.Approved;
                    loanRequestSignature.SignatureComment = signature.SignatureComment;

                    long nextSignId = 0;
                    // The model takes UserId from the row itself, which satisfies SaveSignature's
                    // owner check.
                    LoanRequestSignatureModel reqeustSignatureModel = Mapper.Map<WF_LoanRequestSignature, LoanRequestSignatureModel>(loanRequestSignature);

                    SaveSignature(reqeustSignatureModel, out nextSignId);

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EntLib, "Save Auto Approved Signature Loan Request Signature Error", false);
                    // Discards the tracked edits of the failed id so the next iteration's saves do
                    // not write them.
                    dbContext.UndoChanges();
                }
            }
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // Returns 0 when the signature does not exist.
            return dbContext.WF_LoanRequestSignature.Where(p => p.LoanRequestSignatureId == signatureCode).Select(p => p.StepNumber).SingleOrDefault();
        }
    }
}

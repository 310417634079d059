using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the variable (master) requests: the requests that keep their own data in
    /// a child row of WF_MasterRequests and share one signature table. Derived repositories add
    /// the child rows; this class lists a user's signatures and moves a request along its track
    /// when a signature is taken.
    /// </summary>
    public class MasterRequestsSignatureRepository : MasterRequestsRepository
    {
        public MasterRequestsSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The signature of the request's first step (0 when it has none), the one the first notification opens.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long requestId)
        {
            return WF_Context.WF_MasterRequestsSignature.Where(p => p.MasterRequestCode == requestId && p.StepNumber == 1)
                .Select(p => p.MasterRequestSignatureCode).FirstOrDefault();
        }

        #region Request staging

        /// <summary>
        /// Stages a new master request as the base Add does: the duplicate check when
        /// isProvideErrorMessage is set, the date window unless isItMainType is set, and the
        /// pending-request rule when providWorkflowAtAnyTime is set. Nothing is saved.
        /// </summary>
        protected bool Add(WF_MasterRequests model, ref string errorMessage, bool isProvideErrorMessage, bool isItMainType, bool providWorkflowAtAnyTime)
        {
            return base.Add(model, ref errorMessage, isProvideErrorMessage, isItMainType, providWorkflowAtAnyTime);
        }

        /// <summary>
        /// Stages a new master request as the base Add does: the duplicate check when legalStatus
        /// is set, the date window unless deptAnySignature is set, and the pending-request rule
        /// when isApproved is set. Nothing is saved.
        /// </summary>
        protected bool Add(WF_MasterRequests masterRequest, ref string errorMessage, bool legalStatus, bool deptAnySignature, bool? isApproved)
        {
            return base.Add(masterRequest, ref errorMessage, legalStatus, deptAnySignature, isApproved.GetValueOrDefault());
        }

        /// <summary>
        /// Stages the edit of a master request without the duplicate check.
        /// </summary>
        public bool Edit(MasterRequestsModel model, ref string errorMessage)
        {
            return Edit(model, ref errorMessage, false);
        }

        /// <summary>
        /// Stages the edit of a master request; the duplicate check runs when
        /// isProvideErrorMessage is set.
        /// </summary>
        protected bool Edit(MasterRequestsModel requestModel, ref string errorMessage, bool isProvideErrorMessage)
        {
            return base.Edit(requestModel, ref errorMessage, isProvideErrorMessage);
        }

        /// <summary>
        /// Builds the signatures of a new request (isNewRequest) or of an edited one from its
        /// track, as the base SaveRequestSignatures does.
        /// </summary>
        protected bool SaveRequestSignatures(MasterRequestsModel model, bool isNewRequest, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            return base.SaveRequestSignatures(model, isNewRequest, ref errorMessage, ref lstMailAddresses, ref userIdz);
        }

        #endregion

        #region Signatures of a user

        /// <summary>
        /// The signatures of the searching user on requests of the searched type whose turn is now
        /// (Turn 0) or already taken (Turn 1). Outside quick search the request, employee,
        /// approval and signature filters of the search apply; a quick search matches the text
        /// against the request (status, dates, notes, employee) or the caller's predicate.
        /// </summary>
        protected IQueryable<WF_MasterRequestsSignature> GetMasterRequestSignaturesByUser(RequestSearch searchModel, Expression<Func<WF_MasterRequestsSignature, bool>> predicate = null)
        {
            var signatures = WF_Context.WF_MasterRequestsSignature.Where(p => p.WF_MasterRequests.RequestTypeCode == searchModel.SrchRequestType);

            if (!searchModel.IsQuickSearch)
            {
                signatures = signatures
                    .WhereIf(searchModel.SrchMainType != null, p => (int?)p.WF_MasterRequests.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchFromDate != null, p => p.WF_MasterRequests.CreationDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate != null, p => p.WF_MasterRequests.CreationDate <= searchModel.SrchToDate)
                    .WhereIf(searchModel.SrchEmployeeId != null, p => p.WF_MasterRequests.EmployeeCode == searchModel.SrchEmployeeId)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.WF_MasterRequests.Employee.DepartmentCode == searchModel.SrchDepartment)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.WF_MasterRequests.Employee.DivisionCode == searchModel.SrchDivision)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.WF_MasterRequests.Employee.SectionCode == searchModel.SrchSection)
                    .Where(p => (searchModel.DeptPending && p.WF_MasterRequests.DepartmentApproval == 0) ||
                                (searchModel.DeptAccepted && p.WF_MasterRequests.DepartmentApproval == 1) ||
                                (searchModel.DeptRefused && p.WF_MasterRequests.DepartmentApproval == 2))
                    .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && p.WF_MasterRequests.WF_MasterRequestsSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == 1))
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_MasterRequests.DepartmentApproval == 0) ||
                                (searchModel.SignatureAccepted && p.Approved == 1) ||
                                (searchModel.SignatureRefused && p.Approved == 2))
                    .WhereIf(searchModel.SrchSignatureFromDate != null, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                    .WhereIf(searchModel.SrchSignatureToDate != null, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                    .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.MasterRequestCode == searchModel.SrchMasterRequestCode);
            }
            else if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                var text = searchModel.SrchQuickSearch;
                var date = CommonFunctions.TryParseStringToDate(text);
                Expression<Func<WF_MasterRequestsSignature, bool>> quickSearch = p =>
                    p.WF_MasterRequests.WF_RequestStatus.RequestStatusName.Contains(text) ||
                    p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn.Contains(text) ||
                    DbFunctions.TruncateTime(p.WF_MasterRequests.RequestDate) == date ||
                    DbFunctions.TruncateTime(p.WF_MasterRequests.CreationDate) == date ||
                    p.WF_MasterRequests.Notes.Contains(text) ||
                    (p.WF_MasterRequests.EmployeeCode.HasValue && (
                        p.WF_MasterRequests.Employee.Arabic_Name.Contains(text) ||
                        p.WF_MasterRequests.Employee.Name.Contains(text) ||
                        p.WF_MasterRequests.EmployeeCode.ToString() == text ||
                        p.WF_MasterRequests.Employee.SectionCode == text));
                signatures = signatures.Where(quickSearch.Or(predicate));
            }

            return signatures.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserCode == searchModel.SrchUserId);
        }

        #endregion

        #region Signing

        /// <summary>
        /// Records a decision on one signature of a master request and moves the request along
        /// its track. Approved is 0 pending, 1 accepted, 2 refused or 3 returned to the previous
        /// step. nextSignId is the signature that holds the turn afterwards, or 0; the return
        /// value is the user whose turn it is, or 0.
        /// </summary>
        public int SaveSignature(MasterRequestsSignatureModel model, int requestTypeId, out int nextSignId)
        {
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(WF_Context.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            var signature = WF_Context.WF_MasterRequestsSignature.Single(p => p.MasterRequestSignatureCode == model.MasterRequestSignatureCode && p.UserCode == model.UserCode);
            var request = WF_Context.WF_MasterRequests.Single(p => p.MasterRequestCode == signature.MasterRequestCode);
            var track = new TrackRepository(ConnectionString, LanguageId).GetById(request.TrackCode);
            var nextSign = new WF_MasterRequestsSignature();

            // A return hands the request back to the previous step; on step 1 the return is only
            // recorded.
            var previousSign = WF_Context.WF_MasterRequestsSignature.FirstOrDefault(p => p.MasterRequestCode == signature.MasterRequestCode && p.StepNumber == signature.StepNumber - 1);
            if (model.Approved == (byte)RequestStatus.Returned && previousSign != null)
            {
                previousSign.SignatureCommentInverse = model.SignatureComment;
                previousSign.Turn = (int)RequestTurn.NotSeen;
                previousSign.Approved = (int)RequestStatus.Pending;
                previousSign.SignatureDate = model.SignatureDate;
                previousSign.SignatureDateHijri = model.SignatureDateHijri;
                previousSign.SignatureTime = model.SignatureTime;
                signature.Turn = (int)RequestTurn.Returned;
                WF_Context.Entry(previousSign).State = EntityState.Modified;
                nextSignId = previousSign.MasterRequestSignatureCode;
            }
            else
            {
                signature.Turn = model.Turn;
            }
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            WF_Context.Entry(signature).State = EntityState.Modified;

            if (model.Approved == (byte)RequestStatus.Approved)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (WF_Context.WF_MasterRequestsSignature.Count(p => p.MasterRequestCode == signature.MasterRequestCode && p.Turn != (int)RequestTurn.Seen) > 1)
                {
                    if (track.IsOrdered)
                    {
                        nextSign = WF_Context.WF_MasterRequestsSignature.First(p => p.MasterRequestCode == signature.MasterRequestCode && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserCode;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = WF_Context.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        var delegator = WF_Context.Emp_Delegation.Where(p => p.RowStatusCode != (int)RowStatus.Deleted)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestTypeId));
                        if (delegator != null)
                        {
                            var delegatorUser = WF_Context.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        nextSign.Turn = (int)RequestTurn.NotSeen;
                        nextSign.UserCode = relatedUserCode;
                        nextSign.Approved = (int)RequestStatus.Pending;
                        WF_Context.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.MasterRequestSignatureCode;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = WF_Context.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = (byte)RequestStatus.Approved;
                            WF_Context.Entry(request).State = EntityState.Modified;
                        }

                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in WF_Context.WF_MasterRequestsSignature.Where(p => p.MasterRequestSignatureCode != signature.MasterRequestSignatureCode && p.MasterRequestCode == signature.MasterRequestCode && p.UserCode == signature.UserCode).ToList())
                            {
                                sameUserSign.SignatureComment = signature.SignatureComment;
                                sameUserSign.Approved = signature.Approved;
                                sameUserSign.SignatureDate = signature.SignatureDate;
                                sameUserSign.SignatureTime = signature.SignatureTime;
                                sameUserSign.SignatureDateHijri = signature.SignatureDateHijri;
                                sameUserSign.Turn = (int)RequestTurn.Seen;
                                WF_Context.Entry(sameUserSign).State = EntityState.Modified;
                            }
                            WF_Context.ChangeTracker.DetectChanges();
                            OperationResult += WF_Context.SaveChanges();

                            if (!WF_Context.WF_MasterRequestsSignature.Any(p => p.MasterRequestCode == signature.MasterRequestCode && p.Turn != (int)RequestTurn.Seen))
                            {
                                request.DepartmentApproval = (byte)RequestStatus.Approved;
                                WF_Context.Entry(request).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // The last open signature closes the request as approved.
                    request.DepartmentApproval = (byte)RequestStatus.Approved;
                    WF_Context.Entry(request).State = EntityState.Modified;
                }
            }
            else if (model.Approved == (byte)RequestStatus.Refused)
            {
                request.DepartmentApproval = (byte)RequestStatus.Refused;
                WF_Context.Entry(request).State = EntityState.Modified;
            }

            WF_Context.ChangeTracker.DetectChanges();
            OperationResult += WF_Context.SaveChanges();

            // The same user holding the next ordered step signs it with the same decision.
            if (track.IsOrdered && relatedUserCode == signature.UserCode && !allowDoMultiSignatureForSameRequest)
            {
                nextSign.SignatureComment = signature.SignatureComment;
                nextSign.Approved = signature.Approved;
                nextSign.SignatureDate = signature.SignatureDate;
                nextSign.SignatureTime = signature.SignatureTime;
                nextSign.SignatureDateHijri = signature.SignatureDateHijri;
                nextSign.Turn = (int)RequestTurn.Seen;
                return SaveSignature(AutoMapper.Mapper.Map<WF_MasterRequestsSignature, MasterRequestsSignatureModel>(nextSign), requestTypeId, out nextSignId);
            }

            // With AutoApproveSigSequence a next signer who already approved another step of the
            // request approves this one too.
            if (track.IsOrdered && track.AutoApproveSigSequence && relatedUserCode > 0)
            {
                var earlierApproval = WF_Context.WF_MasterRequestsSignature.FirstOrDefault(p => p.MasterRequestCode == signature.MasterRequestCode && p.UserCode == relatedUserCode && p.Approved == (int)RequestStatus.Approved && p.StepNumber != signature.StepNumber);
                if (earlierApproval != null)
                {
                    nextSign.SignatureComment = earlierApproval.SignatureComment;
                    nextSign.Approved = earlierApproval.Approved;
                    nextSign.SignatureDate = signature.SignatureDate;
                    nextSign.SignatureTime = signature.SignatureTime;
                    nextSign.SignatureDateHijri = signature.SignatureDateHijri;
                    nextSign.Turn = (int)RequestTurn.Seen;
                    return SaveSignature(AutoMapper.Mapper.Map<WF_MasterRequestsSignature, MasterRequestsSignatureModel>(nextSign), requestTypeId, out nextSignId);
                }
            }

            return relatedUserCode;
        }

        /// <summary>
        /// Records a decision on one signature, as SaveSignature with the request type's number.
        /// </summary>
        public int SaveSignature(MasterRequestsSignatureModel model, RequestType requestType, out int nextSignId)
        {
            return SaveSignature(model, (int)requestType, out nextSignId);
        }

        /// <summary>
        /// The signature of the request's first step (0 when it has none), for a request code given as int.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int requestId)
        {
            return (int)GetSignatureIdForNotificationFirstSign((long)requestId);
        }

        /// <summary>
        /// The signature with this code; Single throws when there is none.
        /// </summary>
        public MasterRequestsSignatureModel GetSignaturesById(int masterRequestSignatureCode)
        {
            return Mapper.Map<WF_MasterRequestsSignature, MasterRequestsSignatureModel>(
                WF_Context.WF_MasterRequestsSignature.Single(p => p.MasterRequestSignatureCode == masterRequestSignatureCode));
        }

        /// <summary>
        /// Every signature of the requests with these codes.
        /// </summary>
        public List<MasterRequestsSignatureModel> GetAllByIdz(List<int> masterRequestCodes)
        {
            return Mapper.Map<List<WF_MasterRequestsSignature>, List<MasterRequestsSignatureModel>>(
                WF_Context.WF_MasterRequestsSignature.Where(p => masterRequestCodes.Contains(p.MasterRequestCode)).ToList());
        }

        /// <summary>
        /// The signatures of the request in step order, as its signatures screen lists them.
        /// </summary>
        public List<MasterRequestsSignatureModel> GetMasterRequestsSignatures(int masterRequestCode)
        {
            return Mapper.Map<List<WF_MasterRequestsSignature>, List<MasterRequestsSignatureModel>>(
                WF_Context.WF_MasterRequestsSignature.Where(p => p.MasterRequestCode == masterRequestCode).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// The request with its signatures only; Single throws when there is none.
        /// </summary>
        public MasterRequestsModel GetMasterRequestWithSigOnly(int masterRequestCode)
        {
            return MapMasterRequestEntityToModel(WF_Context.WF_MasterRequests.Include(p => p.WF_MasterRequestsSignature).Single(p => p.MasterRequestCode == masterRequestCode));
        }

        /// <summary>
        /// The requests with these codes, each with its signatures only.
        /// </summary>
        public List<MasterRequestsModel> GetMasterRequestWithSigOnlyByListIds(List<int> masterRequestCodes)
        {
            return WF_Context.WF_MasterRequests.Include(p => p.WF_MasterRequestsSignature).Where(p => masterRequestCodes.Contains(p.MasterRequestCode))
                .ToList().Select(MapMasterRequestEntityToModel).ToList();
        }

        /// <summary>
        /// The step number of the signature (0 when there is none, e.g. no next signature).
        /// </summary>
        public int GetSignatureStepNumber(int masterRequestSignatureCode)
        {
            return WF_Context.WF_MasterRequestsSignature.Where(p => p.MasterRequestSignatureCode == masterRequestSignatureCode).Select(p => p.StepNumber).FirstOrDefault();
        }

        /// <summary>
        /// Signs each listed signature with the decision, date and comment of the given signature
        /// (the automatic approval of overdue signatures). A signature that fails is logged and
        /// the others go on.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, int requestTypeId, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var requestSignature = WF_Context.WF_MasterRequestsSignature.Single(p => p.MasterRequestSignatureCode == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    var model = AutoMapper.Mapper.Map<WF_MasterRequestsSignature, MasterRequestsSignatureModel>(requestSignature);
                    SaveSignature(model, requestTypeId, out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature Master Request Signature Error", false);
                    WF_Context.UndoChanges();
                }
            }
        }

        #endregion
    }
}

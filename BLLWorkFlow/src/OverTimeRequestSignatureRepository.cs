/*
 * Stores and advances the signatures of overtime requests through one owned context: the first
 * signature's turn is opened at creation, each decision moves the turn to the next step, back to
 * the previous one, or closes the request. Turn 0 means the signature is open for its user, 1
 * signed and 2 waiting, and the request's DepartmentApproval becomes 1 (approved) or 2 (refused)
 * when the track ends. SaveSignature can call itself to sign consecutive steps held by the same
 * user, and AutoApprovedSignature feeds it overdue signatures one by one. Separately,
 * SaveOverTimeFinalSignatures builds the final approval steps of an approved request. The
 * remaining members read signatures and requests for worklists and notifications.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the overtime requests.
    /// </summary>
    public class OverTimeRequestSignatureRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Owned by this repository and disposed in Dispose; every method shares it, so changes
        /// staged by one call are saved by the next SaveChanges on it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public OverTimeRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #region Signing

        /// <summary>
        /// Records a decision on one signature and moves the request along its track. Approved is
        /// 0 pending, 1 accepted, 2 refused or 3 returned to the previous step. nextSignId is the
        /// signature that holds the turn afterwards, or 0; the return value is the user whose turn
        /// it is, or 0.
        /// </summary>
        public int SaveSignature(OverTimeRequestSignatureModel model, out long nextSignId)
        {
            // A missing key gives null, which Convert.ToBoolean reads as false; text other than
            // true or false makes it throw.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            // Single throws unless the signature exists and belongs to model.UserId, so a user can
            // only sign a signature assigned to them.
            var signature = _dbContext.WF_OverTimeRequestSignature.Single(p => p.OverTimeRequestSignatureId == model.OverTimeRequestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == signature.OverTimeRequestId);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            var nextSign = new WF_OverTimeRequestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_OverTimeRequestSignature.FirstOrDefault(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.StepNumber == signature.StepNumber - 1);
            // The returner's comment goes into SignatureCommentInverse so the previous signer sees
            // why it came back. That signer gets the turn again (Turn 0, Approved 0), while this
            // signature waits with Turn 2.
            if (model.Approved == 3 && previousSign != null)
            {
                previousSign.SignatureCommentInverse = model.SignatureComment;
                previousSign.Turn = 0;
                previousSign.Approved = 0;
                previousSign.SignatureDate = model.SignatureDate;
                previousSign.SignatureDateHijri = model.SignatureDateHijri;
                previousSign.SignatureTime = model.SignatureTime;
                signature.Turn = 2;
                _dbContext.Entry(previousSign).State = EntityState.Modified;
                nextSignId = previousSign.OverTimeRequestSignatureId;
            }
            else
            {
                // Without a return to act on, the caller's turn value is stored as given.
                signature.Turn = model.Turn;
            }
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(signature).State = EntityState.Modified;

            if (model.Approved == 1)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (_dbContext.WF_OverTimeRequestSignature.Count(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.Turn != 1) > 1)
                {
                    if (track.IsOrdered)
                    {
                        // First throws when no signature has the next step number, so ordered
                        // tracks rely on consecutive steps.
                        nextSign = _dbContext.WF_OverTimeRequestSignature.First(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        // A delegation counts only when its row status is not 0, the signature day
                        // (time stripped) falls within FromDate..ToDate inclusive, and one of its
                        // details covers overtime requests.
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.OverTimeRequest));
                        if (delegator != null)
                        {
                            // If the delegator has no security user, the step stays with the
                            // original user.
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        // The next step becomes open (Turn 0, pending) for the resolved user, and
                        // nextSignId points the caller at it.
                        nextSign.Turn = 0;
                        nextSign.UserId = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.OverTimeRequestSignatureId;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        // Only a configured value that reads as false closes the request on this
                        // approval; a missing or empty key leaves it open.
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            // The user's other signatures on this request take the same decision
                            // and are marked signed, so one user signs a request once.
                            foreach (var sameUserSign in _dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestSignatureId != signature.OverTimeRequestSignatureId && p.OverTimeRequestId == signature.OverTimeRequestId && p.UserId == signature.UserId).ToList())
                            {
                                sameUserSign.SignatureComment = signature.SignatureComment;
                                sameUserSign.Approved = signature.Approved;
                                sameUserSign.SignatureDate = signature.SignatureDate;
                                sameUserSign.SignatureTime = signature.SignatureTime;
                                sameUserSign.SignatureDateHijri = signature.SignatureDateHijri;
                                sameUserSign.Turn = 1;
                                _dbContext.Entry(sameUserSign).State = EntityState.Modified;
                            }
                            _dbContext.ChangeTracker.DetectChanges();
                            // Saved here, before the check below, because that check queries the
                            // database and would not see the copies or this signature as signed
                            // otherwise.
                            OperationResult += _dbContext.SaveChanges();

                            // With no signature left unsigned, the request counts as approved.
                            if (!_dbContext.WF_OverTimeRequestSignature.Any(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.Turn != 1))
                            {
                                request.DepartmentApproval = 1;
                                _dbContext.Entry(request).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // The last open signature closes the request as approved.
                    request.DepartmentApproval = 1;
                    _dbContext.Entry(request).State = EntityState.Modified;
                }
            }
            else if (model.Approved == 2)
            {
                // A refusal from any signer closes the request as refused.
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            _dbContext.ChangeTracker.DetectChanges();
            // OperationResult adds up the rows saved, including those of any earlier save and of
            // recursive calls.
            OperationResult += _dbContext.SaveChanges();

            // The same user holding the next ordered step signs it with the same decision.
            if (track.IsOrdered && relatedUserCode == signature.UserId && !allowDoMultiSignatureForSameRequest)
            {
                nextSign.SignatureComment = signature.SignatureComment;
                nextSign.Approved = signature.Approved;
                nextSign.SignatureDate = signature.SignatureDate;
                nextSign.SignatureTime = signature.SignatureTime;
                nextSign.SignatureDateHijri = signature.SignatureDateHijri;
                nextSign.Turn = 1;
                return SaveSignature(Mapper.Map<WF_OverTimeRequestSignature, OverTimeRequestSignatureModel>(nextSign), out nextSignId);
            }

            // 0 when the request closed, was refused, returned or handled by an unordered track.
            return relatedUserCode;
        }

        /// <summary>
        /// Signs each listed signature with the decision, date and comment of the given signature
        /// (the automatic approval of overdue signatures). A signature that fails is logged and
        /// the others go on.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each signature is processed and saved on its own, so a failure affects only that id.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // Single throws on a missing id; the catch logs it and moves to the next.
                    var requestSignature = _dbContext.WF_OverTimeRequestSignature.Single(p => p.OverTimeRequestSignatureId == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    // The entity is mapped back into a model so the full signing rules of
                    // SaveSignature apply; the next signature id is not needed here.
                    SaveSignature(Mapper.Map<WF_OverTimeRequestSignature, OverTimeRequestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature OverTimeRequestSignatureRepository Error", false);
                    // Discards the failed attempt's staged changes so the next iteration's save
                    // does not write them.
                    _dbContext.UndoChanges();
                }
            }
        }

        /// <summary>
        /// SaveSignature that also gives the step number of the signature holding the turn afterwards (0 when none).
        /// </summary>
        public int SaveSignature(OverTimeRequestSignatureModel model, out long nextSignId, out int stepNumber)
        {
            var userCode = SaveSignature(model, out nextSignId);
            // Copied into a local because a lambda cannot capture an out parameter.
            var signId = nextSignId;
            // With nextSignId 0 no row matches and FirstOrDefault gives step 0.
            stepNumber = _dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestSignatureId == signId).Select(p => p.StepNumber).FirstOrDefault();
            return userCode;
        }

        #endregion

        /// <summary>
        /// Starts the final approval of an approved request: one final signature a step of its final
        /// approval track (steps of the employee's own user type left out, a step without a user skipped
        /// when the track allows it). In an ordered track the first step has the turn and the others wait;
        /// otherwise every step has it. The users whose turn it is go into lstMailAddresses and userIdz.
        /// False with errorMessage when a step has no active user.
        /// </summary>
        public bool SaveOverTimeFinalSignatures(OverTimeRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // A null track code becomes 0, and the Single below then throws unless a track has
            // that id.
            var trackId = model.FinalApprovalTrackCode.GetValueOrDefault();
            var track = _dbContext.WF_Track.Include(p => p.WF_TrackDetail).Single(p => p.TrackId == trackId);
            var employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
            var requestId = model.OverTimeRequestId.GetValueOrDefault();
            // On an edit the old final signatures are removed; the removal and the new rows are
            // saved together at the end.
            if (!isAdd)
                _dbContext.WF_OverTimeRequestFinalSignature.RemoveRange(_dbContext.WF_OverTimeRequestFinalSignature.Where(p => p.OverTimeRequestId == requestId));

            // Counts skipped steps so the stored steps stay consecutive. Example: steps 1, 2, 3
            // with step 2 skipped are stored as 1 and 2.
            var skippedUsersCount = 0;
            var firstStep = true;
            // Steps of the employee's own user type are left out, and the rest are taken in step
            // order.
            foreach (var detail in track.WF_TrackDetail.Where(p => p.UserTypeId != (int)UserTypes.Employee).OrderBy(p => p.StepNumber))
            {
                var user = employeeRepository.GetEmployeeByUserType(model.EmployeeId, detail.UserTypeId, detail.UserId);
                if (user == null || user.UserId == 0 || user.Active == (int)StatusType.Inactive)
                {
                    if (detail.Skippable)
                    {
                        skippedUsersCount++;
                        continue;
                    }
                    // The message says whether no user was found or the user is inactive, naming
                    // the step's user type. Nothing is saved when this returns false.
                    errorMessage = string.Format(user == null || user.UserId == 0 ? ValidationMessageRes.EmployeeInTrackNotFound : ValidationMessageRes.MsgUserNotActive, detail.UserType?.Name);
                    return false;
                }

                // firstStep is cleared only after a step is kept, since skipped steps continue
                // earlier. So in an ordered track the first kept step gets the turn.
                var hasTurn = !track.IsOrdered || firstStep;
                _dbContext.WF_OverTimeRequestFinalSignature.Add(new WF_OverTimeRequestFinalSignature
                {
                    OverTimeRequestId = requestId,
                    StepNumber = detail.StepNumber - skippedUsersCount,
                    UserId = user.UserId,
                    Approved = (int)ApprovalStatus.Pending,
                    Turn = hasTurn ? (int)RequestPermitSignatureTurn.CurrentTurn : (int)RequestPermitSignatureTurn.AnotherUserTurn,
                    ChangeDate = DateTime.Now
                });
                if (hasTurn)
                {
                    lstMailAddresses.Add(user);
                    userIdz.Add(user.UserId);
                }
                firstStep = false;
            }

            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
            return true;
        }

        /// <summary>
        /// Single throws when no signature has this id.
        /// </summary>
        public OverTimeRequestSignatureModel GetById(int id)
        {
            return Mapper.Map<WF_OverTimeRequestSignature, OverTimeRequestSignatureModel>(_dbContext.WF_OverTimeRequestSignature.Single(p => p.OverTimeRequestSignatureId == id));
        }

        /// <summary>
        /// The signatures of these requests.
        /// </summary>
        public List<OverTimeRequestSignatureModel> GetAllByIdz(List<long> requestIdz)
        {
            // Contains becomes an IN list in the generated SQL.
            return Mapper.Map<List<WF_OverTimeRequestSignature>, List<OverTimeRequestSignatureModel>>(_dbContext.WF_OverTimeRequestSignature.Where(p => requestIdz.Contains(p.OverTimeRequestId)).ToList());
        }

        /// <summary>
        /// These requests, each with its signatures.
        /// </summary>
        public List<OverTimeRequestModel> GetRequestWithSigByRequestIdz(List<long> requestIdz)
        {
            // Two queries, one for the requests and one for their signatures, are joined in
            // memory; a request with no signatures gets an empty list.
            var requests = Mapper.Map<List<WF_OverTimeRequest>, List<OverTimeRequestModel>>(_dbContext.WF_OverTimeRequest.Where(p => requestIdz.Contains(p.OverTimeRequestId)).ToList());
            var signatures = GetAllByIdz(requestIdz);
            requests.ForEach(r => r.OvertimeRequestSignatures = signatures.Where(p => p.OverTimeRequestId == r.OverTimeRequestId).ToList());
            return requests;
        }

        /// <summary>
        /// The signer's worklist: the requests whose signature of the user is open (turn 0) or signed
        /// (turn 1), filtered by the decision on that signature (pending, accepted, refused); newest first.
        /// </summary>
        public List<OverTimeRequestModel> GetOverTimeRequestByUser(RequestSearch searchModel)
        {
            // Waiting signatures (Turn 2) are left out, so a request appears only once the user's
            // turn has come. With none of the three decision flags set, nothing is returned. The
            // date filters apply to the request's add date, not its request date.
            return _dbContext.WF_OverTimeRequestSignature
                .Where(h => (h.Turn == 0 || h.Turn == 1) && h.UserId == searchModel.SrchUserId &&
                            (!searchModel.SrchMainType.HasValue || h.WF_OverTimeRequest.MainType == searchModel.SrchMainType) &&
                            (!searchModel.SrchFromDate.HasValue || h.WF_OverTimeRequest.RecordAddDate >= searchModel.SrchFromDate) &&
                            (!searchModel.SrchToDate.HasValue || h.WF_OverTimeRequest.RecordAddDate <= searchModel.SrchToDate) &&
                            (!searchModel.SrchEmployeeId.HasValue || h.WF_OverTimeRequest.EmployeeId == searchModel.SrchEmployeeId) &&
                            ((searchModel.DeptPending && h.Approved == 0) || (searchModel.DeptAccepted && h.Approved == 1) || (searchModel.DeptRefused && h.Approved == 2)))
                .OrderByDescending(p => p.OverTimeRequestSignatureId)
                .Select(p => new OverTimeRequestModel
                {
                    OverTimeRequestId = p.OverTimeRequestId,
                    OverTimeRequestSignatureId = p.OverTimeRequestSignatureId,
                    EmployeeId = p.WF_OverTimeRequest.EmployeeId,
                    RequestDate = p.WF_OverTimeRequest.RequestDate,
                    TrackCode = p.WF_OverTimeRequest.TrackCode,
                    DepartmentApproval = (byte)p.WF_OverTimeRequest.DepartmentApproval,
                    OvertimeTypeCode = p.WF_OverTimeRequest.OvertimeTypeCode ?? 0,
                    OvertimeEffectCode = p.WF_OverTimeRequest.OvertimeEffectCode ?? 0,
                    TimeFrom = p.WF_OverTimeRequest.TimeFrom.Value,
                    TimeTo = p.WF_OverTimeRequest.TimeTo.Value,
                    HoursCount = p.WF_OverTimeRequest.HoursCount,
                    MinutesCount = p.WF_OverTimeRequest.MinutesCount,
                    Cost = p.WF_OverTimeRequest.Cost,
                    CostCenter = p.WF_OverTimeRequest.CostCenter
                }).ToList();
        }

        /// <summary>
        /// The signatures of the request, by step.
        /// </summary>
        public List<OverTimeRequestSignatureModel> GetAllByOverTimeRequest(long overTimeRequestId)
        {
            return Mapper.Map<List<WF_OverTimeRequestSignature>, List<OverTimeRequestSignatureModel>>(_dbContext.WF_OverTimeRequestSignature
                .Where(p => p.OverTimeRequestId == overTimeRequestId).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// The final approval signatures of the request, by step.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetAllByOverTimeRequestFinal(long overTimeRequestId)
        {
            return Mapper.Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(_dbContext.WF_OverTimeRequestFinalSignature
                .Where(p => p.OverTimeRequestId == overTimeRequestId).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// The first signature of the request, the one a new request's notification opens; 0 when none.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long overTimeRequestId)
        {
            // The lowest step's id is returned, or 0 when the request has no signatures.
            return _dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestId == overTimeRequestId).OrderBy(p => p.StepNumber)
                .Select(p => p.OverTimeRequestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// Stores the request's signatures in one save.
        /// </summary>
        public void AddRange(List<OverTimeRequestSignatureModel> lstRequestSignatures)
        {
            var signatures = Mapper.Map<List<OverTimeRequestSignatureModel>, List<WF_OverTimeRequestSignature>>(lstRequestSignatures);
            _dbContext.WF_OverTimeRequestSignature.AddRange(signatures);
            // Replaces OperationResult with the number of rows added.
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Disposes the context, so the repository cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

/*
 * Runs the signature workflow for compensation requests for a day of rest: each request has
 * signature rows numbered by step, and SaveSignature records one decision, moves the turn, applies
 * delegations and sets the request's DepartmentApproval. When the same user holds the next step of
 * an ordered track, SaveSignature calls itself, so a run of that user's steps is signed in one
 * call. AutoApprovedSignature passes overdue signatures through SaveSignature one at a time.
 * SaveCompensationRequestFinalSignatures builds the separate final-approval rows, and AddRange
 * replaces a request's signatures. In the code's use of Turn, 0 gives a signer the turn and 1
 * marks a signature as done. Several methods add their SaveChanges counts to OperationResult
 * instead of replacing it.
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
    /// The signatures of the compensation requests for a day of rest.
    /// </summary>
    public class CompensationRequestForADayOfRestSignatureRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// One context shared by every method. The entities SaveSignature loads stay tracked, and
        /// its recursive call and AutoApprovedSignature rely on that.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public CompensationRequestForADayOfRestSignatureRepository(string connectionString, Languages language)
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
        public int SaveSignature(CompensationRequestForADayOfRestSignatureModel model, out long nextSignId)
        {
            // The setting is read on every call. A missing key gives null, which Convert.ToBoolean
            // turns into false, while a value other than true or false makes it throw.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            // Single throws unless the signature id belongs to model.UserId, and it does so before
            // anything is changed.
            var signature = _dbContext.WF_CompensationRequestForADayOfRestSignature.Single(p => p.CompensationRequestForADayOfRestSignatureId == model.CompensationRequestForADayOfRestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId);
            // The track's IsOrdered decides below whether approval moves step by step or closes on
            // a setting.
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            // A blank, untracked row that is replaced only in the ordered branch. On other paths
            // relatedUserCode stays 0, so the recursive step at the end isn't reached.
            var nextSign = new WF_CompensationRequestForADayOfRestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_CompensationRequestForADayOfRestSignature.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.StepNumber == signature.StepNumber - 1);
            // The returning signature is set to Turn 2 instead of the model's turn. nextSignId
            // points at the previous step, which gets the turn back as pending, with the comment
            // stored in its SignatureCommentInverse.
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
                nextSignId = previousSign.CompensationRequestForADayOfRestSignatureId;
            }
            else
            {
                // Otherwise the caller's Turn is stored as given, and the decision fields below
                // are copied in every case, including a return.
                signature.Turn = model.Turn;
            }
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(signature).State = EntityState.Modified;

            // The count comes from the database, where this signature's new Turn is not yet saved.
            // For example, in three steps where step 1 is done, step 2 approving counts 2 and goes
            // on; step 3 approving later counts 1, which approves the request.
            if (model.Approved == 1)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (_dbContext.WF_CompensationRequestForADayOfRestSignature.Count(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.Turn != 1) > 1)
                {
                    if (track.IsOrdered)
                    {
                        // First throws if no row has the next step number.
                        nextSign = _dbContext.WF_CompensationRequestForADayOfRestSignature.First(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.CompensationRequestForADayOfRestRequest));
                        if (delegator != null)
                        {
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        // The next row is reset to pending with the turn and is reassigned to the
                        // delegate when there is one. nextSignId then names it.
                        nextSign.Turn = 0;
                        nextSign.UserId = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.CompensationRequestForADayOfRestSignatureId;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        // When a user may not sign twice, the user's other rows on this request
                        // take the same decision and are marked done. They are saved at once so
                        // that the query below sees them.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestSignatureId != signature.CompensationRequestForADayOfRestSignatureId && p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.UserId == signature.UserId).ToList())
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
                            // This adds to whatever OperationResult held before, and that includes
                            // results from earlier calls and recursive calls.
                            OperationResult += _dbContext.SaveChanges();

                            // If none of the request's signatures is still open, the request is
                            // approved.
                            if (!_dbContext.WF_CompensationRequestForADayOfRestSignature.Any(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.Turn != 1))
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
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            // One save writes everything marked above that the earlier save didn't cover.
            _dbContext.ChangeTracker.DetectChanges();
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
                return SaveSignature(Mapper.Map<WF_CompensationRequestForADayOfRestSignature, CompensationRequestForADayOfRestSignatureModel>(nextSign), out nextSignId);
            }

            return relatedUserCode;
        }

        /// <summary>
        /// Signs each listed signature with the decision, date and comment of the given signature
        /// (the automatic approval of overdue signatures). A signature that fails is logged and
        /// the others go on.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each id is handled on its own. On failure, UndoChanges drops the pending changes in
            // the shared context so they aren't written by the next signature's save.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // The values are set on the tracked entity and then mapped back into a model.
                    // SaveSignature reloads that same tracked row, and its user check passes
                    // because the model carries the stored UserId.
                    var requestSignature = _dbContext.WF_CompensationRequestForADayOfRestSignature.Single(p => p.CompensationRequestForADayOfRestSignatureId == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    SaveSignature(Mapper.Map<WF_CompensationRequestForADayOfRestSignature, CompensationRequestForADayOfRestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature CompensationRequestForADayOfRestSignatureRepository Error", false);
                    _dbContext.UndoChanges();
                }
            }
        }

        /// <summary>
        /// Starts the final approval of an approved request: one final signature a step of its final
        /// approval track (steps of the employee's own user type left out, a step without a user skipped
        /// when the track allows it). In an ordered track the first step has the turn and the others wait;
        /// otherwise every step has it. The users whose turn it is go into lstMailAddresses and userIdz.
        /// False with errorMessage when a step has no active user.
        /// </summary>
        public bool SaveCompensationRequestFinalSignatures(CompensationRequestForADayOfRestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // A missing final track code becomes 0, and Single then throws unless a track with id
            // 0 exists.
            var trackId = model.FinalApprovalTrackCode.GetValueOrDefault();
            var track = _dbContext.WF_Track.Include(p => p.WF_TrackDetail).Single(p => p.TrackId == trackId);
            var employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
            var requestId = model.CompensationRequestForADayOfRestId.GetValueOrDefault();
            // On an edit, the old final signatures are removed, and the removal is saved together
            // with the new rows at the end.
            if (!isAdd)
                _dbContext.WF_CompensationRequestFinalDayRestSignature.RemoveRange(_dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestId));

            var skippedUsersCount = 0;
            var firstStep = true;
            // Steps whose user type is Employee get no final signature, and the remaining steps
            // are processed in step order.
            foreach (var detail in track.WF_TrackDetail.Where(p => p.UserTypeId != (int)UserTypes.Employee).OrderBy(p => p.StepNumber))
            {
                // Each step's signer is looked up from the request's employee, the step's user
                // type and the step's user.
                var user = employeeRepository.GetEmployeeByUserType(model.EmployeeCode, detail.UserTypeId, detail.UserId);
                if (user == null || user.UserId == 0 || user.Active == (int)StatusType.Inactive)
                {
                    if (detail.Skippable)
                    {
                        // Skipped steps shift the later step numbers down. For example, with steps
                        // 1, 2 and 3 and step 2 skipped, the rows are numbered 1 and 2.
                        skippedUsersCount++;
                        continue;
                    }
                    // The message depends on whether no user was found or the user is inactive,
                    // and it is filled with the step's user-type name.
                    errorMessage = string.Format(user == null || user.UserId == 0 ? ValidationMessageRes.EmployeeInTrackNotFound : ValidationMessageRes.MsgUserNotActive, detail.UserType?.Name);
                    return false;
                }

                // firstStep is cleared only after a row is added, so in an ordered track a skipped
                // first step passes the turn to the next step that has a user.
                var hasTurn = !track.IsOrdered || firstStep;
                _dbContext.WF_CompensationRequestFinalDayRestSignature.Add(new WF_CompensationRequestFinalDayRestSignature
                {
                    CompensationRequestForADayOfRestId = requestId,
                    StepNumber = detail.StepNumber - skippedUsersCount,
                    UserId = user.UserId,
                    Approved = (int)ApprovalStatus.Pending,
                    Turn = hasTurn ? (int)RequestPermitSignatureTurn.CurrentTurn : (int)RequestPermitSignatureTurn.AnotherUserTurn,
                    ChangeDate = DateTime.Now
                });
                // Only the users who have the turn are appended to the caller's lists, which are
                // never cleared here.
                if (hasTurn)
                {
                    lstMailAddresses.Add(user);
                    userIdz.Add(user.UserId);
                }
                firstStep = false;
            }

            // One save writes the removals and all the new rows, and the count is added to
            // OperationResult.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
            return true;
        }

        /// <summary>
        /// Stores the new signatures of a request (the request of the first one) in place of its stored
        /// signatures, in one save.
        /// </summary>
        public void AddRange(List<CompensationRequestForADayOfRestSignatureModel> signatures)
        {
            // The request id comes from the first item, so an empty list throws. Only that
            // request's stored signatures are removed, even if later items name another request.
            var requestId = signatures[0].CompensationRequestForADayOfRestId;
            _dbContext.WF_CompensationRequestForADayOfRestSignature.RemoveRange(_dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestId));
            var entities = Mapper.Map<List<CompensationRequestForADayOfRestSignatureModel>, List<WF_CompensationRequestForADayOfRestSignature>>(signatures);
            // Every new row is stamped with the current local time before the single save, which
            // writes the removals and the inserts together.
            entities.ForEach(p => p.ChangeDate = DateTime.Now);
            _dbContext.WF_CompensationRequestForADayOfRestSignature.AddRange(entities);
            OperationResult = _dbContext.SaveChanges();
        }

        #endregion

        #region Reading

        /// <summary>
        /// The signatures of the user (SrchUserId) whose turn it is or that they took, with their requests,
        /// filtered as the signature screen's search asks; the newest first.
        /// </summary>
        public List<CompensationRequestForADayOfRestModel> GetCompensationRequestForADayOfRestByUser(RequestSearch searchModel)
        {
            // The user's own rows that either have the turn or are taken. With IsQuickSearch set,
            // only this filter applies.
            var signatures = _dbContext.WF_CompensationRequestForADayOfRestSignature
                .Where(p => p.UserId == searchModel.SrchUserId && (p.Turn == (int)RequestPermitSignatureTurn.CurrentTurn || p.Turn == (int)RequestPermitSignatureTurn.Taken));
            if (!searchModel.IsQuickSearch)
            {
                // Each null check is translated into the SQL, so an unset value drops its filter.
                // The state and signature flags are joined with OR, so if all of a group is false
                // nothing passes. A SrchMasterRequestCode of 0 or less matches every request.
                signatures = signatures
                    .Where(p => searchModel.SrchMainType == null || p.WF_CompensationRequestForADayOfRest.MainType == searchModel.SrchMainType)
                    .Where(p => searchModel.SrchFromDate == null || p.WF_CompensationRequestForADayOfRest.RecordAddDate >= searchModel.SrchFromDate)
                    .Where(p => searchModel.SrchToDate == null || p.WF_CompensationRequestForADayOfRest.RecordAddDate <= searchModel.SrchToDate)
                    .Where(p => searchModel.SrchEmployeeId == null || p.WF_CompensationRequestForADayOfRest.EmployeeCode == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.DeptPending && p.WF_CompensationRequestForADayOfRest.DepartmentApproval == 0) ||
                                (searchModel.DeptAccepted && p.WF_CompensationRequestForADayOfRest.DepartmentApproval == 1) ||
                                (searchModel.DeptRefused && p.WF_CompensationRequestForADayOfRest.DepartmentApproval == 2))
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0) ||
                                (searchModel.SignatureAccepted && p.Approved == 1) ||
                                (searchModel.SignatureRefused && p.Approved == 2))
                    .Where(p => searchModel.SrchMasterRequestCode <= 0 || p.CompensationRequestForADayOfRestId == searchModel.SrchMasterRequestCode);
            }

            var arabic = LanguageId == Languages.Arabic;
            // The results are ordered by signature id, highest first, and the whole projection,
            // including the status-name subquery, runs in the database.
            return signatures.OrderByDescending(p => p.CompensationRequestForADayOfRestSignatureId).Select(p => new CompensationRequestForADayOfRestModel
            {
                CompensationRequestForADayOfRestId = p.CompensationRequestForADayOfRestId,
                CompensationRequestForADayOfRestSignatureId = p.CompensationRequestForADayOfRestSignatureId,
                EmployeeCode = p.WF_CompensationRequestForADayOfRest.EmployeeCode ?? 0,
                EmployeeName = arabic ? p.WF_CompensationRequestForADayOfRest.Employees.Arabic_Name : p.WF_CompensationRequestForADayOfRest.Employees.Name,
                MainType = p.WF_CompensationRequestForADayOfRest.MainType,
                TrackCode = p.WF_CompensationRequestForADayOfRest.TrackCode,
                DepartmentApproval = p.WF_CompensationRequestForADayOfRest.DepartmentApproval,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == p.WF_CompensationRequestForADayOfRest.DepartmentApproval)
                    .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault(),
                RecordAddDate = p.WF_CompensationRequestForADayOfRest.RecordAddDate,
                RequestDate = p.WF_CompensationRequestForADayOfRest.RequestDate ?? p.WF_CompensationRequestForADayOfRest.RecordAddDate,
                RequestReason = p.WF_CompensationRequestForADayOfRest.RequestReason,
                Factor = p.WF_CompensationRequestForADayOfRest.Factor,
                FactorTypeCode = p.WF_CompensationRequestForADayOfRest.FactorTypeCode,
                AllowanceType = p.WF_CompensationRequestForADayOfRest.AllowanceType
            }).ToList();
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public CompensationRequestForADayOfRestModel GetCompensationRequestForADayOfRestById(long requestId)
        {
            // Single throws when the id is unknown.
            return Mapper.Map<WF_CompensationRequestForADayOfRest, CompensationRequestForADayOfRestModel>(_dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == requestId));
        }

        /// <summary>
        /// The request with its signatures; null when there is none.
        /// </summary>
        public CompensationRequestForADayOfRestModel GetRequestWithSigById(long? requestId)
        {
            // A missing id becomes 0. The lookup runs in another repository with its own context,
            // so the entities it reads aren't tracked by this repository's context.
            return new CompensationRequestForADayOfRestRepository(ConnectionString, LanguageId).GetRequestWithSignByRequestIdz(new List<long> { requestId.GetValueOrDefault() }).FirstOrDefault();
        }

        /// <summary>
        /// The signature with this id, or null.
        /// </summary>
        public CompensationRequestForADayOfRestSignatureModel GetById(int signatureId)
        {
            return Mapper.Map<WF_CompensationRequestForADayOfRestSignature, CompensationRequestForADayOfRestSignatureModel>(_dbContext.WF_CompensationRequestForADayOfRestSignature.FirstOrDefault(p => p.CompensationRequestForADayOfRestSignatureId == signatureId));
        }

        /// <summary>
        /// The signatures of the request in step order.
        /// </summary>
        public List<CompensationRequestForADayOfRestSignatureModel> GetAllByCompensationRequest(long id)
        {
            // Ordering by StepNumber puts the rows in track order, and the mapping runs on the
            // loaded list.
            return Mapper.Map<List<WF_CompensationRequestForADayOfRestSignature>, List<CompensationRequestForADayOfRestSignatureModel>>(
                _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestId == id).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// The final approval signatures of the request in step order.
        /// </summary>
        public List<CompensationRequestFinalDayRestSignatureModel> GetAllByCompensationRequestFinal(long id)
        {
            return Mapper.Map<List<WF_CompensationRequestFinalDayRestSignature>, List<CompensationRequestFinalDayRestSignatureModel>>(
                _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestForADayOfRestId == id).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// Every signature of these requests.
        /// </summary>
        public List<CompensationRequestForADayOfRestSignatureModel> GetAllByIdz(List<long> requestIdz)
        {
            // The rows come back in database order, not grouped by request.
            return Mapper.Map<List<WF_CompensationRequestForADayOfRestSignature>, List<CompensationRequestForADayOfRestSignatureModel>>(_dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => requestIdz.Contains(p.CompensationRequestForADayOfRestId)).ToList());
        }

        /// <summary>
        /// The signature of step 1 of the request, 0 when it has none.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(long requestId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestId && p.StepNumber == 1)
                .Select(p => p.CompensationRequestForADayOfRestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// The step number of the signature, 0 when there is none.
        /// </summary>
        public int GetSignatureStepNumber(long signatureId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestSignatureId == signatureId).Select(p => p.StepNumber).FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Closes the shared context; the repository can't be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

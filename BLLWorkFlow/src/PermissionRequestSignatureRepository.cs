/*
 * Records signer decisions on time permission requests, moves each request along its workflow
 * track, and reads signatures back for the signature screens. SaveSignature does the main work. It
 * updates the signer's row and, depending on the decision and on whether the track is ordered,
 * hands the turn to the previous step, the next step (or that signer's delegate), or closes the
 * request. AutoApprovedSignature feeds rows through SaveSignature one at a time. All methods share
 * one context for the life of the repository, and OperationResult carries the row counts of the
 * saves. SaveSignature can call itself to sign consecutive ordered steps held by the same user.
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
using Models.Common;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the time permission requests.
    /// </summary>
    public class PermissionRequestSignatureRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// One context per repository instance, shared by every method and released in Dispose.
        /// Edits left pending by one call are written by whichever SaveChanges comes next.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public PermissionRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // The context is built from the same connection string as the base repository.
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #region Signing

        /// <summary>
        /// Records a decision on one signature and moves the request along its track. Approved is
        /// 0 pending, 1 accepted, 2 refused or 3 returned to the previous step. nextSignId is the
        /// signature that holds the turn afterwards, or 0; the return value is the user whose turn
        /// it is, or 0.
        /// </summary>
        public int SaveSignature(PermissionRequestSignatureModel model, out long nextSignId)
        {
            // A missing config row gives null, and Convert.ToBoolean turns null into false. Any
            // text other than a boolean literal throws FormatException.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            // Single also matches on UserId, so the call throws unless the signature belongs to
            // the user named in the model.
            var signature = _dbContext.WF_PermissionRequestSignature.Single(p => p.PermissionRequestSignatureId == model.PermissionRequestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == signature.PermissionRequestId);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            // Stays an empty, untracked entity unless the ordered branch below loads the next
            // step. relatedUserCode is only set in that branch, and the recursion at the end reads
            // nextSign only when relatedUserCode matches the signer.
            var nextSign = new WF_PermissionRequestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_PermissionRequestSignature.FirstOrDefault(p => p.PermissionRequestId == signature.PermissionRequestId && p.StepNumber == signature.StepNumber - 1);
            // Example: returning the step 3 signature reopens step 2. That row gets Approved 0 and
            // Turn 0, the returner's comment goes into its SignatureCommentInverse, and its id
            // becomes nextSignId. The step 3 row itself gets Turn 2.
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
                nextSignId = previousSign.PermissionRequestSignatureId;
            }
            else
            {
                // On every other path, including a return from step 1, the turn comes from the
                // model unchanged.
                signature.Turn = model.Turn;
            }
            // These fields are written on all paths. A return on step 1 therefore only stores
            // Approved 3 with the model's comment and date.
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(signature).State = EntityState.Modified;

            if (model.Approved == 1)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (_dbContext.WF_PermissionRequestSignature.Count(p => p.PermissionRequestId == signature.PermissionRequestId && p.Turn != 1) > 1)
                {
                    // The count above runs against the database, so this signature still counts
                    // with its stored Turn until the save further down.
                    if (track.IsOrdered)
                    {
                        // First throws when no signature exists at StepNumber + 1. An ordered
                        // track with more than one open row is expected to have the next step.
                        nextSign = _dbContext.WF_PermissionRequestSignature.First(p => p.PermissionRequestId == signature.PermissionRequestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        // The delegation must be active (RowStatusCode not 0), cover the signature
                        // day inclusively after time truncation, and include the PermissionRequest
                        // delegation type.
                        var signatureDay = model.SignatureDate;
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.PermissionRequest));
                        if (delegator != null)
                        {
                            // If DelegatorId has no matching security user, the step stays with
                            // the original next signer.
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        // The next step is reopened for whoever now holds it, possibly the
                        // delegate, and its id goes back through nextSignId.
                        nextSign.Turn = 0;
                        nextSign.UserId = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.PermissionRequestSignatureId;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        // Only an explicit false closes the request on the first approval. An
                        // empty or missing value leaves it open, and non-boolean text throws.
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        // When one user may not sign a request more than once, the decision is
                        // copied to all of that user's other rows on this request, each marked
                        // with Turn 1.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestSignatureId != signature.PermissionRequestSignatureId && p.PermissionRequestId == signature.PermissionRequestId && p.UserId == signature.UserId).ToList())
                            {
                                sameUserSign.SignatureComment = signature.SignatureComment;
                                sameUserSign.Approved = signature.Approved;
                                sameUserSign.SignatureDate = signature.SignatureDate;
                                sameUserSign.SignatureTime = signature.SignatureTime;
                                sameUserSign.SignatureDateHijri = signature.SignatureDateHijri;
                                sameUserSign.Turn = 1;
                                _dbContext.Entry(sameUserSign).State = EntityState.Modified;
                            }
                            // This save must come before the Any query below, which reads the
                            // database. Without it, the copied Turn values would not be seen and
                            // the request would not close.
                            _dbContext.ChangeTracker.DetectChanges();
                            OperationResult += _dbContext.SaveChanges();

                            // The request is approved once no row is left with a Turn other than
                            // 1.
                            if (!_dbContext.WF_PermissionRequestSignature.Any(p => p.PermissionRequestId == signature.PermissionRequestId && p.Turn != 1))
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
                    // With at most one open row, which is this signature, the approval finishes
                    // the request.
                    _dbContext.Entry(request).State = EntityState.Modified;
                }
            }
            else if (model.Approved == 2)
            {
                // A refusal ends the request at once. Decisions 0 and 3 leave DepartmentApproval
                // untouched.
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            _dbContext.ChangeTracker.DetectChanges();
            // Adds to the count from any earlier save in this call.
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
                return SaveSignature(Mapper.Map<WF_PermissionRequestSignature, PermissionRequestSignatureModel>(nextSign), out nextSignId);
            }

            // Returns 0 after refusals, returns, final approvals and every unordered-track case.
            // Otherwise it returns the next step's user, or that user's delegate.
            return relatedUserCode;
        }

        /// <summary>
        /// Signs each listed signature with the decision, date and comment of the given signature
        /// (the automatic approval of overdue signatures). A signature that fails is logged and
        /// the others go on.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // Single throws for an unknown id. The catch below handles it like any other
                    // failure.
                    var requestSignature = _dbContext.WF_PermissionRequestSignature.Single(p => p.PermissionRequestSignatureId == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    // The tracked row is mapped to a model, so SaveSignature finds the same row by
                    // its own UserId and saves these edits along with the decision.
                    SaveSignature(Mapper.Map<WF_PermissionRequestSignature, PermissionRequestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature PermissionRequestSignatureRepository Error", false);
                    // Without this call, the failed item's pending edits would stay in the shared
                    // context and be written by the next item's SaveChanges.
                    _dbContext.UndoChanges();
                }
            }
        }

        /// <summary>
        /// Stores the new signatures of a request (the request of the first one) in place of its stored
        /// signatures, in one save.
        /// </summary>
        public void AddRange(List<PermissionRequestSignatureModel> signatures)
        {
            // Only the first element's request id is used. An empty list throws
            // ArgumentOutOfRangeException.
            var requestId = signatures[0].PermissionRequestId;
            // The deletes and the inserts are written together by the single SaveChanges below.
            _dbContext.WF_PermissionRequestSignature.RemoveRange(_dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestId == requestId));
            var entities = Mapper.Map<List<PermissionRequestSignatureModel>, List<WF_PermissionRequestSignature>>(signatures);
            entities.ForEach(p => p.ChangeDate = DateTime.Now);
            _dbContext.WF_PermissionRequestSignature.AddRange(entities);
            // OperationResult is replaced with the total of removed and inserted rows, not added
            // to.
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Sets the mission place a signer chose on the request.
        /// </summary>
        public void UdatetRequestMissionPlace(long permissionRequestId, int missionPlaceCode)
        {
            // Single throws when the request does not exist.
            var request = _dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == permissionRequestId);
            request.MissionPlaceCode = missionPlaceCode;
            OperationResult = _dbContext.SaveChanges();
        }

        #endregion

        #region Reading

        /// <summary>
        /// The signatures of the user (SrchUserId) whose turn it is or that they took, with their requests,
        /// filtered as the signature screen's search asks; the newest first.
        /// </summary>
        public List<PermissionRequestModel> GetPermissionRequestByUser(RequestSearch searchModel)
        {
            // Only rows whose turn is current or already taken are listed.
            var signatures = _dbContext.WF_PermissionRequestSignature
                .Where(p => p.UserId == searchModel.SrchUserId && (p.Turn == (int)RequestPermitSignatureTurn.CurrentTurn || p.Turn == (int)RequestPermitSignatureTurn.Taken));
            // A quick search skips every filter below, so only the user and turn conditions apply.
            if (!searchModel.IsQuickSearch)
            {
                // A null filter value disables that filter. If all three department flags, or all
                // three signature flags, are false, no row matches.
                signatures = signatures
                    .Where(p => searchModel.SrchMainType == null || p.WF_PermissionRequest.MainType == searchModel.SrchMainType)
                    .Where(p => searchModel.SrchFromDate == null || p.WF_PermissionRequest.AddDate >= searchModel.SrchFromDate)
                    .Where(p => searchModel.SrchToDate == null || p.WF_PermissionRequest.AddDate <= searchModel.SrchToDate)
                    .Where(p => searchModel.SrchEmployeeId == null || p.WF_PermissionRequest.EmployeeId == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.DeptPending && p.WF_PermissionRequest.DepartmentApproval == 0) ||
                                (searchModel.DeptAccepted && p.WF_PermissionRequest.DepartmentApproval == 1) ||
                                (searchModel.DeptRefused && p.WF_PermissionRequest.DepartmentApproval == 2))
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0) ||
                                (searchModel.SignatureAccepted && p.Approved == 1) ||
                                (searchModel.SignatureRefused && p.Approved == 2))
                    .Where(p => searchModel.SrchMasterRequestCode <= 0 || p.PermissionRequestId == searchModel.SrchMasterRequestCode);
            }

            // Chooses between the Arabic name columns and the other name columns in the
            // projection.
            var arabic = LanguageId == Languages.Arabic;
            // The first projection, including the status-name subquery, runs as SQL. ToList then
            // brings the rows into memory, because ToModel is a C# method the query provider
            // cannot translate.
            return signatures.OrderByDescending(p => p.PermissionRequestSignatureId).Select(p => new
            {
                p.PermissionRequestSignatureId,
                Request = p.WF_PermissionRequest,
                EmployeeName = arabic ? p.WF_PermissionRequest.Employee.Arabic_Name : p.WF_PermissionRequest.Employee.Name,
                TimePermissionName = arabic ? p.WF_PermissionRequest.TimePermissionsType.Arabic_Name : p.WF_PermissionRequest.TimePermissionsType.Name,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == p.WF_PermissionRequest.DepartmentApproval)
                    .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault()
            }).ToList().Select(p =>
            {
                var model = PermissionRequestRepository.ToModel(p.Request);
                model.PermissionRequestSignatureId = p.PermissionRequestSignatureId;
                model.EmployeeName = p.EmployeeName;
                model.TimePermissionName = p.TimePermissionName;
                model.DepartmentApprovalName = p.DepartmentApprovalName;
                return model;
            }).ToList();
        }

        /// <summary>
        /// How many of the employee's permission requests (new ones, not refused) fall in the work period of the day;
        /// periods start on startDay of the month.
        /// </summary>
        public int GetPermissionCountPerMonth(int employeeId, int startDay, DateTime date)
        {
            // The helper returns the period start and sends the period end through the out
            // argument.
            var from = CommonFunctions.GetFromToDateByPeriod(date, startDay, out DateTime to);
            from = from.Date;
            // The end is moved to the start of the next day and the test below is exclusive. For
            // example, a period ending on day 25 counts requests up to, but not including, the
            // first moment of day 26.
            to = to.Date.AddDays(1);
            return _dbContext.WF_PermissionRequest.Count(p => p.EmployeeId == employeeId && p.MainType == 0 && p.DepartmentApproval != (int)RequestStatus.Refused
                                                              && p.PermissionsDate >= from && p.PermissionsDate < to);
        }

        /// <summary>
        /// The employee's punch in and out on the day of the permission request, from the attendance of the work
        /// period that holds it (WFStartPeriodTransaction).
        /// </summary>
        public EmployeeWorkMinuteDto GetEmployeeAttendance(int employeeId, DateTime permissionDate, long permissionRequestId)
        {
            // A missing config row falls back to a period start day of 1. A non-numeric value
            // throws FormatException.
            var startDay = Convert.ToInt32(_dbContext.ConfigParameters.Where(p => p.ConfigKey == "WFStartPeriodTransaction").Select(p => p.ConfigValue).FirstOrDefault() ?? "1");
            return new EmployeeRepository(ConnectionString, LanguageId).GetEmployeeWorkMinutes(employeeId, permissionDate, startDay);
        }

        /// <summary>
        /// The signatures of the request in step order.
        /// </summary>
        public List<PermissionRequestSignatureModel> GetAllByPermissionRequest(long id)
        {
            // Steps are returned in ascending order.
            return Mapper.Map<List<WF_PermissionRequestSignature>, List<PermissionRequestSignatureModel>>(
                _dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestId == id).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// Every signature of these requests.
        /// </summary>
        public List<PermissionRequestSignatureModel> GetAllByIdz(List<long> requestIdz)
        {
            // No ordering is applied. An empty id list returns an empty result.
            return Mapper.Map<List<WF_PermissionRequestSignature>, List<PermissionRequestSignatureModel>>(
                _dbContext.WF_PermissionRequestSignature.Where(p => requestIdz.Contains(p.PermissionRequestId)).ToList());
        }

        /// <summary>
        /// The signature with this id, or null.
        /// </summary>
        public PermissionRequestSignatureModel GetById(long signatureId)
        {
            return Mapper.Map<WF_PermissionRequestSignature, PermissionRequestSignatureModel>(
                _dbContext.WF_PermissionRequestSignature.FirstOrDefault(p => p.PermissionRequestSignatureId == signatureId));
        }

        /// <summary>
        /// The requests with these ids, each with its signatures (PermissionRequestSignatures).
        /// </summary>
        public List<PermissionRequestModel> GetListRequestWithSigByRequestIdz(List<long> requestIdz)
        {
            // All signatures are loaded in one query and matched to their requests in memory, so
            // there is no query per request.
            var signatures = GetAllByIdz(requestIdz);
            // ToList comes before the Select because ToModel runs in memory.
            return _dbContext.WF_PermissionRequest.Where(p => requestIdz.Contains(p.PermissionRequestId)).ToList()
                .Select(p =>
                {
                    var request = PermissionRequestRepository.ToModel(p);
                    request.PermissionRequestSignatures = signatures.Where(s => s.PermissionRequestId == p.PermissionRequestId).ToList();
                    return request;
                }).ToList();
        }

        /// <summary>
        /// The signature of step 1 of the request, 0 when it has none.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(long requestId)
        {
            // FirstOrDefault gives 0 when step 1 does not exist.
            return _dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestId == requestId && p.StepNumber == 1)
                .Select(p => p.PermissionRequestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// The step number of the signature, 0 when there is none.
        /// </summary>
        public int GetSignatureStepNumber(long signatureId)
        {
            // 0 also covers an unknown signature id.
            return _dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestSignatureId == signatureId).Select(p => p.StepNumber).FirstOrDefault();
        }

        #endregion

        public void Dispose()
        {
            // Releases the shared context. The repository cannot be used after this call.
            _dbContext.Dispose();
        }
    }
}

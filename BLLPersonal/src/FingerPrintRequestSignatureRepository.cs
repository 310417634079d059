/*
 * Reads and writes the signature rows of fingerprint correction requests through one
 * WorkFlowEntities context per repository, and maps between entities and models with AutoMapper.
 * Reads serve the signature screen: a user's signatures filtered by search, one request with its
 * track name, and lookups by request, step or id. SaveSignature records a decision on a signature.
 * On a return it gives the turn back to the previous step. On an approval in an ordered track it
 * passes the turn to the next step's signer or that signer's delegate. When the request closes it
 * sets the request's DepartmentApproval. AddRange and SaveSignature store their SaveChanges row
 * counts in the shared OperationResult, and AutoApprovedSignature sends a list of signatures
 * through SaveSignature one by one.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Personal
{
    /// <summary>
    /// The signatures of the fingerprint correction requests.
    /// </summary>
    public class FingerPrintRequestSignatureRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Created in the constructor and released only by Dispose. Every method shares it, so
        /// entities tracked or changed by one call are still tracked by the next call until they
        /// are saved or undone.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// The same connection string opens both the base repository and the workflow context.
        /// </summary>
        public FingerPrintRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Replaces the signatures of the request (the one of the first item) with the list.
        /// </summary>
        public void AddRange(List<FingerPrintRequestSignatureModel> lstRequestSignatures)
        {
            // Only the first item's request id is read, so all items are expected to share one
            // request. An empty list throws here before anything is removed.
            long requestId = lstRequestSignatures[0].FingerPrintRequestId;
            // A request id of 0 or less skips the removal and only inserts. A positive id first
            // deletes every stored signature of that request.
            if (requestId > 0)
            {
                // The removal and the insert below are written by the single SaveChanges at the
                // end, so the old rows are replaced in one save.
                _dbContext.WF_FingerPrintRequestSignature.RemoveRange(_dbContext.WF_FingerPrintRequestSignature.Where(x => x.FingerPrintRequestId == requestId).ToList());
            }
            var entities = Mapper.Map<List<FingerPrintRequestSignatureModel>, List<WF_FingerPrintRequestSignature>>(lstRequestSignatures);
            // Every new row gets the server's local time as its ChangeDate, whatever the model
            // carried.
            entities.ForEach(p => p.ChangeDate = DateTime.Now);
            _dbContext.WF_FingerPrintRequestSignature.AddRange(entities);
            // The count includes both the deleted and the inserted rows, e.g. replacing 3
            // signatures with 4 gives 7.
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The signatures of the request in step order.
        /// </summary>
        public List<FingerPrintRequestSignatureModel> GetAllByFingerPrintRequest(long fingerPrintRequestId)
        {
            // Ordering by StepNumber returns the signatures in track order, step 1 first.
            var entities = _dbContext.WF_FingerPrintRequestSignature.Where(p => p.FingerPrintRequestId == fingerPrintRequestId).OrderBy(p => p.StepNumber).ToList();
            return Mapper.Map<List<WF_FingerPrintRequestSignature>, List<FingerPrintRequestSignatureModel>>(entities);
        }

        /// <summary>
        /// The step 1 signature of the request, or 0.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long requestId)
        {
            // FirstOrDefault on the projected long returns 0 when the request has no step 1
            // signature.
            return _dbContext.WF_FingerPrintRequestSignature.Where(p => p.FingerPrintRequestId == requestId && p.StepNumber == 1)
                .Select(p => p.FingerPrintRequestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// The requests the user signs (turn 0 now, or 1 already signed), filtered as the
        /// signature screen searches, newest signature first.
        /// </summary>
        public List<FingerPrintRequestModel> GetFingerPrintRequestByUser(RequestSearch searchModel)
        {
            var result = _dbContext.WF_FingerPrintRequestSignature.AsQueryable();
            // In a full search each WhereIf adds its condition only when its criterion is set. The
            // two Where clauses built from the flags are always applied, so a row passes only if
            // at least one department flag and at least one signature flag match it. For example,
            // with only DeptPending and SignatureAccepted set, a row needs DepartmentApproval 0
            // and Approved 1. SignaturePending also requires the request to be still pending in
            // its department.
            if (!searchModel.IsQuickSearch)
            {
                result = result.WhereIf(searchModel.SrchMainType.HasValue, p => (int?)p.WF_FingerPrintRequest.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchFromDate.HasValue, p => p.WF_FingerPrintRequest.RecordAddDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate.HasValue, p => p.WF_FingerPrintRequest.RecordAddDate <= searchModel.SrchToDate)
                    .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.WF_FingerPrintRequest.EmployeeId == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.DeptPending && p.WF_FingerPrintRequest.DepartmentApproval == 0)
                                || (searchModel.DeptAccepted && p.WF_FingerPrintRequest.DepartmentApproval == 1)
                                || (searchModel.DeptRefused && p.WF_FingerPrintRequest.DepartmentApproval == 2))
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_FingerPrintRequest.DepartmentApproval == 0)
                                || (searchModel.SignatureAccepted && p.Approved == 1)
                                || (searchModel.SignatureRefused && p.Approved == 2))
                    .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                    .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                    .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.FingerPrintRequestId == searchModel.SrchMasterRequestCode);
            }
            else if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // The quick text is also tried as a date, so typing a date can match a request's
                // day.
                DateTime? date = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);
                // A row matches when any of these holds: either employee name contains the text,
                // the employee id equals it exactly, the signature comment contains it, or the
                // request date (time dropped) equals the parsed date.
                result = result.Where(p => p.WF_FingerPrintRequest.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                           || p.WF_FingerPrintRequest.Employee.Name.Contains(searchModel.SrchQuickSearch)
                                           || p.WF_FingerPrintRequest.EmployeeId.ToString() == searchModel.SrchQuickSearch
                                           || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                                           || DbFunctions.TruncateTime(p.WF_FingerPrintRequest.RequestDate) == date);
            }
            // This runs on every path, including a quick search with empty text, where it is the
            // only filter. Turn 2, which SaveSignature sets on a signature that returned the
            // request, is left out.
            result = result.Where(p => (p.Turn == 0 || p.Turn == 1) && p.UserId == searchModel.SrchUserId);

            // The projection runs in the database. The employee and type names follow LanguageId,
            // the type name comes from a subquery per row, a missing request date falls back to
            // RecordAddDate, and rows come back with the highest signature id first.
            return result.Select(p => new FingerPrintRequestModel
            {
                FingerPrintRequestId = p.FingerPrintRequestId,
                FingerPrintRequestSignatureId = p.FingerPrintRequestSignatureId,
                SignatureApprove = (byte)p.Approved,
                EmployeeId = p.WF_FingerPrintRequest.EmployeeId ?? 0,
                EmployeeName = LanguageId == Languages.Arabic ? p.WF_FingerPrintRequest.Employee.Arabic_Name : p.WF_FingerPrintRequest.Employee.Name,
                FingerPrintTypeCode = p.WF_FingerPrintRequest.FingerPrintTypeCode,
                FingerPrintTypeName = _dbContext.WF_FingerPrintType.Where(t => t.FingerPrintTypeCode == p.WF_FingerPrintRequest.FingerPrintTypeCode)
                    .Select(t => LanguageId == Languages.Arabic ? t.Arabic_Name : t.Name).FirstOrDefault(),
                RequestDate = p.WF_FingerPrintRequest.RequestDate ?? p.WF_FingerPrintRequest.RecordAddDate,
                RecordAddDate = p.WF_FingerPrintRequest.RecordAddDate,
                DepartmentApproval = (byte)p.WF_FingerPrintRequest.DepartmentApproval,
                MainType = p.WF_FingerPrintRequest.MainType,
                TrackCode = p.WF_FingerPrintRequest.TrackCode
            }).OrderByDescending(p => p.FingerPrintRequestSignatureId).ToList();
        }

        /// <summary>
        /// The request as the signature screen shows it.
        /// </summary>
        public FingerPrintRequestModel GetFingerPrintRequestById(long fingerPrintRequestId)
        {
            // Single throws when the request does not exist. Include loads the track with it, so
            // the name below needs no second query.
            var entity = _dbContext.WF_FingerPrintRequest.Include(p => p.WF_Track).Single(p => p.FingerPrintRequestId == fingerPrintRequestId);
            var model = Mapper.Map<WF_FingerPrintRequest, FingerPrintRequestModel>(entity);
            // Arabic shows TrackName and every other language shows TrackNameEn.
            model.TrackName = LanguageId == Languages.Arabic ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            return model;
        }

        public FingerPrintRequestSignatureModel GetById(int fingerPrintRequestSignatureId)
        {
            // Single throws when no signature has this id.
            return Mapper.Map<WF_FingerPrintRequestSignature, FingerPrintRequestSignatureModel>(_dbContext.WF_FingerPrintRequestSignature.Single(p => p.FingerPrintRequestSignatureId == fingerPrintRequestSignatureId));
        }

        /// <summary>
        /// All the signatures of the listed requests.
        /// </summary>
        public List<FingerPrintRequestSignatureModel> GetAllByIdz(List<long> fingerPrintRequestIdz)
        {
            // Contains becomes an IN list in the query. An empty id list returns an empty list.
            var entities = _dbContext.WF_FingerPrintRequestSignature.Where(p => fingerPrintRequestIdz.Contains(p.FingerPrintRequestId)).ToList();
            return Mapper.Map<List<WF_FingerPrintRequestSignature>, List<FingerPrintRequestSignatureModel>>(entities);
        }

        /// <summary>
        /// The step of the signature, or 0 when there is none.
        /// </summary>
        public int GetSignatureStepNumber(long signatureId)
        {
            // FirstOrDefault on the projected int gives 0 for an unknown id.
            return _dbContext.WF_FingerPrintRequestSignature.Where(p => p.FingerPrintRequestSignatureId == signatureId).Select(p => p.StepNumber).FirstOrDefault();
        }

        #region Signing

        /// <summary>
        /// Records a decision on one signature and moves the request along its track. Approved is
        /// 0 pending, 1 accepted, 2 refused or 3 returned to the previous step. nextSignId is the
        /// signature that holds the turn afterwards, or 0; the return value is the user whose turn
        /// it is, or 0.
        /// </summary>
        public int SaveSignature(FingerPrintRequestSignatureModel model, out long nextSignId)
        {
            // Convert.ToBoolean reads a missing key (null) as false. Text other than True or False
            // throws.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            // The id must belong to model.UserId as well. Otherwise Single throws and nothing is
            // changed.
            var signature = _dbContext.WF_FingerPrintRequestSignature.Single(p => p.FingerPrintRequestSignatureId == model.FingerPrintRequestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_FingerPrintRequest.Single(p => p.FingerPrintRequestId == signature.FingerPrintRequestId);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            // Starts as an empty, untracked row. It is replaced only in the ordered approval
            // branch and is read again by the same-user check after the save.
            var nextSign = new WF_FingerPrintRequestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_FingerPrintRequestSignature.FirstOrDefault(p => p.FingerPrintRequestId == signature.FingerPrintRequestId && p.StepNumber == signature.StepNumber - 1);
            // A return on step 1 finds no previous row and falls to the else branch, which stores
            // the model's Turn.
            if (model.Approved == 3 && previousSign != null)
            {
                previousSign.SignatureCommentInverse = model.SignatureComment;
                previousSign.Turn = 0;
                previousSign.Approved = 0;
                previousSign.SignatureDate = model.SignatureDate;
                previousSign.SignatureDateHijri = model.SignatureDateHijri;
                previousSign.SignatureTime = model.SignatureTime;
                // Turn 2 marks this signature as handed back, and GetFingerPrintRequestByUser
                // leaves such rows out.
                signature.Turn = 2;
                _dbContext.Entry(previousSign).State = EntityState.Modified;
                // relatedUserCode stays 0 here, so a return gives back 0 as the user while
                // nextSignId names the previous signature.
                nextSignId = previousSign.FingerPrintRequestSignatureId;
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
            _dbContext.Entry(signature).State = EntityState.Modified;

            if (model.Approved == 1)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (_dbContext.WF_FingerPrintRequestSignature.Count(p => p.FingerPrintRequestId == signature.FingerPrintRequestId && p.Turn != 1) > 1)
                {
                    if (track.IsOrdered)
                    {
                        // First throws when no signature exists for the next step.
                        nextSign = _dbContext.WF_FingerPrintRequestSignature.First(p => p.FingerPrintRequestId == signature.FingerPrintRequestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        // A delegation counts only when RowStatusCode is not 0, its dates cover
                        // the signature day with the time dropped, and it has a fingerprint
                        // detail. If the delegator's employee has no user, the original signer
                        // keeps the step.
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.FingerPrint));
                        if (delegator != null)
                        {
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        // The next row gets the turn with a fresh pending decision. Its stored
                        // UserId is overwritten, so a delegate replaces the original signer on
                        // that row.
                        nextSign.Turn = 0;
                        nextSign.UserId = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.FingerPrintRequestSignatureId;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        // Only an explicit false closes the request on this approval. A missing or
                        // empty value, or True, leaves it open.
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        // The same user's other signatures on this request get the same decision
                        // and Turn 1. They are saved at once, and that save also writes this
                        // signature's changes.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_FingerPrintRequestSignature.Where(p => p.FingerPrintRequestSignatureId != signature.FingerPrintRequestSignatureId && p.FingerPrintRequestId == signature.FingerPrintRequestId && p.UserId == signature.UserId).ToList())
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
                            OperationResult += _dbContext.SaveChanges();

                            // The database is queried again after that save. If no signature is
                            // left unsigned, the request is approved.
                            if (!_dbContext.WF_FingerPrintRequestSignature.Any(p => p.FingerPrintRequestId == signature.FingerPrintRequestId && p.Turn != 1))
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
                // A refusal closes the request as refused in both ordered and unordered tracks.
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            _dbContext.ChangeTracker.DetectChanges();
            // One save writes the decision, any handover of the turn and the request's status
            // together.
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
                // The recursive call loads the row with Single, which returns this same tracked
                // entity with the values just set.
                return SaveSignature(Mapper.Map<WF_FingerPrintRequestSignature, FingerPrintRequestSignatureModel>(nextSign), out nextSignId);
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
            // Each signature is handled on its own. A failure on one does not stop the rest.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // An unknown id throws here and goes to the log below.
                    var requestSignature = _dbContext.WF_FingerPrintRequestSignature.Single(p => p.FingerPrintRequestSignatureId == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    // The returned user and the next signature id are dropped, so no one is
                    // notified from here.
                    SaveSignature(Mapper.Map<WF_FingerPrintRequestSignature, FingerPrintRequestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature FingerPrintRequestSignatureRepository Error", false);
                    // The context is shared by every iteration, so pending edits from the failed
                    // attempt are undone before the next signature's save. Anything SaveSignature
                    // already saved stays written.
                    _dbContext.UndoChanges();
                }
            }
        }

        #endregion

        public void Dispose()
        {
            // After this the repository cannot reach the database.
            _dbContext.Dispose();
        }
    }
}

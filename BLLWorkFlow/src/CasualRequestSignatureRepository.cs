/*
 * Applies a signer's decision to a casual request and moves the request along its workflow track.
 * SaveSignature updates the signature and hands a return back to the previous step. On approval it
 * either passes the turn to the next ordered step, possibly to a delegator's user, or, in an
 * unordered track, may close the request. It sets DepartmentApproval when the request is finished
 * or refused. When the same user also holds the next ordered step, SaveSignature calls itself to
 * sign that step too. AutoApprovedSignature feeds stored signatures through SaveSignature one at a
 * time, logging any that fail.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the casual requests.
    /// </summary>
    public class CasualRequestSignatureRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CasualRequestSignatureRepository(string connectionString, Languages language)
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
        public int SaveSignature(CasualRequestSignatureModel model, out long nextSignId)
        {
            // The setting is stored as text. A missing key gives null, which Convert.ToBoolean
            // turns into false; text other than a boolean value throws FormatException.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            // Single throws unless exactly one signature matches both the code and model.UserCode.
            // The request and track lookups that follow also throw when their rows are missing.
            var signature = _dbContext.WF_CasualRequestSignature.Single(p => p.CasualRequestSignatureCode == model.CasualRequestSignatureCode && p.UserCode == model.UserCode);
            var request = _dbContext.WF_CasualRequest.Single(p => p.CasualRequestCode == signature.CasualRequestCode);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            // An unattached placeholder; it is replaced only in the ordered-approval branch below.
            var nextSign = new WF_CasualRequestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_CasualRequestSignature.FirstOrDefault(p => p.CasualRequestCode == signature.CasualRequestCode && p.StepNumber == signature.StepNumber - 1);
            // The previous step is reopened (Turn 0, Approved 0) and stamped with the return's
            // date, time and comment in SignatureCommentInverse. Its id becomes nextSignId, and
            // the returning signature is parked at Turn 2. Example: a return on step 3 reopens
            // step 2.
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
                nextSignId = previousSign.CasualRequestSignatureCode;
            }
            else
            {
                // Outside a return, the caller's Turn is stored as given; the recursive call below
                // passes 1.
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
                if (_dbContext.WF_CasualRequestSignature.Count(p => p.CasualRequestCode == signature.CasualRequestCode && p.Turn != 1) > 1)
                {
                    // In an ordered track, the step numbered one higher must exist, because First
                    // throws otherwise.
                    if (track.IsOrdered)
                    {
                        nextSign = _dbContext.WF_CasualRequestSignature.First(p => p.CasualRequestCode == signature.CasualRequestCode && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserCode;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        // TruncateTime drops the time of day, so a delegation matches when the
                        // signing day falls within FromDate..ToDate inclusive. Delegations with
                        // RowStatusCode 0 are ignored.
                        var signatureDay = model.SignatureDate;
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.CasualRequest));
                        if (delegator != null)
                        {
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            // If no user exists for the delegator, the step stays with the next
                            // signer.
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        // The next step is reopened and its UserCode may be overwritten with the
                        // delegator's user, which is also the value returned to the caller.
                        nextSign.Turn = 0;
                        nextSign.UserCode = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.CasualRequestSignatureCode;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        // A missing or empty setting leaves the request open here; only an
                        // explicit false value closes it on this first approval.
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        // When one user may not sign several signatures of the same request, this
                        // user's other signatures get the same decision and are marked Turn 1.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_CasualRequestSignature.Where(p => p.CasualRequestSignatureCode != signature.CasualRequestSignatureCode && p.CasualRequestCode == signature.CasualRequestCode && p.UserCode == signature.UserCode).ToList())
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
                            // Saved before the Any check because that check queries the database,
                            // which would not yet see the edits made above.
                            OperationResult += _dbContext.SaveChanges();

                            // If no unfinished signature remains after the edits above, the
                            // request closes as approved.
                            if (!_dbContext.WF_CasualRequestSignature.Any(p => p.CasualRequestCode == signature.CasualRequestCode && p.Turn != 1))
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
                // A refusal closes the request as refused at any step. Pending (0) and return (3)
                // leave DepartmentApproval as it was.
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            _dbContext.ChangeTracker.DetectChanges();
            // OperationResult adds up the affected-row counts of every save, including those made
            // by recursive calls.
            OperationResult += _dbContext.SaveChanges();

            // The same user holding the next ordered step signs it with the same decision.
            if (track.IsOrdered && relatedUserCode == signature.UserCode && !allowDoMultiSignatureForSameRequest)
            {
                // nextSign is copied with this decision and passed back in as a new model. The
                // chain repeats while one user holds consecutive ordered steps, and the deepest
                // call's return value is what the caller gets.
                nextSign.SignatureComment = signature.SignatureComment;
                nextSign.Approved = signature.Approved;
                nextSign.SignatureDate = signature.SignatureDate;
                nextSign.SignatureTime = signature.SignatureTime;
                nextSign.SignatureDateHijri = signature.SignatureDateHijri;
                nextSign.Turn = 1;
                return SaveSignature(Mapper.Map<WF_CasualRequestSignature, CasualRequestSignatureModel>(nextSign), out nextSignId);
            }

            // 0 when the request was refused, returned, closed, or approved in an unordered track.
            return relatedUserCode;
        }

        /// <summary>
        /// Signs each listed signature with the decision, date and comment of the given signature
        /// (the automatic approval of overdue signatures). A signature that fails is logged and
        /// the others go on.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each id is handled on its own, so one failure does not stop the remaining ids.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var requestSignature = _dbContext.WF_CasualRequestSignature.Single(p => p.CasualRequestSignatureCode == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    // The loaded entity is edited and then mapped back into a model, so it takes
                    // the same path as a manual signature, including turn handover and request
                    // closing.
                    SaveSignature(Mapper.Map<WF_CasualRequestSignature, CasualRequestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    // The full exception text is logged under the Error category before the loop
                    // moves on.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature CasualRequestSignatureRepository Error", false);
                    _dbContext.UndoChanges();
                }
            }
        }

        #endregion

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

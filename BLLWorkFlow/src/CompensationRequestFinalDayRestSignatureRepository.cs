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
    /// The final approval signatures of the compensation requests for a day of rest.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CompensationRequestFinalDayRestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a compensation request waiting for its final approval runs on the track as
        /// its final approval track.
        /// </summary>
        public bool CheckHaveFinalApprovalForCompensationRequestByTrackId(int trackId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRest.Any(p => p.FinalApprovalTrackCode == trackId && p.FinalApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The final approval signatures of these requests.
        /// </summary>
        public List<CompensationRequestFinalDayRestSignatureModel> GetAllFinalByRequestIdz(List<long> requestIdz)
        {
            return Mapper.Map<List<WF_CompensationRequestFinalDayRestSignature>, List<CompensationRequestFinalDayRestSignatureModel>>(
                _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => requestIdz.Contains(p.CompensationRequestForADayOfRestId)).ToList());
        }

        /// <summary>
        /// The final approval signature of step 1 of the request, 0 when it has none.
        /// </summary>
        public int GetFinalSignatureIdForNotificationFirstSign(long requestId)
        {
            return _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestId && p.StepNumber == 1)
                .Select(p => p.CompensationRequestFinalDayRestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// The final approval signature with this id, or null.
        /// </summary>
        public CompensationRequestFinalDayRestSignatureModel GetById(int signatureId)
        {
            return Mapper.Map<WF_CompensationRequestFinalDayRestSignature, CompensationRequestFinalDayRestSignatureModel>(
                _dbContext.WF_CompensationRequestFinalDayRestSignature.FirstOrDefault(p => p.CompensationRequestFinalDayRestSignatureId == signatureId));
        }

        /// <summary>
        /// The step number of the final approval signature, 0 when there is none.
        /// </summary>
        public int GetSignatureStepNumber(long signatureId)
        {
            return _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestFinalDayRestSignatureId == signatureId).Select(p => p.StepNumber).FirstOrDefault();
        }

        /// <summary>
        /// True once any final approval step of the request has been signed.
        /// </summary>
        public bool CheckHaveAnySignatureDone(long requestId)
        {
            return _dbContext.WF_CompensationRequestFinalDayRestSignature.Any(p => p.CompensationRequestForADayOfRestId == requestId && p.Turn == (int)RequestPermitSignatureTurn.Taken);
        }

        /// <summary>
        /// The last signed final approval signature of the request, 0 when none is signed.
        /// </summary>
        public long GetCodeSignatureDone(long requestId)
        {
            return _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestId && p.Turn == (int)RequestPermitSignatureTurn.Taken)
                .OrderByDescending(p => p.CompensationRequestFinalDayRestSignatureId).Select(p => p.CompensationRequestFinalDayRestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// The final approval signatures of the user (SrchUserId) whose turn it is or that they took,
        /// filtered as the signature screen's search asks; the newest first.
        /// </summary>
        public List<CompensationRequestFinalDayRestSignatureModel> GetCompensationRequestFinalsByUser(RequestSearch searchModel)
        {
            var signatures = _dbContext.WF_CompensationRequestFinalDayRestSignature
                .Where(p => p.UserId == searchModel.SrchUserId && (p.Turn == (int)RequestPermitSignatureTurn.CurrentTurn || p.Turn == (int)RequestPermitSignatureTurn.Taken));
            if (!searchModel.IsQuickSearch)
            {
                signatures = signatures
                    .Where(p => searchModel.SrchMainType == null || p.WF_CompensationRequestForADayOfRest.MainType == searchModel.SrchMainType)
                    .Where(p => searchModel.SrchFromDate == null || p.WF_CompensationRequestForADayOfRest.RecordAddDate >= searchModel.SrchFromDate)
                    .Where(p => searchModel.SrchToDate == null || p.WF_CompensationRequestForADayOfRest.RecordAddDate <= searchModel.SrchToDate)
                    .Where(p => searchModel.SrchEmployeeId == null || p.WF_CompensationRequestForADayOfRest.EmployeeCode == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.SignaturePending && p.Approved == 0) ||
                                (searchModel.SignatureAccepted && p.Approved == 1) ||
                                (searchModel.SignatureRefused && p.Approved == 2))
                    .Where(p => searchModel.SrchMasterRequestCode <= 0 || p.CompensationRequestForADayOfRestId == searchModel.SrchMasterRequestCode);
            }

            return Mapper.Map<List<WF_CompensationRequestFinalDayRestSignature>, List<CompensationRequestFinalDayRestSignatureModel>>(
                signatures.OrderByDescending(p => p.CompensationRequestFinalDayRestSignatureId).ToList());
        }

        /// <summary>
        /// The signed final approval signature of the step before this one on the same request, or null.
        /// </summary>
        public CompensationRequestFinalDayRestSignatureModel GetCompensationRequestFinalSignaturePrevious(int signatureId)
        {
            var signature = _dbContext.WF_CompensationRequestFinalDayRestSignature.Single(p => p.CompensationRequestFinalDayRestSignatureId == signatureId);
            return Mapper.Map<WF_CompensationRequestFinalDayRestSignature, CompensationRequestFinalDayRestSignatureModel>(
                _dbContext.WF_CompensationRequestFinalDayRestSignature
                    .Where(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.StepNumber < signature.StepNumber && p.Turn == (int)RequestPermitSignatureTurn.Taken)
                    .OrderByDescending(p => p.StepNumber).FirstOrDefault());
        }

        /// <summary>
        /// Records a final approval decision with the compensation it comes to after its factors, and moves
        /// the request along its final approval track. Approved is 0 pending, 1 accepted, 2 refused or 3
        /// returned to the previous step. nextSignId is the signature that holds the turn afterwards, or 0;
        /// the return value is the user whose turn it is, or 0.
        /// </summary>
        public int SaveSignature(CompensationRequestFinalDayRestSignatureModel model, out long nextSignId)
        {
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            var signature = _dbContext.WF_CompensationRequestFinalDayRestSignature.Single(p => p.CompensationRequestFinalDayRestSignatureId == model.CompensationRequestFinalDayRestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.FinalApprovalTrackCode);
            var nextSign = new WF_CompensationRequestFinalDayRestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only recorded.
            var previousSign = _dbContext.WF_CompensationRequestFinalDayRestSignature.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.StepNumber == signature.StepNumber - 1);
            if (model.Approved == 3 && previousSign != null)
            {
                previousSign.Turn = 0;
                previousSign.Approved = 0;
                signature.Turn = 2;
                _dbContext.Entry(previousSign).State = EntityState.Modified;
                nextSignId = previousSign.CompensationRequestFinalDayRestSignatureId;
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
            signature.CompensationDayAfterFactor = model.CompensationDayAfterFactor;
            signature.CompensationBalanceAfterFactor = model.CompensationBalanceAfterFactor;
            signature.CompensationMoneyAfterFactor = model.CompensationMoneyAfterFactor;
            signature.CompensationOverTimeAfterFactor = model.CompensationOverTimeAfterFactor;
            _dbContext.Entry(signature).State = EntityState.Modified;

            if (model.Approved == 1)
            {
                // More than one unfinished signature (this one included) means the request goes on.
                if (_dbContext.WF_CompensationRequestFinalDayRestSignature.Count(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.Turn != 1) > 1)
                {
                    if (track.IsOrdered)
                    {
                        nextSign = _dbContext.WF_CompensationRequestFinalDayRestSignature.First(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.CompensationRequestFinalDayRestRequest));
                        if (delegator != null)
                        {
                            var delegatorUser = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (delegatorUser != null)
                                relatedUserCode = delegatorUser.SecurityUserCode;
                        }

                        nextSign.Turn = 0;
                        nextSign.UserId = relatedUserCode;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        nextSignId = nextSign.CompensationRequestFinalDayRestSignatureId;
                    }
                    else
                    {
                        // In an unordered track the first approval closes the request unless every
                        // user must approve (WFAllUserMustApprove).
                        var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        {
                            request.FinalApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }

                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_CompensationRequestFinalDayRestSignature.Where(p => p.CompensationRequestFinalDayRestSignatureId != signature.CompensationRequestFinalDayRestSignatureId && p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.UserId == signature.UserId).ToList())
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

                            if (!_dbContext.WF_CompensationRequestFinalDayRestSignature.Any(p => p.CompensationRequestForADayOfRestId == signature.CompensationRequestForADayOfRestId && p.Turn != 1))
                            {
                                request.FinalApproval = 1;
                                _dbContext.Entry(request).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // The last open signature closes the request as approved.
                    request.FinalApproval = 1;
                    _dbContext.Entry(request).State = EntityState.Modified;
                }
            }
            else if (model.Approved == 2)
            {
                request.FinalApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();

            // The same user holding the next ordered step signs it with the same decision.
            if (track.IsOrdered && relatedUserCode == signature.UserId && !allowDoMultiSignatureForSameRequest)
            {
                var nextModel = Mapper.Map<WF_CompensationRequestFinalDayRestSignature, CompensationRequestFinalDayRestSignatureModel>(nextSign);
                nextModel.SignatureComment = signature.SignatureComment;
                nextModel.Approved = (byte)signature.Approved;
                nextModel.SignatureDate = signature.SignatureDate;
                nextModel.SignatureTime = signature.SignatureTime;
                nextModel.SignatureDateHijri = signature.SignatureDateHijri;
                nextModel.Turn = 1;
                nextModel.CompensationDayAfterFactor = signature.CompensationDayAfterFactor;
                nextModel.CompensationBalanceAfterFactor = signature.CompensationBalanceAfterFactor;
                nextModel.CompensationMoneyAfterFactor = signature.CompensationMoneyAfterFactor;
                nextModel.CompensationOverTimeAfterFactor = signature.CompensationOverTimeAfterFactor;
                return SaveSignature(nextModel, out nextSignId);
            }

            return relatedUserCode;
        }

        /// <summary>
        /// Writes the cost center the final signature gave into its request; a signature that gives none leaves it.
        /// </summary>
        public int UpdateCostCenterInRequest(CompensationRequestFinalDayRestSignatureModel model)
        {
            if (model.CostCenter == null)
                return 0;
            var request = _dbContext.WF_CompensationRequestForADayOfRest.Single(p => p.CompensationRequestForADayOfRestId == model.CompensationRequestForADayOfRestId);
            request.CostCenter = model.CostCenter;
            _dbContext.Entry(request).State = EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Base.Strutcts;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the vacation requests.
    /// </summary>
    public class CombinedVacationsRequestSignatureRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CombinedVacationsRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #region Signing

        /// <summary>
        /// Records a decision on one signature and moves the request along its track. Approved is
        /// 0 pending, 1 accepted, 2 refused or 3 returned to the previous step. nextSignId is the
        /// signature that holds the turn afterwards, or 0; the return value holds the user whose turn
        /// it is, empty when none.
        /// </summary>
        public List<int> SaveSignature(CombinedVacationsRequestSignatureModel model, out long nextSignId)
        {
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            nextSignId = 0;

            var signature = _dbContext.WF_VacationRequestSignature.Single(p => p.VacationRequestSignatureId == model.VacationRequestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == signature.VacationRequestId);
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);
            var nextSign = new WF_VacationRequestSignature();

            // A return (3) hands the request back to the previous step; on step 1 it is only
            // recorded.
            var previousSign = _dbContext.WF_VacationRequestSignature.FirstOrDefault(p => p.VacationRequestId == signature.VacationRequestId && p.StepNumber == signature.StepNumber - 1);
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
                nextSignId = previousSign.VacationRequestSignatureId;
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
                if (_dbContext.WF_VacationRequestSignature.Count(p => p.VacationRequestId == signature.VacationRequestId && p.Turn != 1) > 1)
                {
                    if (track.IsOrdered)
                    {
                        nextSign = _dbContext.WF_VacationRequestSignature.First(p => p.VacationRequestId == signature.VacationRequestId && p.StepNumber == signature.StepNumber + 1);
                        relatedUserCode = nextSign.UserId;

                        // The next signer's active delegation for this request type takes the step.
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var signatureDay = model.SignatureDate;
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                            .FirstOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(signatureDay) >= w.FromDate && DbFunctions.TruncateTime(signatureDay) <= w.ToDate
                                                 && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == (int)RequestsTypes.VacationRequest));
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
                        nextSignId = nextSign.VacationRequestSignatureId;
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

                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            foreach (var sameUserSign in _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestSignatureId != signature.VacationRequestSignatureId && p.VacationRequestId == signature.VacationRequestId && p.UserId == signature.UserId).ToList())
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

                            if (!_dbContext.WF_VacationRequestSignature.Any(p => p.VacationRequestId == signature.VacationRequestId && p.Turn != 1))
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
                return SaveSignature(Mapper.Map<WF_VacationRequestSignature, CombinedVacationsRequestSignatureModel>(nextSign), out nextSignId);
            }

            return relatedUserCode == 0 ? new List<int>() : new List<int> { relatedUserCode };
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
                    var requestSignature = _dbContext.WF_VacationRequestSignature.Single(p => p.VacationRequestSignatureId == signatureId);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;
                    SaveSignature(Mapper.Map<WF_VacationRequestSignature, CombinedVacationsRequestSignatureModel>(requestSignature), out _);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature CombinedVacationsRequestSignatureRepository Error", false);
                    _dbContext.UndoChanges();
                }
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// The signature with this id, with its step, the unit number of its request and whether the
        /// disclaimer track is to be added; null when not found.
        /// </summary>
        public CombinedVacationsRequestSignatureModel GetById(long id)
        {
            return Mapper.Map<WF_VacationRequestSignature, CombinedVacationsRequestSignatureModel>(
                _dbContext.WF_VacationRequestSignature.Include(p => p.WF_VacationRequest).SingleOrDefault(p => p.VacationRequestSignatureId == id));
        }

        /// <summary>
        /// The step number of the signature, 0 when not found.
        /// </summary>
        public int GetSignatureStepNumber(long signatureId)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestSignatureId == signatureId).Select(p => p.StepNumber).SingleOrDefault();
        }

        /// <summary>
        /// The signatures of the requests of the unit number, in step order.
        /// </summary>
        public List<CombinedVacationsRequestSignatureModel> GetAll(double unitNumber)
        {
            var unit = (int)unitNumber;
            return Mapper.Map<List<WF_VacationRequestSignature>, List<CombinedVacationsRequestSignatureModel>>(
                _dbContext.WF_VacationRequestSignature.Include(p => p.WF_VacationRequest).Where(p => p.WF_VacationRequest.UnitNumber == unit).OrderBy(p => p.StepNumber).ToList());
        }

        /// <summary>
        /// The signatures of the requests of all the unit numbers.
        /// </summary>
        public List<CombinedVacationsRequestSignatureModel> GetAllByListUnitNumber(List<double> unitNumbers)
        {
            var units = unitNumbers.Select(p => (int)p).ToList();
            return Mapper.Map<List<WF_VacationRequestSignature>, List<CombinedVacationsRequestSignatureModel>>(
                _dbContext.WF_VacationRequestSignature.Include(p => p.WF_VacationRequest).Where(p => units.Contains(p.WF_VacationRequest.UnitNumber)).ToList());
        }

        /// <summary>
        /// The combined request that holds the vacation row with this id (CombinedVacationsRequestRepository.GetBylongId
        /// of its unit number); null when not found.
        /// </summary>
        public CombinedVacationsRequestModel GetVacationRequestById(long vacationRequestId)
        {
            var unitNumber = _dbContext.WF_VacationRequest.Where(p => p.VacationRequestId == vacationRequestId).Select(p => (int?)p.UnitNumber).SingleOrDefault();
            if (unitNumber == null)
                return null;
            using (var requestRepository = new CombinedVacationsRequestRepository(ConnectionString, LanguageId))
                return requestRepository.GetBylongId(unitNumber.Value);
        }

        /// <summary>
        /// The signature lines of the user's turn (Turn 0 or 1) that the search selects, one a
        /// vacation row, as the signature screen lists them.
        /// </summary>
        public List<CombinedVacationsRequestModel> GetVacationRequestByUser(RequestSearch searchModel)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserId == searchModel.SrchUserId)
                .Where(p => !searchModel.SrchMainType.HasValue || p.WF_VacationRequest.MainType == searchModel.SrchMainType)
                .Where(p => !searchModel.SrchFromDate.HasValue || p.WF_VacationRequest.AddDate >= searchModel.SrchFromDate)
                .Where(p => !searchModel.SrchToDate.HasValue || p.WF_VacationRequest.AddDate <= searchModel.SrchToDate)
                .Where(p => !searchModel.SrchEmployeeId.HasValue || p.WF_VacationRequest.EmployeeId == searchModel.SrchEmployeeId)
                .Where(p => String.IsNullOrEmpty(searchModel.SrchDepartment) || p.WF_VacationRequest.Employee.SectionCode == searchModel.SrchDepartment)
                .Where(p => (searchModel.DeptPending && p.WF_VacationRequest.DepartmentApproval == 0)
                            || (searchModel.DeptAccepted && p.WF_VacationRequest.DepartmentApproval == 1)
                            || (searchModel.DeptRefused && p.WF_VacationRequest.DepartmentApproval == 2))
                .Select(p => new CombinedVacationsRequestModel
                {
                    VacationRequestId = p.VacationRequestId,
                    VacationRequestSignatureId = p.VacationRequestSignatureId,
                    UnitNumber = p.WF_VacationRequest.UnitNumber,
                    EmployeeId = p.WF_VacationRequest.EmployeeId,
                    EmployeeName = LanguageId == Languages.Arabic ? p.WF_VacationRequest.Employee.Arabic_Name : p.WF_VacationRequest.Employee.Name,
                    VacationTypeName = LanguageId == Languages.Arabic ? p.WF_VacationRequest.VacationType.Arabic_Name : p.WF_VacationRequest.VacationType.Name,
                    FromDate = p.WF_VacationRequest.FromDate,
                    ToDate = p.WF_VacationRequest.ToDate,
                    DaysCount = p.WF_VacationRequest.DaysCount,
                    DepartmentApproval = (byte)p.WF_VacationRequest.DepartmentApproval,
                    HRApproval = p.WF_VacationRequest.HRApproval,
                    AddDate = p.WF_VacationRequest.AddDate,
                    MainType = p.WF_VacationRequest.MainType,
                    HaveAnyApproval = p.Approved != 0
                }).ToList();
        }

        #endregion

        #region Request signatures

        /// <summary>
        /// The signatures of the combined request with this id (its unit number), in step order (GetAll).
        /// </summary>
        public List<CombinedVacationsRequestSignatureModel> GetAllByVacationRequest(long id)
        {
            return GetAll(id);
        }

        /// <summary>
        /// The user of the first step of the combined request (its unit number), 0 when it has no signatures.
        /// </summary>
        public int GetUserCodeForFirstSign(long unitNumber)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.WF_VacationRequest.UnitNumber == unitNumber).OrderBy(p => p.StepNumber)
                .Select(p => p.UserId).FirstOrDefault();
        }

        /// <summary>
        /// The first signature of the vacation row, the one a new request's notification opens; 0 when none.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long vacationRequestId)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestId == vacationRequestId).OrderBy(p => p.StepNumber)
                .Select(p => p.VacationRequestSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// Makes the signatures of the request's track on its vacation row (model.VacationRequestId): one a
        /// step whose holder is found and active (a missing or inactive holder of a skippable step is
        /// passed, of another step fails with errorMessage). In an ordered track only the first step
        /// has the turn, the others wait; in an unordered one every step has it. The users holding the turn
        /// go to lstMailAddresses and userIdz. On an edit (isAdd false) the unsigned signatures of the
        /// request's unit are made anew.
        /// </summary>
        public bool SaveRequestSignatures(CombinedVacationsRequestModel model, bool isAdd, bool foundEmployees, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            return SaveTrackSignatures(model, isAdd, 1, ref errorMessage, ref lstMailAddresses, ref userIdz);
        }

        /// <summary>
        /// As SaveRequestSignatures, with the replacement employee signing first: a step 0 signature of
        /// the replacement employee's user holds the turn and every step of the track waits for it.
        /// </summary>
        public bool SaveReplacementEmployee(CombinedVacationsRequestModel model, bool isAdd, bool foundEmployees, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var replacement = new EmployeeRepository(ConnectionString, LanguageId).GetEmpMiniInfo(model.ReplacementEmployeeCode);
            if (replacement == null || replacement.UserId == 0)
            {
                errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, model.RepacementName);
                return false;
            }
            if (!SaveTrackSignatures(model, isAdd, 0, ref errorMessage, ref lstMailAddresses, ref userIdz))
                return false;
            _dbContext.WF_VacationRequestSignature.Add(new WF_VacationRequestSignature
            {
                VacationRequestId = model.VacationRequestId.GetValueOrDefault(),
                UserId = replacement.UserId,
                StepNumber = 0,
                Turn = (int)ApprovalTurn.Pending,
                Approved = 0,
                ChangeDate = model.AddDate,
                ChangedBy = model.AddBy
            });
            OperationResult += _dbContext.SaveChanges();
            lstMailAddresses.Add(replacement);
            userIdz.Add(replacement.UserId);
            return true;
        }

        // The track signatures; the step numbered firstTurnStep holds the turn in an ordered track (0: none).
        private bool SaveTrackSignatures(CombinedVacationsRequestModel model, bool isAdd, int firstTurnStep, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                TrackModel track = new TrackRepository(ConnectionString, LanguageId).GetById(model.TrackCode);
                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
                if (!isAdd)
                {
                    var unitNumber = (int)model.UnitNumber;
                    _dbContext.WF_VacationRequestSignature.RemoveRange(_dbContext.WF_VacationRequestSignature.Where(p => p.WF_VacationRequest.UnitNumber == unitNumber && p.Approved == 0));
                }

                int stepNumber = 0;
                foreach (var trackDetail in track.WF_TrackDetail.OrderBy(p => p.StepNumber))
                {
                    EmployeeModel employee = employeeRepository.GetEmployeeByUserType(model.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);
                    if (employee == null || employee.UserId == 0 || employee.Active == (int)ConfigureTrueOrFalse.False)
                    {
                        if (trackDetail.Skippable)
                            continue;
                        errorMessage = employee == null || employee.UserId == 0
                            ? String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName)
                            : String.Format(ValidationMessageRes.MsgUserNotActive, employee.UserId, trackDetail.UserTypeName);
                        return false;
                    }

                    stepNumber++;
                    bool hasTurn = !track.IsOrdered ? firstTurnStep != 0 : stepNumber == firstTurnStep;
                    if (hasTurn)
                    {
                        lstMailAddresses.Add(employee);
                        userIdz.Add(employee.UserId);
                    }
                    _dbContext.WF_VacationRequestSignature.Add(new WF_VacationRequestSignature
                    {
                        VacationRequestId = model.VacationRequestId.GetValueOrDefault(),
                        UserId = employee.UserId,
                        StepNumber = stepNumber,
                        Turn = hasTurn ? (int)ApprovalTurn.Pending : (int)ApprovalTurn.Interrupt,
                        Approved = 0,
                        ChangeDate = model.AddDate,
                        ChangedBy = model.AddBy
                    });
                }
                OperationResult += _dbContext.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Request Signatures Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        #endregion

        #region Disclaimer and approval

        /// <summary>
        /// Puts the disclaimer track on the vacation rows of the signature's request.
        /// </summary>
        public void UpdateDecimilarTrack(CombinedVacationsRequestSignatureModel model, int disclaimerTrackCode)
        {
            var unitNumber = _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestSignatureId == model.VacationRequestSignatureId).Select(p => p.WF_VacationRequest.UnitNumber).Single();
            foreach (var request in _dbContext.WF_VacationRequest.Where(p => p.UnitNumber == unitNumber).ToList())
            {
                request.DisclaimerTrackCode = disclaimerTrackCode;
                _dbContext.Entry(request).State = EntityState.Modified;
            }
            OperationResult += _dbContext.SaveChanges();
        }

        /// <summary>
        /// The disclaimer signatures of the vacation request (its unit number is the disclaimer's
        /// request code) from its disclaimer track, as a resignation's are made.
        /// </summary>
        public bool SaveDisclaimerRequestSignatures(CombinedVacationsRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var resignationSignatureRepository = new ResignationRequestSignatureRepository(ConnectionString, LanguageId);
            return resignationSignatureRepository.SaveDisclaimerRequestSignatures(model.DisclaimerTrackCode, model.EmployeeId, model.AddDate, (int)model.UnitNumber, RequestType.CombinedVacationRequest,
                isAdd, ref errorMessage, ref lstMailAddresses, ref userIdz);
        }

        /// <summary>
        /// Gives every vacation row of the signed request's unit the department approval that the
        /// signature left on the signed row.
        /// </summary>
        public void UdatetApprovalRequest(CombinedVacationsRequestSignatureModel signature)
        {
            var signed = _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestSignatureId == signature.VacationRequestSignatureId).Select(p => p.WF_VacationRequest).SingleOrDefault();
            if (signed == null)
                return;
            foreach (var request in _dbContext.WF_VacationRequest.Where(p => p.UnitNumber == signed.UnitNumber && p.VacationRequestId != signed.VacationRequestId && p.DepartmentApproval != signed.DepartmentApproval).ToList())
            {
                request.DepartmentApproval = signed.DepartmentApproval;
                _dbContext.Entry(request).State = EntityState.Modified;
            }
            OperationResult += _dbContext.SaveChanges();
        }

        #endregion

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}

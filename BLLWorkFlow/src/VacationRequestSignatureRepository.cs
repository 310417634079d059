/*
 * Stores and reads the signature rows of vacation requests through an Entity Framework context,
 * and moves the approval workflow on when a signer approves or refuses. The constructor creates a
 * WorkFlowEntities context that the instance owns and releases in Dispose. The read methods
 * project signatures into view models and pick Arabic or English names by LanguageId.
 * SaveSignature records the current signer's decision. It then either hands the turn to the
 * next-step signers, after resolving active delegations, or sets the request's department
 * approval. It saves once and may call itself to auto-approve a next signer who already approved
 * another step. The list it returns holds the user ids now due to sign.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.WorkFlow;

#endregion

namespace BLL.WorkFlow
{
    /// <summary>
    /// GetAll(), GetById and Edit throw NotSupportedException, so callers must use the
    /// request-scoped methods below instead of the generic IRepository members.
    /// </summary>
    public class VacationRequestSignatureRepository : BaseRepository, IRepository<VacationRequestSignatureModel, long>
    {
        #region Constructors & Destructor

        /// <summary>
        /// The context is built from the same connection string handed to the base class, and
        /// SaveSignature passes ConnectionString on to the repositories it creates.
        /// </summary>
        public VacationRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion

        #region IRepository<VacationRequestSignatureModel, long> Members

        /// <summary>
        /// UserName joins the login name and the employee name with " - ", so login U of employee N
        /// becomes "U - N". LanguageId chooses the Arabic or English employee and status names.
        /// </summary>
        public List<VacationRequestSignatureModel> GetAllByVacationRequest(long id)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestId == id)
                .Select(p => new VacationRequestSignatureModel
                {
                    UserName = LanguageId == Languages.Arabic ? p.SecurityUser.UserName + " - " + p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.UserName + " - " + p.SecurityUser.Employee.Name,
                    ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    Email = p.SecurityUser.Employee.EMail
                }).ToList();
        }

        /// <summary>
        /// The file name is reached through the signature rows, so a request that has no signature
        /// rows yields null even if it has a file name.
        /// </summary>
        public string GetFileNameByVacationRequest(long id)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestId == id).Select(p => p.WF_VacationRequest.FileName).FirstOrDefault();
        }

        /// <summary>
        /// Only DeptPending is true, so the other five status clauses are false and drop out. The
        /// result counts rows where the user holds Turn 0, the value SaveSignature gives to signers
        /// it hands the request to, on requests whose DepartmentApproval is still 0.
        /// </summary>
        public int GetCountByUser(int userId)
        {
            RequestSearch searchModel = new RequestSearch { SrchUserId = userId, DeptPending = true, DeptRefused = false, DeptAccepted = false, HRRefused = false, HRPending = false, HRAccepted = false };

            return _dbContext.WF_VacationRequestSignature.Where(p => p.Turn == 0).Where(p => p.UserId == searchModel.SrchUserId)
                .Where(p => (searchModel.DeptPending && p.WF_VacationRequest.DepartmentApproval == 0)
                            || (searchModel.DeptAccepted && p.WF_VacationRequest.DepartmentApproval == 1)
                            || (searchModel.DeptRefused && p.WF_VacationRequest.DepartmentApproval == 2)
                            || (searchModel.HRPending && p.WF_VacationRequest.HRApproval == 0)
                            || (searchModel.HRAccepted && p.WF_VacationRequest.HRApproval == 1)
                            || (searchModel.HRRefused && p.WF_VacationRequest.HRApproval == 2))
                            .Count();
        }

        /// <summary>
        /// This overload is unsupported; GetAll(long) returns the signatures of one request
        /// instead.
        /// </summary>
        public List<VacationRequestSignatureModel> GetAll()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ToList loads the entities before AutoMapper runs, so the mapping works on materialized
        /// rows and not inside the query.
        /// </summary>
        public List<CombinedVacationsRequestSignatureModel> GetAll(long id)
        {
            return
                Mapper.Map<List<WF_VacationRequestSignature>, List<CombinedVacationsRequestSignatureModel>>(
                    _dbContext.WF_VacationRequestSignature.Where(p => p.VacationRequestId == id).ToList());
        }

        public VacationRequestSignatureModel GetById(long id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The new key is read only after SaveChanges has written the row. OperationResult keeps
        /// the count of rows SaveChanges wrote.
        /// </summary>
        public long Add(VacationRequestSignatureModel model)
        {
            WF_VacationRequestSignature signature = Mapper.Map<VacationRequestSignatureModel, WF_VacationRequestSignature>(model);
            _dbContext.WF_VacationRequestSignature.Add(signature);

            OperationResult = _dbContext.SaveChanges();

            return signature.VacationRequestSignatureId;
        }

        public void Edit(VacationRequestSignatureModel model)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Approved 1 means approve and 2 means refuse. Any other value only stores the signature
        /// fields. The returned ids are the users whose turn begins because of this call.
        /// </summary>
        public List<int> SaveSignature(VacationRequestSignatureModel model)
        {
            List<int> usersIds = new List<int>();
            // This stays 0 unless a branch hands the turn on. Because the auto-approve test at the
            // end requires it to be above 0, a refusal or a final approval never triggers
            // recursion.
            int userId = 0;

            // Single throws InvalidOperationException when no row matches both the signature id
            // and the user id given in the model.
            WF_VacationRequestSignature signature = _dbContext.WF_VacationRequestSignature.Single(p => p.VacationRequestSignatureId == model.VacationRequestSignatureId && p.UserId == model.UserId);
            signature.Turn = model.Turn;
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            
            // This is a detached placeholder that only the ordered branch replaces. The
            // auto-approve block needs trackModel.IsOrdered, so it only ever touches a loaded
            // next-step row.
            WF_VacationRequestSignature nextSignature = new WF_VacationRequestSignature();
            // This stays a fresh instance unless the track is loaded, so the final auto-approve
            // test sees its default values on every other path.
            TrackModel trackModel = new TrackModel();

            _dbContext.Entry(signature).State = EntityState.Modified;
            if (model.Approved == 1)
            {
                // The count runs against the database, where the current row still has its stored
                // Turn. Rows with Turn values 1, 0 and 0 give 2, so the workflow advances. Rows
                // with 1 and 0 give 1, and this approval completes the department stage.
                if (_dbContext.WF_VacationRequestSignature.Count(b => b.VacationRequestId == model.VacationRequestId && b.Turn != 1) > 1)
                {
                    // Both helper repositories are created with Arabic whatever this instance's
                    // LanguageId is. Only the request's TrackCode and AddDate and the track's
                    // flags are read from them.
                    VacationRequestRepository vacationRequestRepository = new VacationRequestRepository(ConnectionString, Languages.Arabic);
                    VacationRequestModel vacationRequest = vacationRequestRepository.GetById(model.VacationRequestId);
                    TrackRepository trackRepository = new TrackRepository(ConnectionString, Languages.Arabic);
                    trackModel = trackRepository.GetById(vacationRequest.TrackCode);

                    // On an ordered track only the row with the next step number gets the turn.
                    // First throws when the request has no row with StepNumber + 1.
                    if (trackModel.IsOrdered)
                    {
                        nextSignature =
                            _dbContext.WF_VacationRequestSignature.First(
                                p =>
                                p.StepNumber == signature.StepNumber + 1 &&
                                p.VacationRequestId == signature.VacationRequestId);

                        //-------delegation------
                        userId = nextSignature.UserId;
                        // First throws when the next signer's user id has no SecurityUsers row.
                        int? employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == userId).EmployeeCode;
                        int requestType = 11; //vacation
                        // Only active delegations (RowStatusCode not 0) of the next signer's
                        // employee count, and they must include this request type. The signature
                        // date is truncated to the day. A signature at 15:30 on the range's last
                        // day becomes midnight of that day, so it still matches a ToDate stored as
                        // that day. SingleOrDefault throws if two delegations match.
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0).SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                        if (delegator != null)
                        {
                            // The turn goes to the user of the employee in DelegatorId. If that
                            // employee has no user, the original signer keeps the turn.
                            SecurityUser securityUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (securityUser != null)
                            {
                                userId = securityUser.SecurityUserCode;
                            }
                        }

                        // Setting Turn to 0 and the possibly delegated UserId is what makes the
                        // row show up in GetCountByUser and GetVacationRequestByUser for that
                        // user.
                        nextSignature.Turn = 0;
                        nextSignature.UserId = userId;
                        _dbContext.Entry(nextSignature).State = EntityState.Modified;

                        if (userId > 0)
                        {
                            usersIds.Add(userId);
                        }
                    }
                    else if (!trackModel.IsOrdered && signature.StepNumber == 0)
                    {
                        // On an unordered track, an approval at step 0 opens every step-1 row at
                        // once, and each one gets its own delegation check.
                        List<WF_VacationRequestSignature> listOfSignatures =
                            _dbContext.WF_VacationRequestSignature.Where(
                                p =>
                                p.StepNumber == signature.StepNumber + 1 &&
                                p.VacationRequestId == signature.VacationRequestId).ToList();

                        int requestType = 11; //vacation
                        // userId is overwritten on each pass and ends as the last signer's id.
                        // IsOrdered is false here, so that leftover value cannot start the
                        // auto-approve block.
                        foreach (WF_VacationRequestSignature sig in listOfSignatures)
                        {
                            //-------delegation------
                            userId = sig.UserId;
                            int? employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == userId).EmployeeCode;
                            // Unlike the ordered branch, this delegation check uses the request's
                            // AddDate rather than the signature date. Like it, only active
                            // delegations are considered.
                            var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0).SingleOrDefault(w => w.EmployeeId == employeeId && vacationRequest.AddDate >= w.FromDate && vacationRequest.AddDate <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                            if (delegator != null)
                            {
                                SecurityUser securityUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                                if (securityUser != null)
                                {
                                    userId = securityUser.SecurityUserCode;
                                }
                            }

                            sig.Turn = 0;
                            sig.UserId = userId;
                            _dbContext.Entry(sig).State = EntityState.Modified;
                            if (userId > 0)
                            {
                                usersIds.Add(userId);
                            }
                        }
                    }
                    else if (!trackModel.IsOrdered && signature.StepNumber > 0)
                    {
                        // On an unordered track after step 0, nobody else is handed the turn. The
                        // request is approved at department level only if WFAllUserMustApprove
                        // exists and parses as false. A missing or empty value leaves the request
                        // as it is, and a non-boolean string makes Convert.ToBoolean throw
                        // FormatException.
                        string allUserMustApprove = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();

                        if (!string.IsNullOrEmpty(allUserMustApprove) && !Convert.ToBoolean(allUserMustApprove))
                        {
                            WF_VacationRequest request = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.VacationRequestId);
                            request.DepartmentApproval = 1;
                            _dbContext.Entry(request).State = EntityState.Modified;
                        }
                    }
                }
                else
                {
                    // At most one unfinished row remained, so this approval ends the department
                    // stage with status 1.
                    WF_VacationRequest request = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.VacationRequestId);
                    request.DepartmentApproval = 1;
                    _dbContext.Entry(request).State = EntityState.Modified;
                }
            }
            else if (model.Approved == 2)
            {
                // A refusal sets DepartmentApproval to 2 straight away, whatever signers are still
                // pending.
                WF_VacationRequest request = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.VacationRequestId);
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
            }

            // Every change made above, including the signature, the next signers and the request,
            // is written in this one SaveChanges call.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();

            // After saving, on an ordered track with AutoApproveSigSequence, a next signer who
            // already approved another step of this request is signed automatically. Take steps 0,
            // 1 and 2 where the step-2 user also approved step 0. Approving step 1 hands the turn
            // to step 2, finds the step-0 approval, and signs step 2 with Approved 1.
            if (trackModel.IsOrdered && trackModel.AutoApproveSigSequence && userId > 0)
            {
                if (_dbContext.WF_VacationRequestSignature.Any(p => p.VacationRequestId == model.VacationRequestId && p.UserId == userId && p.Approved == 1 && p.StepNumber != signature.StepNumber))
                {
                    WF_VacationRequestSignature oldSignature = _dbContext.WF_VacationRequestSignature.FirstOrDefault(p => p.VacationRequestId == model.VacationRequestId && p.UserId == userId && p.Approved == 1);
                    // The earlier comment and approval are copied, while the date and time come
                    // from the signature just saved. Turn 1 marks the row as signed.
                    nextSignature.SignatureComment = oldSignature.SignatureComment;
                    nextSignature.Approved = oldSignature.Approved;
                    nextSignature.SignatureDate = signature.SignatureDate;
                    nextSignature.SignatureTime = signature.SignatureTime;
                    nextSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    nextSignature.Turn = 1;
                    nextSignature.UserId = userId;

                    // The recursive call's Single lookup needs the mapped model's signature id and
                    // UserId to match the row. It does, because UserId was just saved as userId.
                    VacationRequestSignatureModel oldSignatureModel = Mapper.Map<WF_VacationRequestSignature, VacationRequestSignatureModel>(nextSignature);
                    // The list from the recursive call replaces usersIds, so the user whose step
                    // was filled automatically is not reported as due.
                    return SaveSignature(oldSignatureModel);
                }
            }
            return usersIds;
        }

        public void Delete(long id)
        {
            // Single throws when no signature has this id.
            WF_VacationRequestSignature model = _dbContext.WF_VacationRequestSignature.Single(p => p.VacationRequestSignatureId == id);
            _dbContext.WF_VacationRequestSignature.Remove(model);
            OperationResult = _dbContext.SaveChanges();
        }


        /// <summary>
        /// The context is disposed only on an explicit Dispose call, and the flag stops it being
        /// disposed twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            disposed = true;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is needed after the context has been released here.
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        #region Fields
        private bool disposed;
        /// <summary>
        /// The context is created in the constructor and shared by every method, so changes tracked
        /// by one call stay tracked for the next until Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        #endregion

        /// <summary>
        /// Returns one entry per matching signature row where the user holds Turn 0 or 1, so a user
        /// with two rows on a request gets two entries. Each optional criterion is skipped when
        /// null or empty. The six status flags are OR'ed, so if all are false no row matches.
        /// </summary>
        public List<VacationRequestModel> GetVacationRequestByUser(RequestSearch searchModel)
        {
            return _dbContext.WF_VacationRequestSignature.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserId == searchModel.SrchUserId)
                .Where(p => (!searchModel.SrchMainType.HasValue || p.WF_VacationRequest.MainType == searchModel.SrchMainType))
                .Where(p => !searchModel.SrchFromDate.HasValue || p.WF_VacationRequest.AddDate >= searchModel.SrchFromDate)
                .Where(p => !searchModel.SrchToDate.HasValue || p.WF_VacationRequest.AddDate <= searchModel.SrchToDate)
                .Where(p => !searchModel.SrchEmployeeId.HasValue || p.WF_VacationRequest.EmployeeId == searchModel.SrchEmployeeId)
                .Where(p => String.IsNullOrEmpty(searchModel.SrchDepartment) || p.WF_VacationRequest.Employee.SectionCode == searchModel.SrchDepartment)
                .Where(p => (searchModel.DeptPending && p.WF_VacationRequest.DepartmentApproval == 0)
                            || (searchModel.DeptAccepted && p.WF_VacationRequest.DepartmentApproval == 1)
                            || (searchModel.DeptRefused && p.WF_VacationRequest.DepartmentApproval == 2)
                            || (searchModel.HRPending && p.WF_VacationRequest.HRApproval == 0)
                            || (searchModel.HRAccepted && p.WF_VacationRequest.HRApproval == 1)
                            || (searchModel.HRRefused && p.WF_VacationRequest.HRApproval == 2))
                .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && _dbContext.WF_VacationRequestSignature.Where(x => x.VacationRequestId == p.VacationRequestId && x.UserId == p.UserId).Any(x => x.Approved == 1))
                .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                .Select(p => new VacationRequestModel
                {
                    VacationRequestId = p.VacationRequestId,
                    EmployeeId = p.WF_VacationRequest.EmployeeId,
                    EmployeeName = LanguageId == Languages.Arabic ? p.WF_VacationRequest.Employee.Arabic_Name : p.WF_VacationRequest.Employee.Name,
                    VacationTypeName =
                                        LanguageId == Languages.Arabic ? p.WF_VacationRequest.VacationType.Arabic_Name : p.WF_VacationRequest.VacationType.Name,
                    FromDate = p.WF_VacationRequest.FromDate,
                    ToDate = p.WF_VacationRequest.ToDate,
                    DepartmentApproval = p.WF_VacationRequest.DepartmentApproval,
                    DepartmentApprovalName =
                                        LanguageId == Languages.Arabic ? p.WF_VacationRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_VacationRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                    HRApproval = p.WF_VacationRequest.HRApproval,
                    HRApprovalName =
                                        LanguageId == Languages.Arabic ? p.WF_VacationRequest.HRApprovalStatus.RequestStatusName : p.WF_VacationRequest.HRApprovalStatus.RequestStatusNameEn,
                    AddDate = p.WF_VacationRequest.AddDate,
                    AddDateHijri = p.WF_VacationRequest.AddDateHijri,
                    Comment = p.SignatureComment,
                    HaveAnyApproval = (p.Approved != 0 ? true : false),
                    SignatureApprove = p.Approved,
                    VacationRequestSignatureId = p.VacationRequestSignatureId,
                    IsBridge = p.WF_VacationRequest.IsBridge,
                    UnitNumber = p.WF_VacationRequest.UnitNumber,
                    MainType = p.WF_VacationRequest.MainType
                }).ToList();
        }

        public VacationRequestModel GetEmployeeIdByrequestId(long requestId)
        {
            // SingleOrDefault finds no row when the id is unknown and throws if two rows share it.
            // The whole request is mapped, not only its employee id.
            return Mapper.Map<WF_VacationRequest, VacationRequestModel>(_dbContext.WF_VacationRequest.SingleOrDefault(p => p.VacationRequestId == requestId));
        }
    }
}

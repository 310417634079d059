/*
 * Stores and advances the signature chain of change-day-off requests, and serves the lists, counts
 * and lookups the portal shows. A request has one signature row per step. SaveSignature records
 * one signer's decision. On an ordered track it then hands the turn to the next step, honouring
 * delegations. It can re-enter itself when the same user must also sign the following step.
 * UdatetDepartmentApprovalRequest then turns the signatures into the request's DepartmentApproval.
 * On final approval, overtime rows for that date and employee are changed to day-off, and a linked
 * resignation request can be closed. Every method shares one WorkFlowEntities context, so tracked
 * edits from one step are written by a later SaveChanges.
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
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Class that contains actions for change day off request signatures
    /// </summary>
    public class ChangeDayoffRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        #region Properties

        /// <summary>
        /// Set by the first Dispose(bool) call so that later calls do not dispose the context
        /// again.
        /// </summary>
        private bool _disposed; //to detect redundant calls
        /// <summary>
        /// One context for the life of the repository. Entities loaded by one method stay tracked
        /// and are saved by whichever SaveChanges runs next, which SaveSignature and its helpers
        /// rely on.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        #endregion Properties

        #region Intialization

        /// <summary>
        /// Intializes a new instance of the <see cref="ChangeDayoffRequestSignatureRepository"/> class.
        /// </summary>
        /// <param name="connectionString">Database connection string.</param>
        /// <param name="languageId">Requested language.</param>
        public ChangeDayoffRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            // The context is built from the same connection string the base class keeps. The
            // helper repositories created later receive that connection string as well.
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion Intialization

        #region Selection
        /// <summary>
        /// Get ChangeDayoffRequest all signatures by request id.
        /// </summary>
        /// <param name="id">ChangeDayoffRequest Id</param>
        /// <returns>List of signatures.</returns>
        public List<ChangeDayoffRequestSignatureModel> GetAllByChangeDayoffRequest(long id)
        {
            //1) Check if employee Only
            var displayUserName = _dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestTypes.ChangeDayOffApproval).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs as one SQL query. LanguageId picks Arabic or English text. The
            // request type's DisplayUserName picks the source of the signer's display name: 0
            // takes the linked Employee's name, and any other value takes the SecurityUser's own
            // name. For example, with value 0 and English, a row shows "<user name> - <employee
            // name>". EmployeeName is built the same way from the request's employee id and name.
            return _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestId == id)
                .Select(p => new ChangeDayoffRequestSignatureModel
                {
                    UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? (displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) : (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                    ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    EmployeeName = p.WF_ChangeDayoffRequest.EmployeeId + " - " + (LanguageId == Languages.Arabic ? p.WF_ChangeDayoffRequest.Employees.Arabic_Name : p.WF_ChangeDayoffRequest.Employees.Name),
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    Email= p.SecurityUser.Employee.EMail,
                    SignatureCommentInverse=p.SignatureCommentInverse
                }).ToList();
        }

        /// <summary>
        /// Get ChangeDayoffRequest all signatures by request id.
        /// </summary>
        /// <param name="id">ChangeDayoffRequest Id</param>
        /// <returns>List of signatures.</returns>
        public List<ChangeDayoffRequestSignatureModel> GetAll(long id)
        {
            // Loads whole signature entities and maps them with AutoMapper. Unlike
            // GetAllByChangeDayoffRequest, this does not build the composite UserName and
            // EmployeeName strings here.
            var entityLst = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestId == id).ToList();
            return Mapper.Map<List<WF_ChangeDayoffRequestSignature>, List<ChangeDayoffRequestSignatureModel>>(entityLst);
        }
        /// <summary>
        /// Get ChangeDayoffRequest all signatures by Id's.
        /// </summary>
        /// <param name="listIdz">ChangeDayoffRequest Id's</param>
        /// <returns>List of signatures.</returns>
        public List<ChangeDayoffRequestSignatureModel> GetAllByIdz(List<long> listIdz)
        {
            // Contains is sent to the database as an IN list, so an empty listIdz gives an empty
            // result. Duplicate ids do not duplicate rows.
            var entityLst = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => listIdz.Contains(p.ChangeDayoffRequestId)).ToList();
            return Mapper.Map<List<WF_ChangeDayoffRequestSignature>, List<ChangeDayoffRequestSignatureModel>>(entityLst);
        }

        /// <summary>
        /// Gets a ChangeDayoffRequest signature by Id.
        /// </summary>
        /// <param name="changeDayoffRequestSignatureId">ChangeDayoffRequest signature  id.</param>
        /// <returns>ChangeDayoffRequest signature.</returns>
        public ChangeDayoffRequestSignatureModel GetById(int changeDayoffRequestSignatureId)
        {
            // FirstOrDefault yields null when the id does not exist, and that null is what gets
            // handed to the mapper.
            var entityLst = _dbContext.WF_ChangeDayoffRequestSignature.FirstOrDefault(p => p.ChangeDayoffRequestSignatureId == changeDayoffRequestSignatureId);
            return Mapper.Map<WF_ChangeDayoffRequestSignature, ChangeDayoffRequestSignatureModel>(entityLst);
        }

        #endregion Selection

        #region Modifications

        /// <summary>
        /// Creates new ChangeDayoffRequest signature.
        /// </summary>
        /// <param name="model">ChangeDayoffRequest signature information.</param>
        public long Add(ChangeDayoffRequestSignatureModel model)
        {
            // The model becomes a new entity and is saved at once, so the caller gets an id back.
            var entity = Mapper.Map<ChangeDayoffRequestSignatureModel, WF_ChangeDayoffRequestSignature>(model);
            _dbContext.WF_ChangeDayoffRequestSignature.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            // After SaveChanges, Entity Framework copies a store-generated key back onto the
            // entity. Reading the id after the save is what makes the return value meaningful.
            return entity.ChangeDayoffRequestSignatureId;
        }

        /// <summary>
        /// Creates list ChangeDayoffRequest signature.
        /// </summary>
        /// <param name="signatures">List ChangeDayoffRequest signature information.</param>
        public void AddRange(List<ChangeDayoffRequestSignatureModel> signatures)
        {
            // The first item's ChangeDayoffRequestId stands for the whole batch. An empty list
            // throws ArgumentOutOfRangeException here. When the id is above 0, the request's
            // existing signatures are removed first. The new set then replaces them in the same
            // SaveChanges rather than being appended.
            var requestId = signatures[0].ChangeDayoffRequestId;
            if (requestId>0)
                _dbContext.WF_ChangeDayoffRequestSignature.RemoveRange(_dbContext.WF_ChangeDayoffRequestSignature.Where(x=>x.ChangeDayoffRequestId== requestId).ToList());

            // The whole list is mapped and added in one call. The deletes queued above and these
            // inserts are committed together at the next line.
            var entity = Mapper.Map<List<ChangeDayoffRequestSignatureModel>, List<WF_ChangeDayoffRequestSignature>>(signatures);
            _dbContext.WF_ChangeDayoffRequestSignature.AddRange(entity);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Save ChangeDayoffRequest signature information.
        /// </summary>
        /// <param name="model">ChangeDayoffRequest signature information.</param>
        /// <param name="nextSignId">OUT: next signature Code.</param>
        /// <inheritdoc />
        public int SaveSignature(ChangeDayoffRequestSignatureModel model, out long nextSignId)
        {
            //1) Check if the system allow doing more than sign for the same request
            bool repeatedEmployeeSignature = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            // userId stays 0 unless the ordered-track branch below picks the next signer. It is
            // the return value, and it also controls both recursive calls. The flag read just
            // above comes from the WFAllowDoMultiSignatureForSameRequest config value. A missing
            // value converts to false, and text other than "True" or "False" throws
            // FormatException.
            int userId = 0;

            //1) Get signature information and check approval
            var changeDayoffRequestSignature = _dbContext.WF_ChangeDayoffRequestSignature.Single(p => p.ChangeDayoffRequestSignatureId == model.ChangeDayoffRequestSignatureId && p.UserId == model.UserId);

            // nextSignId stays 0 unless the request is returned to the previous step, the next
            // signer is chosen, or a recursive call overwrites it.
            nextSignId = 0;
            WF_ChangeDayoffRequestSignature nextSignerEntity = new WF_ChangeDayoffRequestSignature();
            // The request is loaded only to reach its track. The track's IsOrdered and
            // AutoApproveSigSequence decide which branches below run.
            ChangeDayoffRequestRepository requestRepo = new ChangeDayoffRequestRepository(ConnectionString, Languages.Arabic);
            var requestModel = requestRepo.GetById(model.ChangeDayoffRequestId);

            TrackRepository trackRepo = new TrackRepository(ConnectionString, Languages.Arabic);
            var trackModel = trackRepo.GetById(requestModel.TrackCode);

            //Turn Back to last level if rejected and comment in reverse
            var lastLevelLastSignature = _dbContext.WF_ChangeDayoffRequestSignature.SingleOrDefault(p =>  p.ChangeDayoffRequestId == model.ChangeDayoffRequestId && p.StepNumber == (changeDayoffRequestSignature.StepNumber - 1));


            // A Returned decision sends the request back one step when a previous step exists.
            // That previous signature is reset to Turn 0 and Approved 0 and gets the comment in
            // SignatureCommentInverse. The current signature is marked Returned. At step 1 there
            // is no previous row, so the else branch stores the comment and Turn as given. The
            // lookup uses SingleOrDefault, so two rows at the previous step throw
            // InvalidOperationException.
            if (model.Approved == (int)RequestStatus.Returned && lastLevelLastSignature != null)
            {
                lastLevelLastSignature.SignatureCommentInverse = model.SignatureComment;
                lastLevelLastSignature.Turn = 0;
                lastLevelLastSignature.Approved = 0;
                lastLevelLastSignature.SignatureDate = model.SignatureDate;
                lastLevelLastSignature.SignatureDateHijri = model.SignatureDateHijri;
                lastLevelLastSignature.SignatureTime = model.SignatureTime;               

                // Marks the returning signer's row as Returned. GetChangeDayoffRequestByUser only
                // lists NotSeen and Seen turns, so that row drops out of the signer's list.
                changeDayoffRequestSignature.Turn = (int)RequestTurn.Returned;
                _dbContext.Entry(lastLevelLastSignature).State = System.Data.Entity.EntityState.Modified;
                // The caller receives the previous step's signature id as the signature that is
                // next to act.
                nextSignId = lastLevelLastSignature.ChangeDayoffRequestSignatureId;
            }
            else
            {
                // Outside the return case, the comment and Turn come straight from the model.
                changeDayoffRequestSignature.SignatureComment = model.SignatureComment;
                changeDayoffRequestSignature.Turn = model.Turn;
            }

            // In both branches, the decision and its dates are written onto the current signature.
            changeDayoffRequestSignature.Approved = model.Approved;
            changeDayoffRequestSignature.SignatureDate = model.SignatureDate;
            changeDayoffRequestSignature.SignatureDateHijri = model.SignatureDateHijri;
            changeDayoffRequestSignature.SignatureTime = model.SignatureTime;


            _dbContext.Entry(changeDayoffRequestSignature).State = System.Data.Entity.EntityState.Modified;
            // This counts request signatures whose stored Turn is not Seen. The query reads the
            // database, so the current row's unsaved Turn is not reflected. Example: rows at steps
            // 1 to 3 with step 1 Seen and steps 2 and 3 NotSeen give a count of 2. Step 2's
            // approval then goes on to choose a next signer, while a count of 1 means no other
            // pending signer remains.
            int SignCount = _dbContext.WF_ChangeDayoffRequestSignature.Count(b => b.ChangeDayoffRequestId == model.ChangeDayoffRequestId && b.Turn != (int)RequestTurn.Seen);
            if (model.Approved == (int)RequestStatus.Approved && SignCount > 1)
            {
                // On an ordered track the turn passes to StepNumber + 1. First throws if that step
                // does not exist.
                if (trackModel.IsOrdered)
                {
                    nextSignerEntity = _dbContext.WF_ChangeDayoffRequestSignature.First(p => p.StepNumber == (changeDayoffRequestSignature.StepNumber + 1) && p.ChangeDayoffRequestId == changeDayoffRequestSignature.ChangeDayoffRequestId);
                    userId = nextSignerEntity.UserId;
                    // The next signer's user is resolved to an employee code, which is used to
                    // look up an active delegation.
                    var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == userId).EmployeeCode;
                    int requestType = (int)RequestTypes.ChangeDayOffApproval;
                    // A delegation applies when it is not InActive, belongs to that employee,
                    // covers the signature date (time truncated, both ends inclusive) and has a
                    // detail row for the change-day-off request type. SingleOrDefault throws if
                    // two such delegations overlap.
                    var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != (int)RowStatus.InActive)
                           .SingleOrDefault(w => w.EmployeeId == employeeId
                                        && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate
                                        && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));


                    // With a matching delegation, the signer becomes the user whose EmployeeCode
                    // equals DelegatorId. If no such user exists, the original next signer is
                    // kept.
                    if (delegator != null)
                    {
                        var user = _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                        if (user != null)
                            userId = user.SecurityUserCode;
                    }
                    // The next step becomes visible to its signer as NotSeen and PendingApproval.
                    // This is the state GetCountByUser counts.
                    nextSignerEntity.Turn = (int)RequestTurn.NotSeen;
                    nextSignerEntity.UserId = userId;
                    nextSignerEntity.Approved = (byte)RequestStatus.PendingApproval;
                    _dbContext.Entry(nextSignerEntity).State = System.Data.Entity.EntityState.Modified;
                    // The caller receives the next step's id, for example to notify the signer.
                    nextSignId = nextSignerEntity.ChangeDayoffRequestSignatureId;
                }
                else if (!repeatedEmployeeSignature)
                {
                    // On an unordered track, when one user may not sign twice, every other
                    // signature by this user on this request takes the same decision and is marked
                    // Seen. These copies are saved immediately.
                    var ChangeDayoffRequestSignatures = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestSignatureId != model.ChangeDayoffRequestSignatureId && p.ChangeDayoffRequestId == model.ChangeDayoffRequestId && p.UserId == model.UserId).ToList();
                    foreach (var cc in ChangeDayoffRequestSignatures)
                    {
                        cc.SignatureComment = changeDayoffRequestSignature.SignatureComment;
                        cc.Approved = changeDayoffRequestSignature.Approved;
                        cc.SignatureDate = changeDayoffRequestSignature.SignatureDate;
                        cc.SignatureTime = changeDayoffRequestSignature.SignatureTime;
                        cc.SignatureDateHijri = changeDayoffRequestSignature.SignatureDateHijri;
                        cc.Turn = (int)RequestTurn.Seen;
                        _dbContext.Entry(cc).State = System.Data.Entity.EntityState.Modified;
                    }
                    _dbContext.ChangeTracker.DetectChanges();
                    OperationResult += _dbContext.SaveChanges();
                }
            }

            // The chosen next signer, after delegation, is the user who just signed. With repeated
            // signing off, the next step is signed automatically with the same decision. The
            // current state is saved first so that the recursive call's Single, SingleOrDefault
            // and Count queries read it. The recursion repeats for as many consecutive steps as
            // map to this user.
            if (trackModel.IsOrdered && userId == changeDayoffRequestSignature.UserId && !repeatedEmployeeSignature)
            {
                // Save Operation Result and Detect Changes before recursive sign
                _dbContext.ChangeTracker.DetectChanges();
                OperationResult += _dbContext.SaveChanges();

                //Create new object to increase steps
                nextSignerEntity.SignatureComment = changeDayoffRequestSignature.SignatureComment;
                nextSignerEntity.Approved = changeDayoffRequestSignature.Approved;
                nextSignerEntity.SignatureDate = changeDayoffRequestSignature.SignatureDate;
                nextSignerEntity.SignatureTime = changeDayoffRequestSignature.SignatureTime;
                nextSignerEntity.SignatureDateHijri = changeDayoffRequestSignature.SignatureDateHijri;
                nextSignerEntity.Turn = (int)RequestTurn.Seen;
                nextSignerEntity.UserId = userId;

                //Call Recursive Function
                var nModel = Mapper.Map<WF_ChangeDayoffRequestSignature, ChangeDayoffRequestSignatureModel>(nextSignerEntity);
                // The recursive call overwrites nextSignId with the id of the signature that is
                // next after the chain. Its return value is not used here, so this call still
                // returns the userId it resolved.
                SaveSignature(nModel, out nextSignId);
            }
            // Saving before UdatetDepartmentApprovalRequest lets that method's "any signature not
            // Seen" query see the Turn just written.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
            UdatetDepartmentApprovalRequest(model.ChangeDayoffRequestId, model.Approved);

            //Check Auto Approve Signature Circle
            if (trackModel.IsOrdered && trackModel.AutoApproveSigSequence && userId > 0)
            {
                //1) Same approved user found continue
                if (_dbContext.WF_ChangeDayoffRequestSignature.Any(p => p.ChangeDayoffRequestId == model.ChangeDayoffRequestId
                    && p.UserId == userId
                    && p.Approved == (int)RequestStatus.Approved && p.StepNumber != changeDayoffRequestSignature.StepNumber))
                {
                    // FirstOrDefault takes whichever approved row of this user the database
                    // returns first. Its comment and Approved value are reused, while the dates
                    // come from the current signature.
                    var existSignature = _dbContext.WF_ChangeDayoffRequestSignature.FirstOrDefault(p => p.ChangeDayoffRequestId == model.ChangeDayoffRequestId
                    && p.UserId == userId
                    && p.Approved == (int)RequestStatus.Approved);

                    //Create new object to increase steps
                    nextSignerEntity.SignatureComment = existSignature.SignatureComment;
                    nextSignerEntity.Approved = existSignature.Approved;
                    nextSignerEntity.SignatureDate = changeDayoffRequestSignature.SignatureDate;
                    nextSignerEntity.SignatureTime = changeDayoffRequestSignature.SignatureTime;
                    nextSignerEntity.SignatureDateHijri = changeDayoffRequestSignature.SignatureDateHijri;
                    nextSignerEntity.Turn = (int)RequestTurn.Seen;
                    nextSignerEntity.UserId = userId;

                    //Call Recursive Function
                    var nModel = Mapper.Map<WF_ChangeDayoffRequestSignature, ChangeDayoffRequestSignatureModel>(nextSignerEntity);
                    return SaveSignature(nModel, out nextSignId);
                }
            }

            // The next signer's user id. It is 0 when no next signer was chosen: the request was
            // returned or refused, no other pending signer remains, or the track is unordered.
            return userId;
        }

        /// <summary>
        /// Udatet department approval on change day off  request when employee sign.
        /// </summary>
        private void UdatetDepartmentApprovalRequest(long changeDayoffRequestId, int approved)
        {
            // Single throws if the request row does not exist. The decision value alone picks the
            // branch. Returned and pending decisions change nothing here except the final save.
            WF_ChangeDayoffRequest changeDayoffRequestUdate = _dbContext.WF_ChangeDayoffRequest.Single(p => p.ChangeDayoffRequestId == changeDayoffRequestId);
            // A single refusal refuses the whole request. The cancellation handling below still
            // runs for it.
            if (approved == (int)RequestStatus.RefusedApproved)
            {
                changeDayoffRequestUdate.DepartmentApproval = (int)RequestStatus.RefusedApproved;
                _dbContext.Entry(changeDayoffRequestUdate).State = System.Data.Entity.EntityState.Modified;
                CancelChangeDayoffRequest(changeDayoffRequestUdate);
            }
            else if (approved == (int)RequestStatus.Approved)
            {
                // The track is loaded again because this method only receives the request id.
                TrackRepository trackRepo = new TrackRepository(ConnectionString, Languages.Arabic);
                var trackModel = trackRepo.GetById(changeDayoffRequestUdate.TrackCode);

                // When every signature of the request is Seen, the request is fully approved. The
                // overtime day type is switched to day-off and the cancellation handling runs.
                if (!_dbContext.WF_ChangeDayoffRequestSignature.Any(x => x.ChangeDayoffRequestId == changeDayoffRequestId && x.Turn != (int)RequestTurn.Seen))
                {
                    changeDayoffRequestUdate.DepartmentApproval = (int)RequestStatus.Approved;
                    _dbContext.Entry(changeDayoffRequestUdate).State = System.Data.Entity.EntityState.Modified;
                    ChangeOvertimeDayTypeToDayOff(changeDayoffRequestUdate);
                    CancelChangeDayoffRequest(changeDayoffRequestUdate);
                }
                else if (!trackModel.IsOrdered)
                {
                    // On an unordered track, WFAllUserMustApprove set to a non-empty false value
                    // lets one approval settle the request. An empty or missing value keeps
                    // waiting for everyone.
                    var overSignPendingApprovalApplying = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                    if (!string.IsNullOrEmpty(overSignPendingApprovalApplying) && !Convert.ToBoolean(overSignPendingApprovalApplying))
                    {
                        changeDayoffRequestUdate.DepartmentApproval = (int)RequestStatus.Approved;
                        _dbContext.Entry(changeDayoffRequestUdate).State = System.Data.Entity.EntityState.Modified;
                        ChangeOvertimeDayTypeToDayOff(changeDayoffRequestUdate);
                        CancelChangeDayoffRequest(changeDayoffRequestUdate);
                    }
                }
            }
            // One save commits the request status together with any resignation row changed by
            // CancelChangeDayoffRequest.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
        }
        /// <summary>
        /// Returns the id of the request's step-1 signature, or 0 when that step does not exist.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long changeDayoffRequestId)
        {
            return _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestId == changeDayoffRequestId && p.StepNumber == 1).Select(p => p.ChangeDayoffRequestSignatureId).FirstOrDefault();
        }
        /// <summary>
        /// Change the overtime day type to in day off
        /// </summary>
        /// <param name="changeDayoffRequestUdate">request entity.</param>
        private void ChangeOvertimeDayTypeToDayOff(WF_ChangeDayoffRequest changeDayoffRequestUdate)
        {
            // For the request's date and employee, two overtime repositories are each asked to
            // change matching overtime to a day-off type. Both are built from this repository's
            // connection string and language.
            OverTimeRequestRepository repository = new OverTimeRequestRepository(ConnectionString, LanguageId);
            repository.ChangeOvertimeTypeToDayOff(changeDayoffRequestUdate.RequestDate, changeDayoffRequestUdate.EmployeeId);

            //Symphony integration
            OverTimeSymphonyRequestRepository repositorySymphony = new OverTimeSymphonyRequestRepository(ConnectionString, LanguageId);
            repositorySymphony.ChangeSymphonyOvertimeTypeToDayOff(changeDayoffRequestUdate.RequestDate, changeDayoffRequestUdate.EmployeeId);

        }
        /// <summary>
        /// After approve Change day off request in case of cancellation
        /// 1- change any resignation value in cancelation request to closed = true
        /// </summary>
        private void CancelChangeDayoffRequest(WF_ChangeDayoffRequest changeDayoffRequest)
        {
            //للتحقق من نوع الطلب هل هو استقالة أم لا
            if (changeDayoffRequest.MainType == (int)MainTypeRequest.Resignation)
            {
                // Runs only for requests whose MainType is Resignation and that carry a
                // CancelRequestNumber. The referenced resignation request is marked Closed. Single
                // throws if that number matches no resignation row. The change is only staged here
                // and is saved by the caller's SaveChanges.
                if (changeDayoffRequest.CancelRequestNumber != null)
                {
                    WF_ResignationRequest resignationRequestEntity = _dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == changeDayoffRequest.CancelRequestNumber);
                    resignationRequestEntity.Closed = true;
                    _dbContext.Entry(resignationRequestEntity).State = System.Data.Entity.EntityState.Modified;
                }
            }
        }
        #endregion Modifications

        #region IBaseRepositories

        /// <summary>
        /// The usual dispose pattern. The context is released only when called from Dispose(), and
        /// _disposed makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }

                _disposed = true;
            }
        }
        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize tells the runtime that no finalizer work remains for this instance.
            GC.SuppressFinalize(this);
        }

        #endregion IBaseRepositories

        #region Portal

        /// <summary>
        /// this Function return ChangeDayoffRequest signatures
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public List<ChangeDayoffRequestModel> GetChangeDayoffRequestByUser(RequestSearch searchModel)
        {
            // The query is composed step by step and runs once at the final ToList.
            IQueryable<WF_ChangeDayoffRequestSignature> ChangeDayoffRequestSignature;
            ChangeDayoffRequestSignature = _dbContext.WF_ChangeDayoffRequestSignature.AsQueryable();
            // The full search is used only when quick search is off. Each optional criterion
            // narrows the query when it is set.
            if (!searchModel.IsQuickSearch)
            {
                // The DeptPending, DeptAccepted and DeptRefused flags are joined with OR. If all
                // three are false, no row passes. SignaturePending, SignatureAccepted and
                // SignatureRefused work the same way. SignaturePendingHaveOldSignature keeps
                // pending signatures whose user has already approved another row of the same
                // request.
                ChangeDayoffRequestSignature = ChangeDayoffRequestSignature.WhereIf(searchModel.SrchMainType != null, p => (int?)p.WF_ChangeDayoffRequest.MainType == searchModel.SrchMainType)
                                        .WhereIf(searchModel.SrchFromDate != null, p => p.WF_ChangeDayoffRequest.RecordAddDate >= searchModel.SrchFromDate)
                                        .WhereIf(searchModel.SrchToDate != null, p => p.WF_ChangeDayoffRequest.RecordAddDate <= searchModel.SrchToDate)
                                        .WhereIf(searchModel.SrchEmployeeId != null, p => p.WF_ChangeDayoffRequest.EmployeeId == searchModel.SrchEmployeeId)
                                        .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.WF_ChangeDayoffRequest.Employees.DivisionCode == searchModel.SrchDivision)
                                        .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.WF_ChangeDayoffRequest.Employees.DepartmentCode == searchModel.SrchDepartment)
                                        .Where(p => string.IsNullOrEmpty(searchModel.SrchSection) || p.WF_ChangeDayoffRequest.Employees.SectionCode == searchModel.SrchSection)
                                        .Where(p => (searchModel.DeptPending && p.WF_ChangeDayoffRequest.DepartmentApproval == (int)RequestStatus.PendingApproval) ||
                                        (searchModel.DeptAccepted && p.WF_ChangeDayoffRequest.DepartmentApproval == (int)RequestStatus.Approved) ||
                                        (searchModel.DeptRefused && p.WF_ChangeDayoffRequest.DepartmentApproval == (int)RequestStatus.RefusedApproved))
                                        .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == (int)RequestStatus.PendingApproval && p.WF_ChangeDayoffRequest.WF_ChangeDayoffRequestSignature
                                                .Where(x => x.ChangeDayoffRequestId == p.ChangeDayoffRequestId && x.UserId == p.UserId).Any(x => x.Approved == (int)RequestStatus.Approved))
                                        .Where(p => (searchModel.SignaturePending && p.Approved == (int)RequestStatus.PendingApproval && p.WF_ChangeDayoffRequest.DepartmentApproval == (int)RequestStatus.PendingApproval) ||
                                        (searchModel.SignatureAccepted && p.Approved == (int)RequestStatus.Approved) ||
                                        (searchModel.SignatureRefused && p.Approved == (int)RequestStatus.RefusedApproved))
                                        .WhereIf(searchModel.SrchSignatureFromDate != null, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                                        .WhereIf(searchModel.SrchSignatureToDate != null, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                                        .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.ChangeDayoffRequestId == searchModel.SrchMasterRequestCode);
            }
            // Quick search with empty text applies no text filter. The user and Turn filters below
            // still apply.
            if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                ChangeDayoffRequestSignature = AppalyQuickSearch(searchModel, ChangeDayoffRequestSignature);
            }
            //To Check if user issigner will get record
            ChangeDayoffRequestSignature = ChangeDayoffRequestSignature.Where(p => p.Turn == (int)RequestTurn.NotSeen || p.Turn == (int)RequestTurn.Seen).Where(p => p.UserId == searchModel.SrchUserId);

            // Only the user's signatures that are NotSeen or Seen are listed, so Returned rows are
            // excluded. Results are ordered newest signature id first, and HaveAnyApproval is true
            // once the signature has left PendingApproval.
            return ChangeDayoffRequestSignature.Select(p => new ChangeDayoffRequestModel
            {
                ChangeDayoffRequestId = p.ChangeDayoffRequestId,
                EmployeeId = p.WF_ChangeDayoffRequest.EmployeeId,
                EmployeeName = LanguageId == Languages.Arabic ? p.WF_ChangeDayoffRequest.Employees.Arabic_Name : p.WF_ChangeDayoffRequest.Employees.Name,
                DepartmentApproval = p.WF_ChangeDayoffRequest.DepartmentApproval,
                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusName : p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusNameEn,
                RecordAddDate = p.WF_ChangeDayoffRequest.RecordAddDate,
                RequestDate = p.WF_ChangeDayoffRequest.RequestDate,
                Notes = p.WF_ChangeDayoffRequest.Notes,
                HaveAnyApproval = p.Approved != (int)RequestStatus.PendingApproval,
                SignatureApprove = p.Approved,
                ChangeDayoffRequestSignatureId = p.ChangeDayoffRequestSignatureId,
                Comment = p.SignatureComment
            }).OrderByDescending(p => p.ChangeDayoffRequestSignatureId).ToList();
        }

        /// <summary>
        /// Appalying Quick Search
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="lstChangeDayoffRequestSignature"></param>
        /// <returns></returns>
        private IQueryable<WF_ChangeDayoffRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_ChangeDayoffRequestSignature> lstChangeDayoffRequestSignature)
        {
            //convert Date To Good Format
            //dd/MM/yyyy
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            // The text is matched against the employee's names and id, the section code and names,
            // the status names and the signature comment. It also matches the request or
            // record-add date when the text parses as a date. The employee id and section code
            // must match exactly, while names and comments match on any substring.
            lstChangeDayoffRequestSignature = lstChangeDayoffRequestSignature.Where(p =>
                                        p.WF_ChangeDayoffRequest.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                        || p.WF_ChangeDayoffRequest.Employees.Name.Contains(searchModel.SrchQuickSearch)
                                        || p.WF_ChangeDayoffRequest.EmployeeId.ToString() == searchModel.SrchQuickSearch
                                        || p.WF_ChangeDayoffRequest.Employees.SectionCode == searchModel.SrchQuickSearch
                                        || p.WF_ChangeDayoffRequest.Employees.Section.Name.Contains(searchModel.SrchQuickSearch)
                                        || p.WF_ChangeDayoffRequest.Employees.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                        || p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                                        || p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                                        || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                                        || DbFunctions.TruncateTime(p.WF_ChangeDayoffRequest.RequestDate) == dateNewFromat
                                        || DbFunctions.TruncateTime(p.WF_ChangeDayoffRequest.RecordAddDate) == dateNewFromat
                                        );
            // The narrowed query is handed back still unexecuted, so the caller can add more
            // filters.
            return lstChangeDayoffRequestSignature;
        }
        /// <summary>
        /// this Function Count records
        /// </summary>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts the user's unseen signatures on requests still pending department approval.
            // These are the rows SaveSignature sets to NotSeen for the next signer.
            return _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.Turn == (int)RequestTurn.NotSeen)
                                                .Where(p => p.UserId == userId)
                                                .Where(p => p.WF_ChangeDayoffRequest.DepartmentApproval == (int)RequestStatus.PendingApproval)
                                                .Count();
        }

        /// <summary>
        /// this Function return ChangeDayoffRequest
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public ChangeDayoffRequestModel GetChangeDayoffRequestById(long requestId)
        {
            // SingleOrDefault returns null for an unknown id. HaveAnyApproval is true once any
            // signature of the request is approved or refused.
            return _dbContext.WF_ChangeDayoffRequest.Include(p => p.Employees)
                                                        .Include(p => p.SecurityUser)
                                                        .Include(p => p.WF_RequestStatus)
                                                        .Where(p => p.ChangeDayoffRequestId == requestId)
                                                        .Select(p => new ChangeDayoffRequestModel
                                                        {
                                                            EmployeeId = p.EmployeeId,
                                                            EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name,
                                                            TrackCode = p.TrackCode,
                                                            AddByName = LanguageId == Languages.Arabic ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                                                            RecordAddDate = p.RecordAddDate,
                                                            HaveAnyApproval = p.WF_ChangeDayoffRequestSignature.Any(s => (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.RefusedApproved)),
                                                            MainType = p.MainType,
                                                            RecordAddBy = p.RecordAddBy,
                                                            DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                                                            DepartmentApproval = p.DepartmentApproval,
                                                            RequestDate = p.RequestDate,
                                                            RequestDateHijri = p.RequestDateHijri
                                                        }).SingleOrDefault();

        }

        /// <summary>
        /// this Function return ChangeDayoffRequest
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public ChangeDayoffRequestModel GetChangeDayoffRequestWithSigById(long requestId)
        {
            // The request is loaded together with its signature collection and mapped. The result
            // is null input to the mapper when the id does not exist.
            return Mapper.Map<WF_ChangeDayoffRequest, ChangeDayoffRequestModel>(
                         _dbContext.WF_ChangeDayoffRequest.Include(p => p.WF_ChangeDayoffRequestSignature)
                                                        .SingleOrDefault(p => p.ChangeDayoffRequestId == requestId));

        }

        /// <summary>
        /// this Function return ChangeDayoffRequest History
        /// </summary>
        /// <param name="searchHistoryModel"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<EmployeeRequestHistoryModel> GetChangeDayoffRequestHistory(HistorySearch searchHistoryModel, int id)
        {
            // A null result-status filter shows every request that is no longer pending. A set
            // filter matches DepartmentApproval exactly. A missing from or to date leaves that end
            // of the range open.
            return _dbContext.WF_ChangeDayoffRequest
                            .Where(p => (!searchHistoryModel.SrchHistoryFromDate.HasValue) || p.RequestDate >= searchHistoryModel.SrchHistoryFromDate)
                            .Where(p => (!searchHistoryModel.SrchHistoryToDate.HasValue) || p.RequestDate <= searchHistoryModel.SrchHistoryToDate)
                            .Where(p => p.EmployeeId == searchHistoryModel.HistoryEmployeeId)
                            .Where(p => searchHistoryModel.SrchHistoryResultStatus == null ? p.DepartmentApproval != (int)RequestStatus.PendingApproval : (int)p.DepartmentApproval == searchHistoryModel.SrchHistoryResultStatus)
                            .Select(p => new EmployeeRequestHistoryModel
                            {
                                EmployeeCode = p.EmployeeId,
                                RequestDate = p.RequestDate,
                                DepartmentApproval = p.DepartmentApproval,
                                DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                            }).ToList();
        }

        /// <summary>
        /// this Function return ChangeDayoffRequest WITH SIG
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public ChangeDayoffRequestModel GetChangeDayOffRequestWithSigById(long requestId)
        {
            // Same query and mapping as GetChangeDayoffRequestWithSigById.
            return Mapper.Map<WF_ChangeDayoffRequest, ChangeDayoffRequestModel>(
                        _dbContext.WF_ChangeDayoffRequest.Include(p => p.WF_ChangeDayoffRequestSignature).SingleOrDefault(p => p.ChangeDayoffRequestId == requestId));

        }  /// <summary>
           /// this Function return ChangeDayoffRequest with signture by list Id
           /// </summary>
           /// <param name="requestIdz"></param>
           /// <returns></returns>
        public List<ChangeDayoffRequestModel> GetListRequestWithSigByRequestIdz(List<long> requestIdz)
        {
            // Requests whose id is in the list, each with its signatures loaded. An empty list
            // gives an empty result.
            return Mapper.Map<List<WF_ChangeDayoffRequest>, List<ChangeDayoffRequestModel>>(
                        _dbContext.WF_ChangeDayoffRequest.Include(p => p.WF_ChangeDayoffRequestSignature).Where(p => requestIdz.Contains(p.ChangeDayoffRequestId)).ToList());

        }

        /// <summary>
        /// Auto approved signatures with same condition.
        /// </summary>
        /// <param name="signatureIdz"></param>
        /// <param name="signature"></param>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each id is processed on its own. A failure is logged, UndoChanges is called on the
            // shared context, and the loop continues with the next id.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // An id with no row leaves currentSignature null. The next line then throws
                    // NullReferenceException, which the catch below logs.
                    var currentSignature = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestSignatureId == signatureId).FirstOrDefault();
                    currentSignature.SignatureDate = signature.SignatureDate;
                    currentSignature.SignatureTime = signature.SignatureTime;
                    currentSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    currentSignature.Turn = signature.Turn;
                    currentSignature.Approved = signature.Approved;
                    currentSignature.SignatureComment = signature.SignatureComment;
                    long nextSignId = 0;
                    // The decision is set on the tracked entity and then mapped to a model.
                    // SaveSignature loads that same tracked instance by id and user, then
                    // continues the chain exactly as for a manual signature.
                    var model = Mapper.Map<WF_ChangeDayoffRequestSignature, ChangeDayoffRequestSignatureModel>(currentSignature);
                    SaveSignature(model, out nextSignId);
                }
                catch (Exception exc)
                {
                    LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature Change Day off Request Signature Error", false);
                    _dbContext.UndoChanges();
                }
            }

        }
        public int GetSignatureStepNumber(long signatureCode)
        {
            // Returns the signature's step number, or 0 when the id does not exist.
            return _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.ChangeDayoffRequestSignatureId == signatureCode).Select(p => p.StepNumber).SingleOrDefault();

        }
        #endregion Portal
    }
}

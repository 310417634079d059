/*
 * Stores resignation-request approval signatures and moves them through a track's steps, using one
 * Entity Framework context that lives as long as the repository. AddRange replaces a request's
 * signature rows, and the read methods project rows into models, choosing Arabic or English names
 * by LanguageId. SaveSignature records one user's decision. It hands the turn to the next step or
 * back to the previous one, updates the request's department approval, and calls itself again when
 * the same user also holds the following step. AutoApprovedSignature runs SaveSignature once per
 * signature id inside a transaction scope, then may add disclaimer signatures and a follow-up row.
 * OperationResult collects SaveChanges row counts across these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Transactions;
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.Base45;
using DAL.WorkFlow;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;

using BLL.Base.Strutcts;
using System.Data.Entity.Infrastructure;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Every method shares the _dbContext field, so entities loaded by one call stay tracked for
    /// later calls on the same instance. A SaveChanges in one method can therefore also write edits
    /// made by another method, as happens when AutoApprovedSignature edits a row and SaveSignature
    /// then saves it.
    /// </summary>
    public class ResignationRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
         /// <summary>
         /// Set after the first Dispose call so that later calls do nothing.
         /// </summary>
         private bool _disposed;

        /// <summary>
        /// Created in the constructor and owned by this repository; it is released only through
        /// Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        public ResignationRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            // Built from the same connection string that is passed to the base. The other
            // repositories created inside methods open their own contexts from it.
            _dbContext = new WorkFlowEntities(connectionString);
        }


        /// <summary>
        /// The context is released only when disposing is true. _disposed is set in either case, so
        /// a second call never touches the context again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }



        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer work is left after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Replaces every signature of one request with the given list. The request code is read
        /// from the first item only, so the list must not be empty: an empty list throws
        /// ArgumentOutOfRangeException before anything is saved. Removal and insertion go through
        /// one SaveChanges, so they are written together. For example, 3 old rows and 4 new ones
        /// give an OperationResult of 7.
        /// </summary>
        public void AddRange(List<ResignationRequestSignatureModel> lstRequestSignatures)
        {

            int requestId = lstRequestSignatures[0].ResignationRequestCode;
            // A code of zero or less means there are no stored rows to delete, so only the insert
            // runs.
            if (requestId > 0)
                _dbContext.WF_ResignationRequestSignature.RemoveRange(
                    _dbContext.WF_ResignationRequestSignature
                        .Where(x => x.ResignationRequestCode == requestId).ToList());



            List<WF_ResignationRequestSignature> lstSignature =
                Mapper.Map<List<ResignationRequestSignatureModel>, List<WF_ResignationRequestSignature>>(lstRequestSignatures);

            _dbContext.WF_ResignationRequestSignature.AddRange(lstSignature);
            // Assigned rather than added, so this overwrites any earlier count held by the
            // repository.
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Lists the signatures of one request for display. Names are built as "code - name" in
        /// Arabic or English according to LanguageId.
        /// </summary>
        public List<ResignationRequestSignatureModel> GetResignationRequestSignatures(int id)
        {

            // Read once, before the main query, and captured in it as a constant. When it is 0 the
            // signer's employee name is shown; any other value shows the name stored on the
            // security user.
            var displayUserName = _dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestType.ResignationRequest).Select(p => p.DisplayUserName).FirstOrDefault();


            // The whole projection, including the string concatenation, runs in the database. Only
            // the matching rows come back, already shaped as models.
            return _dbContext.WF_ResignationRequestSignature
                .Where(p => p.ResignationRequestCode == id)
                .Select(p => new ResignationRequestSignatureModel
                {
                    UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? (displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) : (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                    EmployeeName = p.WF_ResignationRequest.EmployeeCode + " - " + ((LanguageId == Languages.Arabic) ? p.WF_ResignationRequest.Employees.Arabic_Name : p.WF_ResignationRequest.Employees.Name),
                    ApprovalName = (LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn),
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    SignatureCommentInverse = p.SignatureCommentInverse

                }).ToList();

        }

        /// <summary>
        /// FirstOrDefault is used here, so an unknown code passes null to the mapper instead of
        /// throwing.
        /// </summary>
        public ResignationRequestSignatureModel GetById(int resignationRequestSignatureCode)
        {
            return Mapper.Map<WF_ResignationRequestSignature, ResignationRequestSignatureModel>(
                    _dbContext.WF_ResignationRequestSignature.FirstOrDefault(p => p.ResignationRequestSignatureCode == resignationRequestSignatureCode));
        }

        /// <summary>
        /// Returns the signatures assigned to searchModel.SrchUserId, filtered either by the
        /// detailed search fields or by the quick-search text. The query is composed step by step
        /// and runs only at the final ToList. Results are ordered by signature code, newest first.
        /// </summary>
        public List<ResignationRequestModel> GetResignationRequestsByUser(RequestSearch searchModel)
        {
            IQueryable<WF_ResignationRequestSignature> lstResignationRequestSig = _dbContext.WF_ResignationRequestSignature.AsQueryable();

            // Each WhereIf adds its condition only when the search field is set, so unset fields
            // leave the query unchanged.
            if ((!searchModel.IsQuickSearch))
            {
                // The two OR groups below are not optional. At least one Dept flag and at least
                // one Signature flag must be true, or no row matches. SignaturePending also
                // requires the request's department approval to still be pending.
                lstResignationRequestSig = lstResignationRequestSig
                .Where(p => !searchModel.SrchMainType.HasValue || p.WF_ResignationRequest.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchFromDate.HasValue, p => p.WF_ResignationRequest.CreationDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate.HasValue, p => p.WF_ResignationRequest.CreationDate <= searchModel.SrchToDate)
                    .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.WF_ResignationRequest.EmployeeCode == (int)searchModel.SrchEmployeeId)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.WF_ResignationRequest.Employees.SectionCode == searchModel.SrchSection)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.WF_ResignationRequest.Employees.DepartmentCode == searchModel.SrchDepartment)
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.WF_ResignationRequest.Employees.DivisionCode == searchModel.SrchDivision)
                    .WhereIf(searchModel.SrchRequestFromDate.HasValue, p => p.WF_ResignationRequest.ResignationDate >= searchModel.SrchRequestFromDate)
                    .WhereIf(searchModel.SrchRequestToDate.HasValue, p => p.WF_ResignationRequest.ResignationDate <= searchModel.SrchRequestToDate)
                    .Where(p =>
                    (searchModel.DeptPending && p.WF_ResignationRequest.DepartmentApproval == (byte)ApprovalStatus.Pending)
                    ||
                    (searchModel.DeptAccepted && p.WF_ResignationRequest.DepartmentApproval == (byte)ApprovalStatus.Approved)
                    ||
                    (searchModel.DeptRefused && p.WF_ResignationRequest.DepartmentApproval == (byte)ApprovalStatus.Rejected)
                    )
                    .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == (byte)ApprovalStatus.Pending && p.WF_ResignationRequest.WF_ResignationRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == (byte)ApprovalStatus.Approved))
                    .Where(p =>
                    (searchModel.SignaturePending && p.Approved == (byte)ApprovalStatus.Pending  && p.WF_ResignationRequest.DepartmentApproval == (byte)ApprovalStatus.Pending)
                    ||
                    (searchModel.SignatureAccepted && p.Approved == (byte)ApprovalStatus.Approved)
                    ||
                    (searchModel.SignatureRefused && p.Approved == (byte)ApprovalStatus.Rejected)
                    )
                    .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                    .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                    .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.ResignationRequestCode == searchModel.SrchMasterRequestCode)
                    ;
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // This runs only when quick search is on and the text is not empty. Quick search
                // with empty text applies no filter beyond the turn and user conditions below.
                lstResignationRequestSig = AppalyQuickSearch(searchModel, lstResignationRequestSig);
            }

            // Keeps rows whose turn is Pending or Same. Steps still marked Interrupt, meaning they
            // are waiting for their turn, do not show up in the user's list.
            lstResignationRequestSig = lstResignationRequestSig.Where(p => p.Turn == (byte)ApprovalTurn.Pending || p.Turn == (byte)ApprovalTurn.Same);
            // Applied in both search modes, so a user only ever sees their own signature rows.
            lstResignationRequestSig = lstResignationRequestSig.Where(p => p.UserCode == searchModel.SrchUserId);
            // The projection and the OrderByDescending both run in the database, because the order
            // key is a projected column.
            return lstResignationRequestSig.Select(p => new ResignationRequestModel
            {
                ResignationRequestCode = p.ResignationRequestCode,
                ResignationRequestSignatureCode = p.ResignationRequestSignatureCode,
                SignatureApprove = p.Approved,
                EmployeeCode = p.WF_ResignationRequest.EmployeeCode,
                EmployeeName = (LanguageId == Languages.Arabic ? p.WF_ResignationRequest.Employees.Arabic_Name : p.WF_ResignationRequest.Employees.Name),
                ResignationDate = p.WF_ResignationRequest.ResignationDate ?? p.WF_ResignationRequest.CreationDate, // a request without a resignation date shows its creation day
                CreationDate = p.WF_ResignationRequest.CreationDate,
                PostingDate = p.WF_ResignationRequest.PostingDate,
                ResignationName = (LanguageId == Languages.Arabic ? p.WF_ResignationRequest.ResignationReasons.Arabic_Name : p.WF_ResignationRequest.ResignationReasons.Name),
                DepartmentApprovalName = (LanguageId == Languages.Arabic ? p.WF_ResignationRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_ResignationRequest.DepartmentApprovalStatus.RequestStatusNameEn),
                HRApprovalName = (LanguageId == Languages.Arabic ? p.WF_ResignationRequest.HRApprovalStatus.RequestStatusName : p.WF_ResignationRequest.HRApprovalStatus.RequestStatusNameEn),
                SignatureComment = p.SignatureComment,
                MainType = p.WF_ResignationRequest.MainType,
                DepartmentApproval = p.WF_ResignationRequest.DepartmentApproval,
                Comment = p.WF_ResignationRequest.Comment

            }).OrderByDescending(p => p.ResignationRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Matches the quick-search text against employee, section, reason and status names, and
        /// against both comments, using Contains (SQL LIKE). The employee code and section code
        /// must match the text exactly, so "12" does not find code 123.
        /// </summary>
        private IQueryable<WF_ResignationRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_ResignationRequestSignature> lstResignationRequests)
        {
            // When the text can be read as a date, it is also compared with the posting and
            // resignation days.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            lstResignationRequests = lstResignationRequests.Where(p =>
                p.WF_ResignationRequest.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.Employees.Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.EmployeeCode.ToString() == searchModel.SrchQuickSearch ||
                p.WF_ResignationRequest.Employees.SectionCode == searchModel.SrchQuickSearch ||
                p.WF_ResignationRequest.Employees.Section.Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.Employees.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.ResignationReasons.Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.ResignationReasons.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
                p.WF_ResignationRequest.Comment.Contains(searchModel.SrchQuickSearch) ||
                p.SignatureComment.Contains(searchModel.SrchQuickSearch)||

                (DbFunctions.TruncateTime(p.WF_ResignationRequest.PostingDate) == dateNewFromat) ||
                (DbFunctions.TruncateTime(p.WF_ResignationRequest.ResignationDate) == dateNewFromat)
                );

            return lstResignationRequests;
        }

        /// <summary>
        /// Counts the signatures where this user currently has the turn (Pending) and the request
        /// is still pending at both department and HR level.
        /// </summary>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            return
                _dbContext.WF_ResignationRequestSignature
                .Where(p => p.Turn == (byte)ApprovalTurn.Pending)
                .Where(p => p.UserCode == userId)
                .Where(p => p.WF_ResignationRequest.DepartmentApproval == (byte)ApprovalStatus.Pending)
                .Where(p => p.WF_ResignationRequest.HRApproval == (byte)ApprovalStatus.Pending)
                .Count();
        }

        /// <summary>
        /// Records one user's decision on a signature. The return value is the next signer's user
        /// id, or 0 when the turn does not move forward. nextSignId receives the code of the step
        /// that gets the turn: the next step on approval, the previous step on interrupt, otherwise
        /// 0. The method calls itself when the same user holds the next step, or when auto-approve
        /// applies.
        /// </summary>
        public int SaveSignature(ResignationRequestSignatureModel model, out int nextSignId)
        {
            // ConfigValue is a string here. A missing key yields null, which Convert.ToBoolean
            // turns into false. Text other than true or false throws a FormatException.
            bool allowDoMultiSignature = Convert.ToBoolean(_dbContext.ConfigParameters.
                                   Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").
                                            Select(a => a.ConfigValue).FirstOrDefault());

            int nextUserId = 0;
            // Single throws unless exactly one row matches both the signature code and the user,
            // so a save for a signature held by a different user fails here.
            var signature = _dbContext.WF_ResignationRequestSignature.Single(p => p.ResignationRequestSignatureCode == model.ResignationRequestSignatureCode && p.UserCode == model.UserCode);
            nextSignId = 0;

            WF_ResignationRequestSignature resignationRequestSignature = new WF_ResignationRequestSignature();
            ResignationRequestRepository requestRepo = new ResignationRequestRepository(this.ConnectionString, this.LanguageId);
            // The request is loaded through a separate repository only to find its track, which
            // decides between ordered and unordered handling.
            ResignationRequestModel requestModel = requestRepo.GetById(model.ResignationRequestCode);

            TrackRepository trackRepo = new TrackRepository(ConnectionString, LanguageId);
            TrackModel track = trackRepo.GetById(requestModel.TrackCode);

            // The previous step, one step number lower. For step 1 this looks for step 0 and
            // usually finds nothing. SingleOrDefault throws if two rows share that step number.
            WF_ResignationRequestSignature lastSignature = _dbContext.WF_ResignationRequestSignature.
                                                                   SingleOrDefault(p => p.ResignationRequestCode == model.ResignationRequestCode
                                                                                        && p.StepNumber == (signature.StepNumber - 1));
            //Interrupt
            if (model.Approved == (int)ApprovalStatus.Interrupt && lastSignature != null)
            {
                lastSignature.SignatureCommentInverse = model.SignatureComment;
                lastSignature.Turn = (byte)ApprovalTurn.Pending;
                lastSignature.Approved = (byte)ApprovalStatus.Pending;
                lastSignature.SignatureDate = model.SignatureDate;
                lastSignature.SignatureDateHijri = model.SignatureDateHijri;
                lastSignature.SignatureTime = model.SignatureTime;

                signature.Turn = (byte)ApprovalTurn.Interrupt;
                _dbContext.Entry(lastSignature).State = EntityState.Modified;
                nextSignId = lastSignature.ResignationRequestSignatureCode;

            }
            else
            {
                // Normal decisions keep the comment and take the turn value from the caller.
                signature.SignatureComment = model.SignatureComment;
                signature.Turn = model.Turn;

            }


            // These fields are written in both branches, so an interrupting row also stores its
            // approval value and date.
            signature.Approved = model.Approved;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(signature).State = EntityState.Modified;

            // Counts the request's rows whose stored turn is not Same. The query reads the
            // database, so the edits made above and not yet saved do not affect the count. With a
            // single counted row, an approval does not look for a next step.
            int totalSig = _dbContext.WF_ResignationRequestSignature.Count(b => b.ResignationRequestCode == model.ResignationRequestCode && b.Turn != (byte)ApprovalTurn.Same);

            if (model.Approved == (int)ApprovalStatus.Approved && totalSig > 1)
            {
                //If have next step at Sequence List
                if (track.IsOrdered)
                {
                    // Ordered track: First needs a row at the current step number plus one for the
                    // same request. That row becomes the next signer's step.
                    resignationRequestSignature = _dbContext.WF_ResignationRequestSignature.First(p => p.StepNumber == (signature.StepNumber + 1) && p.ResignationRequestCode == signature.ResignationRequestCode);
                    nextUserId = resignationRequestSignature.UserCode;

                    // The next signer's employee code, used to look up a delegation that covers
                    // them.
                    int? empId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == nextUserId).EmployeeCode;
                    int requestType = (int)RequestType.ResignationRequest;


                    #region Get DelegatorId
                    // Looks for a delegation of that employee that is not removed, covers the
                    // signature day, and includes the resignation request type. If one is found,
                    // the turn goes to the security user whose employee code equals DelegatorId.
                    // SingleOrDefault throws if more than one delegation matches.
                    Emp_Delegation delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != (int)RowStatus.Removed).SingleOrDefault(w => w.EmployeeId == empId
                                                                                                   && (DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate)
                                                                                                   && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                    if (delegator != null)
                    {
                        SecurityUser delegateUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);

                        if (delegateUser != null)
                        {
                            nextUserId = delegateUser.SecurityUserCode;
                        }
                    }
                    #endregion


                    resignationRequestSignature.Turn = (byte)ApprovalTurn.Pending;
                    resignationRequestSignature.UserCode = nextUserId;
                    resignationRequestSignature.Approved = (byte)ApprovalStatus.Pending;

                    _dbContext.Entry(resignationRequestSignature).State = EntityState.Modified;
                    nextSignId = resignationRequestSignature.ResignationRequestSignatureCode;

                }
                else
                {
                    // Unordered track with multiple signatures not allowed: the user's other rows
                    // on the same request receive the same decision and are marked Same. This way
                    // they count as done and trigger no further notification.
                    if (!allowDoMultiSignature)
                    {
                        foreach (var item in _dbContext.WF_ResignationRequestSignature.Where(p => p.ResignationRequestSignatureCode != model.ResignationRequestSignatureCode
                             && p.ResignationRequestCode == model.ResignationRequestCode && p.UserCode == model.UserCode).ToList())
                        {//i will fill record that have the same user
                            item.SignatureComment = signature.SignatureComment;
                            item.Approved = signature.Approved;
                            item.SignatureDate = signature.SignatureDate;
                            item.SignatureTime = signature.SignatureTime;
                            item.SignatureDateHijri = signature.SignatureDateHijri;

                            item.Turn = (byte)ApprovalTurn.Same;              //to Avoid of notification 

                            _dbContext.Entry(item).State = EntityState.Modified;
                        }

                        // This save runs before the general save below, so the copied rows are
                        // written first.
                        _dbContext.ChangeTracker.DetectChanges();
                        this.OperationResult += _dbContext.SaveChanges();
                    }
                }
            }

            _dbContext.ChangeTracker.DetectChanges();
            // Writes the current row and any previous-step or next-step changes made above. The
            // count is added to OperationResult.
            this.OperationResult += _dbContext.SaveChanges();

            // Runs after the save, so its queries on turn values see the rows just written.
            UdatetDepartmentApprovalRequest(model.ResignationRequestCode, model.Approved);

            // The next ordered step belongs to the same user. That step is filled with the same
            // decision, marked Same, and saved by a recursive call, which in turn looks at the
            // step after it. The recursive call overwrites nextSignId, but its return value is
            // discarded, so this call still returns nextUserId.
            if (track.IsOrdered && nextUserId == signature.UserCode && !allowDoMultiSignature)
            {//Handel the same user in ordered list
                resignationRequestSignature.SignatureComment = signature.SignatureComment;
                resignationRequestSignature.Approved = signature.Approved;
                resignationRequestSignature.SignatureDate = signature.SignatureDate;
                resignationRequestSignature.SignatureTime = signature.SignatureTime;
                resignationRequestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                resignationRequestSignature.Turn = (byte)ApprovalTurn.Same;
                resignationRequestSignature.UserCode = nextUserId;

                // The recursive call's Single lookup matches because UserCode is set to nextUserId
                // on the mapped model.
                ResignationRequestSignatureModel nextModel = Mapper.Map<WF_ResignationRequestSignature, ResignationRequestSignatureModel>(resignationRequestSignature);
                SaveSignature(nextModel, out nextSignId);
            }

             #region Auto Approve Sequence
            //i will check if have user on more than one step at sequence list i will captch him automatically
            if (track.IsOrdered && track.AutoApproveSigSequence)
            {
                // Auto-approve needs a real next signer; nextUserId 0 means no step was handed on.
                if (nextUserId > 0)
                {
                    //i will captch all the signatures that he did it before 
                    if (_dbContext.WF_ResignationRequestSignature.Any(p => p.ResignationRequestCode == model.ResignationRequestCode
                                                            && p.UserCode == nextUserId && p.Approved == (byte)ApprovalStatus.Approved && p.StepNumber != signature.StepNumber))
                    {
                        //if approved 
                        var firstSignature = _dbContext.WF_ResignationRequestSignature.FirstOrDefault(p => p.ResignationRequestCode == model.ResignationRequestCode
                                                           && p.UserCode == nextUserId && p.Approved == (byte)ApprovalStatus.Approved);

                        resignationRequestSignature.SignatureComment = firstSignature.SignatureComment;
                        resignationRequestSignature.Approved = firstSignature.Approved;
                        resignationRequestSignature.SignatureDate = signature.SignatureDate;
                        resignationRequestSignature.SignatureTime = signature.SignatureTime;
                        resignationRequestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                        resignationRequestSignature.Turn = (byte)ApprovalTurn.Same;
                        resignationRequestSignature.UserCode = nextUserId;
                        var lastSig = AutoMapper.Mapper.Map<WF_ResignationRequestSignature, ResignationRequestSignatureModel>(resignationRequestSignature);

                        // Here the recursive call's result is returned, so the caller receives the
                        // user id reached at the end of the chain.
                        return SaveSignature(lastSig, out  nextSignId);

                    }
                }
            }
            #endregion
            return nextUserId;
        }

        /// <summary>
        /// Updates the request header after a decision and saves it. Rejected marks the department
        /// approval Rejected. Approved marks it Approved once no signature row of the request has a
        /// turn other than Same. For unordered tracks, it is also marked Approved when the
        /// WFAllUserMustApprove key exists and is false. Any other status changes nothing, but the
        /// save still runs.
        /// </summary>
        private void UdatetDepartmentApprovalRequest(long resignationRequestCode, int approved)
        {
            var resignationRequest = _dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == resignationRequestCode);


            if (approved == (int)ApprovalStatus.Rejected)
            {
                // A rejection ends the department stage at once, whichever step rejected.
                resignationRequest.DepartmentApproval = (byte)ApprovalStatus.Rejected;
                _dbContext.Entry(resignationRequest).State = EntityState.Modified;
                CancelResignationRequest(resignationRequest);
            }
            else if (approved == (int)ApprovalStatus.Approved)
            {
                // The track is loaded with Arabic as the language regardless of LanguageId. Only
                // IsOrdered is read from it.
                var track = new TrackRepository(ConnectionString, Languages.Arabic).GetById(resignationRequest.TrackCode);

                    if (!_dbContext.WF_ResignationRequestSignature.Any(x => x.ResignationRequestCode == resignationRequestCode && x.Turn != (byte)ApprovalTurn.Same))
                    {
                        resignationRequest.DepartmentApproval = (byte)ApprovalStatus.Approved;
                        _dbContext.Entry(resignationRequest).State = EntityState.Modified;

                        CancelResignationRequest(resignationRequest);
                    }
                    else if (!track.IsOrdered)
                    {
                        string config_parameter = _dbContext.ConfigParameters.
                                                        Where(w => w.ConfigKey == "WFAllUserMustApprove").
                                                            Select(a => a.ConfigValue).
                                                                FirstOrDefault();
                        if (!string.IsNullOrEmpty(config_parameter))
                        {
                            if (!Convert.ToBoolean(config_parameter))
                            {

                                resignationRequest.DepartmentApproval = (byte)ApprovalStatus.Approved;
                                _dbContext.Entry(resignationRequest).State = EntityState.Modified;

                                CancelResignationRequest(resignationRequest);
                            }
                        }

                    }
            }


            // Also writes the change CancelResignationRequest may have made to the referenced
            // request.
            _dbContext.ChangeTracker.DetectChanges();
            this.OperationResult += _dbContext.SaveChanges();
        }

        private void CancelResignationRequest(WF_ResignationRequest resignationRequest)
        {
            if (resignationRequest.MainType == (byte)ResignationRequestType.CANCEL)
            {
                if (resignationRequest.CancelRequestNumber != null)
                {
                    WF_ResignationRequest request = _dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == resignationRequest.CancelRequestNumber);
                    request.Closed = true;
                    _dbContext.Entry(request).State = EntityState.Modified;
                }
            }
        }

        public ResignationRequestModel GetResignationRequest(int id)
        {
            // Loads only the request row; its signature collection is not included.
            return Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(_dbContext.WF_ResignationRequest.SingleOrDefault(p => p.ResignationRequestCode == id));
        }

        public ResignationRequestModel GetResignationRequestWithSig(int id)
        {
            // Include loads the signatures in the same query, so the mapped model carries them
            // without extra lazy loads.
            return Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(
                _dbContext.WF_ResignationRequest.Include(p => p.WF_ResignationRequestSignature).SingleOrDefault(p => p.ResignationRequestCode == id)
                );
        }

        /// <summary>
        /// The ids are request codes, not signature codes. Contains becomes an SQL IN list, and an
        /// empty list returns an empty result.
        /// </summary>
        public List<ResignationRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            return
                Mapper.Map<List<WF_ResignationRequestSignature>, List<ResignationRequestSignatureModel>>(
                    _dbContext.WF_ResignationRequestSignature.
                    Where(p => listIdz.Contains(p.ResignationRequestCode)).ToList());
        }

        public List<ResignationRequestSignatureModel> GetAll(long id)
        {
            return
                Mapper.Map<List<WF_ResignationRequestSignature>, List<ResignationRequestSignatureModel>>(
                    _dbContext.WF_ResignationRequestSignature.Where(p => p.ResignationRequestCode == id).ToList());
        }

        /// <summary>
        /// The signature at step 1 of the request, which is the first one notified. It returns 0
        /// when the request has no step-1 row.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long requestId)
        {
            return _dbContext.WF_ResignationRequestSignature.
                        Where(p => p.ResignationRequestCode == requestId && p.StepNumber == 1).
                                Select(p => p.ResignationRequestSignatureCode).FirstOrDefault();
        }

        /// <summary>
        /// For each id, applies the shared decision and runs SaveSignature inside its own
        /// TransactionScope. The scope is completed only when the later steps report success;
        /// otherwise disposing it rolls the work back. An exception is logged and the loop
        /// continues with the next id.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        bool result = true;
                        // An unknown id leaves this null. The exception on the next line is then
                        // caught and logged below.
                        var SignatureDTO = _dbContext.WF_ResignationRequestSignature
                            .Where(p => p.ResignationRequestSignatureCode == signatureId)
                            .FirstOrDefault();
                        SignatureDTO.SignatureDate = signature.SignatureDate;
                        SignatureDTO.SignatureTime = signature.SignatureTime;
                        SignatureDTO.SignatureDateHijri = signature.SignatureDateHijri;
                        SignatureDTO.Turn = signature.Turn;
                        SignatureDTO.Approved = signature.Approved;
                        SignatureDTO.SignatureComment = signature.SignatureComment;
                        // Mapped after the edits, so SaveSignature receives the new values. Its
                        // own lookup returns this same tracked entity, which already carries them.
                        ResignationRequestSignatureModel model = Mapper.Map<WF_ResignationRequestSignature, ResignationRequestSignatureModel>(SignatureDTO);


                        int nextSignId = 0;
                        this.SaveSignature(model, out nextSignId);

                        // Disclaimer signatures are created for every configured value except
                        // Hidden. The key's value must be numeric for Convert.ToInt32.
                        bool allowResignationAddDisclaimerRequest = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, LanguageId).GetById("WFResignationAddDisclaimerRequest").ConfigValue) != (int)ConfigureWFResignationAddDisclaimerRequest.Hidden;
                        // Re-read after SaveSignature has saved, so DepartmentApproval reflects
                        // this decision.
                        var request = GetResignationRequestWithSig(model.ResignationRequestCode);
                        List<EmployeeModel> mailAddresses = new List<EmployeeModel>();
                        string errorMessage = string.Empty;
                        List<int> userIdz = new List<int>();
                        if (allowResignationAddDisclaimerRequest)
                        {
                            // Disclaimer signatures are added only when the request has a
                            // disclaimer track and the department has approved.
                            if ((request.DisclaimerTrackCode.GetValueOrDefault() > 0) && request.DepartmentApproval == (int)ApprovalStatus.Approved)
                            {
                                result = SaveDisclaimerRequestSignatures(request, true, ref errorMessage, ref mailAddresses, ref userIdz);
                            }
                        }
                        // This flag is read from ConfigParameters like the one in SaveSignature.
                        // When it applies, result is overwritten, so only this insert decides
                        // whether the scope completes.
                        if (Convert.ToBoolean(_dbContext.ConfigParameters.
                        Where(w => w.ConfigKey == "WF_FollowUpRequests").
                        Select(a => a.ConfigValue).FirstOrDefault()) && request.DepartmentApproval == (int)ApprovalStatus.Approved)
                        {//add Resignation(FollowUpRequest)

                            // Dapper reads the request row through its own connection, built from
                            // the same connection string.
                            var resgn = DapperDataLayer.Query<ResignationRequestModel>(ConnectionString, "SELECT * FROM WF_ResignationRequest WHERE ResignationRequestCode=@ResignationRequestCode ",
                                new Dictionary<string, object> { { "ResignationRequestCode", request.ResignationRequestCode } }).FirstOrDefault();
                            var strFollowRequest = this.BuildInsertFollowRequest(resgn.ResignationRequestCode.GetValueOrDefault(), (int)RequestType.ResignationRequest,
                                resgn.EmployeeCode, resgn.SalaryAdvanceRequired, resgn.AirTicketRequired, resgn.VisaRequired, SignatureDTO.UserCode, signature.SignatureDate.GetValueOrDefault());
                            // Success means at least one row was inserted.
                            result = DapperDataLayer.Execute(ConnectionString, strFollowRequest.ToString()) > 0;
                        }

                        if (result)
                        {
                            scope.Complete();
                        }

                    }
                    catch (Exception ex)
                    {
                        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Auto Approved Signature Resignation Request Signature Error");
                        // UndoChanges runs on the shared context before the loop moves to the next
                        // id.
                        _dbContext.UndoChanges();
                    }

                }


            }
        }
        public string BuildInsertFollowRequest(double requestCode, int requestTypeCode, int employeeCode
                                                , bool salaryAdvanceRequired, bool airTicketRequired, bool visaRequired, int createdBy, DateTime creationDate)
        {
            StringBuilder stbSql = new StringBuilder();

            stbSql.AppendLine("INSERT INTO [dbo].[WF_FollowRequest]");
            stbSql.AppendLine("(");
            stbSql.AppendLine("    [RequestCode],");
            stbSql.AppendLine("    [RequestTypeCode],");
            stbSql.AppendLine("    [EmployeeCode],");
            stbSql.AppendLine("    [SalaryAdvanceRequired],");
            stbSql.AppendLine("    [AirTicketRequired],");
            stbSql.AppendLine("    [VisaRequired],");
            stbSql.AppendLine("    [CreatedBy],");
            stbSql.AppendLine("    [CreationDate]");
            stbSql.AppendLine(")");
            stbSql.AppendLine("VALUES");
            stbSql.AppendLine("(");
            stbSql.AppendLine(string.Format("    {0},", requestCode));
            stbSql.AppendLine(string.Format("    {0},", requestTypeCode));
            stbSql.AppendLine(string.Format("    {0},", employeeCode));
            stbSql.AppendLine(string.Format("    {0},", salaryAdvanceRequired ? 1 : 0));
            stbSql.AppendLine(string.Format("    {0},", airTicketRequired ? 1 : 0));
            stbSql.AppendLine(string.Format("    {0},", visaRequired ? 1 : 0));
            stbSql.AppendLine(string.Format("    {0},", createdBy));
            stbSql.AppendLine(string.Format("    '{0:yyyy-MM-dd HH:mm:ss}'", creationDate));
            stbSql.AppendLine(")");

            return stbSql.ToString();
        }

        private string GetUserName(int userId)
        {
            // FirstOrDefault followed by .UserName throws a NullReferenceException for an unknown
            // user id.
            return _dbContext.SecurityUsers.FirstOrDefault(x => x.SecurityUserCode == userId).UserName;
        }
        public bool SaveDisclaimerRequestSignatures(ResignationRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Passes the request's fields with the resignation request type. A missing request
            // code becomes 0.
            return SaveDisclaimerRequestSignatures(model.DisclaimerTrackCode, model.EmployeeCode, model.CreationDate, model.ResignationRequestCode.GetValueOrDefault(), RequestType.ResignationRequest,
                isAdd, ref errorMessage, ref lstMailAddresses, ref userIdz);
        }

        /// <summary>
        /// The disclaimer signatures of a request of requestType (requestCode) from its disclaimer track, as above.
        /// </summary>
        internal bool SaveDisclaimerRequestSignatures(int? disclaimerTrackCode, int employeeCode, DateTime creationDate, int requestCode, RequestType requestType,
            bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            bool success;
            try
            {

                TrackRepository trackRepository = new TrackRepository(ConnectionString, LanguageId);
                // A missing track code becomes 0 before the lookup.
                TrackModel track = trackRepository.GetById(disclaimerTrackCode.GetValueOrDefault());

                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
                EmployeeDelegationRepositry employeeDelegationRepositry = new EmployeeDelegationRepositry(ConnectionString, LanguageId);

                // Counts dropped steps so that later step numbers shift down and stay consecutive.
                // For example, with steps 1, 2 and 3, where step 2 is skippable and has no user,
                // step 3 is saved as step 2.
                var skipped = 0;
                List<DisclaimerRequestSignatureModel> lstDisclaimerRequestSignature = new List<DisclaimerRequestSignatureModel>();
                // Ordered track: only the lowest step gets the turn (Pending) and is checked for
                // delegation and notification. Later steps are stored as Interrupt, which means
                // waiting.
                if (track.IsOrdered)
                {
                    // First throws if the track has no steps. That exception is caught below and
                    // reported as GeneralError.
                    TrackDetailModel trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    EmployeeModel employee = employeeRepository.GetEmployeeByUserType(employeeCode, trackDetail.UserTypeId, trackDetail.UserId);

                    // The first step has no skip rule, so a missing user fails the whole save.
                    if (employee == null || employee.UserId == 0)
                    {
                        errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    //Delegator
                    EmployeeModel delegator = employeeDelegationRepositry.GetDelegatorId(creationDate, employee.EmployeeCode, RequestType.DisclaimerRequest, employeeCode);
                    // A delegation found for a delegator without a user account is treated as a
                    // missing user.
                    if (delegator != null && delegator.UserId == 0)
                    {
                        errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    if (delegator != null && delegator.Active == (int)ConfigureTrueOrFalse.False)
                    {
                        errorMessage = String.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegator.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    if (employee.Active == (int)ConfigureTrueOrFalse.False)
                    {
                        errorMessage = String.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // The delegator, when there is one, receives the notification instead of the
                    // employee.
                    lstMailAddresses.Add(delegator ?? employee);
                    if (isAdd)
                    {

                        userIdz.Add(delegator?.UserId ?? employee.UserId);

                        lstDisclaimerRequestSignature.Add(new DisclaimerRequestSignatureModel()
                        {
                            UserCode = delegator?.UserId ?? employee.UserId,
                            StepNumber = trackDetail.StepNumber,
                            RequestCode = requestCode,
                            RequestTypeId = (int)requestType,
                            Turn = (int)ApprovalTurn.Pending,
                            Approved = (byte)ApprovalStatus.Pending,
                            UserTypeCode = trackDetail.UserTypeId,
                        });

                        //ignore the Skippable signature
                        foreach (var trackDtl in
                            track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            // Later steps are checked without delegation. A missing or inactive
                            // user drops the step when it is skippable and fails the save
                            // otherwise.
                            EmployeeModel emp = employeeRepository.GetEmployeeByUserType(employeeCode, trackDtl.UserTypeId, trackDtl.UserId);
                            if (emp == null || emp.UserId == 0)
                            {
                                if (trackDtl.Skippable)
                                {
                                    skipped++;
                                }
                                else
                                {
                                    errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDtl.UserTypeName);
                                    return false;
                                }

                            }
                            else
                            {
                                if (emp.Active == (int)ConfigureTrueOrFalse.False)
                                {
                                    if (!trackDtl.Skippable)
                                    {
                                        errorMessage = String.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(emp.UserId), trackDtl.UserTypeName);
                                        return false;
                                    }
                                    else
                                    {
                                        skipped++;
                                        continue;
                                    }
                                }

                                // Stored as Interrupt so the step waits; SaveSignature sets it to
                                // Pending when the previous step approves.
                                lstDisclaimerRequestSignature.Add(new DisclaimerRequestSignatureModel()
                                {
                                    UserCode = emp.UserId,
                                    StepNumber = trackDtl.StepNumber - skipped,
                                    RequestCode = requestCode,
                                    RequestTypeId = (int)requestType,
                                    Turn = (int)ApprovalTurn.Interrupt,
                                    Approved = (byte)ApprovalStatus.Pending,
                                    UserTypeCode = trackDtl.UserTypeId,
                                });
                            }

                        }
                    }
                }
                else
                {
                    // Unordered track: every step gets the turn at once. Each kept step is checked
                    // for delegation and added to the notification list. Any failing step is
                    // dropped when skippable, otherwise the save fails.
                    foreach (var trackDetail in track.WF_TrackDetail)
                    {
                        EmployeeModel employee = employeeRepository.GetEmployeeByUserType(employeeCode, trackDetail.UserTypeId, trackDetail.UserId);

                        if (employee == null || employee.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skipped++;
                                continue;
                            }
                            errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        //Delegator
                        EmployeeModel delegator = employeeDelegationRepositry.GetDelegatorId(creationDate, employee.EmployeeCode, RequestType.DisclaimerRequest, employeeCode);
                        if (delegator != null && delegator.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skipped++;
                                continue;
                            }
                            errorMessage = String.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        if (delegator != null && delegator.Active == (int)ConfigureTrueOrFalse.False)
                        {
                            if (!trackDetail.Skippable)
                            {
                                errorMessage = String.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(employee.UserId), trackDetail.UserTypeName);
                                return false;
                            }
                            skipped++;
                            continue;
                        }

                        if (employee.Active == (int)ConfigureTrueOrFalse.False)
                        {
                            if (!trackDetail.Skippable)
                            {
                                errorMessage = String.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), trackDetail.UserTypeName);
                                return false;
                            }
                            skipped++;
                            continue;
                        }                       
                        // Reached only by steps that passed every check, so skipped steps are
                        // neither notified nor saved.
                        lstMailAddresses.Add(delegator ?? employee);
                        if (isAdd)
                        {
                            userIdz.Add(delegator?.UserId ?? employee.UserId);
                            lstDisclaimerRequestSignature.Add(new DisclaimerRequestSignatureModel()
                            {
                                UserCode = delegator?.UserId ?? employee.UserId,
                                StepNumber = trackDetail.StepNumber - skipped,
                                RequestCode = requestCode,
                                RequestTypeId = (int)requestType,
                                Approved = (byte)ApprovalStatus.Pending,
                                Turn = (byte)ApprovalTurn.Pending,
                                UserTypeCode = trackDetail.UserTypeId,
                            });
                        }
                    }
                }

                //save
                if (lstDisclaimerRequestSignature.Any())
                {
                    // The rows are saved through the disclaimer signature repository's AddRange,
                    // and its OperationResult decides success.
                    DisclaimerRequestSignatureRepository repository = new DisclaimerRequestSignatureRepository(ConnectionString, LanguageId);

                    repository.AddRange(lstDisclaimerRequestSignature);

                    // userIdz is replaced, not appended. For ordered tracks it holds only the
                    // step-1 users, who are notified first; for unordered tracks it holds every
                    // signer, without duplicates.
                    userIdz = lstDisclaimerRequestSignature.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();

                    success = repository.OperationResult > 0;
                }
                else
                {
                    // Nothing to save, for example when isAdd is false, still counts as success.
                    success = true;
                }

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Request Signatures Error");
                // The caller receives a generic message, while the details go only to the log.
                errorMessage = ValidationMessageRes.GeneralError;
                success = false;
            }

            return success;
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // SingleOrDefault returns 0 when the code does not exist.
            return _dbContext.WF_ResignationRequestSignature.
                Where(p => p.ResignationRequestSignatureCode == signatureCode).
                        Select(p => p.StepNumber).SingleOrDefault();
        }
    }
}

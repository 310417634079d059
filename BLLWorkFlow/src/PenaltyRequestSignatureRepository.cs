/*
 * Reads and writes the per-user signature rows of penalty requests through one WorkFlowEntities
 * context that the repository creates and disposes. The query methods project signature and
 * request rows into models, picking Arabic or English names from LanguageId;
 * GetPenaltyRequestsByUser narrows one user's rows with either detailed or quick-search filters.
 * SaveSignature records one signer's decision and passes the turn on. On a return the turn goes
 * back to the previous step. On an ordered approval it goes to the next step or its delegate, and
 * it can recurse when that signer is the same user. After each decision,
 * UdatetDepartmentApprovalRequest sets the request's department approval from the remaining rows
 * and may close the request that a cancel-type request points to. Several steps call SaveChanges
 * in turn, and OperationResult adds up the rows each one affects.
 */
namespace BLL.WorkFlow
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Transactions;
    using AutoMapper;
    using DAL.WorkFlow;
    using Models.WorkFlow;
    using DALTATOArchitectureBase.ExtensionMethods;
    using IsolationLevel = System.Transactions.IsolationLevel;
    using static BLL.Base.LogInterface;

    /// <summary>
    /// PenaltyRequestSignature repository
    /// </summary>
    public class PenaltyRequestSignatureRepository : BLL.Base.BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        #region Fields

        /// <summary>
        /// Set by Dispose(bool) on every call, so a second Dispose call skips releasing the context
        /// again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Created in the constructor from the same connection string as the base repository and
        /// released in Dispose. Every query and save this class runs itself goes through it, so
        /// entities loaded by one method stay tracked and are seen by the next.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="languageId"></param>
        public PenaltyRequestSignatureRepository(string connectionString, Models.Base.Languages languageId)
            : base(connectionString, languageId)
        {
            this.dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // The context is released only when called through Dispose(), which passes true; a
            // call with false just marks the object as disposed.
            if (!_disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// this function to add multi record of Penalty Request Signature
        /// </summary>
        /// <param name="lstRequestSignatures"></param>
        public void AddRange(List<PenaltyRequestSignatureModel> lstRequestSignatures)
        {
            // The request code comes from the first item only, so every item is expected to belong
            // to the same request; an empty list throws ArgumentOutOfRangeException here.
            int requestId = lstRequestSignatures[0].PenaltyRequestCode;
            if (requestId > 0)
            {
                // The request's existing signatures are deleted before the new list is added, so
                // AddRange replaces the whole signature set; a code of 0 or less skips the delete
                // and only inserts.
                dbContext.WF_PenaltyRequestSignature.RemoveRange(dbContext.WF_PenaltyRequestSignature.Where(x => x.PenaltyRequestCode == requestId).ToList());
            }

            List<WF_PenaltyRequestSignature> lstWfRequestSignature = Mapper.Map<List<PenaltyRequestSignatureModel>, List<WF_PenaltyRequestSignature>>(lstRequestSignatures);

            dbContext.WF_PenaltyRequestSignature.AddRange(lstWfRequestSignature);
            // Deletes and inserts go to the database in one SaveChanges call, which Entity
            // Framework runs in a single transaction. OperationResult is overwritten here, not
            // added to.
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// this function to get all Penalty Request Signature by list of Ids
        /// </summary>
        /// <param name="listIdz"></param>
        /// <returns></returns>
        public List<PenaltyRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            // The ids are matched against PenaltyRequestCode, not the signature key, so the result
            // holds every signature of each listed request. Contains becomes a SQL IN list, and an
            // empty list returns no rows.
            return
                Mapper.Map<List<WF_PenaltyRequestSignature>, List<PenaltyRequestSignatureModel>>(
                    dbContext.WF_PenaltyRequestSignature.Where(p => listIdz.Contains(p.PenaltyRequestCode)).ToList());
        }

        /// <summary>
        /// this function to get Penalty Request Signatures by Penalty Code
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<PenaltyRequestSignatureModel> GetPenaltyRequestSignatures(int id)
        {
            // DisplayUserName of the penalty request type decides which name follows the login. A
            // value of 0, or no request-type row at all (FirstOrDefault then gives 0), uses the
            // linked employee's name; any other value uses the security user's own name.
            byte displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)Models.Base.RequestType.PenaltyRequest).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs in SQL. For example, with Arabic as LanguageId and
            // displayUserName 0, UserName becomes the login, " - ", then the employee's
            // Arabic_Name; EmployeeName is built the same way from the request's employee code.
            var _result = dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestCode == id).Select(p => new PenaltyRequestSignatureModel
            {
                UserName = p.SecurityUser.UserName + " - " + (LanguageId == Models.Base.Languages.Arabic ? displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name : displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name),
                EmployeeName = p.WF_PenaltyRequest.EmployeeCode + " - " + (LanguageId == Models.Base.Languages.Arabic ? p.WF_PenaltyRequest.Employees.Arabic_Name : p.WF_PenaltyRequest.Employees.Name),
                ApprovalName = LanguageId == Models.Base.Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                SignatureDate = p.SignatureDate,
                SignatureDateHijri = p.SignatureDateHijri,
                SignatureTime = p.SignatureTime,
                SignatureComment = p.SignatureComment,
                SignatureCommentInverse = p.SignatureCommentInverse,
                PenaltyRequestSignatureCode = p.PenaltyRequestSignatureCode
            }).ToList();
            return _result;
        }

        /// <summary>
        /// Search Penalty Request by user signatures
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public List<PenaltyRequestModel> GetPenaltyRequestsByUser(RequestSearch searchModel)
        {
            // Starts from every signature row; the branches below only narrow it, and the Turn and
            // user filter after them applies in every search mode.
            var result = dbContext.WF_PenaltyRequestSignature.AsQueryable();

            // Detailed filters are used only when IsQuickSearch is false. With IsQuickSearch true
            // but empty text, neither branch runs and only the user filter below applies.
            if (!searchModel.IsQuickSearch)
            {
                // Each WhereIf pairs a filter with the check that its search field was filled. The
                // department-approval and signature-status blocks are plain Where calls, so at
                // least one flag in each group must be set or nothing comes back. Example:
                // DeptAccepted with SignaturePending and SignatureAccepted keeps only rows with
                // Approved 1, because the pending case also needs DepartmentApproval 0.
                // SignaturePendingHaveOldSignature keeps pending rows whose user already approved
                // another row of the same request.
                result =
                    result.WhereIf(searchModel.SrchMainType.HasValue,
                        p => (int?) p.WF_PenaltyRequest.MainType == searchModel.SrchMainType)

                        .WhereIf(searchModel.SrchFromDate.HasValue,
                            p => p.WF_PenaltyRequest.CreationDate >= searchModel.SrchFromDate)
                        .WhereIf(searchModel.SrchToDate.HasValue,
                            p => p.WF_PenaltyRequest.CreationDate <= searchModel.SrchToDate)
                        .WhereIf(searchModel.SrchEmployeeId.HasValue,
                            p => p.WF_PenaltyRequest.EmployeeCode == searchModel.SrchEmployeeId)
                        .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection),
                            p => p.WF_PenaltyRequest.Employees.SectionCode == searchModel.SrchSection)
                        .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision),
                            p => p.WF_PenaltyRequest.Employees.DivisionCode == searchModel.SrchDivision)
                        .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment),
                            p => p.WF_PenaltyRequest.Employees.DepartmentCode == searchModel.SrchDepartment)
                        .Where(p => (searchModel.DeptPending && p.WF_PenaltyRequest.DepartmentApproval == 0) ||
                                    (searchModel.DeptAccepted && p.WF_PenaltyRequest.DepartmentApproval == 1) ||
                                    (searchModel.DeptRefused && p.WF_PenaltyRequest.DepartmentApproval == 2))

                        .WhereIf(searchModel.SignaturePendingHaveOldSignature,
                            p => (p.Approved == 0 && p.WF_PenaltyRequest.WF_PenaltyRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == 1))
                        )
                        .Where(p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_PenaltyRequest.DepartmentApproval == 0) ||
                                    (searchModel.SignatureAccepted && p.Approved == 1) ||
                                    (searchModel.SignatureRefused && p.Approved == 2))

                        .WhereIf(searchModel.SrchSignatureFromDate.HasValue,
                            p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                        .WhereIf(searchModel.SrchSignatureToDate.HasValue,
                            p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                        .WhereIf((searchModel.SrchMasterRequestCode > 0),
                            p => p.PenaltyRequestCode == searchModel.SrchMasterRequestCode);
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // Quick search replaces all detailed filters with one free-text match.
                result = AppalyQuickSearch(searchModel, result);
            }
            //Get request if is available to sign from last sequance or not ordered like a vacation types
            result = result.Where(p => (p.Turn == 0 || p.Turn == 1)).Where(p => p.UserCode == searchModel.SrchUserId).AsQueryable();


            // Rows were limited to the searching user with Turn 0 or 1 just above. Here, names and
            // statuses are resolved in SQL in LanguageId's language, and the newest signature
            // codes come first.
            return result
                .Select(p => new PenaltyRequestModel
                {
                    PenaltyRequestCode = p.PenaltyRequestCode,
                    PenaltyRequestSignatureCode = p.PenaltyRequestSignatureCode,
                    SignatureApprove = p.Approved,
                    EmployeeCode = p.WF_PenaltyRequest.EmployeeCode,
                    DepartmentApproval = p.WF_PenaltyRequest.DepartmentApproval,
                    EmployeeName = LanguageId == Models.Base.Languages.Arabic ? p.WF_PenaltyRequest.Employees.Arabic_Name : p.WF_PenaltyRequest.Employees.Name,
                    PenaltyDate = p.WF_PenaltyRequest.PenaltyDate,
                    CreationDate = p.WF_PenaltyRequest.CreationDate,
                    PenaltyName = LanguageId == Models.Base.Languages.Arabic ? p.WF_PenaltyRequest.PenaltiesList.Arabic_Name : p.WF_PenaltyRequest.PenaltiesList.Name,
                    DepartmentApprovalName = LanguageId == Models.Base.Languages.Arabic ? p.WF_PenaltyRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_PenaltyRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                    HRApprovalName = LanguageId == Models.Base.Languages.Arabic ? p.WF_PenaltyRequest.HRApprovalStatus.RequestStatusName : p.WF_PenaltyRequest.HRApprovalStatus.RequestStatusNameEn,
                    SignatureComment = p.SignatureComment,
                    MainType = p.WF_PenaltyRequest.MainType
                })
                .OrderByDescending(p => p.PenaltyRequestSignatureCode)
                .ToList();
        }

        /// <summary>
        /// Matches the text against employee names, employee and organisation codes, section,
        /// penalty and status names in both languages, and the signature comment. Codes and the
        /// employee number must equal the text exactly; names only need to contain it.
        /// </summary>
        private IQueryable<WF_PenaltyRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_PenaltyRequestSignature> listPenaltyRequestSignature)
        {
            // The text is also tried as a date, so a typed date can match the penalty date with
            // its time part dropped.
            DateTime? dateNewFromat = BLL.Base.CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            listPenaltyRequestSignature = listPenaltyRequestSignature
                 .Where(p => p.WF_PenaltyRequest.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.Employees.Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.EmployeeCode.ToString() == searchModel.SrchQuickSearch
                            || p.WF_PenaltyRequest.Employees.SectionCode == searchModel.SrchQuickSearch
                            || p.WF_PenaltyRequest.Employees.DivisionCode == searchModel.SrchQuickSearch
                            || p.WF_PenaltyRequest.Employees.DepartmentCode == searchModel.SrchQuickSearch
                            || p.WF_PenaltyRequest.Employees.Section.Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.Employees.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.PenaltiesList.Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.PenaltiesList.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                            || p.WF_PenaltyRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                            || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                            || DbFunctions.TruncateTime(p.WF_PenaltyRequest.PenaltyDate) == dateNewFromat);
            // The filter is only composed here; it runs when the caller materialises the query.
            return listPenaltyRequestSignature;
        }

        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts the user's rows with Turn 0 whose request still has 0 for both department and
            // HR approval.
            return dbContext.WF_PenaltyRequestSignature.Where(p => p.Turn == 0)
                .Where(p => p.UserCode == userId)
                .Where(p => p.WF_PenaltyRequest.DepartmentApproval == 0)
                .Where(p => p.WF_PenaltyRequest.HRApproval == 0)
                .Count();
        }

        /// <summary>
        /// this function to save signature during approval Penalty request
        /// </summary>
        /// <param name="model"></param>
        /// <param name="nextSignId"></param>
        /// <returns></returns>
        public int SaveSignature(PenaltyRequestSignatureModel model, out int nextSignId)
        {
            // A missing key yields null, which Convert.ToBoolean turns into false; a non-boolean
            // text throws FormatException. When false, unordered tracks copy a decision to the
            // user's other rows, and ordered tracks auto-sign a next step held by the same user.
            bool multiSignatureForSameRequest = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            // Stays 0 unless a previous or next row is handed the turn below.
            nextSignId = 0;

            // Placeholder for the next step's row. Only the ordered approval branch replaces it
            // with a tracked entity, and the later blocks that fill it check userCode, which only
            // that branch sets.
            var newRequestSignature = new WF_PenaltyRequestSignature();

            //Get Penalty Request
            var penaltyRepository = new PenaltyRequestRepository(ConnectionString, LanguageId);
            // Single lookups by key; the request's TrackCode selects the track read next.
            var penaltyRequest = penaltyRepository.GetById(model.PenaltyRequestCode);

            //Get Track
            var trackRepository = new TrackRepository(ConnectionString, LanguageId);
            // The track's IsOrdered and AutoApproveSigSequence flags steer the rest of the method.
            var track = trackRepository.GetById(penaltyRequest.TrackCode);

            // Holds the next ordered step's user after any delegation. It is also the return
            // value, so callers get 0 when no next signer was chosen, unless the auto-approve
            // recursion returns its own result.
            int userCode = 0;

            //Save signature
            var requestSignature = dbContext.WF_PenaltyRequestSignature.Single(p => p.PenaltyRequestSignatureCode == model.PenaltyRequestSignatureCode && p.UserCode == model.UserCode);
            // The row being signed must match both the signature code and the model's UserCode, or
            // Single above throws. The previous step is the row one StepNumber lower on the same
            // request: it is null at step 1, and SingleOrDefault throws if two rows share that
            // step.
            var prevSignature = dbContext.WF_PenaltyRequestSignature.SingleOrDefault(p => p.PenaltyRequestCode == model.PenaltyRequestCode && p.StepNumber == requestSignature.StepNumber - 1);
            //if Deny & not First Sattus
            if (model.Approved == 3 && prevSignature != null)
            {
                // Approved 3 sends the request back. The previous signer's row is reset to pending
                // with Turn 0, the comment goes into its SignatureCommentInverse, and the current
                // row gets Turn 2. At step 1 there is no previous row, so the else branch runs
                // instead.
                prevSignature.SignatureCommentInverse = model.SignatureComment;
                prevSignature.Turn = 0;
                prevSignature.Approved = 0;
                prevSignature.SignatureDate = model.SignatureDate;
                prevSignature.SignatureDateHijri = model.SignatureDateHijri;
                prevSignature.SignatureTime = model.SignatureTime;

                requestSignature.Turn = 2;

                dbContext.Entry(prevSignature).State = System.Data.Entity.EntityState.Modified;
                // nextSignId points at the previous step's row, which now holds the turn.
                nextSignId = prevSignature.PenaltyRequestSignatureCode;
            }
            else
            {
                // Otherwise the row's Turn comes from the caller's model.
                requestSignature.SignatureComment = model.SignatureComment;
                requestSignature.Turn = model.Turn;
            }

            // The decision, comment and dates are written to the current row in every case,
            // including a return.
            requestSignature.Approved = model.Approved;
            requestSignature.SignatureComment = model.SignatureComment;
            requestSignature.SignatureDate = model.SignatureDate;
            requestSignature.SignatureDateHijri = model.SignatureDateHijri;
            requestSignature.SignatureTime = model.SignatureTime;
            dbContext.Entry(requestSignature).State = System.Data.Entity.EntityState.Modified;

            // Counted in the database, so it sees stored Turn values, not the unsaved changes
            // above. The hand-over below runs only when more than one row of the request is stored
            // with a Turn other than 1.
            int orderSteps = dbContext.WF_PenaltyRequestSignature.Count(b => b.PenaltyRequestCode == model.PenaltyRequestCode && b.Turn != 1);

            if (model.Approved == (byte)Models.WorkFlow.SignatureStatusType.Approved && orderSteps > 1)
            {
                // On an ordered track the row with the next StepNumber gets the turn; First throws
                // if the current row is the last step.
                if (track.IsOrdered)
                {
                    newRequestSignature = dbContext.WF_PenaltyRequestSignature.First(p => p.StepNumber == requestSignature.StepNumber + 1 && p.PenaltyRequestCode == requestSignature.PenaltyRequestCode);
                    userCode = newRequestSignature.UserCode;

                    //Get Delegation
                    int? employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;
                    int requestType = (int)Models.Base.RequestType.PenaltyRequest;
                    // Looks for a non-deleted delegation of the next signer's employee that is
                    // active on the signature date and covers penalty requests. If one exists, the
                    // turn moves to the security user whose EmployeeCode is its DelegatorId.
                    // SingleOrDefault throws if two such delegations match, and a missing user
                    // keeps the original signer.
                    var delegator = dbContext.Emp_Delegation.Where(p => p.RowStatusCode != (int)Models.WorkFlow.RowStatusCode.Deleted)
                        .SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                    if (delegator != null)
                    {
                        var securityUser = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                        if (securityUser != null)
                        {
                            userCode = securityUser.SecurityUserCode;
                        }
                    }

                    newRequestSignature.Turn = 0; // Current Signature Request
                    newRequestSignature.UserCode = userCode;
                    newRequestSignature.Approved = 0; // Pending
                    dbContext.Entry(newRequestSignature).State = System.Data.Entity.EntityState.Modified;
                    // nextSignId returns the row that now waits for a signature.
                    nextSignId = newRequestSignature.PenaltyRequestSignatureCode;
                }
                else if (!multiSignatureForSameRequest)
                {
                    //line for detect any changes since context
                    List<WF_PenaltyRequestSignature> listSignature =
                        dbContext.WF_PenaltyRequestSignature.Where(p =>
                            p.PenaltyRequestSignatureCode != model.PenaltyRequestSignatureCode &&
                            p.PenaltyRequestCode == model.PenaltyRequestCode && p.UserCode == model.UserCode).ToList();
                    // On an unordered track without multi-signature, every other row of the same
                    // user on this request takes this decision and is marked Turn 1. The user
                    // therefore signs once for all their steps.
                    foreach (WF_PenaltyRequestSignature signature in listSignature)
                    {
                        signature.SignatureComment = requestSignature.SignatureComment;
                        signature.Approved = requestSignature.Approved;
                        signature.SignatureDate = requestSignature.SignatureDate;
                        signature.SignatureTime = requestSignature.SignatureTime;
                        signature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                        signature.Turn = 1;
                        dbContext.Entry(signature).State = System.Data.Entity.EntityState.Modified;
                    }
                    // The entries are already marked Modified, so DetectChanges only picks up
                    // further property edits before this save.
                    dbContext.ChangeTracker.DetectChanges();
                    OperationResult += dbContext.SaveChanges();
                }
            }

            // Runs on an ordered track when the next step, after delegation, belongs to the same
            // user. The current changes are saved, then the next row gets the same decision and is
            // signed through a recursive SaveSignature that moves on to the following step.
            // Example: steps 1 and 2 both held by user A, so approving step 1 also approves step
            // 2.
            if (track.IsOrdered && userCode == requestSignature.UserCode && !multiSignatureForSameRequest)
            {
                dbContext.ChangeTracker.DetectChanges();
                // Saving before the recursion lets the recursive call's database queries, such as
                // the Turn count, see this step's decision.
                OperationResult += dbContext.SaveChanges();

                newRequestSignature.SignatureComment = requestSignature.SignatureComment;
                newRequestSignature.Approved = requestSignature.Approved;
                newRequestSignature.SignatureDate = requestSignature.SignatureDate;
                newRequestSignature.SignatureTime = requestSignature.SignatureTime;
                newRequestSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                newRequestSignature.Turn = 1;
                newRequestSignature.UserCode = userCode;
                var nextModel = Mapper.Map<WF_PenaltyRequestSignature, PenaltyRequestSignatureModel>(newRequestSignature);
                // nextSignId is overwritten by whatever the recursive call sets.
                SaveSignature(nextModel, out nextSignId);
            }

            dbContext.ChangeTracker.DetectChanges();
            // This save must come before UdatetDepartmentApprovalRequest, whose pending-row check
            // queries the database.
            OperationResult += dbContext.SaveChanges();

            //Update Penalty status
            UdatetDepartmentApprovalRequest(model.PenaltyRequestCode, model.Approved);

            // With AutoApproveSigSequence on an ordered track, a next signer who already approved
            // another step of this request is signed automatically. The comment and status of the
            // first approved row the query returns are copied into the next row, that row is saved
            // recursively, and the recursive result is returned.
            if (track.IsOrdered && track.AutoApproveSigSequence && userCode > 0)
            {
                if (dbContext.WF_PenaltyRequestSignature.Any(p => p.PenaltyRequestCode == model.PenaltyRequestCode && p.UserCode == userCode && p.Approved == (byte)Models.WorkFlow.SignatureStatusType.Approved && p.StepNumber != requestSignature.StepNumber))
                {
                    var oldRequestSignature = dbContext.WF_PenaltyRequestSignature.FirstOrDefault(p => p.PenaltyRequestCode == model.PenaltyRequestCode && p.UserCode == userCode && p.Approved == (byte)Models.WorkFlow.SignatureStatusType.Approved);

                    newRequestSignature.SignatureComment = oldRequestSignature.SignatureComment;
                    newRequestSignature.Approved = oldRequestSignature.Approved;
                    newRequestSignature.SignatureDate = requestSignature.SignatureDate;
                    newRequestSignature.SignatureTime = requestSignature.SignatureTime;
                    newRequestSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                    newRequestSignature.Turn = 1;
                    newRequestSignature.UserCode = userCode;
                    var nextModel = Mapper.Map<WF_PenaltyRequestSignature, PenaltyRequestSignatureModel>(newRequestSignature);
                    return SaveSignature(nextModel, out nextSignId);
                }
            }

            // Returns the next signer's user code, or 0 when no ordered hand-over took place.
            return userCode;
        }

        /// <summary>
        /// this function to update Penalty request in case refuse or accepted
        /// </summary>
        /// <param name="penaltyRequestCode"></param>
        /// <param name="approved"></param>
        private void UdatetDepartmentApprovalRequest(long penaltyRequestCode, int approved)
        {
            // Single throws when the request row is missing.
            WF_PenaltyRequest penaltyRequest = dbContext.WF_PenaltyRequest.Single(p => p.PenaltyRequestCode == penaltyRequestCode);
            // A single refusal sets the request to Refuse, whatever rows remain open. Statuses
            // other than Refused and Approved leave DepartmentApproval as it is, but the save
            // below still runs.
            if (approved == (int)Models.WorkFlow.SignatureStatusType.Refused)
            {
                penaltyRequest.DepartmentApproval = (int)Models.WorkFlow.ApprovalStatus.Refuse;
                dbContext.Entry(penaltyRequest).State = System.Data.Entity.EntityState.Modified;
            }
            else if (approved == (int)Models.WorkFlow.SignatureStatusType.Approved)
            {
                // The track decides whether an unordered request may finish before all its rows
                // are done.
                TrackRepository trackRepository = new TrackRepository(ConnectionString, Models.Base.Languages.Arabic);
                Models.WorkFlow.TrackModel track = trackRepository.GetById(penaltyRequest.TrackCode);
                /*
                 * this condition mean there is no one signature in this request pending
                 * else mean there is signature pending on the request still
                 */
                if (!dbContext.WF_PenaltyRequestSignature.Any(x => x.PenaltyRequestCode == penaltyRequestCode && x.Turn != 1))
                {
                    // No row of the request has a Turn other than 1, so the request is approved.
                    // If it cancels another penalty request, that one is closed too.
                    penaltyRequest.DepartmentApproval = (int)Models.WorkFlow.ApprovalStatus.Approved;
                    dbContext.Entry(penaltyRequest).State = System.Data.Entity.EntityState.Modified;
                    CancelPenaltyRequest(penaltyRequest);
                }
                // this condition to check if the request is not ordered and last signature will finish the request
                else if (!track.IsOrdered)
                {
                    // Key To check if the signature all mast to approve the request by new method approved only one request by one user
                    var allUser = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove")
                    .Select(a => a.ConfigValue).FirstOrDefault();
                    // With WFAllUserMustApprove set to false, one approval on an unordered track
                    // approves the whole request. A missing or empty key keeps the request open
                    // until every row is done, and a non-boolean value makes Convert.ToBoolean
                    // throw.
                    if (!string.IsNullOrEmpty(allUser) && !Convert.ToBoolean(allUser))
                    {
                        penaltyRequest.DepartmentApproval =(int)Models.WorkFlow.ApprovalStatus.Approved;
                        dbContext.Entry(penaltyRequest).State = System.Data.Entity.EntityState.Modified;
                        CancelPenaltyRequest(penaltyRequest);
                    }
                }
            }

            dbContext.ChangeTracker.DetectChanges();
            // Saves the status change together with any closing done by CancelPenaltyRequest.
            OperationResult += dbContext.SaveChanges();
        }

        /// <summary>
        /// Acts only on requests of the CancelPenalty main type that name another request in
        /// CancelRequestNumber. That request is marked Closed, but it is saved by the caller's
        /// SaveChanges, not here.
        /// </summary>
        private void CancelPenaltyRequest(WF_PenaltyRequest penaltyRequest)
        {
            //Request Close
            if (penaltyRequest.MainType == (int)DAL.WorkFlow.RequestMainType.CancelPenalty)
            {
                if (penaltyRequest.CancelRequestNumber.HasValue)
                {
                    //Closed Penalty Request
                    WF_PenaltyRequest canceledPenaltyRequest = dbContext.WF_PenaltyRequest.Single(p => p.PenaltyRequestCode == penaltyRequest.CancelRequestNumber);
                    // Single above throws when the referenced request does not exist.
                    canceledPenaltyRequest.Closed = true;
                    dbContext.Entry(canceledPenaltyRequest).State = System.Data.Entity.EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// this function to get signature id for notification Penalty request
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public long GetSignatureIdForNotificationFirstSign(long requestId)
        {
            // Looks up the request's step-1 signature; FirstOrDefault yields 0 when the request
            // has no step-1 row.
            var sigId = dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestCode == requestId && p.StepNumber == 1)
              .Select(p => p.PenaltyRequestSignatureCode).FirstOrDefault();

            return sigId;
        }

        /// <summary>
        /// this function to get all Penalty Request Signature by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<PenaltyRequestSignatureModel> GetAll(long id)
        {
            // Every signature row of the request, in no set order, mapped with AutoMapper.
            return
                Mapper.Map<List<WF_PenaltyRequestSignature>, List<PenaltyRequestSignatureModel>>(
                    dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestCode == id).ToList());
        }

        /// <summary>
        /// this function to get Penalty Request by penalty request id 
        /// </summary>
        /// <param name="penaltyRequestSignatureCode"></param>
        /// <returns></returns>
        public PenaltyRequestSignatureModel GetById(int penaltyRequestSignatureCode)
        {
            // FirstOrDefault gives null for an unknown code, and that null is what reaches the
            // mapper.
            var penaltyRequestSignature = dbContext.WF_PenaltyRequestSignature.FirstOrDefault(p => p.PenaltyRequestSignatureCode == penaltyRequestSignatureCode);
            return Mapper.Map<WF_PenaltyRequestSignature, PenaltyRequestSignatureModel>(penaltyRequestSignature);
        }

        /// <summary>
        /// this function to get Penalty Request history
        /// </summary>
        /// <param name="searchHistoryModel"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<EmployeeRequestHistoryModel> GetPenaltyRequestHistory(HistorySearch searchHistoryModel, int id)
        {
            var userEmployee = dbContext.SecurityUsers.Where(p => p.SecurityUserCode == searchHistoryModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();
            var securityUserEmp = dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == searchHistoryModel.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            // Lists the history employee's penalty requests, and each date bound is skipped when
            // not set. With no status filter, requests still in the CurrentRequest state are left
            // out; a given status must match exactly.
            return dbContext.WF_PenaltyRequest
                .Where(p => p.EmployeeCode == searchHistoryModel.HistoryEmployeeId)
                .Where(p => !searchHistoryModel.SrchHistoryFromDate.HasValue || p.CreationDate >= searchHistoryModel.SrchHistoryFromDate)
                .Where(p => !searchHistoryModel.SrchHistoryToDate.HasValue || p.CreationDate <= searchHistoryModel.SrchHistoryToDate)
                .Where(p => searchHistoryModel.SrchHistoryResultStatus == null ? p.DepartmentApproval != (byte)Models.WorkFlow.ApprovalStatus.CurrentRequest : p.DepartmentApproval == searchHistoryModel.SrchHistoryResultStatus)
                .Select(p => new EmployeeRequestHistoryModel
                {
                    EmployeeCode = p.EmployeeCode,
                    RequestDate = p.CreationDate,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = LanguageId == Models.Base.Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn
                })
                .ToList();
        }

        /// <summary>
        /// this function to manage auto signature for Penalty request
        /// </summary>
        /// <param name="signatureIdz"></param>
        /// <param name="signature"></param>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each id is signed on its own. The tracked row is changed first and then passed
            // through SaveSignature, whose Single query returns that same tracked instance, so the
            // in-memory values set here are the ones it saves.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // An unknown id gives null, so the next line throws and the catch below
                    // handles it.
                    var model = dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestSignatureCode == signatureId).FirstOrDefault();
                    model.SignatureDate = signature.SignatureDate;
                    model.SignatureTime = signature.SignatureTime;
                    model.SignatureDateHijri = signature.SignatureDateHijri;
                    model.Turn = signature.Turn;
                    model.Approved = signature.Approved;
                    model.SignatureComment = signature.SignatureComment;
                    PenaltyRequestSignatureModel Newmodel = Mapper.Map<WF_PenaltyRequestSignature, PenaltyRequestSignatureModel > (model);
                    int nextSignId = 0;
                    SaveSignature(Newmodel, out nextSignId);
                }
                catch (Exception ex)
                {
                    // A failure for one id is logged, dbContext.UndoChanges is called, and the
                    // loop goes on with the next id.
                    WriteLog(ex.ToString(), LogCategory.AppPool, "Save Auto Approved Signature Penalty Request Signature Error", false);
                    dbContext.UndoChanges();
                }
            }
        }

        /// <summary>
        /// this function to get signature step number for Penalty reqeust
        /// </summary>
        /// <param name="signatureCode"></param>
        /// <returns></returns>
        public int GetSignatureStepNumber(long signatureCode)
        {
            // SingleOrDefault returns 0 for an unknown signature code and throws only if the code
            // matches several rows.
            int stepNumber = dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestSignatureCode == signatureCode).Select(p => p.StepNumber).SingleOrDefault();
            return stepNumber;
        }

        #endregion
    }
}

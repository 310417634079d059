/*
 * Stores and queries the per-user signature rows of a new-employee request, and drives that
 * request's approval workflow through them. Each instance owns one WorkFlowEntities context, built
 * from the connection string and released by Dispose. Every method reads and writes through that
 * shared context, so changes stay tracked until some SaveChanges commits them. SaveSignature
 * records one user's decision and then either passes the turn to the next step of an ordered
 * track, settles the request's department approval, or reopens the previous step on a modify
 * decision. It can also call itself to chain automatic approvals, and AutoApprovedSignature feeds
 * a list of signature ids through it one at a time.
 */
#region using

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System;

#endregion using

namespace BLL.WorkFlow
{
    /// <summary>
    /// NewEmployees Request Repository
    /// </summary>
    public class NewEmployeesRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        #region Fields

        #region Properties

        /// <summary>
        /// Guard flag for the dispose pattern: once it is set, further Dispose calls do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Single context shared by every method of the instance, so entities loaded in one call
        /// stay tracked for later calls until the instance is disposed.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        #endregion Properties

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The base class keeps the connection string and language. SaveSignature reuses both to
        /// build its helper repositories, and LanguageId chooses between Arabic and English names
        /// in every projection.
        /// </summary>
        public NewEmployeesRequestSignatureRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion Constructors

        #region Methods

        #region Implementation of IDisposable

        /// <summary>
        /// The context is disposed only when called through Dispose(); a call with false just marks
        /// the instance as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Nothing is left for a finalizer to release, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion Implementation of IDisposable

        /// <summary>
        /// NewEmployeesRequest
        /// </summary>
        public void AddRange(List<NewEmployeesRequestSignatureModel> lstRequestSignatures)
        {
            // The request code is read from the first element only, so the list is expected to
            // hold rows of a single request. An empty list throws ArgumentOutOfRangeException
            // before anything is removed or saved.
            var requestId = lstRequestSignatures[0].NewEmployeesRequestCode;

            // For an existing request (code above 0), all of its current signature rows are
            // removed first, so the call replaces the whole set rather than appending to it.
            if (requestId > 0)
            {
                dbContext.WF_NewEmployeesRequestSignature.RemoveRange(dbContext.WF_NewEmployeesRequestSignature.Where(x => x.NewEmployeesRequestCode == requestId).ToList());
            }

            var lstRS = Mapper.Map<List<NewEmployeesRequestSignatureModel>, List<WF_NewEmployeesRequestSignature>>(lstRequestSignatures);
            dbContext.WF_NewEmployeesRequestSignature.AddRange(lstRS);

            // One SaveChanges commits the removals and the inserts together. For example,
            // replacing 3 old rows with 4 new ones reports 7 affected entries in OperationResult.
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// NewEmployeesRequest
        /// </summary>
        public List<NewEmployeesRequestSignatureModel> GetNewEmployeesRequestSignatures(int id)
        {
            // Read once per call from the request-type row. When it is 0, the linked employee's
            // name is shown; any other value shows the security user's own name.
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestTypes.NewEmployeesRequest).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs in the database and builds UserName as the login name, " - ",
            // then the chosen display name, e.g. "jdoe - John Doe".
            return dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestCode == id)
                .Select(p => new NewEmployeesRequestSignatureModel()
                {
                    UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name : displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name),
                    ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    SignatureCommentInverse = p.SignatureCommentInverse
                }).ToList();
        }

        /// <summary>
        /// Lists the requests waiting on or handled by one user. The signature query is narrowed by
        /// either the advanced filters or the quick-search text, then always limited to the user's
        /// rows with Turn 0 or 1, projected into request models and ordered by descending signature
        /// code.
        /// </summary>
        public List<NewEmployeesRequestModel> GetNewEmployeesRequestsByUser(RequestSearch searchModel)
        {
            var lstNewEmployeesRequestSignature = dbContext.WF_NewEmployeesRequestSignature.AsQueryable();
            // Advanced search. The department predicate below matches a row only when its
            // request's DepartmentApproval pairs with a ticked flag: 0 with DeptPending, 1 with
            // DeptAccepted, 2 with DeptRefused. The signature predicate pairs Approved in the same
            // way, except that its pending case also requires the department value to be 0. If
            // none of the flags in a group is ticked, that predicate matches no row.
            if (!searchModel.IsQuickSearch)
            {
                lstNewEmployeesRequestSignature = lstNewEmployeesRequestSignature
                .WhereIf(searchModel.SrchMainType.HasValue, p => (int)p.WF_NewEmployeesRequest.MainType == searchModel.SrchMainType) /* Search By mainType */
                .WhereIf(searchModel.SrchFromDate.HasValue, p => p.WF_NewEmployeesRequest.CreationDate >= searchModel.SrchFromDate) /* Search By From Creation Date */
                .WhereIf(searchModel.SrchToDate.HasValue, p => p.WF_NewEmployeesRequest.CreationDate <= searchModel.SrchToDate) /* Search By To Creation Date */

                .WhereIf(true, p => (searchModel.DeptPending && p.WF_NewEmployeesRequest.DepartmentApproval == 0) ||
                                                                (searchModel.DeptAccepted && p.WF_NewEmployeesRequest.DepartmentApproval == 1) ||
                                                                (searchModel.DeptRefused && p.WF_NewEmployeesRequest.DepartmentApproval == 2))

                .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && p.WF_NewEmployeesRequest.WF_NewEmployeesRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == (byte)1))//pending has old signature

                .WhereIf(true, p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_NewEmployeesRequest.DepartmentApproval == 0) ||
                                                               (searchModel.SignatureAccepted && p.Approved == 1) ||
                                                               (searchModel.SignatureRefused && p.Approved == 2))
                .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate) /* Search By From Assign Date */
                .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate); /* Search By To Assign Date */
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // The text filter is applied only when quick search is on and the text is
                // non-empty. Quick search with empty text adds no filter at all.
                lstNewEmployeesRequestSignature = AppalyQuickSearch(searchModel, lstNewEmployeesRequestSignature);
            }

            // Applied on both search paths: only the searched user's rows whose Turn is 0 or 1 are
            // returned.
            lstNewEmployeesRequestSignature = lstNewEmployeesRequestSignature.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserCode == searchModel.SrchUserId);

            // The whole projection, including the language-based name choices, is translated to
            // SQL, and ToList executes it.
            var lstNewEmployeesRequestModel = lstNewEmployeesRequestSignature.Select(p => new NewEmployeesRequestModel()
            {
                NewEmployeesRequestCode = p.NewEmployeesRequestCode,
                NewEmployeesRequestSignatureCode = p.NewEmployeesRequestSignatureCode,
                SignatureApprove = p.Approved,
                CreatorName = (LanguageId == Languages.Arabic) ? p.WF_NewEmployeesRequest.CreatorUser.Arabic_Name : p.WF_NewEmployeesRequest.CreatorUser.Name,
                RequestDate = p.WF_NewEmployeesRequest.RequestDate,
                CreationDate = p.WF_NewEmployeesRequest.CreationDate,
                DepartmentApproval = p.WF_NewEmployeesRequest.DepartmentApproval,
                DepartmentApprovalName = (LanguageId == Languages.Arabic) ? p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = (LanguageId == Languages.Arabic) ? p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusName : p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                RequiredNumber = p.WF_NewEmployeesRequest.RequiredNumber,
                PositionName = (LanguageId == Languages.Arabic) ? p.WF_NewEmployeesRequest.Positions.Arabic_Name : p.WF_NewEmployeesRequest.Positions.Name,
                AdditionalStaffCount = p.WF_NewEmployeesRequest.AdditionalStaffCount,
                ReplacementCount = p.WF_NewEmployeesRequest.ReplacementCount,
                MainType = p.WF_NewEmployeesRequest.MainType

            }).ToList();

            // Sorting happens in memory after the query, placing the highest signature code first.
            lstNewEmployeesRequestModel = lstNewEmployeesRequestModel.OrderByDescending(p => p.NewEmployeesRequestSignatureCode).ToList();
            return lstNewEmployeesRequestModel;
        }

        /// <summary>
        /// Matches the quick-search text as a substring of position, creator, status and comment
        /// texts. The three counts are compared as whole strings, so "5" matches a required number
        /// of 5 but not 15.
        /// </summary>
        private IQueryable<WF_NewEmployeesRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_NewEmployeesRequestSignature> lstNewEmployeesRequestSignature)
        {
            // The same text is also tried as a date. Rows whose request or creation date,
            // truncated to the day, equals the parsed value also match.
            var dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);
            lstNewEmployeesRequestSignature = lstNewEmployeesRequestSignature.Where(p => p.WF_NewEmployeesRequest.Positions.Name.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.Positions.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.RequiredNumber.ToString() == searchModel.SrchQuickSearch
                                                                                        || p.WF_NewEmployeesRequest.AdditionalStaffCount.ToString() == searchModel.SrchQuickSearch
                                                                                        || p.WF_NewEmployeesRequest.ReplacementCount.ToString() == searchModel.SrchQuickSearch
                                                                                        || p.WF_NewEmployeesRequest.CreatorUser.Name.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.CreatorUser.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                                                                                        || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                                                                                        || (DbFunctions.TruncateTime(p.WF_NewEmployeesRequest.RequestDate) == dateNewFromat)
                                                                                        || (DbFunctions.TruncateTime(p.WF_NewEmployeesRequest.CreationDate) == dateNewFromat));
            return lstNewEmployeesRequestSignature;
        }

        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts the user's rows with Turn 0 whose request still has 0 in both
            // DepartmentApproval and HRApproval.
            return dbContext.WF_NewEmployeesRequestSignature.Where(p => p.Turn == 0).Where(p => p.UserCode == userId).Where(p => p.WF_NewEmployeesRequest.DepartmentApproval == 0).Where(p => p.WF_NewEmployeesRequest.HRApproval == 0).Count();
        }

        public NewEmployeesRequestSignatureModel GetById(int newEmployeesRequestSignatureCode)
        {
            // FirstOrDefault yields null when no row has this signature code, and that null is
            // what gets handed to the mapper.
            var lstNewEmployeesRequestSignature = dbContext.WF_NewEmployeesRequestSignature.FirstOrDefault(p => p.NewEmployeesRequestSignatureCode == newEmployeesRequestSignatureCode);
            return Mapper.Map<WF_NewEmployeesRequestSignature, NewEmployeesRequestSignatureModel>(lstNewEmployeesRequestSignature);
        }

        public List<NewEmployeesRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            // The ids are compared against the request code, not the signature code, so the result
            // holds every signature row of each listed request. Contains becomes an SQL IN list.
            return Mapper.Map<List<WF_NewEmployeesRequestSignature>, List<NewEmployeesRequestSignatureModel>>(dbContext.WF_NewEmployeesRequestSignature.Where(p => listIdz.Contains(p.NewEmployeesRequestCode)).ToList());
        }

        /// <summary>
        /// Records model's decision on its own signature row and advances the workflow. Returns the
        /// user code that received the next turn on an ordered approval, and 0 on the other paths.
        /// nextSignId receives the signature code that became active, or 0 when none did.
        /// </summary>
        public int SaveSignature(NewEmployeesRequestSignatureModel model, out int nextSignId)
        {
            // A missing key yields a null string, which Convert.ToBoolean turns into false. A text
            // other than true or false throws FormatException.
            var isMulti = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var userCode = 0;

            // Single requires that the signature code exists and belongs to model.UserCode; any
            // other combination throws before anything is changed.
            var newEmployeesRequestSignature = dbContext.WF_NewEmployeesRequestSignature.Single(p => p.NewEmployeesRequestSignatureCode == model.NewEmployeesRequestSignatureCode && p.UserCode == model.UserCode);
            nextSignId = 0;
            // Stays an unattached blank entity unless the ordered approval path below replaces it
            // with the next step's row.
            var newNewEmployeesRequestSignature = new WF_NewEmployeesRequestSignature();
            // These helper repositories open their own contexts, built from the same connection
            // string and language. They are used only to read the request and its track, whose
            // IsOrdered and AutoApproveSigSequence flags steer the rest of the method.
            var newEmployeesRequestRepository = new NewEmployeesRequestRepository(ConnectionString, LanguageId);
            var newEmployeesRequestModel = newEmployeesRequestRepository.GetById(model.NewEmployeesRequestCode);

            var trackRepository = new TrackRepository(ConnectionString, LanguageId);
            var track = trackRepository.GetById(newEmployeesRequestModel.TrackCode);

            // Looks up the row one step earlier, e.g. step 2 when signing step 3. SingleOrDefault
            // returns null when no such step exists and throws if two rows share that step number.
            var lastSignature = dbContext.WF_NewEmployeesRequestSignature.SingleOrDefault(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode && p.StepNumber == newEmployeesRequestSignature.StepNumber - 1);
            // A modify decision with an earlier step reopens that earlier row: its Turn becomes 0
            // and its Approved becomes Awaiting, and the modifier's comment is stored in its
            // SignatureCommentInverse. The current row gets Turn 2 and keeps its old comment.
            // Without an earlier row, modify falls to the else branch like any other decision.
            if (model.Approved == (byte)RequestApprove.Modify && lastSignature != null)
            {
                lastSignature.SignatureCommentInverse = model.SignatureComment;
                lastSignature.Turn = 0;
                lastSignature.Approved = (byte)RequestApprove.Awaiting;
                lastSignature.SignatureDate = model.SignatureDate;
                lastSignature.SignatureDateHijri = model.SignatureDateHijri;
                lastSignature.SignatureTime = model.SignatureTime;
                newEmployeesRequestSignature.Turn = 2;
                dbContext.Entry(lastSignature).State = System.Data.Entity.EntityState.Modified;
                nextSignId = lastSignature.NewEmployeesRequestSignatureCode;
            }
            else
            {
                newEmployeesRequestSignature.SignatureComment = model.SignatureComment;
                newEmployeesRequestSignature.Turn = model.Turn;
            }
            // In both branches the decision and its date and time are recorded on the current row.
            newEmployeesRequestSignature.Approved = model.Approved;
            newEmployeesRequestSignature.SignatureDate = model.SignatureDate;
            newEmployeesRequestSignature.SignatureDateHijri = model.SignatureDateHijri;
            newEmployeesRequestSignature.SignatureTime = model.SignatureTime;
            dbContext.Entry(newEmployeesRequestSignature).State = System.Data.Entity.EntityState.Modified;



            if (model.Approved == (byte)RequestApprove.Approved)
            {
                // This count runs in the database, where the current row still has its stored
                // Turn. More than 1 means other rows are still open. For example, with three rows
                // of which two already have Turn 1, the count is 1 and the request is approved
                // directly below.
                if (dbContext.WF_NewEmployeesRequestSignature.Count(b => b.NewEmployeesRequestCode == model.NewEmployeesRequestCode && b.Turn != 1) > 1)
                {
                    // Ordered track: First throws when no row exists for the next step number.
                    if (track.IsOrdered)
                    {
                        newNewEmployeesRequestSignature =
                        dbContext.WF_NewEmployeesRequestSignature.First(p => p.StepNumber == newEmployeesRequestSignature.StepNumber + 1 && p.NewEmployeesRequestCode == newEmployeesRequestSignature.NewEmployeesRequestCode);
                        userCode = newNewEmployeesRequestSignature.UserCode;

                        // The next signer's employee code, needed for the delegation lookup.
                        var employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;

                        //Check validate Employee Delegation
                        const int requestType = (int)RequestTypes.NewEmployeesRequest;
                        // Finds a non-deleted delegation of that employee for this request type
                        // whose date range covers the signature day. If one is found, the turn
                        // goes to the security user whose employee code is its DelegatorId.
                        // SingleOrDefault throws if two such delegations match.
                        var delegator = dbContext.Emp_Delegation.Where(p => p.RowStatusCode != (short)RowStatusCodes.Deleted).SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate &&
                         w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                        if (delegator != null)
                        {
                            var securityUser = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (securityUser != null)
                                userCode = securityUser.SecurityUserCode;
                        }
                        // Activates the next step with Turn 0 and Approved 0, under the possibly
                        // delegated user, and reports its code through nextSignId.
                        newNewEmployeesRequestSignature.Turn = 0;
                        newNewEmployeesRequestSignature.UserCode = userCode;
                        newNewEmployeesRequestSignature.Approved = 0;
                        dbContext.Entry(newNewEmployeesRequestSignature).State = System.Data.Entity.EntityState.Modified;
                        nextSignId = newNewEmployeesRequestSignature.NewEmployeesRequestSignatureCode;
                    }
                    else
                    {
                        // Unordered track. Only when this setting is present and false does one
                        // approval settle the department approval at once.
                        var allUserMustApprove = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        if (!string.IsNullOrEmpty(allUserMustApprove) && !Convert.ToBoolean(allUserMustApprove))
                        {
                            var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Single(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);
                            newEmployeesRequest.DepartmentApproval = (byte)RequestApprove.Approved;
                            CancelNewEmployeesRequest(newEmployeesRequest);
                            dbContext.Entry(newEmployeesRequest).State = System.Data.Entity.EntityState.Modified;
                        }

                        // When the same user may not sign one request several times, the decision
                        // is copied to the user's other rows on the request. Those rows are closed
                        // with Turn 1.
                        if (!isMulti)
                        {
                            var newEmployeeRequestSignatures = dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestCode != model.NewEmployeesRequestSignatureCode && p.NewEmployeesRequestCode == model.NewEmployeesRequestCode && p.UserCode == model.UserCode).ToList();
                            foreach (var newEmployeeRequestSign in newEmployeeRequestSignatures)
                            {
                                newEmployeeRequestSign.SignatureComment = newEmployeesRequestSignature.SignatureComment;
                                newEmployeeRequestSign.Approved = newEmployeesRequestSignature.Approved;
                                newEmployeeRequestSign.SignatureDate = newEmployeesRequestSignature.SignatureDate;
                                newEmployeeRequestSign.SignatureTime = newEmployeesRequestSignature.SignatureTime;
                                newEmployeeRequestSign.SignatureDateHijri = newEmployeesRequestSignature.SignatureDateHijri;
                                newEmployeeRequestSign.Turn = 1;
                                dbContext.Entry(newEmployeeRequestSign).State = System.Data.Entity.EntityState.Modified;
                            }

                            dbContext.ChangeTracker.DetectChanges();
                            // Saved here so that the count below sees the copied rows as closed.
                            OperationResult += dbContext.SaveChanges();

                            if (dbContext.WF_NewEmployeesRequestSignature.Count(b => b.NewEmployeesRequestCode == model.NewEmployeesRequestCode && b.Turn != 1) == 0)
                            {
                                // Once no open row remains, the request is approved. The change is
                                // picked up by DetectChanges before the final SaveChanges, without
                                // an explicit Modified state.
                                var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Single(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);
                                newEmployeesRequest.DepartmentApproval = (byte)RequestApprove.Approved;
                                CancelNewEmployeesRequest(newEmployeesRequest);
                            }
                        }

                    }

                }
                else
                {
                    // The current row was the only open one, so its approval settles the request's
                    // department approval.
                    var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Single(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);
                    newEmployeesRequest.DepartmentApproval = (byte)RequestApprove.Approved;
                    CancelNewEmployeesRequest(newEmployeesRequest);
                    dbContext.Entry(newEmployeesRequest).State = System.Data.Entity.EntityState.Modified;
                }
            }
            else if (model.Approved == (byte)RequestApprove.Refused)
            {
                // A single refusal marks the request's department approval as refused; no other
                // signature rows are touched.
                var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Single(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);
                newEmployeesRequest.DepartmentApproval = (byte)RequestApprove.Refused;

                dbContext.Entry(newEmployeesRequest).State = System.Data.Entity.EntityState.Modified;
            }

            dbContext.ChangeTracker.DetectChanges();
            // OperationResult accumulates the entries written by every SaveChanges in this call,
            // including recursive calls.
            OperationResult += dbContext.SaveChanges();
            // If the next step's signer (after delegation) is the same user who just signed, that
            // step is signed with the same decision through a recursive call. For example, user 7
            // signs step 2 and also owns step 3, so step 3 is closed and the turn moves on to step
            // 4.
            if (track.IsOrdered && userCode == newEmployeesRequestSignature.UserCode && !isMulti)
            {
                // Persists the next row's activation before its fields are overwritten and passed
                // on to the recursive call.
                dbContext.ChangeTracker.DetectChanges();
                OperationResult += dbContext.SaveChanges();
                newNewEmployeesRequestSignature.SignatureComment = newEmployeesRequestSignature.SignatureComment;
                newNewEmployeesRequestSignature.Approved = newEmployeesRequestSignature.Approved;
                newNewEmployeesRequestSignature.SignatureDate = newEmployeesRequestSignature.SignatureDate;
                newNewEmployeesRequestSignature.SignatureTime = newEmployeesRequestSignature.SignatureTime;
                newNewEmployeesRequestSignature.SignatureDateHijri = newEmployeesRequestSignature.SignatureDateHijri;
                newNewEmployeesRequestSignature.Turn = 1;
                newNewEmployeesRequestSignature.UserCode = userCode;
                var newEmployeesRequestSignatureModel = Mapper.Map<WF_NewEmployeesRequestSignature, NewEmployeesRequestSignatureModel>(newNewEmployeesRequestSignature);
                SaveSignature(newEmployeesRequestSignatureModel, out nextSignId);
            }

            // With automatic sequence approval, a next signer who already approved a different
            // step of this request has that earlier comment and decision copied onto the next row.
            // The recursive call's result is returned instead of userCode.
            if (track.IsOrdered && track.AutoApproveSigSequence && userCode > 0)
            {
                if (dbContext.WF_NewEmployeesRequestSignature.Any(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode && p.UserCode == userCode && p.Approved == (byte)RequestApprove.Approved && p.StepNumber != newEmployeesRequestSignature.StepNumber))
                {
                    // FirstOrDefault takes the first approved row of that user returned by the
                    // query; the Any check above ensures one exists.
                    var lastApprove = dbContext.WF_NewEmployeesRequestSignature.FirstOrDefault(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode && p.UserCode == userCode && p.Approved == (byte)RequestApprove.Approved);
                    newNewEmployeesRequestSignature.SignatureComment = lastApprove.SignatureComment;
                    newNewEmployeesRequestSignature.Approved = lastApprove.Approved;
                    newNewEmployeesRequestSignature.SignatureDate = newEmployeesRequestSignature.SignatureDate;
                    newNewEmployeesRequestSignature.SignatureTime = newEmployeesRequestSignature.SignatureTime;
                    newNewEmployeesRequestSignature.SignatureDateHijri = newEmployeesRequestSignature.SignatureDateHijri;
                    newNewEmployeesRequestSignature.Turn = 1;
                    newNewEmployeesRequestSignature.UserCode = userCode;
                    var newEmployeesRequestSignatureModel = Mapper.Map<WF_NewEmployeesRequestSignature, NewEmployeesRequestSignatureModel>(newNewEmployeesRequestSignature);
                    return SaveSignature(newEmployeesRequestSignatureModel, out nextSignId);
                }
            }

            dbContext.ChangeTracker.DetectChanges();
            // Final save for the paths that did not return early; userCode is 0 unless an ordered
            // approval passed the turn.
            OperationResult += dbContext.SaveChanges();
            return userCode;
        }


        /// <summary>
        /// Applies only to requests of the NewRequest main type that reference a
        /// CancelRequestNumber, and marks that referenced request as canceled. Single throws if it
        /// does not exist. The caller's later SaveChanges persists the change.
        /// </summary>
        private void CancelNewEmployeesRequest(WF_NewEmployeesRequest newEmployeesRequest)
        {
            if (newEmployeesRequest.MainType == (byte)RequestMainType.NewRequest)
            {
                if (newEmployeesRequest.CancelRequestNumber == null) return;
                var cancelRequest = dbContext.WF_NewEmployeesRequest.Single(p => p.NewEmployeesRequestCode == newEmployeesRequest.CancelRequestNumber);
                cancelRequest.Canceled = true;
                dbContext.Entry(cancelRequest).State = System.Data.Entity.EntityState.Modified;
            }
        }

        public int GetSignatureIdForNotificationFirstSign(int newEmployeeRequestId)
        {
            // Returns the code of the first step's row, or 0 when the request has no step 1.
            return dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestCode == newEmployeeRequestId && p.StepNumber == 1).Select(p => p.NewEmployeesRequestSignatureCode).FirstOrDefault();
        }

        public NewEmployeesRequestModel GetNewEmployeesRequest(int id)
        {
            // Positions is eager-loaded so that the name read below comes from the same query.
            // Single throws when the id does not exist.
            var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Include(p => p.Positions).Single(p => p.NewEmployeesRequestCode == id);

            var model = Mapper.Map<WF_NewEmployeesRequest, NewEmployeesRequestModel>(newEmployeesRequest);
            model.PositionName = LanguageId == Languages.Arabic
                ? newEmployeesRequest.Positions.Arabic_Name : newEmployeesRequest.Positions.Name;

            return model;
        }

        public NewEmployeesRequestModel GetNewEmployeesRequestWithSig(int id)
        {
            // Also eager-loads the signature rows, so the mapper sees them already loaded.
            var newEmployeesRequest = dbContext.WF_NewEmployeesRequest.Include(p => p.WF_NewEmployeesRequestSignature).Include(p => p.Positions).Single(p => p.NewEmployeesRequestCode == id);

            var model = Mapper.Map<WF_NewEmployeesRequest, NewEmployeesRequestModel>(newEmployeesRequest);
            model.PositionName = LanguageId == Languages.Arabic
                ? newEmployeesRequest.Positions.Arabic_Name : newEmployeesRequest.Positions.Name;

            return model;
        }

        #region GetAll

        public List<NewEmployeesRequestSignatureModel> GetAll(int id)
        {
            // Returns an empty list when the request has no signature rows.
            return Mapper.Map<List<WF_NewEmployeesRequestSignature>, List<NewEmployeesRequestSignatureModel>>(dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestCode == id).ToList());
        }

        #endregion GetAll

        #region AutoApprovedSignature
        /// <summary>
        /// To Auto Approve Signatures If Sequence is Order
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each id is processed on its own. A failure is logged and its tracked changes are
            // rolled back, so the next id starts from a context without leftover edits.
            foreach (var signatureId in signatureIdz)
            {
                try
                {

                    // A missing id gives null here and throws on the next line; the catch below
                    // handles it.
                    var sig = dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestSignatureCode == signatureId).FirstOrDefault();

                    sig.SignatureDate = signature.SignatureDate;
                    sig.SignatureTime = signature.SignatureTime;
                    sig.SignatureDateHijri = signature.SignatureDateHijri;
                    sig.Turn = signature.Turn;
                    sig.Approved = signature.Approved;
                    sig.SignatureComment = signature.SignatureComment;

                    // The fields are set on the tracked entity and then passed as a model to
                    // SaveSignature, which looks up the same row again by its code and user.
                    var mappedVacationSig = Mapper.Map<WF_NewEmployeesRequestSignature, NewEmployeesRequestSignatureModel>(sig);
                    int nextSignId = 0;
                    SaveSignature(mappedVacationSig, out nextSignId);
                }
                catch (Exception e)
                {
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature NewEmployees Request Signature Error");
                    // DetectChanges refreshes entry states so that edited entities show up as
                    // Modified before the loop below filters them.
                    dbContext.ChangeTracker.DetectChanges();
                    // Added entities are detached, and all others are reset to their original
                    // values and marked Unchanged. Rows already written by a SaveChanges inside
                    // the failed call stay in the database.
                    foreach (var entry in dbContext.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged && x.State != EntityState.Detached).ToList())
                    {
                        if (entry.State == EntityState.Added)
                        {
                            entry.State = EntityState.Detached;
                        }
                        else
                        {
                            entry.CurrentValues.SetValues(entry.OriginalValues);
                            entry.State = EntityState.Unchanged;
                        }
                    }
                }
            }
        }
        #endregion AutoApprovedSignature
        #region GetSignatureStepNumber
        /// <summary>
        ///  To Get Signature Step Number 
        /// </summary>
        public int GetSignatureStepNumber(long signatureCode)
        {
            // Returns 0 when the code matches no row; more than one match throws.
            return dbContext.WF_NewEmployeesRequestSignature.Where(p => p.NewEmployeesRequestSignatureCode == signatureCode).Select(p => p.StepNumber).SingleOrDefault();
        }
        #endregion GetSignatureStepNumber
        #endregion Methods
    }
}

/*
 * Stores and queries the signatures that approvers put on promotion requests, using one Entity
 * Framework context that each instance creates and disposes. Reads project signature rows, with
 * their request, employee and status names, into models in Arabic or English according to
 * LanguageId. SaveSignature records one decision, hands the request to the next step of an ordered
 * track or to a delegate of that step's user, and can repeat itself for the following step. It
 * then lets UdatetDepartmentApprovalRequest set the request's department approval and close a
 * request being cancelled. All methods share the same context, so tracked entities persist between
 * calls, and OperationResult adds up across the saves inside SaveSignature.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System.Text;
using System.Data.SqlClient;
using DALTATOArchitectureBase.ExtensionMethods;
using DAL.Base45;
using Dapper;

namespace BLL.WorkFlow
{
    /// <summary>
    /// BLL Functions for the PromotionRequestSignature Model (Workflow)
    /// </summary>
    /// <remarks>
    /// Class PromotionRequestSignatureRepository.
    /// </remarks>
    public class PromotionRequestSignatureRepository : Base.BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        #region Private Properties

        /// <summary>
        /// The disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _database context
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        #endregion

        #region Constractors
        /// <summary>
        /// Initializes a new instance of the <see cref="PromotionRequestSignatureRepository" /> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="languageId">The languageId.</param>
        public PromotionRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            // The context is created once per repository and shared by every method, so entities
            // loaded in one call stay tracked for later calls until the instance is disposed.
            _dbContext = new WorkFlowEntities(connectionString);
        }


        /// <summary>
        /// disposing call it from destructor or main function
        /// </summary>
        /// <param name="disposing"></param>
        /// <remarks></remarks>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat calls harmless, because the context is disposed at most once.
            if (!_disposed)
            {
                // When disposing is false nothing is released, since the only resource held is the
                // managed context.
                if (disposing)
                {
                    // free managed resources
                    _dbContext.Dispose();
                }

                // free native resources if there are any.
            }

            _disposed = true;
        }


        public void Dispose()
        {
            // Releases the context and then tells the runtime that no finalization is needed for
            // this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// save list of saved signature
        /// </summary>
        /// <param name="lstRequestSignatures">The list of saved signature</param>
        public void AddRange(List<PromotionRequestSignatureModel> lstRequestSignatures)
        {
            // All items are taken to belong to one request, and the code of the first item decides
            // which rows are replaced. An empty list throws here because index 0 does not exist.
            int requestId = lstRequestSignatures[0].PromotionRequestCode;
            // A code of zero or less means a new request with no stored signatures, so the delete
            // step is skipped.
            if (requestId > 0)
            {
                // Deleting before adding makes the call a full replacement: calling it twice with
                // the same list leaves one set of rows, not two.
                _dbContext.WF_PromotionRequestSignature.RemoveRange(_dbContext.WF_PromotionRequestSignature.Where(x => x.PromotionRequestCode == requestId).ToList());
            }

            var lstSignatures = Mapper.Map<List<PromotionRequestSignatureModel>, List<WF_PromotionRequestSignature>>(lstRequestSignatures);

            _dbContext.WF_PromotionRequestSignature.AddRange(lstSignatures);
            // The removals and the inserts go to the database in one SaveChanges call, so they are
            // committed together. OperationResult is overwritten with the rows affected; for
            // example, 3 deleted plus 4 inserted gives 7.
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        ///  get all signatures by id list
        /// </summary>
        /// <param name="listIdz">The list idz.</param>
        /// <returns></returns>
        public List<PromotionRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            // The ids are request codes, not signature codes, so every signature of each listed
            // request is returned. The Contains call becomes an IN list in the SQL.
            return
                Mapper.Map<List<WF_PromotionRequestSignature>, List<PromotionRequestSignatureModel>>(
                    _dbContext.WF_PromotionRequestSignature.Where(p => listIdz.Contains(p.PromotionRequestCode)).ToList());
        }

        /// <summary>
        /// get getter model by id
        /// </summary>
        /// <param name="promotionRequestSignatureCode">The promotion request signature code.</param>
        /// <returns></returns>
        public PromotionRequestSignatureModel GetById(int promotionRequestSignatureCode)
        {

            // Matches on the signature's own key; when no row matches, FirstOrDefault passes null
            // to the mapper.
            return
                Mapper.Map<WF_PromotionRequestSignature, PromotionRequestSignatureModel>(
                    _dbContext.WF_PromotionRequestSignature.FirstOrDefault(p =>
                        p.PromotionRequestSignatureCode == promotionRequestSignatureCode));
        }

        /// <summary>
        /// Gets the signature identifier for notification first sign.
        /// </summary>
        /// <param name="requestId">The request identifier.</param>
        /// <returns></returns>
        public long GetSignatureIdForNotificationFirstSign(int requestId)
        {
            // Step 1 is the first signer of the request. When the request has no step-1 row, the
            // default 0 is returned.
            return
                _dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestCode == requestId && p.StepNumber == 1)
                    .Select(p => p.PromotionRequestSignatureCode)
                    .FirstOrDefault();
        }

        /// <summary>
        /// get promotion request signatures by request id
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public List<PromotionRequestSignatureModel> GetPromotionRequestSignatures(int id)
        {
            // Reads one setting of the promotion request type. A value of 0 shows the name of the
            // employee linked to the signing user, and any other value shows the name stored on
            // the user itself. With no matching request type row, FirstOrDefault gives 0, so the
            // employee name is used.
            byte displayUserName = _dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)WFRequestTypes.PromotionRequest).Select(p => p.DisplayUserName).FirstOrDefault();
            // The projection runs in SQL. For an Arabic session with the setting at 0, UserName
            // becomes the login name, a dash, then the linked employee's Arabic name. ApprovalName
            // and EmployeeName likewise pick the Arabic or English column.
            return
                _dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestCode == id).Select(p => new PromotionRequestSignatureModel()
                {
                    UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name : displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name),
                    ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                    EmployeeName = p.WF_PromotionRequest.EmployeeCode + " - " + (LanguageId == Languages.Arabic ? p.WF_PromotionRequest.Employees.Arabic_Name : p.WF_PromotionRequest.Employees.Name),
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    SignatureCommentInverse = p.SignatureCommentInverse
                }).ToList();
        }

        /// <summary>
        /// get promotion request by user id
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public List<PromotionRequestModel> GetPromotionRequestsByUser(RequestSearch searchModel)
        {
            // The query stays an IQueryable until the final ToList, so every filter added below is
            // combined into one SQL statement.
            IQueryable<WF_PromotionRequestSignature> lstPromotionRequestSignature = _dbContext.WF_PromotionRequestSignature.AsQueryable();
            // Advanced search and quick search are exclusive. A quick search with empty text adds
            // no filter here, and only the common filters at the end apply.
            if (!searchModel.IsQuickSearch)
            {
                // The two plain Where clauses in this chain always apply. The department status
                // clause keeps a row only when the matching flag is set, so with DeptPending,
                // DeptAccepted and DeptRefused all false the result is empty. The signature status
                // clause does the same with SignaturePending, SignatureAccepted and
                // SignatureRefused, and a pending signature counts only while the request's
                // department approval is still 0. The old-signature filter keeps pending rows
                // whose user has already accepted another signature on the same request.
                lstPromotionRequestSignature = lstPromotionRequestSignature.WhereIf(searchModel.SrchMainType.HasValue, p => (int)p.WF_PromotionRequest.MainType == searchModel.SrchMainType)
                                                                          .WhereIf(searchModel.SrchFromDate.HasValue, p => p.WF_PromotionRequest.CreationDate >= searchModel.SrchFromDate)
                                                                          .WhereIf(searchModel.SrchToDate.HasValue, p => p.WF_PromotionRequest.CreationDate <= searchModel.SrchToDate)
                                                                          .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.WF_PromotionRequest.EmployeeCode == searchModel.SrchEmployeeId)
                                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.WF_PromotionRequest.DivisionCode == searchModel.SrchDivision)
                                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.WF_PromotionRequest.DepartmentCode == searchModel.SrchDepartment)
                                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.WF_PromotionRequest.Employees.SectionCode == searchModel.SrchSection)
                                                                          .Where(p => (searchModel.DeptPending && p.WF_PromotionRequest.DepartmentApproval == 0)
                                                                                  || (searchModel.DeptAccepted && p.WF_PromotionRequest.DepartmentApproval == 1)
                                                                                  || (searchModel.DeptRefused && p.WF_PromotionRequest.DepartmentApproval == 2))
                                                                          .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && (p.WF_PromotionRequest.WF_PromotionRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == 1)))
                                                                          .Where(p => (searchModel.SignaturePending && p.Approved == 0 && p.WF_PromotionRequest.DepartmentApproval == 0)
                                                                                  || (searchModel.SignatureAccepted && p.Approved == 1)
                                                                                  || (searchModel.SignatureRefused && p.Approved == 2))
                                                                          .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.PromotionRequestCode == searchModel.SrchMasterRequestCode);
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // Quick search text is matched against many columns at once in AppalyQuickSearch.
                lstPromotionRequestSignature = AppalyQuickSearch(searchModel, lstPromotionRequestSignature);
            }
            // These filters apply to both search modes. They keep only requests with the same
            // IsFromAppraisal flag, only signatures whose Turn is 0 or 1, and only signatures of
            // the searched user, so each row is one signature that user owns.
            lstPromotionRequestSignature = lstPromotionRequestSignature.Where(p => p.WF_PromotionRequest.IsFromAppraisal == searchModel.IsFromAppraisal).Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserCode == searchModel.SrchUserId);
            // One row is produced per signature, newest signature code first. EmployeeCode falls
            // back to 0 when the request has none.
            return
                lstPromotionRequestSignature.Select(p => new PromotionRequestModel
                                                             {
                                                                 PromotionRequestCode = p.PromotionRequestCode,
                                                                 PromotionRequestSignatureCode = p.PromotionRequestSignatureCode,
                                                                 SignatureApprove = p.Approved,
                                                                 EmployeeCode = p.WF_PromotionRequest.EmployeeCode ?? 0,
                                                                 EmployeeName = LanguageId == Languages.Arabic ? p.WF_PromotionRequest.Employees.Arabic_Name : p.WF_PromotionRequest.Employees.Name,
                                                                 CreationDate = p.WF_PromotionRequest.CreationDate,
                                                                 EffectDate = p.WF_PromotionRequest.EffectDate ?? p.WF_PromotionRequest.CreationDate, // a request without an effect date shows its creation day
                                                                 PromotionName =
                                                                     LanguageId == Languages.Arabic
                                                                         ? p.WF_PromotionRequest.PromotionReasons.Arabic_Name
                                                                         : p.WF_PromotionRequest.PromotionReasons.Name,
                                                                 DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_PromotionRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_PromotionRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                                                                 HRApprovalName = LanguageId == Languages.Arabic ? p.WF_PromotionRequest.HRApprovalStatus.RequestStatusName : p.WF_PromotionRequest.HRApprovalStatus.RequestStatusNameEn,
                                                                 SignatureComment = p.SignatureComment,
                                                                 DepartmentApproval = p.WF_PromotionRequest.DepartmentApproval,
                                                                 MainType = p.WF_PromotionRequest.MainType
                                                             }).OrderByDescending(p => p.PromotionRequestSignatureCode)
                              .ToList();
        }

        /// <summary>
        /// Combines all conditions with OR, so a row matches when any one column fits. Name,
        /// section, status, reason and comment columns match by substring, while employee code and
        /// section code must equal the whole text. The date parts of the effect and creation dates
        /// are also compared with the text parsed as a date, so typing a date finds requests
        /// created or effective on that day.
        /// </summary>
        private IQueryable<WF_PromotionRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_PromotionRequestSignature> lstPromotionRequestsSignature)
        {
            // The parsed value is used only for the two date comparisons at the end of the filter.
            DateTime? dateNewFromat = Base.CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);
            lstPromotionRequestsSignature = lstPromotionRequestsSignature.Where(p => p.WF_PromotionRequest.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.Employees.Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.EmployeeCode.ToString() == searchModel.SrchQuickSearch
                                                                                  || p.WF_PromotionRequest.Employees.SectionCode == searchModel.SrchQuickSearch
                                                                                  || p.WF_PromotionRequest.Employees.Section.Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.Employees.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.HRApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.HRApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.DepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.DepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.PromotionReasons.Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.WF_PromotionRequest.PromotionReasons.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                                                                                  || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                                                                                  || DbFunctions.TruncateTime(p.WF_PromotionRequest.EffectDate) == dateNewFromat
                                                                                  || DbFunctions.TruncateTime(p.WF_PromotionRequest.CreationDate) == dateNewFromat);
            // This only builds the query; nothing runs until the caller enumerates it.
            return lstPromotionRequestsSignature;
        }

        /// <summary>
        /// get request count for each user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="requestType"></param>
        /// <returns></returns>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            // A signature is counted when its Turn is 0, it belongs to the user, and its request
            // still has 0 as both department and HR approval.
            return _dbContext.WF_PromotionRequestSignature.Where(p => p.Turn == 0)
                .Where(p => p.UserCode == userId)
                .Where(p => p.WF_PromotionRequest.DepartmentApproval == 0)
                .Where(p => p.WF_PromotionRequest.HRApproval == 0)
                  .Count();
        }

        /// <summary>
        /// Saves the signature.
        /// </summary>
        /// <param name="model">The _signature.</param>
        /// <param name="nextSignId">The next sign identifier.</param>
        /// <returns></returns>
        public int SaveSignature(PromotionRequestSignatureModel model, out int nextSignId)
        {
            // The setting is read as text and converted. When the key is absent the value is null
            // and Convert.ToBoolean gives false, so multi-signature is off by default.
            bool allowDoMultiSignatureForUser = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            // userCode stays 0 unless an accepted signature is passed to the next step of an
            // ordered track. It is the return value that tells the caller who must sign next.
            int userCode = 0;
            // Single throws when the signature does not exist or is assigned to a different user
            // than the model states.
            WF_PromotionRequestSignature requestSignature = _dbContext.WF_PromotionRequestSignature.Single(p => p.PromotionRequestSignatureCode == model.PromotionRequestSignatureCode && p.UserCode == model.UserCode);
            nextSignId = 0;
            // nextSign starts as an empty, untracked entity and is replaced by a database row in
            // the ordered accept branch. The later blocks that copy into it depend on userCode,
            // which is set in that same branch.
            WF_PromotionRequestSignature nextSign = new WF_PromotionRequestSignature();
            var objPromotionRequest = new PromotionRequestRepository(ConnectionString, LanguageId);
            // The request and its track decide the flow. IsOrdered makes signatures go step by
            // step, and AutoApproveSigSequence lets a later step reuse an earlier acceptance by
            // the same user.
            PromotionRequestModel requestModel = objPromotionRequest.GetById(model.PromotionRequestCode);
            var trackRepository = new TrackRepository(ConnectionString, LanguageId);
            var trackModel = trackRepository.GetById(requestModel.TrackCode);

            // The previous step is the row on the same request whose StepNumber is one lower. Step
            // 1 has none, and SingleOrDefault throws if two rows share that step.
            WF_PromotionRequestSignature PastSignature = _dbContext.WF_PromotionRequestSignature.SingleOrDefault(p => p.PromotionRequestCode == model.PromotionRequestCode && p.StepNumber == requestSignature.StepNumber - 1);
            // Return for modification hands the request back to the previous signer. That row is
            // reopened with Turn 0 and Approved 0 and receives the comment as its inverse comment,
            // while the current row is marked complete. Without a previous step, the decision is
            // stored on the current row like any other.
            if (model.Approved == (int)SignatureApproved.ReturnForModification && PastSignature != null)
            {
                PastSignature.SignatureCommentInverse = model.SignatureComment;
                PastSignature.Turn = 0;
                PastSignature.Approved = 0;
                PastSignature.SignatureDate = model.SignatureDate;
                PastSignature.SignatureDateHijri = model.SignatureDateHijri;
                PastSignature.SignatureTime = model.SignatureTime;
                requestSignature.Turn = (int)ActionTurn.Complete;
                _dbContext.Entry(PastSignature).State = EntityState.Modified;
                // nextSignId then points the caller at the reopened previous signature.
                nextSignId = PastSignature.PromotionRequestSignatureCode;
            }
            else
            {
                // For every other decision, the current row takes the comment, turn and approval
                // sent by the caller.
                requestSignature.SignatureComment = model.SignatureComment;
                requestSignature.Turn = model.Turn;
                requestSignature.Approved = model.Approved;
            }

            // The date and time are stamped on the current row in both branches.
            requestSignature.SignatureDate = model.SignatureDate;
            requestSignature.SignatureDateHijri = model.SignatureDateHijri;
            requestSignature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(requestSignature).State = EntityState.Modified;
            // This counts rows already in the database, before this call's changes are saved, and
            // leaves out send-only rows. With a single real signer there is no next step to hand
            // over to.
            int noOfSignatures = _dbContext.WF_PromotionRequestSignature.Count(b => b.PromotionRequestCode == model.PromotionRequestCode && b.Turn != (int)ActionTurn.SendOnly);
            // An acceptance moves work forward only when the request has more than one real
            // signature; other decisions skip this block.
            if (model.Approved == (int)SignatureApproved.Accept && noOfSignatures > 1)
            {
                if (trackModel.IsOrdered)
                {
                    // First requires a row at the next step number on the same request and throws
                    // when none exists.
                    nextSign = _dbContext.WF_PromotionRequestSignature.First(p => p.StepNumber == requestSignature.StepNumber + 1 && p.PromotionRequestCode == requestSignature.PromotionRequestCode);
                    userCode = nextSign.UserCode;
                    // The next signer's employee code is needed to look for a promotion delegation
                    // covering the signature date. First throws if the user row is missing.
                    int? employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;
                    const int requestType = (int)DelegationType.Promotion;
                    // Only delegation rows not marked deleted count. The date part of the
                    // signature date must fall between FromDate and ToDate inclusive, and one
                    // detail must be of the promotion type. SingleOrDefault throws when two such
                    // delegations match.
                    Emp_Delegation delegator =
                        _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != (int)RowStatus.Delete).SingleOrDefault(w => w.EmployeeId == employeeId && DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate && DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));
                    if (delegator != null)
                    {
                        // When a delegation applies, the step goes to the security user whose
                        // employee code equals the delegation's DelegatorId. If no such user
                        // exists, the original next signer keeps the step.
                        SecurityUser currentuser =
                            _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                        if (currentuser != null)
                        {
                            userCode = currentuser.SecurityUserCode;
                        }
                    }
                    // The next step becomes the active turn with Turn 0 and a pending approval.
                    // Its code is returned through nextSignId so the caller can reach that signer.
                    nextSign.Turn = 0;
                    nextSign.UserCode = userCode;
                    nextSign.Approved = (int)SignatureApproved.Pending;
                    _dbContext.Entry(nextSign).State = EntityState.Modified;
                    nextSignId = nextSign.PromotionRequestSignatureCode;
                }
                else if (!allowDoMultiSignatureForUser)
                {
                    // In an unordered track with multi-signature off, the same user's other rows
                    // on this request get the same decision and become send-only, so the user is
                    // not asked again. These rows are saved at once.
                    foreach (WF_PromotionRequestSignature item in
                        _dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestSignatureCode != model.PromotionRequestSignatureCode && p.PromotionRequestCode == model.PromotionRequestCode && p.UserCode == model.UserCode)
                                  .ToList())
                    {
                        item.SignatureComment = requestSignature.SignatureComment;
                        item.Approved = requestSignature.Approved;
                        item.SignatureDate = requestSignature.SignatureDate;
                        item.SignatureTime = requestSignature.SignatureTime;
                        item.SignatureDateHijri = requestSignature.SignatureDateHijri;
                        item.Turn = (int)ActionTurn.SendOnly;
                        _dbContext.Entry(item).State = EntityState.Modified;
                    }
                    // DetectChanges picks up edits to tracked entities before saving, and
                    // OperationResult adds this save's row count.
                    _dbContext.ChangeTracker.DetectChanges();
                    OperationResult += _dbContext.SaveChanges();
                }
            }

            // This save writes the current row and whichever of the previous or next-step rows
            // were changed above.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
            // This runs after the save because its checks query the database and must see the new
            // turns and approvals.
            this.UdatetDepartmentApprovalRequest(model.PromotionRequestCode, model.Approved);
            // Sometimes the next step of an ordered track falls to the user who just signed, with
            // multi-signature off. Then the same decision is copied to that step as send-only and
            // SaveSignature runs again for it, which can continue step after step. nextSignId ends
            // with the value from the deepest call.
            if (trackModel.IsOrdered && userCode == requestSignature.UserCode && !allowDoMultiSignatureForUser)
            {
                nextSign.SignatureComment = requestSignature.SignatureComment;
                nextSign.Approved = requestSignature.Approved;
                nextSign.SignatureDate = requestSignature.SignatureDate;
                nextSign.SignatureTime = requestSignature.SignatureTime;
                nextSign.SignatureDateHijri = requestSignature.SignatureDateHijri;
                nextSign.Turn = (int)ActionTurn.SendOnly;
                nextSign.UserCode = userCode;
                // The mapped model carries the next row's own key and user code, so the Single
                // lookup at the start of the recursive call finds it.
                PromotionRequestSignatureModel secondModel = Mapper.Map<WF_PromotionRequestSignature, PromotionRequestSignatureModel>(nextSign);
                this.SaveSignature(secondModel, out nextSignId);
            }
            // With auto-approve on, a next signer who has already accepted a different step of
            // this request is not asked again. That earlier acceptance and its comment are copied
            // to the next step and saving continues with it, and its result becomes this call's
            // result.
            if (trackModel.IsOrdered && trackModel.AutoApproveSigSequence && userCode > 0)
            {
                if (_dbContext.WF_PromotionRequestSignature.Any(p => p.PromotionRequestCode == model.PromotionRequestCode && p.UserCode == userCode && p.Approved == (int)SignatureApproved.Accept && p.StepNumber != requestSignature.StepNumber))
                {
                    // Any accepted row of that user on the request serves as the source of the
                    // comment and approval.
                    var objSameUserSignature =
                        _dbContext.WF_PromotionRequestSignature.FirstOrDefault(
                            p => p.PromotionRequestCode == model.PromotionRequestCode && p.UserCode == userCode && p.Approved == (int)SignatureApproved.Accept);
                    nextSign.SignatureComment = objSameUserSignature.SignatureComment;
                    nextSign.Approved = objSameUserSignature.Approved;
                    nextSign.SignatureDate = requestSignature.SignatureDate;
                    nextSign.SignatureTime = requestSignature.SignatureTime;
                    nextSign.SignatureDateHijri = requestSignature.SignatureDateHijri;
                    nextSign.Turn = (int)ActionTurn.SendOnly;
                    nextSign.UserCode = userCode;
                    PromotionRequestSignatureModel secondModel = Mapper.Map<WF_PromotionRequestSignature, PromotionRequestSignatureModel>(nextSign);
                    return this.SaveSignature(secondModel, out nextSignId);
                }
            }
            // Take an ordered track with steps 1 to 3, where user 10 accepts step 1 and step 2
            // belongs to user 20 with no delegation. Step 2 then gets Turn 0 and a pending
            // approval, nextSignId is step 2's code, and 20 is returned. A refusal returns 0.
            return userCode;
        }

        /// <summary>
        /// Keeps the request's department approval in line with the signatures, using the raw
        /// decision values 1 and 2. Any other value leaves the request unchanged and only saves. A
        /// refusal with 2 refuses the whole request at once.
        /// </summary>
        private void UdatetDepartmentApprovalRequest(int promotionRequestCode, int approved)
        {
            // Single throws when the request row is missing.
            WF_PromotionRequest request = _dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == promotionRequestCode);

            if (approved == 2)
            {
                request.DepartmentApproval = 2;
                _dbContext.Entry(request).State = EntityState.Modified;
                this.CancelPromotionRequest(request);
            }
            else if (approved == 1)
            {
                var trackRepository = new TrackRepository(ConnectionString, Languages.Arabic);
                TrackModel track = trackRepository.GetById(request.TrackCode);
                // The request is accepted when no signature other than send-only ones remains.
                // This query sees the save done by SaveSignature, so rows just made send-only
                // already count.
                if (!_dbContext.WF_PromotionRequestSignature.Any(x => x.PromotionRequestCode == promotionRequestCode && x.Turn != (int)ActionTurn.SendOnly))
                {
                    request.DepartmentApproval = 1;
                    _dbContext.Entry(request).State = EntityState.Modified;
                    this.CancelPromotionRequest(request);
                }
                else if (!track.IsOrdered)
                {
                    // In an unordered track, setting WFAllUserMustApprove to false lets the first
                    // acceptance approve the whole request. A missing or empty value leaves the
                    // request waiting.
                    var configValue = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                    if (!string.IsNullOrEmpty(configValue) && !Convert.ToBoolean(configValue))
                    {
                        request.DepartmentApproval = 1;
                        _dbContext.Entry(request).State = EntityState.Modified;
                        this.CancelPromotionRequest(request);
                    }
                }
            }
            // One save covers the request change and any target request closed by
            // CancelPromotionRequest.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult += _dbContext.SaveChanges();
        }

        /// <summary>
        /// A target request is closed only by a request of the cancellation type that names it. The
        /// change is only marked here and is written by the caller's SaveChanges. Single throws
        /// when the named request does not exist.
        /// </summary>
        private void CancelPromotionRequest(WF_PromotionRequest promotionRequest)
        {
            if (promotionRequest.MainType == (int)PromotionRequestMainTypes.CancelPromotionRequest)
            {
                if (promotionRequest.CancelRequestNumber != null)
                {
                    WF_PromotionRequest currentReqForCancel = _dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == promotionRequest.CancelRequestNumber);
                    currentReqForCancel.Closed = true;
                    _dbContext.Entry(currentReqForCancel).State = EntityState.Modified;
                }
            }
        }


        /// <summary>
        /// Gets the promotion request.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public PromotionRequestModel GetPromotionRequest(int id)
        {
            // SingleOrDefault throws if two requests share the code, and a missing one is passed
            // to the mapper as null.
            return Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(_dbContext.WF_PromotionRequest.SingleOrDefault(p => p.PromotionRequestCode == id));
        }

        /// <summary>
        /// Gets all  signatures by the promotion requestIdz.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public List<PromotionRequestSignatureModel> GetAll(int id)
        {
            // Returns every signature of one request, in no set order, mapped to models.
            return Mapper.Map<List<WF_PromotionRequestSignature>, List<PromotionRequestSignatureModel>>(_dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestCode == id).ToList());
        }

        /// <summary>
        /// load request history for employee
        /// </summary>
        /// <param name="searchHistoryModel"></param>
        /// <param name="id">The loged in employe identifier.</param>
        /// <returns></returns>
        public List<EmployeeRequestHistoryModel> GetPromotionRequestHistory(HistorySearch searchHistoryModel, int id)
        {
            // Each date bound applies only when given, and both bounds are inclusive. With no
            // result status, requests whose department approval differs from
            // WorkFlowStatus.Pending are returned; with a status, only requests whose department
            // approval equals it.
            IQueryable<WF_PromotionRequest> request = _dbContext.WF_PromotionRequest
                                                .Where(p => (!searchHistoryModel.SrchHistoryFromDate.HasValue || p.CreationDate >= searchHistoryModel.SrchHistoryFromDate))
                                                .Where(p => (!searchHistoryModel.SrchHistoryToDate.HasValue || p.CreationDate <= searchHistoryModel.SrchHistoryToDate))
                                                .Where(p => p.EmployeeCode == searchHistoryModel.HistoryEmployeeId)
                                                .Where(p => searchHistoryModel.SrchHistoryResultStatus == null ? p.DepartmentApproval != (int)WorkFlowStatus.Pending : (int)p.DepartmentApproval == searchHistoryModel.SrchHistoryResultStatus);

            // The projection runs in SQL and picks the Arabic or English status name by
            // LanguageId.
            return request.Select(p => new EmployeeRequestHistoryModel()
                                        {
                                            EmployeeCode = p.EmployeeCode,
                                            RequestDate = p.CreationDate,
                                            DepartmentApproval = p.DepartmentApproval,
                                            DepartmentApprovalName = LanguageId == Languages.Arabic ?
                                                                    p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                                            EffectDate = p.EffectDate,

                                        }).ToList();
        }


        public int UpdateCostCenterInRequest(PromotionRequestSignatureModel model)
        {
            // Single throws when the request is missing; the cost center is stored on the request,
            // not on the signature.
            WF_PromotionRequest request = _dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == model.PromotionRequestCode);
            request.CostCenter = model.CostCenter;
            _dbContext.Entry(request).State = EntityState.Modified;
            // OperationResult is replaced, not added to, so the returned count covers this save
            // only.
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }
        /// <summary>
        /// Applies one decision to several signatures one at a time through SaveSignature, so each
        /// runs the whole hand-over and department approval logic.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (long signatureId in signatureIdz)
            {
                try
                {
                    // A missing id gives null and the next line throws; the catch below logs it
                    // and the loop moves on.
                    var signatureModel = _dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestSignatureCode == signatureId).FirstOrDefault();
                    signatureModel.SignatureDate = signature.SignatureDate;
                    signatureModel.SignatureTime = signature.SignatureTime;
                    signatureModel.SignatureDateHijri = signature.SignatureDateHijri;
                    signatureModel.Turn = signature.Turn;
                    signatureModel.Approved = signature.Approved;
                    signatureModel.SignatureComment = signature.SignatureComment;
                    int trackid = 0;
                    var signatureModelAfterMapping = Mapper.Map<WF_PromotionRequestSignature, PromotionRequestSignatureModel>(signatureModel);
                    // The out value is the next signature id from SaveSignature and is not used
                    // here.
                    SaveSignature(signatureModelAfterMapping, out trackid);
                }
                catch (Exception e)
                {
                    // The failure is logged and the loop continues with the next id.
                    Base.LogInterface.WriteLog(e.ToString(), Base.LogInterface.LogCategory.Error, "Save Auto Approved Signature Promotion Request Signature Error", false);
                    _dbContext.ChangeTracker.DetectChanges();
                    // Every added, changed or deleted entry is detached from the shared context.
                    // Otherwise the next SaveChanges, in this loop or later, would try to write
                    // the failed signature's partial changes again.
                    foreach (var entry in _dbContext.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged).ToList())
                    {
                        entry.State = EntityState.Detached;
                    }
                }
            }
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // SingleOrDefault gives 0 when the signature does not exist and throws if the code
            // matches two rows.
            return _dbContext.WF_PromotionRequestSignature.Where(p => p.PromotionRequestSignatureCode == signatureCode).Select(p => p.StepNumber).SingleOrDefault<int>();
        }

        /// <summary>
        /// Counts the signatures waiting for the same general user in the client's other branches,
        /// querying each branch database separately. The current branch is not included in this
        /// count.
        /// </summary>
        public int GetCountByUser(int userId, string clientCode, int currentBranchId, string appConnectionString)
        {
            int counter = 0;

            // FirstOrDefault returns null for an unknown user, and the next line then throws.
            DAL.WorkFlow.SecurityUser currentUserInfo = _dbContext.SecurityUsers.FirstOrDefault(x => x.SecurityUserCode == userId);

            // Only a general user with a client-wide code can be matched in other branches; for
            // anyone else the count is 0.
            if (currentUserInfo.IsGeneral && currentUserInfo.ClientUserCode.HasValue)
            {
                // The same SQL text is reused for every branch. Its conditions match the Entity
                // Framework overload: Turn 0, the user, and 0 for both department and HR approval.
                StringBuilder queryText = new StringBuilder();
                queryText.AppendLine("  SELECT COUNT(*)  FROM WF_PromotionRequestSignature prs ");
                queryText.AppendLine("  INNER JOIN WF_PromotionRequest pr ON prs.PromotionRequestCode = pr.PromotionRequestCode ");
                queryText.AppendLine("  WHERE prs.Turn =  @Turn AND prs.UserCode = @UserId ");
                queryText.AppendLine("  AND pr.DepartmentApproval = @DeptApprovalStatus  AND pr.HRApproval = @HRApprovalStatus ");

                var branchParameters = new Dictionary<string, object>
                    {
                        { "CurrentBranchId", currentBranchId },
                        { "ClientCode", clientCode }
                    };
                // Branches are read from the application database passed in, taking visible
                // branches of the same client other than the current one.
                IEnumerable<BranchViewModel> branches = DapperDataLayer.Query<BranchViewModel>(appConnectionString, "SELECT * FROM Branches WHERE IsVisible=1 and [BranchId]!=@CurrentBranchId and [ClientCode]=@ClientCode", branchParameters);
                foreach (BranchViewModel branch in branches)
                {
                    // A branch that fails to connect or query is skipped without affecting the
                    // others, and the count keeps the totals gathered so far.
                    try
                    {
                        // Each branch has its own SQL Server database, reached through a
                        // connection string built from the branch's server and database names.
                        string otherBranchEFConnectionString = "data source=" + branch.ServerName + ";initial catalog=" + branch.DatabaseName + ";persist security info=True;user id=daltato;password=" + branch._password + "; MultipleActiveResultSets=True;App=EntityFramework;";
                        var userParameters = new Dictionary<string, object>
                            {
                                { "ClientUserCode", currentUserInfo.ClientUserCode }
                            };
                        // The user's security code differs per branch, so it is looked up by
                        // ClientUserCode. A result of 0 means the user is absent there, and the
                        // branch is skipped.
                        int otherBranchGeneralUserId = DapperDataLayer.Query<int>(otherBranchEFConnectionString, "Select SecurityUserCode from SecurityUser where ClientUserCode=@ClientUserCode ", userParameters).FirstOrDefault();
                        if (otherBranchGeneralUserId != 0)
                        {
                            var parameters = new
                                {
                                    Turn = 0,
                                    UserId = otherBranchGeneralUserId,
                                    DeptApprovalStatus = 0,
                                    HRApprovalStatus = 0
                                };
                            // Dapper opens the connection for the query and the using block
                            // disposes it. QuerySingle needs exactly one row, which a COUNT query
                            // always returns.
                            using (SqlConnection otherBranchEFContext = new SqlConnection(otherBranchEFConnectionString))
                            {
                                counter = counter + otherBranchEFContext.QuerySingle<int>(queryText.ToString(), parameters);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // For example, two other branches holding 3 and 2 waiting signatures give 5.
            return counter;
        }


        #endregion
    }
}

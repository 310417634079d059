/*
 * Reads and updates the signature rows of air ticket requests: each row links a user and a step
 * number to one request and holds that user's decision, comments and signature dates. The query
 * methods map rows to models through AutoMapper or LINQ projections, and pick Arabic or English
 * names from LanguageId in the base repository. SaveSignature records one user's decision, gives
 * the turn to the next or previous step, sets the request's DepartmentApproval when the chain ends
 * or is refused, and can call itself to carry the decision on to later steps.
 * AutoApprovedSignature sends a batch of signatures through SaveSignature. All methods share one
 * WorkFlowEntities context, so entities tracked by one call remain tracked in the next until the
 * repository is disposed.
 */
using System;
using DALTATOWeb.Helper;
using System.Linq;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Transactions;
using System.Data.Entity;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System.Collections.Generic;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Owns its own database context, so callers must dispose each instance; other repositories
    /// that SaveSignature creates are built from the same ConnectionString and LanguageId.
    /// </summary>
    public class AirTicketRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        #region fields

        /// <summary>
        /// Guards Dispose(bool) so that the context is released at most once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Created in the constructor and disposed only through Dispose; every query and save in
        /// this class goes through this single context.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        #endregion

        #region constructors and destructors

        public AirTicketRequestSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            // The same connection string also goes to the base class, which exposes it as
            // ConnectionString for the helper repositories built in SaveSignature.
            dbContext = new WorkFlowEntities(connectionString);
        }
        /// <summary>
        /// Standard dispose pattern: the context is disposed only on an explicit Dispose call
        /// (disposing true), and any later call finds _disposed set and does nothing.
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
            // No finalizer work is left once the context has been released.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Contains on the id list becomes a SQL IN filter on AirTicketRequestCode, so an empty
        /// list returns an empty result; rows come back unordered.
        /// </summary>
        public List<AirTicketRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            return AutoMapper.Mapper.Map<List<WF_AirTicketRequestSignature>, List<AirTicketRequestSignatureModel>>(dbContext.WF_AirTicketRequestSignature.Where(p => listIdz.Contains(p.AirTicketRequestCode)).ToList());
        }

        /// <summary>
        /// Returns every signature row of one request, in no set order; an unknown id gives an
        /// empty list.
        /// </summary>
        public List<AirTicketRequestSignatureModel> GetAll(int id)
        {
            return
                AutoMapper.Mapper.Map<List<WF_AirTicketRequestSignature>, List<AirTicketRequestSignatureModel>>(
                    dbContext.WF_AirTicketRequestSignature.Where(p => p.AirTicketRequestCode == id).ToList());
        }
        /// <summary>
        /// All mapped rows are inserted by one SaveChanges, and OperationResult is replaced, not
        /// added to, with the number of rows written.
        /// </summary>
        public void AddRange(List<AirTicketRequestSignatureModel> lstRequestSignatures)
        {
            var lstAirTicketRequestSignature = AutoMapper.Mapper.Map<List<AirTicketRequestSignatureModel>, List<WF_AirTicketRequestSignature>>(lstRequestSignatures);
            dbContext.WF_AirTicketRequestSignature.AddRange(lstAirTicketRequestSignature);
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// The matching rows are loaded first and then deleted in one SaveChanges; when no row
        /// matches, OperationResult becomes 0.
        /// </summary>
        public void RemoveRange(int airTicketRequestCode)
        {
            dbContext.WF_AirTicketRequestSignature.RemoveRange(dbContext.WF_AirTicketRequestSignature.Where(x => x.AirTicketRequestCode == airTicketRequestCode).ToList());
            OperationResult = dbContext.SaveChanges();
        }
        public List<AirTicketRequestSignatureModel> GetAirTicketRequestSignatures(int id)
        {
            // The DisplayUserName setting of request type 4 decides which name is shown: 0 takes
            // the name from the user's employee record, any other value takes the name stored on
            // the security user.
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 4).Select(p => p.DisplayUserName).FirstOrDefault();
            // The projection runs in SQL, and each label is built as "code - name"; for example,
            // user name "u1" with the Arabic name "X" gives "u1 - X" when LanguageId is Arabic.
            return dbContext.WF_AirTicketRequestSignature.Where(p => p.AirTicketRequestCode == id).Select(p => new AirTicketRequestSignatureModel
            {
                UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? (displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) : (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                EmployeeName = p.WF_AirTicketRequest.EmployeeCode + " - " +
                               (LanguageId == Languages.Arabic ? p.WF_AirTicketRequest.Employee.Arabic_Name                                                    : p.WF_AirTicketRequest.Employee.Name),
                ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName                                                    : p.WF_RequestStatus.RequestStatusNameEn,
                SignatureDate = p.SignatureDate,
                SignatureDateHijri = p.SignatureDateHijri,
                SignatureTime = p.SignatureTime,
                SignatureComment = p.SignatureComment,
                SignatureCommentInverse = p.SignatureCommentInverse
            }).ToList();
        }

        /// <summary>
        /// Lists the signature rows of one user for the inbox view, filtered by the advanced
        /// criteria or by the quick search text, and always restricted by the user and turn filter
        /// at the end.
        /// </summary>
        public List<AirTicketRequestModel> GetAirTicketRequestsByUser(RequestSearch searchModel)
        {
            // Only a query is built here; nothing reaches the database until the final ToList.
            var lstAirTicketRequestSignatures = dbContext.WF_AirTicketRequestSignature.AsQueryable();
            // When IsQuickSearch is set but the text is empty, neither branch runs, and only the
            // user and turn filter below applies.
            if (!searchModel.IsQuickSearch)
            {
                // Each WhereIf adds its predicate only when its first argument is true, but the
                // two WhereIf(true, ...) calls always apply. At least one of DeptPending,
                // DeptAccepted or DeptRefused (DepartmentApproval 0, 1 or 2) and at least one of
                // SignaturePending, SignatureAccepted or SignatureRefused (Approved 0, 1 or 2)
                // must be set, otherwise no row matches. Pending signatures also require the
                // request itself to be pending. SignaturePendingHaveOldSignature keeps pending
                // rows whose user has already approved another row of the same request.
                lstAirTicketRequestSignatures =
                        lstAirTicketRequestSignatures.WhereIf(searchModel.SrchMainType != null, p => (int?)p.WF_AirTicketRequest.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchFromDate != null, p => p.WF_AirTicketRequest.CreationDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate != null, p => p.WF_AirTicketRequest.CreationDate <= searchModel.SrchToDate)
                        .WhereIf(searchModel.SrchEmployeeId != null, p => p.WF_AirTicketRequest.EmployeeCode == searchModel.SrchEmployeeId)
                        .WhereIf(!String.IsNullOrEmpty(searchModel.SrchDepartment), p => p.WF_AirTicketRequest.Employee.DepartmentCode == searchModel.SrchDepartment)
                        .WhereIf(!String.IsNullOrEmpty(searchModel.SrchDivision), p => p.WF_AirTicketRequest.Employee.DivisionCode == searchModel.SrchDivision)
                        .WhereIf(!String.IsNullOrEmpty(searchModel.SrchSection), p => p.WF_AirTicketRequest.Employee.SectionCode == searchModel.SrchSection)
                    .WhereIf(true, p =>
                        (searchModel.DeptPending && p.WF_AirTicketRequest.DepartmentApproval == 0) ||
                        (searchModel.DeptAccepted && p.WF_AirTicketRequest.DepartmentApproval == 1) ||
                        (searchModel.DeptRefused && p.WF_AirTicketRequest.DepartmentApproval == 2)
                    )
                        .WhereIf(searchModel.SignaturePendingHaveOldSignature, p => p.Approved == 0 && p.WF_AirTicketRequest.WF_AirTicketRequestSignature.Where(x => x.UserCode == p.UserCode).Any(x => x.Approved == 1))
                        .WhereIf(true, p =>
                            (searchModel.SignaturePending && p.Approved == 0 && p.WF_AirTicketRequest.DepartmentApproval == 0) ||
                            (searchModel.SignatureAccepted && p.Approved == 1) ||
                            (searchModel.SignatureRefused && p.Approved == 2)
                        )
                         .WhereIf(searchModel.SrchSignatureFromDate != null, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                         .WhereIf(searchModel.SrchSignatureToDate != null, p => p.SignatureDate <= searchModel.SrchSignatureToDate)

                        
                        .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.AirTicketRequestCode == searchModel.SrchMasterRequestCode);
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // Replaces all advanced filters with one broad OR match on the quick search text.
                lstAirTicketRequestSignatures = AppalyQuickSearch(searchModel, lstAirTicketRequestSignatures);
            }
            // Always applied: only rows with Turn 0 or 1 that belong to SrchUserId remain, so rows
            // set to Turn 2 when sent back drop out of the list.
            lstAirTicketRequestSignatures = lstAirTicketRequestSignatures.Where(p => p.Turn == 0 || p.Turn == 1).Where(p => p.UserCode == searchModel.SrchUserId).AsQueryable();
            // AirTicketOfferCode takes the first offer of the request flagged IsSelected, or the
            // default value when none is selected; results are ordered by signature code, highest
            // first.
            return lstAirTicketRequestSignatures.Select(p => new AirTicketRequestModel
            {

                AirTicketRequestCode = p.AirTicketRequestCode,
                AirTicketRequestSignatureCode = p.AirTicketRequestSignatureCode,
                AirTicketConditionCode = p.WF_AirTicketRequest.AirTicketConditionCode,
                SignatureApprove = p.Approved,
                EmployeeCode = p.WF_AirTicketRequest.EmployeeCode,
                EmployeeName = (LanguageId == Languages.Arabic ? p.WF_AirTicketRequest.Employee.Arabic_Name : p.WF_AirTicketRequest.Employee.Name),
                TicketFromDate = p.WF_AirTicketRequest.TicketFromDate,
                TicketToDate = p.WF_AirTicketRequest.TicketToDate,
                CreationDate = p.WF_AirTicketRequest.CreationDate,
                AirTicketConditionName = (LanguageId == Languages.Arabic ? p.WF_AirTicketRequest.AirTicketCondition.Arabic_Name : p.WF_AirTicketRequest.AirTicketCondition.Name),
                GoingAirlineName = LanguageId == Languages.Arabic ? p.WF_AirTicketRequest.GoingAirline.Arabic_Name : p.WF_AirTicketRequest.GoingAirline.Name,
                DepartmentApprovalName = (LanguageId == Languages.Arabic ? p.WF_AirTicketRequest.WF_RequestStatus.RequestStatusName : p.WF_AirTicketRequest.WF_RequestStatus.RequestStatusNameEn),
                SignatureComment = p.SignatureComment,
                AirTicketOfferCode = p.WF_AirTicketRequest.WF_AirTicketOffer.Where(x => x.AirTicketRequestCode == p.AirTicketRequestCode && (bool)x.IsSelected).Select(x => x.AirTicketOfferCode).FirstOrDefault(),
                MainType = p.WF_AirTicketRequest.MainType,
                DepartmentApproval = p.WF_AirTicketRequest.DepartmentApproval
            }).OrderByDescending(p => p.AirTicketRequestSignatureCode).ToList();
        }
      
        /// <summary>
        /// Keeps a row when the text is contained in an employee, section, ticket condition,
        /// airline or status name, equals the employee code or a department, division or section
        /// code, or equals the date part of the creation or ticket dates. For example, "1005"
        /// matches employee code 1005 exactly, and also any name that contains "1005".
        /// </summary>
        private IQueryable<WF_AirTicketRequestSignature> AppalyQuickSearch(RequestSearch searchModel, IQueryable<WF_AirTicketRequestSignature> lstPermissionRequestSignature)
        {
            // Parsed once, outside the query; it is compared only against the three request dates
            // after TruncateTime drops their time of day.
            var dateNewFromat = CommonFunctions.TryParseStringToDate(searchModel.SrchQuickSearch);

            lstPermissionRequestSignature = lstPermissionRequestSignature.Where(p =>
                       p.WF_AirTicketRequest.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.Employee.Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.EmployeeCode.ToString() == searchModel.SrchQuickSearch
                       || p.WF_AirTicketRequest.Employee.SectionCode == searchModel.SrchQuickSearch
                       || p.WF_AirTicketRequest.Employee.DivisionCode == searchModel.SrchQuickSearch
                       || p.WF_AirTicketRequest.Employee.DepartmentCode == searchModel.SrchQuickSearch
                       || p.WF_AirTicketRequest.Employee.Section.Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.Employee.Section.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.AirTicketCondition.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.AirTicketCondition.Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.GoingAirline.Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.GoingAirline.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.BackAirline.Arabic_Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.BackAirline.Name.Contains(searchModel.SrchQuickSearch)
                       || p.WF_AirTicketRequest.WF_RequestStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) || p.WF_AirTicketRequest.WF_RequestStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                       || DbFunctions.TruncateTime(p.WF_AirTicketRequest.CreationDate) == dateNewFromat
                       || DbFunctions.TruncateTime(p.WF_AirTicketRequest.TicketFromDate) == dateNewFromat
                       || DbFunctions.TruncateTime(p.WF_AirTicketRequest.TicketToDate) == dateNewFromat
            ).AsQueryable();
            return lstPermissionRequestSignature;
        }
        /// <summary>
        /// Records one user's decision on their signature row and moves the workflow on. The return
        /// value is the user code of the next signer in an ordered track, or 0 when no next signer
        /// was chosen, unless the auto-approve path returns the result of the recursive call.
        /// nextSignId is set to the row whose turn it now is: the previous step after a send-back,
        /// or the next step in an ordered track.
        /// </summary>
        public int SaveSignature(AirTicketRequestSignatureModel model, out int nextSignId)
        {
            // Convert.ToBoolean returns false for a missing (null) value and throws
            // FormatException for any text other than "True" or "False" in any letter case.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());
            var relatedUserCode = 0;
            // Single requires the row to exist and to belong to model.UserCode; any other user's
            // signature code throws instead of being saved.
            var requestSignInfo = dbContext.WF_AirTicketRequestSignature.Single(p => p.AirTicketRequestSignatureCode == model.AirTicketRequestSignatureCode && p.UserCode == model.UserCode);
            nextSignId = 0;
            // Stays a detached empty entity unless the ordered branch below replaces it with the
            // real next-step row.
            WF_AirTicketRequestSignature nextSign = new WF_AirTicketRequestSignature();
           AirTicketRequestRepository airTicketRequestRepository = new AirTicketRequestRepository(ConnectionString, LanguageId);
            // The request is loaded only to reach its TrackCode; the track's IsOrdered and
            // AutoApproveSigSequence flags decide how the turn passes on.
            AirTicketRequestModel lstAirTicketRequest = airTicketRequestRepository.GetById(model.AirTicketRequestCode);
            TrackRepository trackRepository = new TrackRepository(ConnectionString, Languages.Arabic);
            var trackDetails = trackRepository.GetById(lstAirTicketRequest.TrackCode);
            // Finds the row one step before the current one; it is null at step 1, and two rows
            // with that step number make SingleOrDefault throw.
            var prevSign = dbContext.WF_AirTicketRequestSignature.SingleOrDefault(p => p.AirTicketRequestCode == model.AirTicketRequestCode && p.StepNumber == requestSignInfo.StepNumber - 1);
            // Approved 3 sends the request back: the previous row becomes pending again (Turn 0,
            // Approved 0), receives this comment as its inverse comment, and the current row gets
            // Turn 2. At step 1 there is no previous row, so the else branch runs and 3 is stored
            // as it is.
            if (model.Approved == 3 && prevSign != null)
            {
                prevSign.SignatureCommentInverse = model.SignatureComment;
                prevSign.Turn = 0;
                prevSign.Approved = 0;
                prevSign.SignatureDate = model.SignatureDate;
                prevSign.SignatureDateHijri = model.SignatureDateHijri;
                prevSign.SignatureTime = model.SignatureTime;
                requestSignInfo.Turn = 2;
                dbContext.Entry(prevSign).State = System.Data.Entity.EntityState.Modified;
                nextSignId = prevSign.AirTicketRequestSignatureCode;
            }
            else
            {
                // The turn value supplied by the caller applies only when the request is not sent
                // back.
                requestSignInfo.SignatureComment = model.SignatureComment;
                requestSignInfo.Turn = model.Turn;
            }
            // These fields are written in both branches, so the decision, comment and dates are
            // always stored on the current row.
            requestSignInfo.Approved = model.Approved;
            requestSignInfo.SignatureComment = model.SignatureComment;
            requestSignInfo.SignatureDate = model.SignatureDate;
            requestSignInfo.SignatureDateHijri = model.SignatureDateHijri;
            requestSignInfo.SignatureTime = model.SignatureTime;

            dbContext.Entry(requestSignInfo).State = System.Data.Entity.EntityState.Modified;
            // An approval either passes the turn on or completes the request, depending on how
            // many rows are still outstanding.
            if (model.Approved == 1)
            {
                // The count reads the database, where the current row's new Turn is not yet saved,
                // so its stored Turn still counts; a count of 1 or less means this approval
                // completes the request (else branch below).
                if (dbContext.WF_AirTicketRequestSignature.Count(b => b.AirTicketRequestCode == model.AirTicketRequestCode && b.Turn != 1) > 1)
                {
                    if (trackDetails.IsOrdered)
                    {
                        // In an ordered track the row with the next step number must exist, or
                        // First throws and nothing is saved.
                        nextSign = dbContext.WF_AirTicketRequestSignature.First(p => p.StepNumber == requestSignInfo.StepNumber + 1 && p.AirTicketRequestCode == requestSignInfo.AirTicketRequestCode);
                        relatedUserCode = nextSign.UserCode;
                        // The next signer's employee code is needed to find a delegation that
                        // covers them.
                        var employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == relatedUserCode).EmployeeCode;
                        var requestType = 4;
                        // Looks for an active delegation (RowStatusCode not 0) of that employee,
                        // with a detail of type 4, whose date range includes the date part of the
                        // signature date; two matching delegations make SingleOrDefault throw.
                        var delegator = dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0).SingleOrDefault(
                            w =>
                                w.EmployeeId == employeeId && (DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate &&
                                                               DbFunctions.TruncateTime(model.SignatureDate)<=w.ToDate)
                                && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));

                        if (delegator != null)
                        {
                            // When the DelegatorId employee has a security user, that user takes
                            // over the next step; otherwise the planned signer keeps it.
                            var deleg = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (deleg != null)
                                relatedUserCode = deleg.SecurityUserCode;
                        }
                        // The next row is reopened for the chosen signer with no decision, and its
                        // code becomes nextSignId.
                        nextSign.Turn = 0;
                        nextSign.UserCode = relatedUserCode;
                        nextSign.Approved = 0;
                        dbContext.Entry(nextSign).State = System.Data.Entity.EntityState.Modified;
                        nextSignId = nextSign.AirTicketRequestSignatureCode;
                    }
                    else
                    {
                        // In an unordered track, a setting that is present and false means one
                        // approval is enough to approve the whole request; a missing or empty
                        // value leaves the request open here.
                        var reqApprovAllUser = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        if (!string.IsNullOrEmpty(reqApprovAllUser) && !Convert.ToBoolean(reqApprovAllUser))
                        {
                            var request = dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == model.AirTicketRequestCode);
                            request.DepartmentApproval = 1;
                            CancelAirTicketRequest(request);
                            dbContext.Entry(request).State = System.Data.Entity.EntityState.Modified;
                        }
                        // When one user may not sign the same request more than once, every other
                        // row of this user on the request receives the same decision and Turn 1.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            var lstMultiSignByUser = dbContext.WF_AirTicketRequestSignature
                            .Where(p => p.AirTicketRequestSignatureCode != model.AirTicketRequestSignatureCode && p.AirTicketRequestCode == model.AirTicketRequestCode && p.UserCode == model.UserCode).ToList();



                            foreach (var prmSign in lstMultiSignByUser)
                            {
                                prmSign.SignatureComment = requestSignInfo.SignatureComment;
                                prmSign.Approved = requestSignInfo.Approved;
                                prmSign.SignatureDate = requestSignInfo.SignatureDate;
                                prmSign.SignatureTime = requestSignInfo.SignatureTime;
                                prmSign.SignatureDateHijri = requestSignInfo.SignatureDateHijri;
                                prmSign.Turn = 1;
                                dbContext.Entry(prmSign).State = System.Data.Entity.EntityState.Modified;
                            }
                            // DetectChanges makes sure that all edits, including those made to the
                            // current row and to the request above, are saved by the next
                            // SaveChanges.
                            dbContext.ChangeTracker.DetectChanges();
                            // Saves right away so that the count below sees the copied rows at
                            // Turn 1; OperationResult accumulates across both saves.
                            OperationResult += dbContext.SaveChanges();

                            // When no row is left without Turn 1, the last outstanding signature
                            // was just copied, and the request is approved.
                            if (dbContext.WF_AirTicketRequestSignature.Count(b => b.AirTicketRequestCode == model.AirTicketRequestCode && b.Turn != 1) == 0)
                            {
                                var request = dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == model.AirTicketRequestCode);
                                request.DepartmentApproval = 1;
                                // The request entity is already tracked, so the final
                                // DetectChanges and SaveChanges store this change.
                                CancelAirTicketRequest(request);
                            }
                        }
                    }
                }
                else
                {
                    // This row was the last outstanding one, so its approval approves the request.
                    var request = dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == model.AirTicketRequestCode);
                    request.DepartmentApproval = 1;
                    CancelAirTicketRequest(request);
                    dbContext.Entry(request).State = System.Data.Entity.EntityState.Modified;
                }

            }
            else if (model.Approved == 2)
            {
                // A refusal refuses the request at once, whatever other rows are still open.
                var request = dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == model.AirTicketRequestCode);
                request.DepartmentApproval = 2;
                dbContext.Entry(request).State = System.Data.Entity.EntityState.Modified;
            }
            dbContext.ChangeTracker.DetectChanges();
            // Saves everything changed above in one call; += keeps the earlier save in this call
            // and any value from recursive calls.
            OperationResult += dbContext.SaveChanges();
            
            // When the next ordered step falls to the same user and multiple signing is not
            // allowed, that step is signed with the same decision through a recursive call, which
            // can repeat across several consecutive steps of this user. relatedUserCode stays 0
            // outside the ordered branch, so this needs that branch to have run.
            if (trackDetails.IsOrdered && relatedUserCode == requestSignInfo.UserCode && !allowDoMultiSignatureForSameRequest)
            {
                nextSign.SignatureComment = requestSignInfo.SignatureComment;
                nextSign.Approved = requestSignInfo.Approved;
                nextSign.SignatureDate = requestSignInfo.SignatureDate;
                nextSign.SignatureTime = requestSignInfo.SignatureTime;
                nextSign.SignatureDateHijri = requestSignInfo.SignatureDateHijri;
                nextSign.Turn = 1;
                nextSign.UserCode = relatedUserCode;
                // The recursive call looks the row up by its code and UserCode, both of which were
                // set on nextSign above.
                AirTicketRequestSignatureModel workSignModel = AutoMapper.Mapper.Map<WF_AirTicketRequestSignature, AirTicketRequestSignatureModel>(nextSign);
                SaveSignature(workSignModel, out nextSignId);
            }
            else if (trackDetails.IsOrdered && trackDetails.AutoApproveSigSequence && relatedUserCode > 0)
            {
                if (dbContext.WF_AirTicketRequestSignature.Any(p => p.AirTicketRequestCode == model.AirTicketRequestCode && p.UserCode == relatedUserCode && p.Approved == 1 && p.StepNumber != requestSignInfo.StepNumber))
                {
                    // Takes the comment and decision from one of that user's approved rows on this
                    // request.
                    var emp = dbContext.WF_AirTicketRequestSignature.FirstOrDefault(p => p.AirTicketRequestCode == model.AirTicketRequestCode && p.UserCode == relatedUserCode && p.Approved == 1);
                    nextSign.SignatureComment = emp.SignatureComment;
                    nextSign.Approved = emp.Approved;
                    nextSign.SignatureDate = requestSignInfo.SignatureDate;
                    nextSign.SignatureTime = requestSignInfo.SignatureTime;
                    nextSign.SignatureDateHijri = requestSignInfo.SignatureDateHijri;
                    nextSign.Turn = 1;
                    nextSign.UserCode = relatedUserCode;
                    AirTicketRequestSignatureModel workSignModel = AutoMapper.Mapper.Map<WF_AirTicketRequestSignature, AirTicketRequestSignatureModel>(nextSign);
                    // Here the recursive result is returned, so the caller gets the next signer
                    // found further down the chain.
                    return SaveSignature(workSignModel, out nextSignId);
                }
            }
            // Reached after the recursive call in the same-user branch as well, so that path
            // returns this level's relatedUserCode.
            return relatedUserCode;
        }
        /// <summary>
        /// For MainType 1 with a CancelRequestNumber, marks the referenced request as Closed;
        /// nothing is saved here, so the caller's SaveChanges stores it, and a missing referenced
        /// request makes Single throw.
        /// </summary>
        private void CancelAirTicketRequest(WF_AirTicketRequest airTicketRequest)
        {
            if (airTicketRequest.MainType == 1)
            {
                if (airTicketRequest.CancelRequestNumber != null)
                {
                    var cancelRequest =
                        dbContext.WF_AirTicketRequest.Single(
                            p => p.AirTicketRequestCode == airTicketRequest.CancelRequestNumber);
                    cancelRequest.Closed = true;
                    dbContext.Entry(cancelRequest).State = System.Data.Entity.EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// Loads one request by code and maps it with AutoMapper.
        /// </summary>
        public AirTicketRequestModel GetAirTicketRequest(int id)
        {
            return
                AutoMapper.Mapper.Map<WF_AirTicketRequest, AirTicketRequestModel>(
                    dbContext.WF_AirTicketRequest.SingleOrDefault(p => p.AirTicketRequestCode == id));
        }

     
        /// <summary>
        /// Counts the rows where it is this user's turn (Turn 0) on requests that are still pending
        /// (DepartmentApproval 0).
        /// </summary>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            return dbContext.WF_AirTicketRequestSignature.Where(p => p.Turn == 0).Where(p => p.UserCode == userId).Where(p => p.WF_AirTicketRequest.DepartmentApproval == 0).Count();
        }
        /// <summary>
        /// Finds the employee's SaveAirTicket row for the year and month of the request's ticket
        /// start date, taken from the Hijri or the Gregorian date by the branch setting; returns
        /// null when no row exists, and throws when the request does not.
        /// </summary>
        public SaveAirTicketModel GetConsumedAirTicket(int requestId)
        {
            
            var request = dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == requestId);
            int year, month;
            // For example, a Gregorian start date in March 2020 gives year 2020 and month 3, which
            // are matched against PYear and Period.
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri,request.TicketFromDate,request.TicketFromDateHijri, out year, out month);

            return dbContext.SaveAirTicket.Where(p => p.EmployeeCode == request.EmployeeCode && p.PYear == year && p.Period == month).Select(p => new SaveAirTicketModel
            {
                EmployeeCode = p.EmployeeCode,
                PYear = p.PYear,
                Period = p.Period,
                AdultCloseCount = p.AdultCloseCount,
                AdultTakenCount= p.AdultTakenCount,
                ChildCloseCount = p.ChildCloseCount,
                ChildTakenCount = p.ChildTakenCount,
                InfantCloseCount = p.InfantCloseCount,
                InfantTakenCount = p.InfantTakenCount,
                ChildCloseAmount=p.ChildCloseAmount,
                AdultCloseAmount=p.AdultCloseAmount,
                InfantCloseAmount=p.InfantCloseAmount
            }).FirstOrDefault();
        }
        /// <summary>
        /// Same lookup as GetConsumedAirTicket for a caller-supplied employee and date, but the
        /// projection leaves the three close amounts unset.
        /// </summary>
        public SaveAirTicketModel GetConsumedAirTicketRequest(int employeeCode, DateTime ticketFromDate,string ticketFromDateHijri)
        {
            int year, month;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, ticketFromDate, ticketFromDateHijri, out year, out month);

            return dbContext.SaveAirTicket.Where(p => p.EmployeeCode == employeeCode && p.PYear == year && p.Period == month).Select(p => new SaveAirTicketModel
            {
                EmployeeCode = p.EmployeeCode,
                PYear = p.PYear,
                Period = p.Period,
                AdultCloseCount = p.AdultCloseCount,
                AdultTakenCount = p.AdultTakenCount,
                ChildCloseCount = p.ChildCloseCount,
                ChildTakenCount = p.ChildTakenCount,
                InfantCloseCount = p.InfantCloseCount,
                InfantTakenCount = p.InfantTakenCount
            }).FirstOrDefault();
        }
        #region Historical reports requests

        /// <summary>
        /// Lists an employee's requests by creation date; each date bound applies only when it has
        /// a value, and a null status keeps all requests that are no longer pending
        /// (DepartmentApproval not 0) instead of one exact status.
        /// </summary>
        public List<EmployeeRequestHistoryModel> GetAirTicketRequestHistory(HistorySearch searchHistoryModel, int id)
        {
            return dbContext.WF_AirTicketRequest.Where(p => !searchHistoryModel.SrchHistoryFromDate.HasValue || p.CreationDate >= searchHistoryModel.SrchHistoryFromDate).Where(p => !searchHistoryModel.SrchHistoryToDate.HasValue || p.CreationDate <= searchHistoryModel.SrchHistoryToDate).Where(p => p.EmployeeCode == searchHistoryModel.HistoryEmployeeId).Where(p => ((searchHistoryModel.SrchHistoryResultStatus == null) ? (p.DepartmentApproval != 0) : ((int)p.DepartmentApproval == searchHistoryModel.SrchHistoryResultStatus))).Select(p => new EmployeeRequestHistoryModel
            {
               EmployeeCode = p.EmployeeCode,
                RequestDate = p.CreationDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = (LanguageId == Languages.Arabic) ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                FromDate = p.TicketFromDate,
                ToDate= p.TicketToDate,
                AirTicketConditionName= (LanguageId == Languages.Arabic) ? p.AirTicketCondition.Arabic_Name : p.AirTicketCondition.Name

            }).ToList();
        }
        #endregion
        /// <summary>
        /// Returns the mapped row with this code; FirstOrDefault means a missing code does not
        /// throw.
        /// </summary>
        public AirTicketRequestSignatureModel GetById(int airTicketRequestSignatureCode)
        {
            return
                AutoMapper.Mapper.Map<WF_AirTicketRequestSignature, AirTicketRequestSignatureModel>(
                    dbContext.WF_AirTicketRequestSignature.FirstOrDefault(
                        p => p.AirTicketRequestSignatureCode == airTicketRequestSignatureCode));
        }
        /// <summary>
        /// Returns the code of the step 1 row of the request, or 0 when the request has no such
        /// row.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int airTicketRequestId)
        {
            return dbContext.WF_AirTicketRequestSignature.Where(p => p.AirTicketRequestCode == airTicketRequestId && p.StepNumber == 1).Select(p => p.AirTicketRequestSignatureCode).FirstOrDefault();
        }

        /// <summary>
        /// Signs a batch of signatures with one shared decision, but only for voucher requests and
        /// only when WFMinAirTicketOffersCount is 0; Convert.ToInt32 turns a missing value into 0.
        /// Each signature is handled on its own, so a failure does not stop the rest, and rows
        /// saved earlier in the batch stay saved.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            int minAirTicketOffersCount = Convert.ToInt32(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFMinAirTicketOffersCount").Select(a => a.ConfigValue).FirstOrDefault());
            foreach (long signatureId in signatureIdz)
            {
                try
                {
                    // A missing signature id gives null here, which then throws inside the try and
                    // is handled as a failed entry.
                    WF_AirTicketRequestSignature requestSignature = dbContext.WF_AirTicketRequestSignature.Where(p => p.AirTicketRequestSignatureCode == signatureId).FirstOrDefault();
                    if (dbContext.WF_AirTicketRequest.FirstOrDefault(x => x.AirTicketRequestCode == requestSignature.AirTicketRequestCode).IsVoucher && minAirTicketOffersCount==0)
                    {
                        requestSignature.SignatureDate = signature.SignatureDate;
                        requestSignature.SignatureTime = signature.SignatureTime;
                        requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                        requestSignature.Turn = signature.Turn;
                        requestSignature.Approved = signature.Approved;
                        requestSignature.SignatureComment = signature.SignatureComment;
                        int tempSignId = 0;
                        var requestSignatureModel = AutoMapper.Mapper.Map<WF_AirTicketRequestSignature, AirTicketRequestSignatureModel>(requestSignature);
                        // The mapped model carries the row's own UserCode, so the ownership check
                        // in SaveSignature passes, and its save stores the fields set above.
                        SaveSignature(requestSignatureModel, out tempSignId);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop goes on to the next signature.
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Auto Approved Signature  AirTicket  Request Signature Error", false);
                    dbContext.ChangeTracker.DetectChanges();
                    // Detaches every added or modified entity left by the failed attempt, so that
                    // the next SaveChanges in the loop does not try to write them again.
                    foreach (var entry in dbContext.ChangeTracker.Entries().Where(e => e.State != System.Data.Entity.EntityState.Unchanged).ToList())
                    {
                        entry.State = System.Data.Entity.EntityState.Detached;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the step number of a signature row, or 0 when the code is unknown;
        /// SingleOrDefault throws if the code matches more than one row.
        /// </summary>
        public int GetSignatureStepNumber(long signatureCode)
        {
            return dbContext.WF_AirTicketRequestSignature.Where(p => p.AirTicketRequestSignatureCode == signatureCode).Select(p => p.StepNumber).SingleOrDefault();

        }
    }
}

/*
 * Reads and writes the final-approval signature rows of overtime requests through one Entity
 * Framework context, which the repository owns and releases in Dispose. The query methods filter
 * these rows for a signing user, join them to their overtime request, and project them into
 * models, picking Arabic or English names from LanguageId. SaveSignature is the main write path.
 * It stores one user's decision and hands the turn to the next step or to a delegate. On the last
 * acceptance it computes the request's final minutes and cost, and it calls itself again when the
 * next signer can be signed automatically. OperationResult records the row counts returned by
 * SaveChanges.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DALTATOWeb.Helper;
using DbFunctions = System.Data.Entity.DbFunctions;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Implements IDisposable because it holds its own WorkFlowEntities context. Callers should
    /// dispose it when done so the context's connection is released.
    /// </summary>
    public class OverTimeRequestFinalSignatureRepository : BaseRepository, IDisposable,
      IWorkFlowSignatureRepository
    {
        /// <summary>
        /// Set after the first Dispose call. A second call therefore does not dispose the context
        /// again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Every read and write in this class goes through this one context. Entities loaded by one
        /// method stay tracked, and later queries in the same instance see them.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// Builds a context of its own from the connection string. The base class keeps the
        /// connection string and language, and SaveSignature reuses them to build the helper
        /// repositories it needs.
        /// </summary>
        public OverTimeRequestFinalSignatureRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Standard dispose pattern. Only a call with disposing set to true releases the context,
        /// and the flag is set either way.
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
            // Suppresses finalization because the managed context has already been disposed here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Inserts each signature unless a row with the same request id, step number and user
        /// already exists. Calling it twice with the same list therefore adds no duplicates.
        /// </summary>
        public void AddRange(List<OverTimeRequestFinalSignatureModel> lstRequestSignatures)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                // This check runs against the database, and each new row is saved before the next
                // item is checked. A duplicate later in the same list is therefore also skipped.
                if (_dbContext.WF_OverTimeRequestFinalSignature.Any(x => x.OverTimeRequestId == requestSignature.OverTimeRequestId && x.StepNumber == requestSignature.StepNumber
                && x.UserId == requestSignature.UserId))
                    continue;

              
                // AutoMapper copies the model onto a new entity. The mapping profile must already
                // be configured.
                WF_OverTimeRequestFinalSignature requestSignatureEntity = Mapper.Map<OverTimeRequestFinalSignatureModel, WF_OverTimeRequestFinalSignature>(requestSignature);
                _dbContext.WF_OverTimeRequestFinalSignature.Add(requestSignatureEntity);
                // Saves once per inserted row. OperationResult ends up holding only the count from
                // the last save, not a total.
                OperationResult = _dbContext.SaveChanges();
            }

        }

        /// <summary>
        /// Lists every signature of one request with the signer's name and the status name in the
        /// current language. Rows are returned in the order the database gives them.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetOverTimeRequestFinalSignatures(int id)
        {
            // Names are read through the SecurityUser and WF_RequestStatus navigation properties
            // inside the projection. Entity Framework turns these into joins in one SQL query.
            return _dbContext.WF_OverTimeRequestFinalSignature.Where(p => p.OverTimeRequestId == id).Select(p => new OverTimeRequestFinalSignatureModel
            {
                UserName = LanguageId == Languages.Arabic ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                SignatureDate = p.SignatureDate,
                SignatureDateHijri = p.SignatureDateHijri,
                SignatureTime = p.SignatureTime,
                SignatureComment = p.SignatureComment,
            }).ToList();
        }

        /// <summary>
        /// Join-based form of the per-user search. It keeps rows where Turn is 0 or 1, the signer
        /// is SrchUserId, and the request date is before today. Each optional filter is skipped
        /// when its search field is null or empty. The three Dept flags select Approved values 0, 1
        /// and 2; if all three are false, no row passes.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetOverTimeRequestFinalsByUserOld(RequestSearch searchModel)
        {
            // RequestDate is compared with today's date at midnight, so requests dated today are
            // left out. The results are sorted newest signature first.
            return
           _dbContext.WF_OverTimeRequestFinalSignature.Join(_dbContext.WF_OverTimeRequest,
            overTimeRequestFinal => overTimeRequestFinal.OverTimeRequestId,
            overTimeRequest => overTimeRequest.OverTimeRequestId,
            (overTimeRequestFinal, overTimeRequest) => new { overTimeRequestFinal, overTimeRequest }).Where(
                    h =>
                        (h.overTimeRequestFinal.Turn == 0 || h.overTimeRequestFinal.Turn == 1) &&
                        h.overTimeRequestFinal.UserId == searchModel.SrchUserId &&
                        h.overTimeRequest.RequestDate < DbFunctions.TruncateTime(DateTime.Now) &&
                        (!searchModel.SrchMainType.HasValue ||
                         (int)h.overTimeRequest.MainType == searchModel.SrchMainType) &&
                        (!searchModel.SrchMainType.HasValue ||
                         (int)h.overTimeRequest.MainType == searchModel.SrchMainType) &&
                        (!searchModel.SrcOvertimeEffectCode.HasValue || h.overTimeRequest.OvertimeEffectCode == searchModel.SrcOvertimeEffectCode) &&
                        (!searchModel.SrchToDate.HasValue || h.overTimeRequest.RecordAddDate <= searchModel.SrchToDate) &&
                        (!searchModel.SrchEmployeeId.HasValue || h.overTimeRequest.EmployeeId == searchModel.SrchEmployeeId) &&
                        (String.IsNullOrEmpty(searchModel.SrchSection) || h.overTimeRequest.Employee.SectionCode == searchModel.SrchSection) &&
                        ((searchModel.DeptPending && h.overTimeRequestFinal.Approved == 0)
                         || (searchModel.DeptAccepted && h.overTimeRequestFinal.Approved == 1)
                         || (searchModel.DeptRefused && h.overTimeRequestFinal.Approved == 2))).Select(x =>
                                   new OverTimeRequestFinalSignatureModel
                                   {

                                       OverTimeRequestId = x.overTimeRequest.OverTimeRequestId,
                                       OverTimeRequestFinalSignatureId = x.overTimeRequestFinal.OverTimeRequestFinalSignatureId,
                                       Approved = (byte)x.overTimeRequestFinal.Approved,
                                       EmployeeCode = x.overTimeRequest.EmployeeId,
                                       FinalApproval = x.overTimeRequest.FinalApproval,
                                       EmployeeName = LanguageId == Languages.Arabic ? x.overTimeRequest.Employee.Arabic_Name : x.overTimeRequest.Employee.Name,
                                       RecordAddDate = x.overTimeRequest.RecordAddDate,
                                       DepartmentApprovalName = LanguageId == Languages.Arabic ? x.overTimeRequest.DepartmentApprovalStatus.RequestStatusName : x.overTimeRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                                       HRApprovalName = LanguageId == Languages.Arabic ? x.overTimeRequest.HRApprovalStatus.RequestStatusName : x.overTimeRequest.HRApprovalStatus.RequestStatusNameEn,
                                       SignatureComment = (x.overTimeRequestFinal.SignatureComment),
                                       DepartmentApproval = (x.overTimeRequest.DepartmentApproval),
                                       Closed = x.overTimeRequest.Closed ?? false,
                                       MainType = x.overTimeRequest.MainType,
                                       RequestReason = x.overTimeRequest.RequestReason,
                                       ActualMinutes = x.overTimeRequestFinal.ActualMinutes,
                                       ActualMinutesEvening = x.overTimeRequestFinal.ActualMinutesEvening,
                                       ActualMinutesMorning = x.overTimeRequestFinal.ActualMinutesMorning,
                                       RequestDate = x.overTimeRequest.RequestDate,
                                       RequestDateTo = x.overTimeRequest.RequestDateTo,
                                       OvertimeEffectCode = x.overTimeRequest.OvertimeEffectCode ?? 0,
                                       CostCenter = x.overTimeRequest.CostCenter
                                   }).OrderByDescending(p => p.OverTimeRequestFinalSignatureId).ToList();
        }
        /// <summary>
        /// Runs the shared queryable search and projects each row into a model. Values come from
        /// both the signature and its request, with names in the current language. The list is
        /// sorted by signature id, highest first.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetOverTimeRequestFinalsByUser(RequestSearch searchModel)
        {

            // The Select runs in the database, so only the projected columns are fetched. A null
            // Closed becomes false and a null OvertimeEffectCode becomes 0.
            return GetQueryableOverTimeRequestFinalsByUser(searchModel).Select(
                p => new OverTimeRequestFinalSignatureModel
                {

                    OverTimeRequestId = p.OverTimeRequestId,
                    OverTimeRequestFinalSignatureId = p.OverTimeRequestFinalSignatureId,
                    Approved = (byte)p.Approved,
                    EmployeeCode = p.WF_OverTimeRequest.EmployeeId,
                    FinalApproval = p.WF_OverTimeRequest.FinalApproval,
                    EmployeeName = LanguageId == Languages.Arabic ? p.WF_OverTimeRequest.Employee.Arabic_Name : p.WF_OverTimeRequest.Employee.Name,
                    RecordAddDate = p.WF_OverTimeRequest.RecordAddDate,
                    DepartmentApprovalName = LanguageId == Languages.Arabic ? p.WF_OverTimeRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_OverTimeRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                    HRApprovalName = LanguageId == Languages.Arabic ? p.WF_OverTimeRequest.HRApprovalStatus.RequestStatusName : p.WF_OverTimeRequest.HRApprovalStatus.RequestStatusNameEn,
                    SignatureComment = (p.SignatureComment),
                    DepartmentApproval = (p.WF_OverTimeRequest.DepartmentApproval),
                    Closed = p.WF_OverTimeRequest.Closed ?? false,
                    MainType = p.WF_OverTimeRequest.MainType,
                    RequestReason = p.WF_OverTimeRequest.RequestReason,
                    ActualMinutes = p.ActualMinutes,
                    ActualMinutesEvening = p.ActualMinutesEvening,
                    ActualMinutesMorning = p.ActualMinutesMorning,
                    RequestDate = p.WF_OverTimeRequest.RequestDate,
                    RequestDateTo = p.WF_OverTimeRequest.RequestDateTo,
                    OvertimeEffectCode = p.WF_OverTimeRequest.OvertimeEffectCode ?? 0,
                    CostCenter = p.WF_OverTimeRequest.CostCenter
                }).OrderByDescending(p => p.OverTimeRequestFinalSignatureId).ToList();
        }
        /// <summary>
        /// Builds the per-user search query without running it, so callers can page or project it
        /// further. The base filters always apply: Turn 0 or 1, the given signer, a request date
        /// before today, and, when SrchMasterRequestCode is above 0, that single request.
        /// </summary>
        public IQueryable<WF_OverTimeRequestFinalSignature> GetQueryableOverTimeRequestFinalsByUser(RequestSearch searchModel)
        {

            // The Include calls only shape results when the entities themselves are returned.
            // Callers that project with Select get the joins from the projection instead.
            var queryableOverTimeRequestFinals = _dbContext.WF_OverTimeRequestFinalSignature
                .Include(p => p.WF_OverTimeRequest)
                .Include(p => p.WF_OverTimeRequest.DepartmentApprovalStatus)
                .Where(p => (p.Turn == 0 || p.Turn == 1))
                .Where(p => p.UserId == searchModel.SrchUserId && p.WF_OverTimeRequest.RequestDate < DbFunctions.TruncateTime(DateTime.Now))
                .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.OverTimeRequestId == searchModel.SrchMasterRequestCode).AsQueryable();


            // Either the full filter set or the quick search is applied, never both. In
            // quick-search mode with empty text, only the base filters remain and every pending,
            // accepted or refused row of the user is returned.
            if (!searchModel.IsQuickSearch)

                queryableOverTimeRequestFinals = queryableOverTimeRequestFinals
                .WhereIf(searchModel.SrchMainType.HasValue, p => (int)p.WF_OverTimeRequest.MainType == searchModel.SrchMainType)
                .WhereIf(
                    searchModel.SrcOvertimeEffectCode.HasValue,
                    p => p.WF_OverTimeRequest.OvertimeEffectCode == searchModel.SrcOvertimeEffectCode)
                    .WhereIf(
                        searchModel.SrchToDate.HasValue,
                        p => p.WF_OverTimeRequest.RecordAddDate <= searchModel.SrchToDate)
                          .WhereIf(
                        searchModel.SrchEmployeeId.HasValue,
                        p => p.WF_OverTimeRequest.EmployeeId == searchModel.SrchEmployeeId)
                          .WhereIf(
                            !string.IsNullOrEmpty(searchModel.SrchSection),
                            p => p.WF_OverTimeRequest.Employee.SectionCode == searchModel.SrchSection)
                        .WhereIf(
                            !string.IsNullOrEmpty(searchModel.SrchDivision),
                            p => p.WF_OverTimeRequest.Employee.DivisionCode == searchModel.SrchDivision)
                        .WhereIf(
                             !string.IsNullOrEmpty(searchModel.SrchDepartment),
                             p => p.WF_OverTimeRequest.Employee.DepartmentCode == searchModel.SrchDepartment)
                          .WhereIf(true, p =>
                              (searchModel.DeptPending && p.Approved == 0)
                              || (searchModel.DeptAccepted && p.Approved == 1) ||
                               (searchModel.DeptRefused && p.Approved == 2))
                        .WhereIf(searchModel.SrchSignatureFromDate.HasValue,
                            p => p.SignatureDate >= searchModel.SrchSignatureFromDate).WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                        .OrderByDescending(p => p.OverTimeRequestFinalSignatureId).AsQueryable();
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
                queryableOverTimeRequestFinals = AppalyQuickSearch(searchModel, queryableOverTimeRequestFinals);

            return queryableOverTimeRequestFinals;
        }

        /// <summary>
        /// Keeps rows where the quick-search text matches one of several things. It can match the
        /// employee's Arabic or English name, equal the employee id, or appear in the actual
        /// minutes, the comment or a status name. It can also appear in the employee's general-type
        /// name, or parse to the date of the request or record-add date. Checks are OR-ed, so one
        /// match keeps the row.
        /// </summary>
        private IQueryable<WF_OverTimeRequestFinalSignature> AppalyQuickSearch(
         RequestSearch searchModel,
         IQueryable<WF_OverTimeRequestFinalSignature> queryableOverTimeRequestFinals)
        {
            // GeneralTypes is used as a subquery inside the filter. Matching the employee's
            // GeneralTypeCode then looks up the type name in the same SQL statement.
            var secGeneralTypes = _dbContext.GeneralTypes.AsQueryable();
            // The text is parsed once, outside the query. The comparison below then uses it as a
            // fixed date parameter.
            var dateNewFromat = searchModel.SrchQuickSearch.TryParseStringToDate();
            queryableOverTimeRequestFinals = queryableOverTimeRequestFinals
                 .Where(p =>
                     //employee
                     p.WF_OverTimeRequest.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch) ||
                         p.WF_OverTimeRequest.Employee.Name.Contains(searchModel.SrchQuickSearch) ||
                             p.WF_OverTimeRequest.EmployeeId.ToString() == searchModel.SrchQuickSearch
                    || p.ActualMinutes.ToString().Contains(searchModel.SrchQuickSearch)
                    || p.SignatureComment.Contains(searchModel.SrchQuickSearch)
                    || p.WF_RequestStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch)||
                    p.WF_RequestStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)
                    || (secGeneralTypes
                            .Where(x => (int?)x.GeneralTypeCode == (int?)p.WF_OverTimeRequest.Employee.GeneralTypeCode)
                            .Select(x => x.Arabic_Name)
                            .SingleOrDefault()
                            .Contains(searchModel.SrchQuickSearch)
                        ||
                        secGeneralTypes
                            .Where(x => (int?)x.GeneralTypeCode == (int?)p.WF_OverTimeRequest.Employee.GeneralTypeCode)
                            .Select(x => x.Name)
                            .SingleOrDefault()
                            .Contains(searchModel.SrchQuickSearch))
                    ||
                    (DbFunctions.TruncateTime(p.WF_OverTimeRequest.RequestDate).Value == dateNewFromat.Value ||
                     DbFunctions.TruncateTime(p.WF_OverTimeRequest.RecordAddDate).Value == dateNewFromat.Value)
                 ).AsQueryable();


            return queryableOverTimeRequestFinals;
        }
        /// <summary>
        /// Lists the user's unanswered signatures, where Approved is 0 and Turn is 0 or 1, with the
        /// request details needed to calculate employee overtime. The request date must be before
        /// today. Optional filters cover main type, a from/to range on the date part of
        /// RequestDate, employee, section and location code.
        /// </summary>
        public List<OverTimeRequestCalculateEmpOvertimeView> GetOverTimeCalculateEmployeesOvertime(RequestSearch searchModel)
        {
            // OvertimeTypeCode, TimeFrom and TimeTo are read through .Value, so the projection
            // expects these request columns to hold values for every matched row.
            return
          _dbContext.WF_OverTimeRequestFinalSignature.Join(_dbContext.WF_OverTimeRequest,
             overTimeRequestFinal => overTimeRequestFinal.OverTimeRequestId,
             overTimeRequest => overTimeRequest.OverTimeRequestId,
             (overTimeRequestFinal, overTimeRequest) => new { overTimeRequestFinal, overTimeRequest }).Where(
                     h =>
                         (h.overTimeRequestFinal.Turn == 0 || h.overTimeRequestFinal.Turn == 1) &&
                         h.overTimeRequestFinal.UserId == searchModel.SrchUserId &&
                         h.overTimeRequest.RequestDate < DbFunctions.TruncateTime(DateTime.Now) &&
                         (!searchModel.SrchMainType.HasValue ||
                          (int)h.overTimeRequest.MainType == searchModel.SrchMainType) &&
                         (!searchModel.SrchFromDate.HasValue || DbFunctions.TruncateTime(h.overTimeRequest.RequestDate) >= searchModel.SrchFromDate) &&
                         (!searchModel.SrchToDate.HasValue || DbFunctions.TruncateTime(h.overTimeRequest.RequestDate) <= searchModel.SrchToDate) &&
                         (!searchModel.SrchEmployeeId.HasValue || h.overTimeRequest.EmployeeId == searchModel.SrchEmployeeId) &&
                         (String.IsNullOrEmpty(searchModel.SrchSection) || h.overTimeRequest.Employee.SectionCode == searchModel.SrchSection) &&
                         (!searchModel.LocationCode.HasValue || h.overTimeRequest.Employee.LocationCode == searchModel.LocationCode) &&
                          h.overTimeRequestFinal.Approved == 0).Select(x =>
                                   new OverTimeRequestCalculateEmpOvertimeView
                                   {
                                       OverTimeRequestId = x.overTimeRequestFinal.OverTimeRequestId,
                                       OverTimeRequestFinalSignatureId = x.overTimeRequestFinal.OverTimeRequestFinalSignatureId,
                                       OvertimeTypeCode = x.overTimeRequest.OvertimeTypeCode.Value,
                                       RequestDate = x.overTimeRequest.RequestDate,
                                       RequestDateTo = x.overTimeRequest.RequestDateTo,
                                       RequestReason = x.overTimeRequest.RequestReason,
                                       ActualMinutes = x.overTimeRequestFinal.ActualMinutes,
                                       EmployeeId = x.overTimeRequest.EmployeeId,
                                       EmployeeName = LanguageId == Languages.Arabic ?
                                       x.overTimeRequest.Employee.Arabic_Name : x.overTimeRequest.Employee.Name,
                                       CostCenter = x.overTimeRequest.CostCenter,
                                       OvertimeEffectCode = x.overTimeRequest.OvertimeEffectCode,
                                       TimeFrom = x.overTimeRequest.TimeFrom.Value,
                                       TimeTo = x.overTimeRequest.TimeTo.Value,
                                       MinutesCount = x.overTimeRequest.MinutesCount,
                                       IsNextDay = x.overTimeRequest.IsNextDay,
                                       DependOn = x.overTimeRequest.DependOn
                                   }).ToList();
        }
        /// <summary>
        ///     Get Count By Current User
        /// </summary>
        /// <returns>int</returns>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts the signatures that are waiting on this user now: Turn 0, Approved 0, the
            // request's FinalApproval still 0, and a request date before today. The requestType
            // argument is not used in the query.
            return
                _dbContext.WF_OverTimeRequestFinalSignature.Join(_dbContext.WF_OverTimeRequest,
                 overTimeRequestFinal => overTimeRequestFinal.OverTimeRequestId,
                 overTimeRequest => overTimeRequest.OverTimeRequestId,
                 (overTimeRequestFinal, overTimeRequest) => new { overTimeRequestFinal, overTimeRequest }).Where(
                         h => h.overTimeRequestFinal.Turn == 0 && h.overTimeRequestFinal.UserId == userId &&
                         h.overTimeRequestFinal.Approved == 0 && h.overTimeRequest.FinalApproval == 0 && h.overTimeRequest.RequestDate < DbFunctions.TruncateTime(DateTime.Now)).Select(x => new ResignationRequestModel
                         {
                             ResignationRequestCode = x.overTimeRequestFinal.UserId,

                         }).Count();
        }
        /// <summary>
        /// True once any signature of the request has Turn 1, which SaveSignature sets on rows it
        /// signs on the signer's behalf.
        /// </summary>
        public bool CheckHaveAnySignatureDone(long overTimeRequestId)
        {
            return _dbContext.WF_OverTimeRequestFinalSignature.Any(b => b.OverTimeRequestId == overTimeRequestId && b.Turn == 1);
        }
        /// <summary>
        /// Returns the id of the newest Turn 1 signature of the request, taking the highest
        /// signature id as newest.
        /// </summary>
        public long GetSignatureCodeDone(long overTimeRequestId)
        {
            return _dbContext.WF_OverTimeRequestFinalSignature.OrderByDescending(b => b.OverTimeRequestFinalSignatureId).Where(b => b.OverTimeRequestId == overTimeRequestId && b.Turn == 1).FirstOrDefault()
                .OverTimeRequestFinalSignatureId;
        }

        /// <summary>
        /// Saves one signer's decision and moves the workflow forward. Approved 1 accepts and 2
        /// refuses. The return value is the user code given the next turn, or 0 when no next signer
        /// was set. nextSignId and nextSignStepNumber give that next row's id and step, and both
        /// are 0 when none was set.
        /// </summary>
        public int SaveSignature(OverTimeRequestFinalSignatureModel model,
            out long nextSignId, out int nextSignStepNumber)
        {
            // Read from the WFAllowDoMultiSignatureForSameRequest config key. When the key is
            // missing, Convert.ToBoolean receives null and gives false. When false, this call also
            // signs the same user's other rows.
            var sendNotesOnce = Convert.ToBoolean(
             _dbContext.ConfigParameters
             .Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest")
                .Select(
                   a => a.ConfigValue ).FirstOrDefault());
            int userCode = 0;
            // The signature must belong to model.UserId. Single throws when the id and user pair
            // matches no row.
            var requestSignature = _dbContext.WF_OverTimeRequestFinalSignature.Single(p => p.OverTimeRequestFinalSignatureId == model.OverTimeRequestFinalSignatureId
                                                                                         && p.UserId == model.UserId);
            nextSignId = 0;
            nextSignStepNumber = 0;
            WF_OverTimeRequestFinalSignature overTimeRequestFinalSignature = new WF_OverTimeRequestFinalSignature();
            // Both helper repositories are separate objects built from the same connection string.
            // They read the request and its final-approval track as stored, so nothing this method
            // has changed but not yet saved is visible to them.
            OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, LanguageId);
            OverTimeRequestModel overTimeRequestModel = overTimeRequestRepository.GetById(model.OverTimeRequestId);
            int? trackId = overTimeRequestModel.FinalApprovalTrackCode;
            TrackRepository trackRepository = new TrackRepository(ConnectionString, LanguageId);
            // The track decides the flow. IsOrdered sends acceptances down the step numbers, and
            // AutoApproveSigSequence allows automatic signing of a repeated signer further below.
            TrackModel trackModel = trackRepository.GetById(trackId.GetValueOrDefault());
            requestSignature.Turn = model.Turn;
            requestSignature.Approved = model.Approved;
            requestSignature.SignatureComment = model.SignatureComment;
            requestSignature.SignatureDate = model.SignatureDate;
            requestSignature.SignatureDateHijri = model.SignatureDateHijri;
            requestSignature.SignatureTime = model.SignatureTime;
            requestSignature.ActualMinutes = model.ActualMinutes;//for exchange
            requestSignature.ActualMinutesEvening = model.ActualMinutesEvening;//for exchange
            requestSignature.ActualMinutesMorning = model.ActualMinutesMorning;//for exchange
            // Marking the entry Modified makes the next SaveChanges write every column of this
            // row, not only the fields that changed.
            _dbContext.Entry(requestSignature).State = System.Data.Entity.EntityState.Modified;

            if (model.Approved == 1)//Accept
            {
                // This count runs against the database, where this row still holds its unsaved
                // values. It usually includes this row, so a result above 1 means at least one
                // other row of the request is still unsigned and not accepted.
                if (_dbContext.WF_OverTimeRequestFinalSignature.Count(b => b.OverTimeRequestId == model.OverTimeRequestId && b.Turn != 1 && b.Approved != 1) > 1)
                {
                    if (trackModel.IsOrdered)
                    {
                        // Ordered track: the row with the next step number gets the turn. First
                        // throws if no such row exists for the request.
                        overTimeRequestFinalSignature =
                                        _dbContext.WF_OverTimeRequestFinalSignature.First(
                                            p =>
                                                p.StepNumber == requestSignature.StepNumber + 1 &&
                                                p.OverTimeRequestId == requestSignature.OverTimeRequestId);

                        userCode = overTimeRequestFinalSignature.UserId;
                        var employeeId = _dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;
                        int requestType = (int)RequestTypes.OverTimeRequest;
                        // Looks for an active delegation, where RowStatusCode is not 0, for the
                        // next user's employee that covers the signature date and includes the
                        // overtime request type. SingleOrDefault throws if more than one
                        // delegation matches.
                        var delegator = _dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0).
                            SingleOrDefault(w => w.EmployeeId == employeeId &&
                              DbFunctions.TruncateTime(model.SignatureDate) >= w.FromDate &&
                              DbFunctions.TruncateTime(model.SignatureDate) <= w.ToDate &&
                               w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType)
                              );
                        // When a delegation is found and its DelegatorId maps to a security user,
                        // the turn goes to that user instead of the step's original signer.
                        if (delegator != null)
                        {
                            var secUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            if (secUser != null)
                            {
                                userCode = secUser.SecurityUserCode;
                            }
                        }
                        // Turn 0 marks the row as waiting. Its UserId is replaced, so the
                        // delegated user becomes the stored signer of that step.
                        overTimeRequestFinalSignature.Turn = 0;
                        overTimeRequestFinalSignature.UserId = userCode;
                        _dbContext.Entry(overTimeRequestFinalSignature).State = System.Data.Entity.EntityState.Modified;
                        nextSignId = overTimeRequestFinalSignature.OverTimeRequestFinalSignatureId;
                        nextSignStepNumber = overTimeRequestFinalSignature.StepNumber;

                    }
                    else
                    {
                        // Unordered track: the WFAllUserMustApprove key controls whether one
                        // acceptance is enough.
                        var allUserMustApprove = _dbContext.ConfigParameters
               .Where(w => w.ConfigKey == "WFAllUserMustApprove")
                  .Select(
                     a => a.ConfigValue).FirstOrDefault()
          ;

                        // Only an explicit false value finalizes the request here. A missing or
                        // empty value, or true, leaves the request open until every row is signed.
                        if (!string.IsNullOrEmpty(allUserMustApprove) && Convert.ToBoolean(allUserMustApprove) == false)
                        {
                            var requestModel = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
                            requestModel.FinalApproval = (byte)Approval.Accept;
                            requestModel.FinalApprovalDate = model.SignatureDate;
                            requestModel.FinalApprovalDateHijri = model.SignatureDateHijri;
                            var totalActualMinutes = 0.0;
                            // For the Both type, morning and evening minutes are weighted
                            // separately. Example: 60 morning minutes at factor 1.5 plus 30
                            // evening minutes at factor 2 give 90 + 60 = 150, and FinalMinutes is
                            // 90.
                            if (requestModel.OvertimeTypeCode == (int)OverTimeType.Both)
                            {
                                OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, LanguageId);
                                OvertimeTypeModel morningOveTimeType = overtimeTypeRepository.GetById((int)OverTimeType.Morning);
                                double? mFactor = morningOveTimeType.Factor;
                                // BalanceFactor replaces the normal Factor only for the Amount
                                // effect and only when it is set and above 0.
                                if (requestModel.OvertimeEffectCode == (int)OverTimeEffect.Amount &&
                                morningOveTimeType.BalanceFactor != null && morningOveTimeType.BalanceFactor > 0)
                                {
                                    mFactor = morningOveTimeType.BalanceFactor;
                                }

                                OvertimeTypeModel eveningOvertimeType = overtimeTypeRepository.GetById((int)OverTimeType.Evening);
                                double? eFactorEvening = eveningOvertimeType.Factor;
                                if (requestModel.OvertimeEffectCode == (int)OverTimeEffect.Amount &&
                                eveningOvertimeType.BalanceFactor != null && eveningOvertimeType.BalanceFactor > 0)
                                {
                                    eFactorEvening = eveningOvertimeType.BalanceFactor;
                                }
                                requestModel.FinalMinutes = model.ActualMinutesEvening + model.ActualMinutesMorning;
                                double morn = model.ActualMinutesMorning.GetValueOrDefault() * mFactor.GetValueOrDefault();//*Factor د
                                double eve = model.ActualMinutesEvening.GetValueOrDefault() * eFactorEvening.GetValueOrDefault();//*Factor ل
                                totalActualMinutes = morn + eve;
                            }
                            else
                            {
                                // The factor is the ratio the request was created with. For
                                // example, 180 minutes after factor over 120 minutes gives 1.5, so
                                // 100 actual minutes become 150.
                                double? minutesCountAfterFactorPerHour = requestModel.MinutesCountAfterFactor / requestModel.MinutesCount;

                                requestModel.FinalMinutes = model.ActualMinutes;
                                totalActualMinutes = model.ActualMinutes.GetValueOrDefault() * minutesCountAfterFactorPerHour.GetValueOrDefault();
                            }
                            // Rounded to 3 decimal places. Cost per hour is the planned cost over
                            // the planned hours after factor; for example, 300 over 3 gives 100.
                            requestModel.FinalMinutesAfterFactor = Math.Round(totalActualMinutes, 3);
                            var costPerHour = requestModel.Cost / requestModel.HoursCountAfterFactor;

                            // Converts minutes to hours before pricing. For example, 150 minutes
                            // is 2.5 hours, and at 100 per hour the final cost is 250.
                            var finalCost = requestModel.FinalMinutesAfterFactor.GetValueOrDefault() / 60 * costPerHour.GetValueOrDefault();
                            requestModel.FinalCost = finalCost;
                            _dbContext.Entry(requestModel).State = System.Data.Entity.EntityState.Modified;

                        }
                        // Signs every other row of this request that belongs to the same user with
                        // this decision and sets Turn 1 on them. The user then does not have to
                        // sign each of their steps separately.
                        if (!sendNotesOnce)
                        {
                            foreach (WF_OverTimeRequestFinalSignature signature in _dbContext.WF_OverTimeRequestFinalSignature.Where(
                                        p =>
                                            p.OverTimeRequestFinalSignatureId != model.OverTimeRequestFinalSignatureId &&
                                            p.OverTimeRequestId == model.OverTimeRequestId &&
                                            p.UserId == model.UserId).ToList())
                            {
                                signature.SignatureComment = requestSignature.SignatureComment;
                                signature.Approved = requestSignature.Approved;
                                signature.SignatureDate = requestSignature.SignatureDate;
                                signature.SignatureTime = requestSignature.SignatureTime;
                                signature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                                signature.Turn = 1;
                                signature.ActualMinutes = requestSignature.ActualMinutes;//for exchange
                                signature.ActualMinutesEvening = requestSignature.ActualMinutesEvening;//for exchange
                                signature.ActualMinutesMorning = requestSignature.ActualMinutesMorning;//for exchange
                                _dbContext.Entry(signature).State = System.Data.Entity.EntityState.Modified;
                            }
                            // Saves these copies now so the count below, which runs against the
                            // database, sees them as signed.
                            _dbContext.ChangeTracker.DetectChanges();
                            OperationResult += _dbContext.SaveChanges();

                            // When no unsigned row is left, the request becomes accepted. The
                            // change is written by the SaveChanges near the end of the method.
                            if (_dbContext.WF_OverTimeRequestFinalSignature.Count(b => b.OverTimeRequestId == model.OverTimeRequestId && b.Turn != 1) == 0)
                            {
                                _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId).FinalApproval = (byte)Approval.Accept;
                            }
                        }
                    }
                }
                else
                {
                    // At most one row is still open. The request is finalized only if no row
                    // exists for the next step number, which means this is the last signature.
                    if (!_dbContext.WF_OverTimeRequestFinalSignature.Any(p => p.StepNumber == requestSignature.StepNumber + 1 &&
                        p.OverTimeRequestId == requestSignature.OverTimeRequestId))
                    {
                        //Last Signature

                        var requestModel = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
                        // Same minute and cost calculation as the unordered branch. Here a 0/0
                        // ratio, which gives NaN, becomes 0. The cost is rounded to 3 places,
                        // while the minutes after factor are not rounded.
                        requestModel.FinalApproval = (byte)Approval.Accept;
                        requestModel.FinalApprovalDate = model.SignatureDate;
                        requestModel.FinalApprovalDateHijri = model.SignatureDateHijri;
                        double modelFinalMinutesAfterFactor = 0;
                        double modelFinalMinutesAfterFactorPerHour = 0;
                        if (requestModel.OvertimeTypeCode == (int)OverTimeType.Both)
                        {
                            OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, LanguageId);
                            OvertimeTypeModel morningOveTimeType = overtimeTypeRepository.GetById((int)OverTimeType.Morning);
                            double? mFactor = morningOveTimeType.Factor;

                            if (requestModel.OvertimeEffectCode == (int)OverTimeEffect.Amount &&
                                morningOveTimeType.BalanceFactor != null && morningOveTimeType.BalanceFactor > 0)
                            {
                                mFactor = morningOveTimeType.BalanceFactor;
                            }
                            OvertimeTypeModel eveningOveTimeType = overtimeTypeRepository.GetById((int)OverTimeType.Evening);
                            double? eFactor = eveningOveTimeType.Factor;
                            if (requestModel.OvertimeEffectCode == (int)OverTimeEffect.Amount &&
                            eveningOveTimeType.BalanceFactor != null && eveningOveTimeType.BalanceFactor > 0)
                            {
                                eFactor = eveningOveTimeType.BalanceFactor;
                            }
                            requestModel.FinalMinutes = model.ActualMinutesEvening + model.ActualMinutesMorning;
                            double morn = model.ActualMinutesMorning.GetValueOrDefault() * mFactor.GetValueOrDefault();//*Factor د
                            double eve = model.ActualMinutesEvening.GetValueOrDefault() * eFactor.GetValueOrDefault();//*Factor ل
                            modelFinalMinutesAfterFactor = morn + eve;
                        }
                        else
                        {
                            requestModel.FinalMinutes = model.ActualMinutes;
                            // Works out the minutes-after-factor per minute ratio as in the
                            // unordered branch, falling back to 0 when the division gives NaN.
                            modelFinalMinutesAfterFactorPerHour = !double.IsNaN(requestModel.MinutesCountAfterFactor.GetValueOrDefault() / requestModel.MinutesCount)
                                ? requestModel.MinutesCountAfterFactor.GetValueOrDefault() / requestModel.MinutesCount
                                : 0;
                            modelFinalMinutesAfterFactor = model.ActualMinutes.GetValueOrDefault() * modelFinalMinutesAfterFactorPerHour;
                        }
                        requestModel.FinalMinutesAfterFactor = modelFinalMinutesAfterFactor;
                        // Cost per hour falls back to 0 in the same way. For example, a Cost of 0
                        // with 0 hours after factor gives NaN, so the cost per hour becomes 0.
                        var costPerHour = !double.IsNaN(requestModel.Cost.GetValueOrDefault() / requestModel.HoursCountAfterFactor.GetValueOrDefault())
                            ? requestModel.Cost / requestModel.HoursCountAfterFactor
                            : 0d;
                        var finalCost = !double.IsNaN(requestModel.FinalMinutesAfterFactor.GetValueOrDefault() / 60 * costPerHour.GetValueOrDefault())
                            ? requestModel.FinalMinutesAfterFactor.GetValueOrDefault() / 60 * costPerHour.GetValueOrDefault()
                            : 0d;
                        requestModel.FinalCost = Math.Round(finalCost, 3); ;

                        _dbContext.Entry(requestModel).State = System.Data.Entity.EntityState.Modified;
                    }
                }
            }
            else if (model.Approved == 2)//rejected
            {
                // A refusal ends the request at once, whatever the track order. Other signature
                // rows are not changed.
                var requestModel = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
                requestModel.FinalApproval = (byte)Approval.Refuse;
                requestModel.FinalApprovalDate = model.SignatureDate;
                requestModel.FinalApprovalDateHijri = model.SignatureDateHijri;

                _dbContext.Entry(requestModel).State = System.Data.Entity.EntityState.Modified;
            }
            // userCode is set only in the ordered acceptance path. This block runs when the next
            // step, after any delegation, falls to the same user who just signed, and the
            // multi-signature flag is false.
            if (trackModel.IsOrdered && userCode == requestSignature.UserId && !sendNotesOnce)
            {
                // Saves first so the next row is stored with its new UserId. The recursive call
                // re-reads that row by id and user, and Single would fail against the old value.
                _dbContext.ChangeTracker.DetectChanges();
                OperationResult += _dbContext.SaveChanges();

                overTimeRequestFinalSignature.SignatureComment = requestSignature.SignatureComment;
                overTimeRequestFinalSignature.Approved = requestSignature.Approved;
                overTimeRequestFinalSignature.SignatureDate = requestSignature.SignatureDate;
                overTimeRequestFinalSignature.SignatureTime = requestSignature.SignatureTime;
                overTimeRequestFinalSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                overTimeRequestFinalSignature.Turn = 1;
                overTimeRequestFinalSignature.UserId = userCode;
                overTimeRequestFinalSignature.ActualMinutes = requestSignature.ActualMinutes;//for exchange
                overTimeRequestFinalSignature.ActualMinutesEvening = requestSignature.ActualMinutesEvening;//for exchange
                overTimeRequestFinalSignature.ActualMinutesMorning = requestSignature.ActualMinutesMorning;//for exchange
                OverTimeRequestFinalSignatureModel signatureModel = Mapper.Map<WF_OverTimeRequestFinalSignature, OverTimeRequestFinalSignatureModel>(overTimeRequestFinalSignature);
                // Signs the next step with the same decision by calling this method again. The out
                // values then describe whatever row the recursion hands the turn to.
                SaveSignature(signatureModel, out nextSignId, out nextSignStepNumber);
            }
            _dbContext.ChangeTracker.DetectChanges();
            // Writes all remaining tracked changes: this signature, any next-step handoff, and any
            // request totals or status set above.
            OperationResult += _dbContext.SaveChanges();
            // AutoApproveSigSequence: if the user now holding the turn has already accepted a
            // different step of this request, that earlier comment and decision are reused for the
            // new step.
            if (trackModel.IsOrdered && trackModel.AutoApproveSigSequence && userCode > 0)
            {
                var signExsist = _dbContext.WF_OverTimeRequestFinalSignature.Any(p => p.OverTimeRequestId == model.OverTimeRequestId && p.UserId == userCode && p.Approved == (int)Approval.Accept && p.StepNumber != requestSignature.StepNumber);
                if (signExsist)
                {
                    // This lookup can match any accepted row of that user on the request. Only its
                    // comment and Approved value are copied; dates, times and minutes come from
                    // the current signature.
                    var item = _dbContext.WF_OverTimeRequestFinalSignature.FirstOrDefault(p => p.OverTimeRequestId == model.OverTimeRequestId && p.UserId == userCode && p.Approved == (int)Approval.Accept);

                    overTimeRequestFinalSignature.SignatureComment = item.SignatureComment;
                    overTimeRequestFinalSignature.Approved = item.Approved;
                    overTimeRequestFinalSignature.SignatureDate = requestSignature.SignatureDate;
                    overTimeRequestFinalSignature.SignatureTime = requestSignature.SignatureTime;
                    overTimeRequestFinalSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                    overTimeRequestFinalSignature.Turn = 1;
                    overTimeRequestFinalSignature.UserId = userCode;
                    overTimeRequestFinalSignature.ActualMinutes = requestSignature.ActualMinutes;//for exchange
                    overTimeRequestFinalSignature.ActualMinutesEvening = requestSignature.ActualMinutesEvening;//for exchange
                    overTimeRequestFinalSignature.ActualMinutesMorning = requestSignature.ActualMinutesMorning;//for exchange
                    OverTimeRequestFinalSignatureModel signatureModel = Mapper.Map<WF_OverTimeRequestFinalSignature, OverTimeRequestFinalSignatureModel>(overTimeRequestFinalSignature);
                    // Returns the recursive result, so callers get the user and step of the final
                    // handoff in the chain.
                    return SaveSignature(signatureModel, out nextSignId, out nextSignStepNumber);
                }
            }
            // 0 here means no next signer was assigned, for example after a refusal, a last
            // signature, or an unordered track.
            return userCode;
        }

        /// <summary>
        /// Returns all signatures of one request, mapped by AutoMapper with no projection or
        /// ordering.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetAll(long id)
        {
            return Mapper.Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(_dbContext.WF_OverTimeRequestFinalSignature.Where(p => p.OverTimeRequestId == id).ToList());
        }
        /// <summary>
        /// Loads the signatures of several requests in one query. The id list becomes an SQL IN
        /// clause, so an empty list returns an empty result.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetAllByRequestIdz(List<long> idz)
        {
            return Mapper.Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(_dbContext.WF_OverTimeRequestFinalSignature.Where(p => idz.Contains(p.OverTimeRequestId)).ToList());
        }
        /// <summary>
        /// Single throws when no signature has this id.
        /// </summary>
        public OverTimeRequestFinalSignatureModel GetById(long id)
        {
            return Mapper.Map<WF_OverTimeRequestFinalSignature, OverTimeRequestFinalSignatureModel>(_dbContext.WF_OverTimeRequestFinalSignature.Single(p => p.OverTimeRequestFinalSignatureId == id));
        }
        /// <summary>
        /// Same as GetById but for many signature ids in one query; ids that do not exist are
        /// simply missing from the result.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetByIdz(List<long> idz)
        {
            return Mapper.Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(_dbContext.WF_OverTimeRequestFinalSignature.Where(p => idz.Contains(p.OverTimeRequestFinalSignatureId)).ToList());
        }
        /// <summary>
        /// Same query as GetAllByRequestIdz: signatures whose request id is in the given list.
        /// </summary>
        public List<OverTimeRequestFinalSignatureModel> GetByRequestIdz(List<long> requestIdz)
        {
            return Mapper.Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(_dbContext.WF_OverTimeRequestFinalSignature.Where(p => requestIdz.Contains(p.OverTimeRequestId)).ToList());
        }
        /// <summary>
        /// Returns the id of the step-1 signature used for the first notification. It returns 0
        /// when the request has no step-1 row.
        /// </summary>
        public long GetFinalSignatureIdForNotificationFirstSign(long requestCode)
        {
            return _dbContext.WF_OverTimeRequestFinalSignature.Where(p => p.OverTimeRequestId == requestCode &&
                   p.StepNumber == 1).Select(p => p.OverTimeRequestFinalSignatureId).FirstOrDefault();

        }
        /// <summary>
        /// Lists one employee's overtime requests within an optional request-date range. With no
        /// result status given, every request whose final approval is not pending is returned;
        /// otherwise only that status.
        /// </summary>
        public List<EmployeeRequestHistoryModel> GetOverTimeRequestRequestFinalDayRestHistory(HistorySearch searchHistoryModel, int id)
        {
            return
                _dbContext.WF_OverTimeRequest
                          .Where(p => !searchHistoryModel.SrchHistoryFromDate.HasValue || p.RequestDate >= searchHistoryModel.SrchHistoryFromDate)
                          .Where(p => !searchHistoryModel.SrchHistoryToDate.HasValue || p.RequestDate <= searchHistoryModel.SrchHistoryToDate)
                    .Where(p => p.EmployeeId == searchHistoryModel.HistoryEmployeeId)
                     .Where(p => searchHistoryModel.SrchHistoryResultStatus == null ? p.FinalApproval != (int)Approval.Pending : p.FinalApproval == searchHistoryModel.SrchHistoryResultStatus)
                          .Select(p => new EmployeeRequestHistoryModel()
                          {
                              EmployeeCode = p.EmployeeId,
                              RequestDate = p.RequestDate,
                              DepartmentApproval = p.FinalApproval,
                              DepartmentApprovalName = LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                          }).ToList();
        }

        /// <summary>
        /// Always copies the cost center and effect code onto the stored request. When
        /// overtimeFinalFromTimeAttandance is true, it also replaces the type, times, minute and
        /// hour counts and the cost. It returns the SaveChanges row count.
        /// </summary>
        public int UpdateCostCenterInRequest(OverTimeRequestModel model, bool overtimeFinalFromTimeAttandance)
        {
            var overTimeRequestFinal = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
            overTimeRequestFinal.CostCenter = model.CostCenter;
            overTimeRequestFinal.OvertimeEffectCode = model.OvertimeEffectCode;

            ///b:update overtimeType after concurrent if was final from Time and attanduance
            if (overtimeFinalFromTimeAttandance)
            {
                overTimeRequestFinal.OvertimeTypeCode = model.OvertimeTypeCode;
                overTimeRequestFinal.TimeFrom = model.TimeFrom;
                overTimeRequestFinal.TimeTo = model.TimeTo;
                overTimeRequestFinal.UpdatedFromFinal = model.UpdatedFromFinal;
                overTimeRequestFinal.MinutesCount = model.MinutesCount;
                overTimeRequestFinal.MinutesCountAfterFactor = model.MinutesCountAfterFactor;
                overTimeRequestFinal.HoursCount = model.HoursCount;
                overTimeRequestFinal.HoursCountAfterFactor = model.HoursCountAfterFactor;
                overTimeRequestFinal.Cost = model.Cost;
            }
            _dbContext.Entry(overTimeRequestFinal).State = EntityState.Modified;
            // The entity is marked Modified as a whole, so every column is written back, including
            // those left unchanged.
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }

        /// <summary>
        /// Returns the step number of one signature, or 0 when the id is not found.
        /// </summary>
        public int GetSignatureStepNumber(long signatureCode)
        {
            return _dbContext.WF_OverTimeRequestFinalSignature.Where(p => p.OverTimeRequestFinalSignatureId == signatureCode)
                  .Select(p => p.StepNumber).SingleOrDefault();
        }

        /// <summary>
        /// True while any request on this final-approval track still has a pending final approval.
        /// </summary>
        public bool CheckHaveFinalApprovalForOvertimeRequestByTrackId(int trackId)
        {
            return _dbContext.WF_OverTimeRequest.Where(w => w.FinalApprovalTrackCode == trackId && w.FinalApproval == (int)Approval.Pending).Any();
        }
    }
}

/*
 * Reads and writes disclaimer signature rows, one row per signer step on a resignation or vacation
 * request, all tied to the request by RequestCode. The read methods join these rows to the parent
 * request tables, pick Arabic or English names from LanguageId, and map entities to models through
 * AutoMapper. SaveSignature records one signer's decision and either hands the turn to the next
 * step or back to the previous one. It also sets the parent request's disclaimer approval, and can
 * call itself to sign further steps held by the same user. Every method shares one
 * WorkFlowEntities context, so edits left pending by one call stay tracked until they are saved,
 * reverted or the repository is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using AutoMapper;
using Models.WorkFlow;
using System.Data.Entity;
using Models.Base;
using Models.Personal;
using System.Linq.Expressions;
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.WorkFlow
{
    /// <summary>
    /// ConnectionString, LanguageId and OperationResult are not declared here, so they come from
    /// BaseRepository, whose constructor receives the same connection string and language.
    /// </summary>
    public class DisclaimerRequestSignatureRepository : BaseRepository, IDisposable, IWorkFlowSignatureRepository
    {
        /// <summary>
        /// Lets Dispose(bool) release the context at most once; it is set even when called with
        /// disposing false.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// One context per repository instance, created in the constructor and shared by every
        /// query and save below, so entities loaded in one call remain tracked in later calls.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="connectionString">ConnectionString Of Database</param>
        /// <param name="languageId">Current Language</param>
        public DisclaimerRequestSignatureRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
            // Built from the same connection string handed to the base class, so the helper
            // repositories that SaveSignature creates from ConnectionString read the same
            // database.
            dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Standard dispose pattern: only a call with disposing true releases the context, and a
        /// derived class can override this to release its own resources too.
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
            // Set outside the check, so every later call finds it true and does nothing.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the context, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Save List Of DisclaimerRequestSignatureModel
        /// </summary>
        /// <param name="lstRequestSignatures">List Of DisclaimerRequestSignatureModel</param>
        public void AddRange(List<DisclaimerRequestSignatureModel> lstRequestSignatures)
        {
            // The whole list is mapped at once; an empty list yields no entities, SaveChanges then
            // writes nothing and OperationResult becomes 0.
            var secDisclaimerRequestSignatures = Mapper.Map<List<DisclaimerRequestSignatureModel>, List<WF_DisclaimerRequestSignature>>(lstRequestSignatures);
            dbContext.WF_DisclaimerRequestSignature.AddRange(secDisclaimerRequestSignatures);
            // OperationResult is overwritten with the number of rows written here, whereas
            // SaveSignature adds to it.
            OperationResult = dbContext.SaveChanges();
        }

        /// <summary>
        /// Get List Of DisclaimerRequestSignatureModel By RequestCode From Database
        /// </summary>
        /// <param name="id">RequestCode</param>
        /// <returns>List Of DisclaimerRequestSignatureModel</returns>
        public List<DisclaimerRequestSignatureModel> GetDisclaimerRequestSignatures(int id)
        {
            // A DisplayUserName of 0 makes the projection below take the person's name from the
            // linked employee record; any other value takes it from the security user record.
            var displayUserName = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 17).Select(p => p.DisplayUserName).FirstOrDefault();

            // The projection runs in the database. UserName is the login name, then " - ", then a
            // name chosen by language and DisplayUserName; for example login "u1" with Arabic
            // language and DisplayUserName 0 gives "u1 - " followed by the employee's Arabic_Name.
            // ApprovalName is the step's status name in the same language.
            var secDisclaimerRequestSignatures = dbContext.WF_DisclaimerRequestSignature.Where(p => p.RequestCode == id).Select(p =>
                                            new DisclaimerRequestSignatureModel
                                            {
                                                UserName = p.SecurityUser.UserName + " - " + (LanguageId == Languages.Arabic ? (displayUserName == 0 ? p.SecurityUser.Employee.Arabic_Name : p.SecurityUser.Arabic_Name) : (displayUserName == 0 ? p.SecurityUser.Employee.Name : p.SecurityUser.Name)),
                                                ApprovalName = LanguageId == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                                                SignatureDate = p.SignatureDate,
                                                SignatureDateHijri = p.SignatureDateHijri,
                                                SignatureTime = p.SignatureTime,
                                                SignatureComment = p.SignatureComment,
                                                UserCode = p.UserCode,
                                                SignatureCommentInverse = p.SignatureCommentInverse
                                            });
            // ToList runs the query now, while the shared context is still open.
            return secDisclaimerRequestSignatures.ToList();

        }

        /// <summary>
        /// Get List of Join Resignation and Disclaimer Requests By Current User From Database
        /// </summary>
        /// <param name="searchModel">Model for Serach by</param>
        /// <returns>List of Join Resignation and Dizclaimer Requests</returns>
        public List<DisclaimerRequestModel> GetDisclaimerRequestsByUserOld(RequestSearch searchModel)
        {
            // Variant of GetDisclaimerRequestsByUser that filters the parent requests inline. A
            // signature is kept only when Turn is 0 or 1 and UserCode equals SrchUserId; each
            // optional search value applies only when it is set. At least one of DeptPending,
            // DeptAccepted or DeptRefused must be true, otherwise nothing matches.
            var secResignationRequestSignature = (from disclaimer in dbContext.WF_DisclaimerRequestSignature
                                                  join resignationRequest in dbContext.WF_ResignationRequest
                                                  on disclaimer.RequestCode equals resignationRequest.ResignationRequestCode
                                                  where (((disclaimer.Turn == 0) || (disclaimer.Turn == 1)) && disclaimer.UserCode == searchModel.SrchUserId && (!searchModel.SrchMainType.HasValue || resignationRequest.MainType == searchModel.SrchMainType) && (!searchModel.SrchFromDate.HasValue || resignationRequest.CreationDate >= searchModel.SrchFromDate) && (!searchModel.SrchToDate.HasValue || (resignationRequest.CreationDate <= searchModel.SrchToDate)) && (!searchModel.SrchEmployeeId.HasValue || (resignationRequest.EmployeeCode == searchModel.SrchEmployeeId)) && (string.IsNullOrEmpty(searchModel.SrchSection) || (resignationRequest.Employees.SectionCode == searchModel.SrchSection)) && ((searchModel.DeptPending && (resignationRequest.DisclaimerDepartmentApproval == 0)) || (searchModel.DeptAccepted && (resignationRequest.DisclaimerDepartmentApproval == 1)) || (searchModel.DeptRefused && (resignationRequest.DisclaimerDepartmentApproval == 2))))
                                                  select new DisclaimerRequestModel
                                                  {
                                                      // Employee, creation date and both approval names
                                                      // come from the resignation row, while the request
                                                      // type name comes from the signature's own type.
                                                      RequestCode = disclaimer.RequestCode,
                                                      DisclaimerRequestSignatureCode = disclaimer.DisclaimerRequestSignatureCode,
                                                      SignatureApprove = disclaimer.Approved,
                                                      EmployeeCode = resignationRequest.EmployeeCode,
                                                      EmployeeName = LanguageId == Languages.Arabic ? resignationRequest.Employees.Arabic_Name : resignationRequest.Employees.Name,
                                                      CreationDate = resignationRequest.CreationDate,
                                                      DepartmentApprovalName = LanguageId == Languages.Arabic ? resignationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusName : resignationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn,
                                                      HRApprovalName = LanguageId == Languages.Arabic ? resignationRequest.HRApprovalStatus.RequestStatusName : resignationRequest.HRApprovalStatus.RequestStatusNameEn,
                                                      SignatureComment = disclaimer.SignatureComment,
                                                      MainType = resignationRequest.MainType,
                                                      RequestTypeId = disclaimer.RequestTypeId,
                                                      RequestTypeName = LanguageId == Languages.Arabic ? disclaimer.WF_RequestType.RequestTypeName : disclaimer.WF_RequestType.RequestTypeNameEn
                                                  });
            // Vacations are joined on UnitNumber and also drop requests whose
            // DisclaimerSignatureDate is after today; TruncateTime compares calendar days, so a
            // signature date of today still passes.
            var secVacationRequestSignature = (from disclaimer in dbContext.WF_DisclaimerRequestSignature
                                               join vacationRequest in dbContext.WF_VacationRequest
                                               on disclaimer.RequestCode equals vacationRequest.UnitNumber
                                               where (((disclaimer.Turn == 0) || (disclaimer.Turn == 1)) && disclaimer.UserCode == searchModel.SrchUserId && (!searchModel.SrchMainType.HasValue || vacationRequest.MainType == searchModel.SrchMainType) && (!searchModel.SrchFromDate.HasValue || vacationRequest.AddDate >= searchModel.SrchFromDate) && (!searchModel.SrchToDate.HasValue || (vacationRequest.AddDate <= searchModel.SrchToDate)) && (vacationRequest.DisclaimerSignatureDate == null || DbFunctions.TruncateTime(vacationRequest.DisclaimerSignatureDate) <= DbFunctions.TruncateTime(DateTime.Now)) && (!searchModel.SrchEmployeeId.HasValue || (vacationRequest.EmployeeId == searchModel.SrchEmployeeId)) && (string.IsNullOrEmpty(searchModel.SrchSection) || (vacationRequest.Employee.SectionCode == searchModel.SrchSection)) && ((searchModel.DeptPending && (vacationRequest.DisclaimerDepartmentApproval == 0)) || (searchModel.DeptAccepted && (vacationRequest.DisclaimerDepartmentApproval == 1)) || (searchModel.DeptRefused && (vacationRequest.DisclaimerDepartmentApproval == 2))))
                                               select new DisclaimerRequestModel
                                               {
                                                   // EmployeeId and AddDate fill the same model members
                                                   // as EmployeeCode and CreationDate in the
                                                   // resignation query, so both halves have one shape.
                                                   RequestCode = disclaimer.RequestCode,
                                                   DisclaimerRequestSignatureCode = disclaimer.DisclaimerRequestSignatureCode,
                                                   SignatureApprove = disclaimer.Approved,
                                                   EmployeeCode = vacationRequest.EmployeeId,
                                                   EmployeeName = LanguageId == Languages.Arabic ? vacationRequest.Employee.Arabic_Name : vacationRequest.Employee.Name,
                                                   CreationDate = vacationRequest.AddDate,
                                                   DepartmentApprovalName = LanguageId == Languages.Arabic ? vacationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusName : vacationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn,
                                                   HRApprovalName = LanguageId == Languages.Arabic ? vacationRequest.HRApprovalStatus.RequestStatusName : vacationRequest.HRApprovalStatus.RequestStatusNameEn,
                                                   SignatureComment = disclaimer.SignatureComment,
                                                   MainType = vacationRequest.MainType,
                                                   RequestTypeId = disclaimer.RequestTypeId,
                                                   RequestTypeName = LanguageId == Languages.Arabic ? disclaimer.WF_RequestType.RequestTypeName : disclaimer.WF_RequestType.RequestTypeNameEn
                                               });

            // Union runs as a single database query and drops rows identical in every projected
            // member; both halves must initialise the same members in the same order for Entity
            // Framework to translate it.
            return secResignationRequestSignature.Union(secVacationRequestSignature).ToList();
        }
        /// <summary>
        /// Get List of Join Resignation and Disclaimer Requests By Current User From Database
        /// </summary>
        /// <param name="searchModel">Model for Serach by</param>
        /// <returns>List of Join Resignation and Dizclaimer Requests</returns>
        public List<DisclaimerRequestModel> GetDisclaimerRequestsByUser(RequestSearch searchModel)
        {
            // Both parent queries are only composed here; nothing reaches the database until the
            // joins below call ToList.
            var queryableResignationRequest = GetQueryableResignationRequestsByUser(searchModel);
            var queryableVacationRequest = GetQueryableVacationRequestsByUser(searchModel);
            // Signatures for this user with Turn 0 or 1, narrowed by an optional signature date
            // range and by master request code when that code is above 0. Approved 0, 1 and 2 pass
            // only while SignaturePending, SignatureAccepted or SignatureRefused is set, so with
            // all three flags false the result is empty.
            var queryableDisclamimerSignature = dbContext.WF_DisclaimerRequestSignature
                                                        .Where(p => p.Turn == 0 || p.Turn == 1)
                                                        .Where(p => p.UserCode == searchModel.SrchUserId)
                                                        .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                                                        .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                                                        .WhereIf(searchModel.SrchMasterRequestCode > 0, p => p.RequestCode == searchModel.SrchMasterRequestCode)
                                                        .Where(p => (searchModel.SignaturePending && p.Approved == 0) || (searchModel.SignatureAccepted && p.Approved == 1) || (searchModel.SignatureRefused && p.Approved == 2))
                                                        .AsQueryable();

            // Results are gathered in two passes, resignations first and vacations after, with no
            // duplicate removal.
            List<DisclaimerRequestModel> requests = new List<DisclaimerRequestModel>();
            // The RequestTypeId filter ties each signature to one parent table, because the same
            // RequestCode column is joined to ResignationRequestCode here and to UnitNumber below;
            // type 7 goes with resignations.
            var resignationRequestSignature = (from disclaimer in queryableDisclamimerSignature
                                               join resignationRequest in queryableResignationRequest
                                               on disclaimer.RequestCode equals resignationRequest.ResignationRequestCode
                                               where disclaimer.RequestTypeId == 7
                                               select new DisclaimerRequestModel
                                               {
                                                   // Name and status columns follow LanguageId: Arabic
                                                   // reads the Arabic columns, any other language reads
                                                   // the English ones.
                                                   RequestCode = disclaimer.RequestCode,
                                                   DisclaimerRequestSignatureCode = disclaimer.DisclaimerRequestSignatureCode,
                                                   SignatureApprove = disclaimer.Approved,
                                                   EmployeeCode = resignationRequest.EmployeeCode,
                                                   EmployeeName = LanguageId == Languages.Arabic ? resignationRequest.Employees.Arabic_Name : resignationRequest.Employees.Name,
                                                   CreationDate = resignationRequest.CreationDate,
                                                   DepartmentApprovalName = LanguageId == Languages.Arabic ? resignationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusName : resignationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn,
                                                   HRApprovalName = LanguageId == Languages.Arabic ? resignationRequest.HRApprovalStatus.RequestStatusName : resignationRequest.HRApprovalStatus.RequestStatusNameEn,
                                                   SignatureComment = disclaimer.SignatureComment,
                                                   MainType = resignationRequest.MainType,
                                                   RequestTypeId = disclaimer.RequestTypeId,
                                                   RequestTypeName = LanguageId == Languages.Arabic ? disclaimer.WF_RequestType.RequestTypeName : disclaimer.WF_RequestType.RequestTypeNameEn,
                                               }).ToList();
            requests.AddRange(resignationRequestSignature);

            // Same signature query reused against the vacation query with type 11, a second
            // database round trip.
            var vacationRequestSignature = (from disclaimer in queryableDisclamimerSignature
                                            join vacationRequest in queryableVacationRequest
                                            on disclaimer.RequestCode equals vacationRequest.UnitNumber
                                            where disclaimer.RequestTypeId == 11
                                            select new DisclaimerRequestModel
                                            {
                                                // Vacation EmployeeId and AddDate fill EmployeeCode
                                                // and CreationDate so both lists share one model
                                                // layout.
                                                RequestCode = disclaimer.RequestCode,
                                                DisclaimerRequestSignatureCode = disclaimer.DisclaimerRequestSignatureCode,
                                                SignatureApprove = disclaimer.Approved,
                                                EmployeeCode = vacationRequest.EmployeeId,
                                                EmployeeName = LanguageId == Languages.Arabic ? vacationRequest.Employee.Arabic_Name : vacationRequest.Employee.Name,
                                                CreationDate = vacationRequest.AddDate,
                                                DepartmentApprovalName = LanguageId == Languages.Arabic ? vacationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusName : vacationRequest.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn,
                                                HRApprovalName = LanguageId == Languages.Arabic ? vacationRequest.HRApprovalStatus.RequestStatusName : vacationRequest.HRApprovalStatus.RequestStatusNameEn,
                                                SignatureComment = disclaimer.SignatureComment,
                                                MainType = vacationRequest.MainType,
                                                RequestTypeId = disclaimer.RequestTypeId,
                                                RequestTypeName = LanguageId == Languages.Arabic ? disclaimer.WF_RequestType.RequestTypeName : disclaimer.WF_RequestType.RequestTypeNameEn
                                            }).ToList();

            requests.AddRange(vacationRequestSignature);
            // Callers receive resignation rows followed by vacation rows.
            return requests;
        }
        /// <summary>
        /// Get queryable Resignation Requests By Current User From Database
        /// </summary>
        /// <param name="searchModel">Model for Serach by</param>
        /// <returns>Queryable Resignation Requests</returns>
        public IQueryable<WF_ResignationRequest> GetQueryableResignationRequestsByUser(RequestSearch searchModel)
        {
            // Include eager-loads the employee and disclaimer status so the joins and projections
            // that use this query can read them.
            IQueryable<WF_ResignationRequest> queryableResignationRequest = dbContext.WF_ResignationRequest
                    .Include(p => p.Employees)
                    .Include(p => p.DisclaimerDepartmentApprovalStatus)
                    .AsQueryable();

            // When IsQuickSearch is false the detailed filters apply; when it is true with text,
            // only the free-text match applies; when it is true with empty text, no filter is
            // added and every resignation request passes.
            if (!searchModel.IsQuickSearch)
            {
                // Only requests whose DisclaimerDate is today or earlier are listed. Division and
                // department filters exist only for resignations, and at least one of the three
                // department flags must be set or nothing matches.
                queryableResignationRequest = queryableResignationRequest
                 .Where(p => DbFunctions.TruncateTime(DateTime.Now) >= p.DisclaimerDate)
                 .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                 .WhereIf(searchModel.SrchFromDate.HasValue, p => p.CreationDate >= searchModel.SrchFromDate)
                 .WhereIf(searchModel.SrchToDate.HasValue, p => p.CreationDate <= searchModel.SrchToDate)
                 .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.EmployeeCode == searchModel.SrchEmployeeId)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.Employees.SectionCode == searchModel.SrchSection)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.Employees.DivisionCode == searchModel.SrchDivision)
                 .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.Employees.DepartmentCode == searchModel.SrchDepartment)
                 .Where(p => (searchModel.DeptPending && p.DisclaimerDepartmentApproval == 0) || (searchModel.DeptAccepted && p.DisclaimerDepartmentApproval == 1) || (searchModel.DeptRefused && p.DisclaimerDepartmentApproval == 2))
                 .AsQueryable();
            }
            else if (searchModel.IsQuickSearch && !String.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // Quick search skips every detailed filter, including the DisclaimerDate check.
                queryableResignationRequest = AppalyQuickSearchResignationRequests(searchModel, queryableResignationRequest);

            }

            // Returned as a deferred query on this repository's context, so it has to be
            // enumerated before Dispose.
            return queryableResignationRequest;
        }

        /// <summary>
        /// Adds one OR filter over the free text: substring match on the employee's Arabic and
        /// English names and on both disclaimer status names, and exact match on the employee code
        /// as text. The text also passes when it equals a name of request type 7 or of the
        /// employee's general type.
        /// </summary>
        private IQueryable<WF_ResignationRequest> AppalyQuickSearchResignationRequests(RequestSearch searchModel, IQueryable<WF_ResignationRequest> queryableResignationRequest)
        {
            // Both lookups stay IQueryable, so they become subqueries inside the one SQL statement
            // instead of separate reads.
            var secGeneralTypes = dbContext.GeneralTypes.AsQueryable();

            var secRequestType = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 7).AsQueryable();

            // The request type terms do not depend on the request, so text equal to type 7's name
            // in either language lets every incoming request match. Text "123" matches employee
            // code 123 but not 1234, while text "ab" matches any name containing "ab".
            queryableResignationRequest = queryableResignationRequest
                .Where(p => (p.Employees.Arabic_Name.Contains(searchModel.SrchQuickSearch)) || (p.Employees.Name.Contains(searchModel.SrchQuickSearch)) || (p.EmployeeCode.ToString() == searchModel.SrchQuickSearch) || secRequestType.Select(x => x.RequestTypeName).Contains(searchModel.SrchQuickSearch) || (secRequestType.Select(x => x.RequestTypeNameEn).Contains(searchModel.SrchQuickSearch)) || secGeneralTypes.Where(x => (int?)x.GeneralTypeCode == p.Employees.GeneralTypeCode).Select(x => x.Arabic_Name).Contains(searchModel.SrchQuickSearch) || secGeneralTypes.Where(x => (int?)x.GeneralTypeCode == p.Employees.GeneralTypeCode).Select(x => x.Name).Contains(searchModel.SrchQuickSearch) || p.DisclaimerDepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) || p.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch))
                .AsQueryable();
            return queryableResignationRequest;
        }
        /// <summary>
        /// Get queryable Vacationn Requests By Current User From Database
        /// </summary>
        /// <param name="searchModel">Model for Serach by</param>
        /// <returns>Queryable Vacation Requests</returns>
        public IQueryable<WF_VacationRequest> GetQueryableVacationRequestsByUser(RequestSearch searchModel)
        {
            // Same shape as the resignation query, with Employee and the disclaimer status
            // eager-loaded.
            IQueryable<WF_VacationRequest> queryableVacationRequest = dbContext.WF_VacationRequest
                    .Include(p => p.Employee)
                    .Include(p => p.DisclaimerDepartmentApprovalStatus)
                    .AsQueryable();

            // As for resignations, detailed filters apply only when IsQuickSearch is false, and
            // empty quick-search text adds no filter.
            if (!searchModel.IsQuickSearch)
            {
                // Vacations have no DisclaimerDate check and no division or department filter;
                // instead DisclaimerSignatureDate must be empty or not later than today, compared
                // by calendar day.
                queryableVacationRequest = queryableVacationRequest
                .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                .WhereIf(searchModel.SrchFromDate.HasValue, p => p.AddDate >= searchModel.SrchFromDate)
                .WhereIf(searchModel.SrchToDate.HasValue, p => p.AddDate <= searchModel.SrchToDate)
                .Where(p => p.DisclaimerSignatureDate == null || DbFunctions.TruncateTime(p.DisclaimerSignatureDate) <= DbFunctions.TruncateTime(DateTime.Now))
                .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.EmployeeId == searchModel.SrchEmployeeId)
                .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.Employee.SectionCode == searchModel.SrchSection)
                .Where(p => (searchModel.DeptPending && p.DisclaimerDepartmentApproval == 0) || (searchModel.DeptAccepted && p.DisclaimerDepartmentApproval == 1) || (searchModel.DeptRefused && p.DisclaimerDepartmentApproval == 2))
                .AsQueryable();
            }
            else if (searchModel.IsQuickSearch && !String.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                queryableVacationRequest = AppalyQuickSearchVacationRequests(searchModel, queryableVacationRequest);

            }

            return queryableVacationRequest;
        }
        /// <summary>
        /// Same quick-search rules as for resignations, using request type 11 and the vacation's
        /// Employee and EmployeeId.
        /// </summary>
        private IQueryable<WF_VacationRequest> AppalyQuickSearchVacationRequests(RequestSearch searchModel, IQueryable<WF_VacationRequest> queryableVacationRequest)
        {
            var secGeneralTypes = dbContext.GeneralTypes.AsQueryable();

            var secRequestType = dbContext.WF_RequestType.Where(p => p.RequestTypeId == 11).AsQueryable();
            var requestTypeName = secRequestType.FirstOrDefault();

            // EmployeeId.ToString() is compared for equality, so a partial code never matches,
            // while names and status names use substring matching.
            queryableVacationRequest = queryableVacationRequest
              .Where(p => (p.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch)) || (p.Employee.Name.Contains(searchModel.SrchQuickSearch)) || (p.EmployeeId.ToString() == searchModel.SrchQuickSearch) || secRequestType.Select(x => x.RequestTypeName).Contains(searchModel.SrchQuickSearch) || (secRequestType.Select(x => x.RequestTypeNameEn).Contains(searchModel.SrchQuickSearch)) || secGeneralTypes.Where(x => (int?)x.GeneralTypeCode == p.Employee.GeneralTypeCode).Select(x => x.Arabic_Name).Contains(searchModel.SrchQuickSearch) || secGeneralTypes.Where(x => (int?)x.GeneralTypeCode == p.Employee.GeneralTypeCode).Select(x => x.Name).Contains(searchModel.SrchQuickSearch) || (p.DisclaimerDepartmentApprovalStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) || p.DisclaimerDepartmentApprovalStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch)))
                .AsQueryable();

            return queryableVacationRequest;

        }

        /// <summary>
        /// Get Count of List of Join Resignation and Disclaimer Requests By Current User From Database belongs for Current User
        /// </summary>
        /// <param name="userId">Current User Code</param>
        /// <returns>Count Of List of Join Resignation and Dizclaimer Requests By User</returns>
        public int GetCountByUser(int userId, int requestType = 0)
        {
            // Counts steps waiting for this user: Turn 0 and Approved 0, with the parent already
            // approved by department (DepartmentApproval 1) and both disclaimer and HR approvals
            // still 0. The projection does not affect the count, which is of joined rows.
            var resignationRequestsCount = (from disclaimer in dbContext.WF_DisclaimerRequestSignature
                                            join resignationRequest in dbContext.WF_ResignationRequest
                                            on disclaimer.RequestCode equals resignationRequest.ResignationRequestCode
                                            where (disclaimer.Turn == 0) && (disclaimer.Approved == 0) && (disclaimer.UserCode == userId) && (resignationRequest.DepartmentApproval == 1) && (resignationRequest.DisclaimerDepartmentApproval == 0) && (resignationRequest.HRApproval == 0)

                                            select new ResignationRequestModel
                                            {
                                                ResignationRequestCode = disclaimer.RequestCode
                                            }).Count();
            var vacationRequestsCount = (from disclaimer in dbContext.WF_DisclaimerRequestSignature
                                         join vacationRequest in dbContext.WF_VacationRequest
                                         on disclaimer.RequestCode equals vacationRequest.UnitNumber
                                         where (disclaimer.Turn == 0) && (disclaimer.Approved == 0) && (disclaimer.UserCode == userId) && (vacationRequest.DepartmentApproval == 1) && (vacationRequest.DisclaimerDepartmentApproval == 0) && (vacationRequest.HRApproval == 0)

                                         select new ResignationRequestModel
                                         {
                                             ResignationRequestCode = disclaimer.RequestCode
                                         }).Count();
            // Two separate COUNT queries; each vacation row sharing a UnitNumber adds one to the
            // total, and a code present in both tables is counted in both.
            return resignationRequestsCount + vacationRequestsCount;
        }

        /// <summary>
        /// Save Signature and Approve or Disapprove Request
        /// </summary>
        /// <param name="model">Model of signature</param>
        /// <returns>User code of the next signature</returns>
        public int SaveSignature(DisclaimerRequestSignatureModel model, out long nextSignId)
        {
            // Records one signer's decision; model.Approved chooses the path. 3 returns the
            // request to the previous step, 1 approves and either opens the next step on an
            // ordered track or checks completion, and 2 sets the parent's disclaimer approval to
            // 2. Returns the user code picked for the next ordered step, or 0; nextSignId gets the
            // code of the step that received the turn. A missing config key yields null, which
            // Convert.ToBoolean reads as false.
            bool allowDoMultiSignatureForSameRequest = Convert.ToBoolean(dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllowDoMultiSignatureForSameRequest").Select(a => a.ConfigValue).FirstOrDefault());

            // The parent request's creation date, matched later against delegation periods.
            DateTime creationDate;
            // Stays 0 unless the ordered branch picks a next signer; the same-user checks and the
            // return value rely on that.
            var userCode = 0;
            // Single throws when the code does not exist or the step belongs to a user other than
            // model.UserCode, so the call fails for a step held by someone else.
            var requestSignature = dbContext.WF_DisclaimerRequestSignature.Single(p => p.DisclaimerRequestSignatureCode == model.DisclaimerRequestSignatureCode && p.UserCode == model.UserCode);
            // Set before any branch so callers see 0 when no step receives the turn.
            nextSignId = 0;

            #region GetTrackInfo
            // Track settings such as IsOrdered and AutoApproveSigSequence are read through a
            // separate repository built from the same connection string and language.
            var trackRepository = new TrackRepository(ConnectionString, LanguageId);

            // Replaced by the next step's row in the ordered branch; otherwise it stays a new
            // object the context does not track.
            var nextSignature = new WF_DisclaimerRequestSignature();

            int? trackId;

            // Type 7 reads the parent through the resignation repository, and every other type is
            // read as a vacation; both give the disclaimer track code and creation date.
            if (requestSignature.RequestTypeId == 7)
            {
                var resignationReqCustomRepository = new ResignationRequestRepository(ConnectionString, LanguageId);
                var resignationReq = resignationReqCustomRepository.GetById(model.RequestCode);
                trackId = resignationReq.DisclaimerTrackCode;
                creationDate = resignationReq.CreationDate;
            }
            else
            {
                var vacationRepository = new CombinedVacationsRequestRepository(ConnectionString, LanguageId);
                var vacation = vacationRepository.GetDetailsById(model.RequestCode);
                trackId = vacation.DisclaimerTrackCode;
                creationDate = vacation.AddDate;
            }

            // A null track code becomes 0 through GetValueOrDefault before the lookup.
            var track = trackRepository.GetById(trackId.GetValueOrDefault());
            #endregion

            #region Save Return Signature
            // The previous step of the same request; SingleOrDefault gives null at step 1 and
            // throws if two rows share that step number.
            var requestSignatureToReturn = dbContext.WF_DisclaimerRequestSignature.SingleOrDefault(p => p.RequestCode == model.RequestCode && p.StepNumber == (requestSignature.StepNumber - 1));

            // Returning needs a previous step: it is reopened with Turn 0 and Approved 0 and gets
            // this comment as SignatureCommentInverse plus this date, while the current step gets
            // Turn 2. At step 1 there is no previous row, so the else branch stores the comment
            // and Turn as for any other decision.
            if (model.Approved == 3 && requestSignatureToReturn != null)
            {
                requestSignatureToReturn.SignatureCommentInverse = model.SignatureComment;
                requestSignatureToReturn.Turn = 0;
                requestSignatureToReturn.Approved = 0;
                requestSignatureToReturn.SignatureDate = model.SignatureDate;
                requestSignatureToReturn.SignatureDateHijri = model.SignatureDateHijri;
                requestSignatureToReturn.SignatureTime = model.SignatureTime;

                requestSignature.Turn = 2;

                dbContext.Entry(requestSignatureToReturn).State = System.Data.Entity.EntityState.Modified;

                // The reopened previous step is reported as the one that now has the turn.
                nextSignId = requestSignatureToReturn.DisclaimerRequestSignatureCode;
            }
            else
            {
                requestSignature.SignatureComment = model.SignatureComment;
                requestSignature.Turn = model.Turn;
            }
            #endregion

            // Stored on every path, so a returned step keeps Approved 3 together with its date and
            // time.
            requestSignature.Approved = model.Approved;
            requestSignature.SignatureDate = model.SignatureDate;
            requestSignature.SignatureDateHijri = model.SignatureDateHijri;
            requestSignature.SignatureTime = model.SignatureTime;
            requestSignature.AmountRemaining = model.AmountRemaining;

            // Setting the state to Modified makes SaveChanges write every column of the row, not
            // just the edited ones.
            dbContext.Entry(requestSignature).State = System.Data.Entity.EntityState.Modified;


            // Approval path. The count below is a database query, so it sees this step's stored
            // Turn, not the value assigned above.
            if (model.Approved == 1)
            {
                // More than one row with Turn other than 1 means other steps are still open;
                // otherwise this approval finishes the request in the else branch. Example: stored
                // Turns 0, 0, 1 give 2 and the next-step logic runs; Turns 0, 1, 1 give 1 and the
                // parent is approved.
                if (dbContext.WF_DisclaimerRequestSignature.Count(b => b.RequestCode == model.RequestCode && b.Turn != 1) > 1)
                {

                    #region Save Next Signature
                    // Ordered track: the row at StepNumber + 1 gets the turn; First throws if that
                    // row is missing.
                    if (track.IsOrdered)
                    {
                        nextSignature = dbContext.WF_DisclaimerRequestSignature.First(p => p.StepNumber == (requestSignature.StepNumber + 1) && (p.RequestCode == requestSignature.RequestCode));
                        userCode = nextSignature.UserCode;

                        // The next signer's employee code drives the delegation lookup; First
                        // throws if the security user row is missing.
                        var employeeId = dbContext.SecurityUsers.First(p => p.SecurityUserCode == userCode).EmployeeCode;

                        // Only delegations whose details include type 17 are taken into account.
                        var requestType = 17;

                        // An active delegation (RowStatusCode not 0) of that employee whose
                        // FromDate to ToDate range includes the creation date, both ends
                        // inclusive, hands the step to the user whose EmployeeCode equals
                        // DelegatorId. SingleOrDefault throws if two such delegations match.
                        Emp_Delegation delegator = dbContext.Emp_Delegation.Where(p => p.RowStatusCode != 0)
                                                    .SingleOrDefault(w => w.EmployeeId == employeeId &&
                                                        creationDate >= w.FromDate && creationDate <= w.ToDate
                                                        && w.Emp_DelegationDetail.Any(p => p.DelegationTypeId == requestType));

                        if (delegator != default(Emp_Delegation))
                        {
                            var securityUser = dbContext.SecurityUsers.SingleOrDefault(p => p.EmployeeCode == delegator.DelegatorId);
                            // Without such a security user the step stays with the original
                            // signer.
                            if (securityUser != null)
                            {
                                userCode = securityUser.SecurityUserCode;
                            }
                        }

                        // The next step is opened with Turn 0, assigned to the chosen user and
                        // reported through nextSignId.
                        nextSignature.Turn = 0;
                        nextSignature.UserCode = userCode;
                        dbContext.Entry(nextSignature).State = System.Data.Entity.EntityState.Modified;
                        nextSignId = nextSignature.DisclaimerRequestSignatureCode;
                    }
                    else
                    {
                        #region Check if that is the last Signed Request
                        // if one user is sign request the requst status will is changed
                        var value = dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                        // WFAllUserMustApprove set to false lets this one approval finish the
                        // parent request. A missing, empty or true value leaves completion to the
                        // count further down, which runs only when multi-signature is off.
                        if (!string.IsNullOrEmpty(value))
                        {
                            if (!Convert.ToBoolean(value))
                            {
                                if (requestSignature.RequestTypeId == 7)
                                {
                                    var resignationRequest = dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.RequestCode);
                                    resignationRequest.DisclaimerDepartmentApproval = 1;
                                    dbContext.Entry(resignationRequest).State = System.Data.Entity.EntityState.Modified;
                                }
                                else
                                {
                                    // Every vacation row sharing this UnitNumber is updated
                                    // together.
                                    var vacationrequest = dbContext.WF_VacationRequest.Where(p => p.UnitNumber == model.RequestCode).ToList();
                                    vacationrequest.ForEach(p =>
                                    {
                                        p.DisclaimerDepartmentApproval = 1;
                                        dbContext.Entry(p).State = System.Data.Entity.EntityState.Modified;
                                    });
                                }
                            }
                        }
                        // With multi-signature off, every other step of this request held by the
                        // same user copies this decision and is closed with Turn 1, so that user
                        // is not asked again.
                        if (!allowDoMultiSignatureForSameRequest)
                        {
                            #region Disable Duplicate user request sigmature
                            var signatureList = dbContext.WF_DisclaimerRequestSignature.Where(p => p.DisclaimerRequestSignatureCode != model.DisclaimerRequestSignatureCode && p.RequestCode == model.RequestCode && p.UserCode == model.UserCode).ToList();
                            signatureList.ForEach(p =>
                            {
                                p.SignatureComment = requestSignature.SignatureComment;
                                p.Approved = requestSignature.Approved;
                                p.SignatureDate = requestSignature.SignatureDate;
                                p.SignatureTime = requestSignature.SignatureTime;
                                p.SignatureDateHijri = requestSignature.SignatureDateHijri;
                                p.Turn = 1;
                                dbContext.Entry(p).State = System.Data.Entity.EntityState.Modified;
                            });

                            // Saved now so the completion count below, which queries the database,
                            // sees the copies; this save also writes the pending edits to the
                            // current step.
                            dbContext.ChangeTracker.DetectChanges();
                            OperationResult += dbContext.SaveChanges();
                            #endregion

                            // No row left with Turn other than 1 means the request is complete and
                            // its disclaimer approval becomes 1; the current step counts as closed
                            // only if the caller passed Turn 1.
                            if (dbContext.WF_DisclaimerRequestSignature.Count(b => b.RequestCode == model.RequestCode && b.Turn != 1) == 0)
                            {

                                if (requestSignature.RequestTypeId == 7)
                                {
                                    var resignationRequest = dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.RequestCode);
                                    resignationRequest.DisclaimerDepartmentApproval = 1;
                                    dbContext.Entry(resignationRequest).State = System.Data.Entity.EntityState.Modified;
                                }
                                else
                                {
                                    var vacationrequest = dbContext.WF_VacationRequest.Where(p => p.UnitNumber == model.RequestCode).ToList();
                                    vacationrequest.ForEach(p =>
                                    {
                                        p.DisclaimerDepartmentApproval = 1;
                                        dbContext.Entry(p).State = System.Data.Entity.EntityState.Modified;
                                    });
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // This was the only open step, so approving it completes the request.
                    if (requestSignature.RequestTypeId == 7)
                    {
                        var resignationRequest = dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.RequestCode);
                        resignationRequest.DisclaimerDepartmentApproval = 1;
                        dbContext.Entry(resignationRequest).State = System.Data.Entity.EntityState.Modified;
                    }
                    else
                    {
                        var vacationrequest = dbContext.WF_VacationRequest.Where(p => p.UnitNumber == model.RequestCode).ToList();
                        vacationrequest.ForEach(p =>
                        {
                            p.DisclaimerDepartmentApproval = 1;
                            dbContext.Entry(p).State = System.Data.Entity.EntityState.Modified;
                        });
                    }
                }

            }
            else if (model.Approved == 2)
            {
                // A refusal sets the parent's disclaimer approval to 2 at once, whatever other
                // steps are still open.
                if (requestSignature.RequestTypeId == 7)
                {
                    var resignationRequest = dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == model.RequestCode);
                    resignationRequest.DisclaimerDepartmentApproval = 2;
                    dbContext.Entry(resignationRequest).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    var vacationrequest = dbContext.WF_VacationRequest.Where(p => p.UnitNumber == model.RequestCode).ToList();
                    vacationrequest.ForEach(p =>
                    {
                        p.DisclaimerDepartmentApproval = 2;
                        dbContext.Entry(p).State = System.Data.Entity.EntityState.Modified;
                    });
                }
            }

            #region Save Next Signature for Ordered
            // On an ordered track, when the next step (after delegation) belongs to the user who
            // just signed and multi-signature is off, pending changes are saved and that step is
            // signed with the same decision. The signing is done by calling SaveSignature again,
            // which repeats this for any further same-user step.
            if (track.IsOrdered && userCode == requestSignature.UserCode && !allowDoMultiSignatureForSameRequest)
            {
                dbContext.ChangeTracker.DetectChanges();
                OperationResult += dbContext.SaveChanges();
                nextSignature.SignatureComment = requestSignature.SignatureComment;
                nextSignature.Approved = requestSignature.Approved;
                nextSignature.SignatureDate = requestSignature.SignatureDate;
                nextSignature.SignatureTime = requestSignature.SignatureTime;
                nextSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                nextSignature.Turn = 1;
                nextSignature.UserCode = userCode;
                // The recursive call looks the step up by this model's code and user, and it
                // overwrites nextSignId.
                var nextSignatureModel = Mapper.Map<WF_DisclaimerRequestSignature, DisclaimerRequestSignatureModel>(nextSignature);
                SaveSignature(nextSignatureModel, out nextSignId);
            }

            #endregion

            #region Save Request Signatures Files

            // Picks up property edits on tracked entities before the file rows are added and the
            // final save runs.
            dbContext.ChangeTracker.DetectChanges();
            // Files are linked to this step and request with RequestTypeCode 17, which is how
            // GetById and GetSignaturesFile find them again.
            if (model.RequestSignaturesFiles != null && model.RequestSignaturesFiles.Count > 0)
            {
                var files = Mapper.Map<List<RequestSignaturesFileModel>, List<WF_RequestSignaturesFile>>(model.RequestSignaturesFiles);

                files.ForEach(p =>
                {
                    p.SignatureId = model.DisclaimerRequestSignatureCode;
                    p.RequestTypeCode = 17;
                    p.RequestId = model.RequestCode;
                });

                dbContext.WF_RequestSignaturesFile.AddRange(files);
            }
            #endregion

            // Final save of everything still pending in this call; OperationResult adds this row
            // count to those of earlier saves.
            OperationResult += dbContext.SaveChanges();

            //Auto Sign for same user
            if (track.IsOrdered && track.AutoApproveSigSequence && userCode > 0)
            {
                // Auto-sign needs an ordered track with AutoApproveSigSequence and a next signer
                // chosen above (userCode above 0). If that signer already approved another step of
                // this request, the earlier decision is copied onto the next step. SaveSignature
                // then runs again for that step and its result is returned.
                var sigList = dbContext.WF_DisclaimerRequestSignature.Any(p => p.RequestCode == model.RequestCode && p.UserCode == userCode
                                        && p.Approved == 1 && p.StepNumber != requestSignature.StepNumber);

                if (sigList)
                {
                    // FirstOrDefault may return any approved row of this user for the request; its
                    // comment and approval value are reused, while dates come from the current
                    // signature.
                    var previousSignature = dbContext.WF_DisclaimerRequestSignature.FirstOrDefault(p => p.RequestCode == model.RequestCode
                                                                                                        && p.UserCode == userCode && p.Approved == 1);

                    nextSignature.SignatureComment = previousSignature.SignatureComment;
                    nextSignature.Approved = previousSignature.Approved;
                    nextSignature.SignatureDate = requestSignature.SignatureDate;
                    nextSignature.SignatureTime = requestSignature.SignatureTime;
                    nextSignature.SignatureDateHijri = requestSignature.SignatureDateHijri;
                    nextSignature.Turn = 1;
                    nextSignature.UserCode = userCode;
                    var nextSignatureModel = Mapper.Map<WF_DisclaimerRequestSignature, DisclaimerRequestSignatureModel>(nextSignature);
                    return SaveSignature(nextSignatureModel, out nextSignId);
                }

            }

            // The next ordered signer, or 0 when the track is unordered, the decision was not an
            // approval, or no next step was opened.
            return userCode;
        }
        /// <summary>
        /// Get Resignation Request From Database
        /// </summary>
        /// <param name="id">Resignation Request Code</param>
        /// <returns>ResignationRequestModel</returns>
        public ResignationRequestModel GetResignationRequest(int id)
        {
            // SingleOrDefault gives null for an unknown code and throws on duplicates; the result
            // is mapped as found.
            return Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(dbContext.WF_ResignationRequest.SingleOrDefault(p => p.ResignationRequestCode == id));

        }

        /// <summary>
        /// Get List of DisclaimerRequestSignatureModel By Requests List From Database
        /// </summary>
        /// <param name="listIdz">List Of Request Codes</param>
        /// <returns>List Of DisclaimerRequestSignatureModel</returns>
        public List<DisclaimerRequestSignatureModel> GetAllByIdz(List<int> listIdz)
        {
            // Contains on the list becomes an SQL IN over the given codes; an empty list matches
            // no rows.
            return Mapper.Map<List<WF_DisclaimerRequestSignature>, List<DisclaimerRequestSignatureModel>>(dbContext.WF_DisclaimerRequestSignature.Where(p => listIdz.Contains(p.RequestCode)).ToList());
        }

        /// <summary>
        /// Get List of DisclaimerRequestSignatureModel By RequestCode From Database
        /// </summary>
        /// <param name="id">RequestCode</param>
        /// <returns>List Of DisclaimerRequestSignatureModel</returns>
        public List<DisclaimerRequestSignatureModel> GetAll(int id)
        {

            // Every step of one request, in whatever order the database returns, since no ordering
            // is applied.
            return Mapper.Map<List<WF_DisclaimerRequestSignature>, List<DisclaimerRequestSignatureModel>>(dbContext.WF_DisclaimerRequestSignature.Where(p => p.RequestCode == id).ToList());
        }

        /// <summary>
        /// Get List of DisclaimerRequestSignatureModel By Requests List From Database
        /// </summary>
        /// <param name="idz">List Of Request Codes</param>
        /// <returns>List Of DisclaimerRequestSignatureModel</returns>
        public List<DisclaimerRequestSignatureModel> GetAllByRequestIdz(List<double> idz)
        {
            // Same as GetAllByIdz, except the codes arrive as doubles and are compared with
            // RequestCode.
            return Mapper.Map<List<WF_DisclaimerRequestSignature>, List<DisclaimerRequestSignatureModel>>(dbContext.WF_DisclaimerRequestSignature.Where(p => idz.Contains(p.RequestCode)).ToList());
        }

        /// <summary>
        /// Get Request Signature By Request Sign ID
        /// </summary>
        /// <param name="disclaimerRequestSignatureCode"></param>
        /// <returns>DisclaimerRequestSignatureModel</returns>
        public DisclaimerRequestSignatureModel GetById(int disclaimerRequestSignatureCode)
        {
            // Widens to long and delegates to the long overload.
            return GetById((long)disclaimerRequestSignatureCode);
        }

        public DisclaimerRequestSignatureModel GetById(long disclaimerRequestSignatureCode)
        {
            // FirstOrDefault gives null for an unknown code; the next two queries read RequestCode
            // from this row.
            var disclaimerRequestSignature = dbContext.WF_DisclaimerRequestSignature.FirstOrDefault(p => p.DisclaimerRequestSignatureCode == disclaimerRequestSignatureCode);

            // Every step of the same request, used below only to find each file's step number.
            var requestSignaturesList = dbContext.WF_DisclaimerRequestSignature.Where(p => p.RequestCode == disclaimerRequestSignature.RequestCode).ToList();
            // Files of type 17 for the whole request, not only this step, so the model carries the
            // attachments of every step.
            var requestSignaturesFiles = dbContext.WF_RequestSignaturesFile.Where(p => p.RequestId == disclaimerRequestSignature.RequestCode && p.RequestTypeCode == 17).ToList();

            var disclaimerRequestSignatureModel = Mapper.Map<WF_DisclaimerRequestSignature, DisclaimerRequestSignatureModel>(disclaimerRequestSignature);

            if (requestSignaturesFiles.Count > 0)
            {
                var requestSignaturesFileModel = Mapper.Map<List<WF_RequestSignaturesFile>, List<RequestSignaturesFileModel>>(requestSignaturesFiles);

                requestSignaturesFileModel.ForEach(p =>
                {
                    // Each file takes the StepNumber of the step whose code equals its
                    // SignatureId.
                    p.StepNumber = requestSignaturesList.Where(x => x.DisclaimerRequestSignatureCode == p.SignatureId).FirstOrDefault().StepNumber;
                });
                disclaimerRequestSignatureModel.RequestSignaturesFiles = requestSignaturesFileModel;
            }

            return disclaimerRequestSignatureModel;
        }

        public long GetSignatureIdForNotificationFirstSign(double requestId)
        {
            // Code of the step 1 signature of a request, or 0 when there is none; the double
            // argument is compared with RequestCode.
            return dbContext.WF_DisclaimerRequestSignature.Where(p => p.RequestCode == requestId && p.StepNumber == 1).Select(p => p.DisclaimerRequestSignatureCode).FirstOrDefault();
        }

        public long GetDisclaimerSignatureIdForNotificationFirstSign(long requestCode)
        {
            // Same lookup as the double overload, taking the request code as long.
            return dbContext.WF_DisclaimerRequestSignature.Where(p => p.RequestCode == requestCode && p.StepNumber == 1).Select(p => p.DisclaimerRequestSignatureCode).FirstOrDefault();

        }

        /// <summary>
        /// Save Approved for Signature in Master List
        /// </summary>
        /// <param name="signatureIdz">Signature Codes</param>
        /// <param name="signature">Signature</param>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            // Each code is handled on its own: a failure is logged and undone in the shared
            // context, and the loop moves on to the next code.
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // The tracked entity is edited in place with the shared decision before it is
                    // mapped to the model that SaveSignature receives.
                    var disclaimer = dbContext.WF_DisclaimerRequestSignature.Where(p => p.DisclaimerRequestSignatureCode == signatureId).FirstOrDefault();
                    disclaimer.SignatureDate = signature.SignatureDate;
                    disclaimer.SignatureTime = signature.SignatureTime;
                    disclaimer.SignatureDateHijri = signature.SignatureDateHijri;
                    disclaimer.Turn = signature.Turn;
                    disclaimer.Approved = signature.Approved;
                    disclaimer.SignatureComment = signature.SignatureComment;

                    var disclaimerModel = Mapper.Map<WF_DisclaimerRequestSignature, DisclaimerRequestSignatureModel>(disclaimer);
                    long d = 0;
                    SaveSignature(disclaimerModel, out d);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Auto Approved Signature Disclaimer  Request Signature Error");
                    // The context is shared across iterations, so pending edits from the failed
                    // call would be written by the next successful SaveChanges. Added entries are
                    // detached, Modified ones get their original values back and Deleted ones are
                    // restored. Rows already saved by SaveSignature before the failure stay in the
                    // database.
                    dbContext.ChangeTracker.DetectChanges();
                    foreach (var entry in dbContext.ChangeTracker.Entries().Where(e => e.State != System.Data.Entity.EntityState.Unchanged).ToList())
                    {
                        if (entry.State == System.Data.Entity.EntityState.Added)
                        {
                            entry.State = System.Data.Entity.EntityState.Detached;
                        }
                        else if (entry.State == System.Data.Entity.EntityState.Modified)
                        {
                            entry.CurrentValues.SetValues(entry.OriginalValues);
                            entry.State = System.Data.Entity.EntityState.Unchanged;
                        }
                        else if (entry.State == System.Data.Entity.EntityState.Deleted)
                        {
                            entry.State = System.Data.Entity.EntityState.Unchanged;
                        }
                    }
                }
            }
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // SingleOrDefault gives 0 for an unknown code and throws on duplicates.
            return dbContext.WF_DisclaimerRequestSignature.Where(p => p.DisclaimerRequestSignatureCode == signatureCode).Select(p => p.StepNumber).SingleOrDefault();
        }

        /// <summary>
        /// Check If There Any Disclaimer In Progress
        /// </summary>
        /// <param name="trackId">Track Code</param>
        /// <returns>Flag Have any disclaimer inProgress</returns>
        public bool CheckHaveDisclaimerRequestByTrackId(int trackId)
        {
            //search forResignationRequest
            if (dbContext.WF_ResignationRequest.Any(w => w.DisclaimerTrackCode == trackId && w.DisclaimerDepartmentApproval == 0))
            {
                // One resignation on this track still awaiting disclaimer approval (value 0) is
                // enough; vacations are checked only when none is found.
                return true;
            }
            else if (dbContext.WF_VacationRequest.Any(w => w.DisclaimerTrackCode == trackId && w.DisclaimerDepartmentApproval == 0))
            {
                return true;
            }
            // False only when neither table has a request with disclaimer approval 0 on this
            // track.
            return false;
        }

        public List<RequestSignaturesFileModel> GetSignaturesFile(int requestCode)
        {
            // Steps of the request with their security user loaded, used to label each file.
            var listSignature = dbContext.WF_DisclaimerRequestSignature.Include(p => p.SecurityUser).Where(p => p.RequestCode == requestCode).ToList();

            // Files of type 17 for the request, mapped to models before labelling.
            var requestSignaturesFiles = Mapper.Map<List<WF_RequestSignaturesFile>, List<RequestSignaturesFileModel>>(dbContext.WF_RequestSignaturesFile.Where(p => p.RequestId == requestCode && p.RequestTypeCode == 17).ToList());


            if (requestSignaturesFiles != null && requestSignaturesFiles.Count > 0)
            {
                foreach (var item in requestSignaturesFiles)
                {
                    // Each file gets the step number and the signer's name in the current language
                    // from the step whose code equals its SignatureId.
                    var signature = listSignature.Where(x => x.DisclaimerRequestSignatureCode == item.SignatureId).FirstOrDefault();

                    item.StepNumber = signature.StepNumber;
                    item.SigUserName = LanguageId == Languages.Arabic ? signature.SecurityUser.Arabic_Name : signature.SecurityUser.Name;
                }
            }

            return requestSignaturesFiles;
        }
        #endregion
    }
}

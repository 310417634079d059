/*
 * Reads workflow signature rows that a signer still has to act on, or has already approved, and
 * turns them into ChangeRequestsSignaturesModel lists. It covers bonus requests, other master
 * requests, rest-day compensation requests at department and final stage, and overtime requests at
 * final stage. Bonus and other master requests share one filtered query,
 * GetMasterRequestSignaturesByUser, which is returned as an IQueryable so each caller can add its
 * own Include and projection before anything runs. The compensation and overtime readers repeat
 * the same filter shape against their own signature tables, and match the signer on UserId instead
 * of UserCode. All five list methods run their query with ToList and choose Arabic or English
 * names by testing LanguageId against 1 inside the projection, while RequestTypeCode and
 * RequestSignatureCode tell which source and which signature row a result came from.
 */
namespace BLL.WorkFlow
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using BLL.Base;
    using DAL.WorkFlow;
    using DALTATOArchitectureBase.ExtensionMethods;

    public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
    {
        #region Read Data

        #region Get Bonus Requests For Sector Manager

        /// <summary>
        /// Get Pending Signature Or last Approved By User For Bonus Request Only
        /// </summary>
        /// <param name="srchTurn">Turn</param>
        /// <param name="srchUserCode">signature User</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code </param>
        /// <returns></returns>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetBonuseRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode,
            string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The try covers both calls to the shared query. Its catch adds no handling, so any
            // database or mapping failure reaches the caller of this method.
            try
            {
                var ll = GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Enums.RequestTypes.BonusesRequest, srchEmployeeCode
                    , srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_BonusesRequest).ToList();

                // Runs a fresh call to the shared query, filtered by the same turn, signer,
                // department, general type and employee values. Each row gets a nested
                // BonusRequestModel holding the bonus type name, month, year and amount.
                // RequestTypeCode is set to the BonusesRequest constant rather than read from the
                // row. When LanguageId is 1, BonusTypeName, EmployeeName and PendingUserName take
                // the Arabic_Name columns and TrackName takes TrackName; any other value, such as
                // 2, takes Name and TrackNameEn. OldUserCode keeps the signer's UserCode and
                // RequestSignatureCode the signature key, so a caller can find the signature row
                // again.
                return GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, (int)Enums.RequestTypes.BonusesRequest, srchEmployeeCode
                    , srchDepartmentCode, srchGeneralTypeCode).Include(p => p.WF_MasterRequests.WF_BonusesRequest)
                    .Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel
                    {
                        BonusesRequest = new Models.WorkFlow.BonusRequestModel
                        {
                            BonusTypeName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_BonusesRequest.WF_BonusType.Arabic_Name : p.WF_MasterRequests.WF_BonusesRequest.WF_BonusType.Name,
                            BonusMonth = p.WF_MasterRequests.WF_BonusesRequest.BonusMonth,
                            BonusYear = p.WF_MasterRequests.WF_BonusesRequest.BonusYear,
                            BonusAmount = p.WF_MasterRequests.WF_BonusesRequest.BonusAmount
                        },
                        Comment = p.SignatureComment,
                        Notes = p.WF_MasterRequests.Notes,
                        CreationDate = p.WF_MasterRequests.CreationDate,
                        RequestDate = p.WF_MasterRequests.RequestDate,
                        EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                        EmployeeName = (int)LanguageId == 1 ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                        MainType = p.WF_MasterRequests.MainType,
                        Turn = p.Turn,
                        RequestTypeCode = (int)Enums.RequestTypes.BonusesRequest,
                        PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                        UserName = p.SecurityUser.UserName,
                        RequestSignatureCode = p.MasterRequestSignatureCode,
                        OldUserCode = p.UserCode,
                        TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                        DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                        GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
                    }).ToList();
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // point where the query failed stays visible to callers and logs.
                throw;
            }
        }

        /// <summary>
        /// A query to get WF_MasterRequestsSignature data
        /// </summary>
        /// <param name="srchTurn">Turn</param>
        /// <param name="srchUserCode">signature User</param>
        /// <param name="requestType">request Type</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code</param>
        /// <returns></returns>
        private IQueryable<WF_MasterRequestsSignature> GetMasterRequestSignaturesByUser(int? srchTurn, int? srchUserCode, int requestType,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Builds, but does not run, the shared signature query for one request type. With
            // srchTurn equal to 1 it keeps turn 1 signatures with Approved 2 on requests whose
            // DepartmentApproval is Approved. Otherwise it keeps turn 0 or 2 signatures on
            // requests still Pending, so srchTurn null gives both turns, 2 gives only turn 2, and
            // 5 gives nothing. A null srchUserCode matches every signer. A null or empty
            // department code and a null general type or employee code leave those filters out. An
            // employee filter also drops requests that have no EmployeeCode.
            return _dbContext.WF_MasterRequestsSignature.Include(p => p.WF_MasterRequests)
                    .Where(p => p.WF_MasterRequests.RequestTypeCode == requestType)
                    .WhereIf(srchTurn != 1, p =>
                            p.WF_MasterRequests.DepartmentApproval == (int)Enums.DepartmentApproval.Pending &&
                            (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn))
                    .WhereIf(srchTurn == 1, p =>
                        p.WF_MasterRequests.DepartmentApproval == (int)Enums.DepartmentApproval.Approved &&
                            p.Turn == 1 && p.Approved == 2)
                    .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                    .WhereIf(!String.IsNullOrEmpty(srchDepartmentCode), p => p.WF_MasterRequests.Employee.DepartmentCode == srchDepartmentCode)
                    .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_MasterRequests.Employee.GeneralTypeCode == srchGeneralTypeCode)
                    .WhereIf(srchEmployeeCode.HasValue, p => p.WF_MasterRequests.EmployeeCode.HasValue && p.WF_MasterRequests.EmployeeCode == srchEmployeeCode)
                    .AsQueryable();
        }
        #endregion

        #region For Maintenance Requests And Outing Requests And Vacation Requests And Sick Leave Requests And Resignation Requests.
        /// <summary>
        /// For Maintenance Requests Or Outing Requests Or Vacation Requests Or Sick Leave Requests Or Resignation Requests.
        /// </summary>
        /// <param name="srchTurn">Track Turn</param>
        /// <param name="srchUserCode">User Code</param>
        /// <param name="requestType">Master request type</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code</param>
        /// <returns></returns>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetMasterRequestRequestSignatures(int? srchTurn, int? srchUserCode,
            int requestType, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Returns rows for whatever requestType the caller passes. It copies RequestTypeCode
            // from the row, which the shared query has already made equal to requestType.
            // EmployeeName is an empty string when the request has no EmployeeCode; otherwise it
            // is Arabic_Name for LanguageId 1 and Name for any other value. MaintenanceType is
            // filled only when requestType is MaintenanceRequest, from the linked maintenance
            // type's Arabic or English name, and is null for every other type. Notes and Comment
            // come from the request and the signature respectively, matching the fields the bonus
            // reader fills.
            return GetMasterRequestSignaturesByUser(srchTurn, srchUserCode, requestType, srchEmployeeCode
                , srchDepartmentCode, srchGeneralTypeCode)
                .Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                    EmployeeName = p.WF_MasterRequests.EmployeeCode == null ? string.Empty :
                                      (int)LanguageId == 1 ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                    MainType = p.WF_MasterRequests.MainType,
                    Turn = p.Turn,
                    RequestTypeCode = p.WF_MasterRequests.RequestTypeCode,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestSignatureCode = p.MasterRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName = (int)LanguageId == 1 ? p.WF_MasterRequests.WF_Track.TrackName : p.WF_MasterRequests.WF_Track.TrackNameEn,
                    MaintenanceType = requestType == (int)Enums.RequestTypes.MaintenanceRequest ? (int)LanguageId == 1 ?
                                    p.WF_MasterRequests.WF_MaintenancesRequest.WF_MaintenanceType.Arabic_Name :
                                    p.WF_MasterRequests.WF_MaintenancesRequest.WF_MaintenanceType.Name : null,
                    Notes = p.WF_MasterRequests.Notes,
                    Comment = p.SignatureComment,
                    CreationDate = p.WF_MasterRequests.CreationDate,
                    RequestDate = p.WF_MasterRequests.RequestDate,
                    DepartmentCode = p.WF_MasterRequests.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_MasterRequests.Employee.GeneralTypeCode
                }).ToList();
        }
        #endregion


        #region WF_CompensationRequestFinalDayRestSignature
        /// <summary>
        /// Get Final Approval For Compensation Day Requests
        /// </summary>
        /// <param name="srchTurn">Turn</param>
        /// <param name="srchUserCode">signature User</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code</param>
        /// <returns></returns>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetFinalApprovalForCompensationRequestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Reads the final-stage signatures of rest-day compensation requests from their own
            // table, not from the master request signatures. The default branch wants requests
            // whose DepartmentApproval is no longer Pending but whose FinalApproval is still
            // Pending, with signatures in turn 0 or 2. With srchTurn 1 it wants FinalApproval
            // Approved and turn 1 signatures with Approved 2. Both approval columns are compared
            // with DepartmentApproval enum values. OldUserCode takes UserId, and
            // RequestSignatureCode takes the final signature key. RequestTypeCode is the fixed
            // RestDayCompensationRequest value, which tells these rows apart from department-stage
            // rows of the same requests.
            return _dbContext.WF_CompensationRequestFinalDayRestSignature.WhereIf(srchTurn != 1, p =>
                        p.WF_CompensationRequestForADayOfRest.DepartmentApproval != (int)Enums.DepartmentApproval.Pending &&
                        p.WF_CompensationRequestForADayOfRest.FinalApproval == (int)Enums.DepartmentApproval.Pending &&
                        (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn))
                    .WhereIf(srchTurn == 1, p => p.WF_CompensationRequestForADayOfRest.DepartmentApproval != (int)Enums.DepartmentApproval.Pending &&
                                   p.WF_CompensationRequestForADayOfRest.FinalApproval == (int)Enums.DepartmentApproval.Approved &&
                                   p.Turn == 1 && p.Approved == 2)
                    .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                    .WhereIf(!String.IsNullOrEmpty(srchDepartmentCode), p => p.WF_CompensationRequestForADayOfRest.Employees.DepartmentCode == srchDepartmentCode)
                    .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_CompensationRequestForADayOfRest.Employees.GeneralTypeCode == srchGeneralTypeCode)
                    .WhereIf(srchEmployeeCode.HasValue, p => p.WF_CompensationRequestForADayOfRest.EmployeeCode == srchEmployeeCode)
                    .Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel
                    {
                        CompensationRequest = new Models.WorkFlow.CompensationRequestForADayOfRestModel
                        {
                            Factor = p.WF_CompensationRequestForADayOfRest.Factor,
                            FactorTypeCode = p.WF_CompensationRequestForADayOfRest.FactorTypeCode,
                            AllowanceTypeName = p.WF_CompensationRequestForADayOfRest.AllowanceType == 0 ?
                                Models.WorkFlow.Resources.CompensationAllowanceTypeRes.Mony : Models.WorkFlow.Resources.CompensationAllowanceTypeRes.Balance,
                            FactorTypeName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.WF_FactorType.Arabic_Name :
                                p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.WF_FactorType.Name,
                            CompensationType = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.Arabic_Name :
                                p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.Name,
                        },
                        EmployeeCode = p.WF_CompensationRequestForADayOfRest.EmployeeCode,
                        EmployeeName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.Employees.Arabic_Name : p.WF_CompensationRequestForADayOfRest.Employees.Name,
                        RequestDate = p.WF_CompensationRequestForADayOfRest.RequestDate,
                        CreationDate = p.WF_CompensationRequestForADayOfRest.RecordAddDate,
                        Comment = p.SignatureComment,
                        Notes = p.WF_CompensationRequestForADayOfRest.RequestReason,
                        MainType = p.WF_CompensationRequestForADayOfRest.MainType,
                        Turn = p.Turn,
                        RequestTypeCode = (int)Enums.RequestTypes.CompensatoryLeavesOptionOneRestDayCompensationRequest,
                        PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                        UserName = p.SecurityUser.UserName,
                        RequestSignatureCode = p.CompensationRequestFinalDayRestSignatureId,
                        OldUserCode = p.UserId,
                        TrackName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_Track.TrackName :
                                      p.WF_CompensationRequestForADayOfRest.WF_Track.TrackNameEn,
                        DepartmentCode = p.WF_CompensationRequestForADayOfRest.Employees.DepartmentCode,
                        GeneralTypeCode = p.WF_CompensationRequestForADayOfRest.Employees.GeneralTypeCode
                    }).ToList();
        }
        #endregion


        #region WF_CompensationRequestForADayOfRestSignature
        /// <summary>
        /// Get Originally Approval For Compensation Day Requests
        /// </summary>
        /// <param name="srchTurn">Turn</param>
        /// <param name="srchUserCode">signature User</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code</param>
        /// <returns></returns>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetCompensationRequestForADayOfRestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Reads the department-stage signatures of the same rest-day compensation requests,
            // using the turn rules of the shared master query. That means turn 0 or 2 while
            // DepartmentApproval is Pending, or, with srchTurn 1, turn 1 and Approved 2 once it is
            // Approved. The projection matches the final-stage reader except for RequestTypeCode
            // and the signature key. AllowanceTypeName is the Mony resource text when
            // AllowanceType is 0, and the Balance text for any other value, such as 1. Notes holds
            // RequestReason and CreationDate holds RecordAddDate, so these rows fill the same
            // model fields as master requests.
            return _dbContext.WF_CompensationRequestForADayOfRestSignature.WhereIf(srchTurn != 1, p =>
                        p.WF_CompensationRequestForADayOfRest.DepartmentApproval == (int)Enums.DepartmentApproval.Pending &&
                        (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn))
                    .WhereIf(srchTurn == 1, p => p.WF_CompensationRequestForADayOfRest.DepartmentApproval == (int)Enums.DepartmentApproval.Approved &&
                                   p.Turn == 1 && p.Approved == 2)
                    .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                    .WhereIf(!String.IsNullOrEmpty(srchDepartmentCode), p => p.WF_CompensationRequestForADayOfRest.Employees.DepartmentCode == srchDepartmentCode)
                    .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_CompensationRequestForADayOfRest.Employees.GeneralTypeCode == srchGeneralTypeCode)
                    .WhereIf(srchEmployeeCode.HasValue, p => p.WF_CompensationRequestForADayOfRest.EmployeeCode == srchEmployeeCode)
                    .Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel
                    {
                        CompensationRequest = new Models.WorkFlow.CompensationRequestForADayOfRestModel
                        {
                            Factor = p.WF_CompensationRequestForADayOfRest.Factor,
                            FactorTypeCode = p.WF_CompensationRequestForADayOfRest.FactorTypeCode,
                            AllowanceTypeName = p.WF_CompensationRequestForADayOfRest.AllowanceType == 0 ?
                                Models.WorkFlow.Resources.CompensationAllowanceTypeRes.Mony : Models.WorkFlow.Resources.CompensationAllowanceTypeRes.Balance,
                            FactorTypeName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.WF_FactorType.Arabic_Name :
                                p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.WF_FactorType.Name,
                            CompensationType = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.Arabic_Name :
                                p.WF_CompensationRequestForADayOfRest.WF_CompensationAllowanceTypes.Name,
                        },
                        EmployeeCode = p.WF_CompensationRequestForADayOfRest.EmployeeCode,
                        EmployeeName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.Employees.Arabic_Name : p.WF_CompensationRequestForADayOfRest.Employees.Name,
                        RequestDate = p.WF_CompensationRequestForADayOfRest.RequestDate,
                        CreationDate = p.WF_CompensationRequestForADayOfRest.RecordAddDate,
                        Comment = p.SignatureComment,
                        Notes = p.WF_CompensationRequestForADayOfRest.RequestReason,
                        MainType = p.WF_CompensationRequestForADayOfRest.MainType,
                        Turn = p.Turn,
                        RequestTypeCode = (int)Enums.RequestTypes.CompensatoryLeavesOptionOneRestDayRequest,
                        PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                        UserName = p.SecurityUser.UserName,
                        RequestSignatureCode = p.CompensationRequestForADayOfRestSignatureId,
                        OldUserCode = p.UserId,
                        TrackName = (int)LanguageId == 1 ? p.WF_CompensationRequestForADayOfRest.WF_Track.TrackName :
                                      p.WF_CompensationRequestForADayOfRest.WF_Track.TrackNameEn,
                        DepartmentCode = p.WF_CompensationRequestForADayOfRest.Employees.DepartmentCode,
                        GeneralTypeCode = p.WF_CompensationRequestForADayOfRest.Employees.GeneralTypeCode
                    }).ToList();
        }
        #endregion

        #region WF_OverTimeRequestFinalSignature
        /// <summary>
        /// Final OverTime Request Signatures
        /// </summary>
        /// <param name="srchTurn">Turn</param>
        /// <param name="srchUserCode">signature User</param>
        /// <param name="srchEmployeeCode">Employee Code</param>
        /// <param name="srchDepartmentCode">Department Code</param>
        /// <param name="srchGeneralTypeCode">Employee General Type Code</param>
        /// <returns></returns>
        private List<Models.WorkFlow.ChangeRequestsSignaturesModel> GetFinalApprovalForOvertimeRequestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Reads final-stage overtime signatures under the same rules as the final compensation
            // reader. In the default branch that means DepartmentApproval already decided and
            // FinalApproval Pending, for turns 0 or 2. When srchTurn is 1 it means FinalApproval
            // Approved, turn 1 and Approved 2. The request's EmployeeId fills EmployeeCode and is
            // the value the employee filter compares. RequestDateTo comes from the request, while
            // ActualMinutes is read from the signature row, so the minutes shown are those stored
            // with each signature. RequestTypeCode is the fixed OverTimeRequestFinal value, and
            // RequestSignatureCode holds OverTimeRequestFinalSignatureId.
            return _dbContext.WF_OverTimeRequestFinalSignature.WhereIf(srchTurn != 1, p =>
                        p.WF_OverTimeRequest.DepartmentApproval != (int)Enums.DepartmentApproval.Pending &&
                        p.WF_OverTimeRequest.FinalApproval == (int)Enums.DepartmentApproval.Pending &&
                        (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn))
                    .WhereIf(srchTurn == 1, p => p.WF_OverTimeRequest.DepartmentApproval != (int)Enums.DepartmentApproval.Pending &&
                                    p.WF_OverTimeRequest.FinalApproval == (int)Enums.DepartmentApproval.Approved &&
                                    p.Turn == 1 && p.Approved == 2)
                    .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                    .WhereIf(!String.IsNullOrEmpty(srchDepartmentCode), p => p.WF_OverTimeRequest.Employee.DepartmentCode == srchDepartmentCode)
                    .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_OverTimeRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                    .WhereIf(srchEmployeeCode.HasValue, p => p.WF_OverTimeRequest.EmployeeId == srchEmployeeCode)
                    .Select(p => new Models.WorkFlow.ChangeRequestsSignaturesModel
                    {
                        EmployeeCode = p.WF_OverTimeRequest.EmployeeId,
                        EmployeeName = (int)LanguageId == 1 ? p.WF_OverTimeRequest.Employee.Arabic_Name : p.WF_OverTimeRequest.Employee.Name,
                        RequestDate = p.WF_OverTimeRequest.RequestDate,
                        CreationDate = p.WF_OverTimeRequest.RecordAddDate,
                        Notes = p.WF_OverTimeRequest.RequestReason,
                        Comment = p.SignatureComment,
                        RequestDateTo = p.WF_OverTimeRequest.RequestDateTo,
                        ActualMinutes = p.ActualMinutes,
                        MainType = p.WF_OverTimeRequest.MainType,
                        Turn = p.Turn,
                        RequestTypeCode = (int)Enums.RequestTypes.OverTimeRequestFinal,
                        PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                        UserName = p.SecurityUser.UserName,
                        RequestSignatureCode = p.OverTimeRequestFinalSignatureId,
                        OldUserCode = p.UserId,
                        TrackName = (int)LanguageId == 1 ? p.WF_OverTimeRequest.WF_Track.TrackName : p.WF_OverTimeRequest.WF_Track.TrackNameEn,
                        DepartmentCode = p.WF_OverTimeRequest.Employee.DepartmentCode,
                        GeneralTypeCode = p.WF_OverTimeRequest.Employee.GeneralTypeCode
                    }).ToList();
        }

        #endregion

        #endregion
    }
}

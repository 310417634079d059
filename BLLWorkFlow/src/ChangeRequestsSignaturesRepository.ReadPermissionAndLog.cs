/*
 * Two queries over the workflow signature tables, both drawing on the shared _dbContext.
 * GetPermissionRequestSignatures filters permission-request signature rows by turn, signer,
 * department, general type and employee. It then shapes each row into a
 * ChangeRequestsSignaturesModel, choosing Arabic or other display names through LanguageId.
 * GetRequestSignaturesForLog uses a request type code to pick one signature table and loads the
 * rows whose keys are in a given id set. It maps them with AutoMapper into the matching signature
 * model and returns them as audit models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.WorkFlow
{

    public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
    {
        #region  PermissionRequest

        /// <summary>
        /// Builds the permission-request slice of the pending-signature list, and the query runs
        /// once at ToList. The turn filter has two predicates whose conditions exclude each other.
        /// The one paired with srchTurn != 1 needs DepartmentApproval 0 and Turn 0 or 2, and a
        /// given srchTurn must also equal Turn. So null keeps turns 0 and 2, 2 keeps only turn 2,
        /// and 3 can match nothing. The one paired with srchTurn == 1 needs DepartmentApproval 2,
        /// Turn 1 and Approved 2.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetPermissionRequestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The signer filter uses a plain Where with the null test inside the predicate, so a
            // null srchUserCode keeps every signer. The department filter is paired with a
            // non-null, non-empty code, so both null and "" are treated as no filter.
            return _dbContext.WF_PermissionRequestSignature
                .WhereIf(srchTurn != 1,
                    p => p.WF_PermissionRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) &&
                         (srchTurn == null || p.Turn == srchTurn))
                .WhereIf(srchTurn == 1,
                    p => p.WF_PermissionRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode),
                    p => p.WF_PermissionRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue,
                    p => p.WF_PermissionRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_PermissionRequest.EmployeeId == srchEmployeeCode)
                .AsQueryable().Select(p => new ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_PermissionRequest.EmployeeId,
                    EmployeeName = (int)LanguageId == 1
                        ? p.WF_PermissionRequest.Employee.Arabic_Name
                        : p.WF_PermissionRequest.Employee.Name,
                    RequestDate = p.WF_PermissionRequest.PermissionsDate,
                    CreationDate = p.WF_PermissionRequest.AddDate,
                    MainType = p.WF_PermissionRequest.MainType,
                    Turn = p.Turn,
                    RequestTypeCode = (int) RequestsTypes.PermissionRequest,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    PermissionStatus = (int)LanguageId == 1
                        ? p.WF_PermissionRequest.TimePermissionsKind.Arabic_Name
                        : p.WF_PermissionRequest.TimePermissionsKind.Name,
                    PermissionType =  (int)LanguageId == 1
                        ? p.WF_PermissionRequest.TimePermissionsType.Arabic_Name
                        : p.WF_PermissionRequest.TimePermissionsType.Name,
                    TimeFrom = p.WF_PermissionRequest.TimeFrom,
                    TimeTo = p.WF_PermissionRequest.TimeTo,
                    RequestSignatureCode = p.PermissionRequestSignatureId,
                    OldUserCode = p.UserId,
                    Notes = p.WF_PermissionRequest.Reason,
                    Comment = p.SignatureComment,
                    TrackName = (int)LanguageId == 1 ? p.WF_PermissionRequest.WF_Track.TrackName : p.WF_PermissionRequest.WF_Track.TrackNameEn,
                    DepartmentCode = p.WF_PermissionRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_PermissionRequest.Employee.GeneralTypeCode
                }).ToList();
        }
        #endregion
        /// <summary>
        /// Loads the signature rows for one request type, keyed by the ids given, in the shape used
        /// for audit logging. The switch picks both the table and its key column, and the columns
        /// differ by type (some end in Id, some in Code). Adding a request type therefore needs a
        /// new case naming the right table, key and model. An empty id set matches no row and
        /// yields an empty list. A duplicated id still yields its row once, since the ids are only
        /// tested for membership.
        /// </summary>
        public List<Models.Base.IAuditModel> GetRequestSignaturesForLog(int requestTypeCode, IEnumerable<long> requestSignaturesIdz)
        {
            // Typed as IAuditModel so that the model types from different request tables can all
            // be returned through one list. Exactly one switch branch adds to it.
            var requestSignaturesModels = new List<Models.Base.IAuditModel>();

            switch (requestTypeCode)
            {
                // Each case uses the same three steps: filter by key membership in
                // requestSignaturesIdz, materialise with ToList, then map the entity list to the
                // model list and append it.
                case (int) RequestsTypes.PermissionRequest:
                    var permissionSignatures = _dbContext.WF_PermissionRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.PermissionRequestSignatureId))
                        .ToList();
                    // Mapper is the static AutoMapper entry point, so a map from each entity type
                    // to its model type must already be configured, or this call throws at
                    // runtime.
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_PermissionRequestSignature>, List<PermissionRequestSignatureModel>>(
                            permissionSignatures));
                    break;
                case (int) RequestsTypes.OverTimeRequest:
                    // The overtime table is chosen at runtime from the WFOvertimeTable config row.
                    // Single throws if that key is missing or occurs more than once. A value of
                    // exactly "1" selects WF_OverTimeRequestSignature, and any other value selects
                    // the Symphony table.
                    if (_dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFOvertimeTable").ConfigValue ==
                        "1")
                    {
                        var overTimeSignatures = _dbContext.WF_OverTimeRequestSignature
                            .Where(p => requestSignaturesIdz.Contains(p.OverTimeRequestSignatureId)).ToList();
                        requestSignaturesModels.AddRange(
                            Mapper
                                .Map<List<WF_OverTimeRequestSignature>, List<OverTimeRequestSignatureModel>>(
                                    overTimeSignatures));
                    }
                    else
                    {

                        // The Symphony table is matched on a column named
                        // OverTimeRequestSignatureId, the same name as in the branch above. Its
                        // rows map to OverTimeSymphonyRequestSignatureModel instead.
                        var overTimeSignaturesSymphonyRequest = _dbContext.WF_OverTimeSymphonyRequestSignature
                            .Where(p => requestSignaturesIdz.Contains(p.OverTimeRequestSignatureId)).ToList();
                        requestSignaturesModels.AddRange(
                            Mapper
                                .Map<List<WF_OverTimeSymphonyRequestSignature>,
                                    List<OverTimeSymphonyRequestSignatureModel>>(
                                    overTimeSignaturesSymphonyRequest));
                    }
                    break;
                // Air ticket, new hire, resignation, casual, promotion, penalty, new employees and
                // disclaimer rows are keyed by a ...SignatureCode column. The other tables shown
                // use ...SignatureId.
                case (int) RequestsTypes.AirTicketRequest:
                    var airTicketSignatures = _dbContext.WF_AirTicketRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.AirTicketRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_AirTicketRequestSignature>, List<AirTicketRequestSignatureModel>>(
                            airTicketSignatures));
                    break;
                case (int) RequestsTypes.NewHireRequest:
                    var newHireSignatures = _dbContext.WF_NewHireRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.NewHireRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_NewHireRequestSignature>, List<NewHireRequestSignatureModel>>(
                            newHireSignatures));
                    break;
                case (int) RequestsTypes.FingerPrint:
                    var fingerPrintSignatures = _dbContext.WF_FingerPrintRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.FingerPrintRequestSignatureId))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_FingerPrintRequestSignature>, List<FingerPrintRequestSignatureModel>>(
                            fingerPrintSignatures));
                    break;
                case (int) RequestsTypes.ResignationRequest:
                    var resignationSignatures = _dbContext.WF_ResignationRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.ResignationRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_ResignationRequestSignature>, List<ResignationRequestSignatureModel>>(
                            resignationSignatures));
                    break;
                case (int) RequestsTypes.CasualRequest:
                    var casualSignatures = _dbContext.WF_CasualRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.CasualRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_CasualRequestSignature>, List<CasualRequestSignatureModel>>(
                            casualSignatures));
                    break;
                case (int) RequestsTypes.EmployeeLoanRequest:
                    var loanSignatures = _dbContext.WF_LoanRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.LoanRequestSignatureId))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_LoanRequestSignature>, List<LoanRequestSignatureModel>>(
                            loanSignatures));
                    break;
                case (int) RequestsTypes.PromotionRequest:
                    var promotionSignatures = _dbContext.WF_PromotionRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.PromotionRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_PromotionRequestSignature>, List<PromotionRequestSignatureModel>>(
                            promotionSignatures));
                    break;
                // Vacation rows map to CombinedVacationsRequestSignatureModel. The model name
                // follows a different pattern from the table name here, unlike the other cases.
                case (int) RequestsTypes.VacationRequest:
                    var vacationSignatures = _dbContext.WF_VacationRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.VacationRequestSignatureId))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_VacationRequestSignature>, List<CombinedVacationsRequestSignatureModel>>(
                            vacationSignatures));
                    break;
                case (int) RequestsTypes.PenaltyRequest:
                    var penaltySignatures = _dbContext.WF_PenaltyRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.PenaltyRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_PenaltyRequestSignature>, List<PenaltyRequestSignatureModel>>(
                            penaltySignatures));
                    break;
                case (int) RequestsTypes.NewEmployeesRequest:
                    var newEmployeesSignatures = _dbContext.WF_NewEmployeesRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.NewEmployeesRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_NewEmployeesRequestSignature>, List<NewEmployeesRequestSignatureModel>>(
                            newEmployeesSignatures));
                    break;
                case (int)RequestsTypes.DisclaimerRequest:
                    var disclaimerRequestSignatures = _dbContext.WF_DisclaimerRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.DisclaimerRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_DisclaimerRequestSignature>, List<DisclaimerRequestSignatureModel>>(
                            disclaimerRequestSignatures));
                    break;
                case (int)RequestsTypes.ChangeDayoff:
                    var changeDayoffSignatures = _dbContext.WF_ChangeDayoffRequestSignature
                        .Where(p => requestSignaturesIdz.Contains(p.ChangeDayoffRequestSignatureId))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper
                        .Map<List<WF_ChangeDayoffRequestSignature>, List<ChangeDayoffRequestSignatureModel>>(
                            changeDayoffSignatures));
                    break;
                // The final overtime list has its own signature table and does not consult the
                // WFOvertimeTable config value that the OverTimeRequest case reads.
                case (int) RequestsTypes.OverTimeRequestFinalList:
                    var overTimeRequestFinalSignatures = _dbContext.WF_OverTimeRequestFinalSignature
                        .Where(p => requestSignaturesIdz.Contains(p.OverTimeRequestFinalSignatureId))
                        .ToList();
                    requestSignaturesModels.AddRange(
                        Mapper
                            .Map<List<WF_OverTimeRequestFinalSignature>, List<OverTimeRequestFinalSignatureModel>>(
                                overTimeRequestFinalSignatures));
                    break;
                // The two compensation cases read separate tables. Each is matched on its own
                // ...SignatureId column and mapped to its own model type.
                case (int) RequestsTypes.CompensationRequestForADayOfRestRequest:
                    var compensationRequestForADayOfRestSignatures =
                        _dbContext.WF_CompensationRequestForADayOfRestSignature
                            .Where(p => requestSignaturesIdz.Contains(p.CompensationRequestForADayOfRestSignatureId))
                            .ToList();
                    requestSignaturesModels.AddRange(
                        Mapper
                            .Map<List<WF_CompensationRequestForADayOfRestSignature>,
                                List<CompensationRequestForADayOfRestSignatureModel>>(
                                compensationRequestForADayOfRestSignatures));
                    break;
                case (int) RequestsTypes.CompensationRequestFinalDayRestRequest:
                    var compensationRequestFinalDayRestSignature =
                        _dbContext.WF_CompensationRequestFinalDayRestSignature
                            .Where(p => requestSignaturesIdz.Contains(p.CompensationRequestFinalDayRestSignatureId))
                            .ToList();
                    requestSignaturesModels.AddRange(
                        Mapper
                            .Map<List<WF_CompensationRequestFinalDayRestSignature>,
                                List<CompensationRequestFinalDayRestSignatureModel>>(
                                compensationRequestFinalDayRestSignature));
                    break;
                // Every code not named above lands here, including values outside RequestsTypes.
                // Those ids are then looked up in WF_MasterRequestsSignature by
                // MasterRequestSignatureCode, with no error raised.
                default:
                    var masterRequestsSignatures = _dbContext.WF_MasterRequestsSignature
                        .Where(p => requestSignaturesIdz.Contains(p.MasterRequestSignatureCode))
                        .ToList();
                    requestSignaturesModels.AddRange(Mapper.Map<List<WF_MasterRequestsSignature>,
                        List<MasterRequestsSignatureModel>>(masterRequestsSignatures));
                    break;
            }

            // Holds the mapped rows of whichever single table the switch chose, and is empty when
            // no key matched.
            return requestSignaturesModels;
        }
    }
}

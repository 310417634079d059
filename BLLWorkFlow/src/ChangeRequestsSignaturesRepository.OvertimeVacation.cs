/*
 * Supplies the overtime and vacation parts of the signature-reassignment search in
 * ChangeRequestsSignaturesRepository. Both private queries apply the same filters, each to its own
 * signature table. They chain WhereIf so each optional filter is added only when its argument is
 * set. Every match is projected into ChangeRequestsSignaturesModel with its request type code, the
 * signer's display name in the current language and the track name. Both methods read the partial
 * class's shared _dbContext and LanguageId.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public partial class ChangeRequestsSignaturesRepository : BaseRepository
    {
        #region OverTimeRequest

        /// <summary>
        /// Lists overtime request signatures for reassignment, each row carrying the current signer
        /// as OldUserCode and RequestSignatureCode as the key to update. With srchTurn 1 only the
        /// refused signatures of refused requests are listed; otherwise the open ones (turn 0 or
        /// 2) of pending requests. Every other filter is optional.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetOvertimeRequestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The two turn filters exclude each other. srchTurn 1 takes the refused branch. Any
            // other value, null included, takes the open branch, where 0 or 2 narrows the result
            // and any other number returns nothing.
            return _dbContext.WF_OverTimeRequestSignature
                .WhereIf(srchTurn != 1,
                    p => p.WF_OverTimeRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) &&
                         (srchTurn == null || p.Turn == srchTurn))
                .WhereIf(srchTurn == 1,
                    p => p.WF_OverTimeRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode),
                    p => p.WF_OverTimeRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue,
                    p => p.WF_OverTimeRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_OverTimeRequest.EmployeeId == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_OverTimeRequest.EmployeeId,
                    EmployeeName = (int)LanguageId == 1
                        ? p.WF_OverTimeRequest.Employee.Arabic_Name
                        : p.WF_OverTimeRequest.Employee.Name,
                    RequestDate = p.WF_OverTimeRequest.RequestDate,
                    CreationDate = p.WF_OverTimeRequest.RecordAddDate,
                    MainType = p.WF_OverTimeRequest.MainType,
                    Turn = p.Turn,
                    RequestTypeCode = (int)RequestsTypes.OverTimeRequest,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestSignatureCode = p.OverTimeRequestSignatureId,
                    OldUserCode = p.UserId,
                    Notes = p.WF_OverTimeRequest.RequestReason,
                    Comment = p.SignatureComment,
                    TrackName = (int)LanguageId == 1 ? p.WF_OverTimeRequest.WF_Track.TrackName : p.WF_OverTimeRequest.WF_Track.TrackNameEn,
                    DepartmentCode = p.WF_OverTimeRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_OverTimeRequest.Employee.GeneralTypeCode
                }).ToList();
        }

        #endregion

        #region VacationRequest

        /// <summary>
        /// Lists vacation request signatures for reassignment, with the same turn and filter rules
        /// as the other request kinds.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetVacationRequestSignatures(int? srchTurn, int? srchUserCode,
            int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Mirrors GetOvertimeRequestSignatures on WF_VacationRequestSignature. srchTurn 1
            // lists refused signatures of refused requests (DepartmentApproval 2). Otherwise it
            // lists open signatures (Turn 0 or 2) of pending requests, narrowed to srchTurn when
            // that is 0 or 2. Here RequestDate is the vacation's FromDate, CreationDate is
            // AddDate, and Notes is the request's Comment.
            return _dbContext.WF_VacationRequestSignature
                .WhereIf(srchTurn != 1,
                    p => p.WF_VacationRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) &&
                         (srchTurn == null || p.Turn == srchTurn))
                .WhereIf(srchTurn == 1,
                    p => p.WF_VacationRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode),
                    p => p.WF_VacationRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue,
                    p => p.WF_VacationRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_VacationRequest.EmployeeId == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_VacationRequest.EmployeeId,
                    EmployeeName = (int)LanguageId == 1
                        ? p.WF_VacationRequest.Employee.Arabic_Name
                        : p.WF_VacationRequest.Employee.Name,
                    RequestDate = p.WF_VacationRequest.FromDate,
                    CreationDate = p.WF_VacationRequest.AddDate,
                    MainType = p.WF_VacationRequest.MainType,
                    Turn = p.Turn,
                    RequestTypeCode = (int)RequestsTypes.VacationRequest,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestSignatureCode = p.VacationRequestSignatureId,
                    OldUserCode = p.UserId,
                    Notes = p.WF_VacationRequest.Comment,
                    Comment = p.SignatureComment,
                    TrackName = (int)LanguageId == 1 ? p.WF_VacationRequest.WF_Track.TrackName : p.WF_VacationRequest.WF_Track.TrackNameEn,
                    DepartmentCode = p.WF_VacationRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_VacationRequest.Employee.GeneralTypeCode
                }).ToList();
        }

        #endregion
    }
}

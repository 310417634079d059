/*
 * Builds lists of signature rows awaiting action for four workflow request kinds: day-off changes,
 * disclaimers tied to resignations, new-employee requests and penalties. Each method queries its
 * own signature table through _dbContext, filters it, and projects the rows into the shared
 * ChangeRequestsSignaturesModel. Each projection sets a fixed RequestTypeCode (18, 17, 14 or 13),
 * so rows from different kinds stay distinguishable in the common model. Every projection reads
 * LanguageId and picks the Arabic name columns when it is 1 and the English ones otherwise. Three
 * queries share one turn rule keyed on srchTurn, while the disclaimer query joins resignation
 * requests and tests all its filters inline.
 */
using DAL.WorkFlow;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;

namespace BLL.WorkFlow
{
    public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Returns day-off change signatures that match the optional filters, with null or empty
        /// arguments meaning no restriction. srchTurn picks between two states. When it is 1, only
        /// rows with Turn 1 and Approved 2 whose request has DepartmentApproval 2 are kept. For any
        /// other value, including null, the request must have DepartmentApproval 0 and the row must
        /// have Turn 0 or 2. For example, srchTurn 2 keeps only Turn 2 rows, null keeps both 0 and
        /// 2, and 3 matches nothing because it fails the 0-or-2 test.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetChangeDayoffRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The two WhereIf conditions on srchTurn are mutually exclusive, so exactly one turn
            // filter is in play. The department filter is skipped for both null and an empty
            // string, and the general-type and employee filters are skipped when they have no
            // value. The whole chain, including the LanguageId choices, stays inside the query
            // until ToList runs it.
            return _dbContext.WF_ChangeDayoffRequestSignature
                .WhereIf(srchTurn != 1, p => (p.WF_ChangeDayoffRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2)) && (srchTurn == null || p.Turn == srchTurn))
                .WhereIf(srchTurn == 1, p => p.WF_ChangeDayoffRequest.DepartmentApproval == (short)2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), (p => p.WF_ChangeDayoffRequest.Employees.DepartmentCode == srchDepartmentCode))
                .WhereIf(srchGeneralTypeCode.HasValue, (p => p.WF_ChangeDayoffRequest.Employees.GeneralTypeCode == srchGeneralTypeCode))
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_ChangeDayoffRequest.EmployeeId == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_ChangeDayoffRequest.EmployeeId,
                    EmployeeName = (int)LanguageId == 1 ? p.WF_ChangeDayoffRequest.Employees.Arabic_Name : p.WF_ChangeDayoffRequest.Employees.Name,
                    RequestDate = p.WF_ChangeDayoffRequest.RequestDate,
                    CreationDate = p.WF_ChangeDayoffRequest.RecordAddDate,
                    Notes = p.WF_ChangeDayoffRequest.Notes,
                    Comment = p.SignatureComment,
                    MainType = p.WF_ChangeDayoffRequest.MainType,
                    Turn = p.Turn,
                    RequestTypeCode = 18,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestSignatureCode = p.ChangeDayoffRequestSignatureId,
                    OldUserCode = p.UserId,
                    TrackName =  (int)LanguageId == 1 ? p.WF_ChangeDayoffRequest.WF_Track.TrackName : p.WF_ChangeDayoffRequest.WF_Track.TrackNameEn,
                    DepartmentCode = p.WF_ChangeDayoffRequest.Employees.DepartmentCode,
                    GeneralTypeCode = p.WF_ChangeDayoffRequest.Employees.GeneralTypeCode
                }).ToList();
        }

        /// <summary>
        /// Pairs each disclaimer signature with its resignation request by matching RequestCode to
        /// ResignationRequestCode, so a signature without a matching request is dropped. A row is
        /// kept only while the resignation's DisclaimerDepartmentApproval is still 0 and its
        /// DepartmentApproval is anything but 0. In the projection, RequestDate takes the
        /// ResignationDate and Notes takes the resignation's Comment.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetDisclaimerRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Unlike the other three queries, srchTurn == 1 has no branch of its own here: the
            // Turn filter keeps only 0 or 2, so asking for turn 1 always yields an empty list.
            // srchDepartmentCode and srchGeneralTypeCode are applied when given.
            return _dbContext.WF_DisclaimerRequestSignature.Join(_dbContext.WF_ResignationRequest,
                    disclaimer => disclaimer.RequestCode, resignationRequest => resignationRequest.ResignationRequestCode,
                    (disclaimer, resignationRequest) => new { disclaimer, resignationRequest })
                .Where(h => h.resignationRequest.DisclaimerDepartmentApproval == (short)0 && h.resignationRequest.DepartmentApproval != (short)0
                            && (h.disclaimer.Turn == 0 || h.disclaimer.Turn == 2)
                            && (srchUserCode == null || h.disclaimer.UserCode == srchUserCode) && (srchTurn == null || h.disclaimer.Turn == srchTurn)
                            && (srchEmployeeCode == null || h.resignationRequest.EmployeeCode == srchEmployeeCode)
                            && (string.IsNullOrEmpty(srchDepartmentCode) || h.resignationRequest.Employees.DepartmentCode == srchDepartmentCode)
                            && (srchGeneralTypeCode == null || h.resignationRequest.Employees.GeneralTypeCode == srchGeneralTypeCode))
                .Select(h => new ChangeRequestsSignaturesModel
                    {
                        EmployeeCode = h.resignationRequest.EmployeeCode,
                        EmployeeName = (int)LanguageId == 1 ? h.resignationRequest.Employees.Arabic_Name : h.resignationRequest.Employees.Name,
                        CreationDate = h.resignationRequest.CreationDate,
                        RequestDate = h.resignationRequest.ResignationDate,
                        Notes = h.resignationRequest.Comment,
                        Comment = h.disclaimer.SignatureComment,
                        MainType = h.resignationRequest.MainType,
                        Turn = h.disclaimer.Turn,
                        RequestTypeCode = 17,
                        PendingUserName = (int)LanguageId == 1 ? h.disclaimer.SecurityUser.Arabic_Name : h.disclaimer.SecurityUser.Name,
                        UserName = h.disclaimer.SecurityUser.UserName,
                        RequestSignatureCode = h.disclaimer.DisclaimerRequestSignatureCode,
                        OldUserCode = h.disclaimer.UserCode,
                        TrackName =  (int)LanguageId == 1 ? h.resignationRequest.WF_Track.TrackName : h.resignationRequest.WF_Track.TrackNameEn,
                        DepartmentCode = h.resignationRequest.Employees.DepartmentCode,
                        GeneralTypeCode = h.resignationRequest.Employees.GeneralTypeCode
                    }).ToList();
        }

        /// <summary>
        /// Takes only turn and user filters, so results cannot be narrowed by employee, department
        /// or general type. The projection leaves EmployeeCode, EmployeeName, Notes, DepartmentCode
        /// and GeneralTypeCode unset and fills a nested NewEmployeesRequestModel instead. That
        /// nested model carries the creator, approval status names, position and the staffing
        /// counts.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetNewEmployeesRequestSignatures(int? srchTurn, int? srchUserCode)
        {
            // Applies the same turn rule as the day-off query, checked against the new-employees
            // request's DepartmentApproval. srchTurn 1 requires Turn 1, Approved 2 and
            // DepartmentApproval 2, and any other value requires DepartmentApproval 0 with Turn 0
            // or 2. The user filter compares UserCode here rather than UserId.
            return _dbContext.WF_NewEmployeesRequestSignature
                .WhereIf(srchTurn != 1, p => (p.WF_NewEmployeesRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2)) && (srchTurn == null || p.Turn == srchTurn))
                .WhereIf(srchTurn == 1, p => p.WF_NewEmployeesRequest.DepartmentApproval == (short)2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                .Select(p => new ChangeRequestsSignaturesModel
                {
                    NewEmployeesRequest = new NewEmployeesRequestModel
                    {
                        CreatorName = (int)LanguageId == 1 ? p.WF_NewEmployeesRequest.CreatorUser.Arabic_Name : p.WF_NewEmployeesRequest.CreatorUser.Name,
                        DepartmentApproval = p.WF_NewEmployeesRequest.DepartmentApproval,
                        DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_NewEmployeesRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                        HRApprovalName = (int)LanguageId == 1 ? p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusName : p.WF_NewEmployeesRequest.HRApprovalStatus.RequestStatusNameEn,
                        RequiredNumber = p.WF_NewEmployeesRequest.RequiredNumber,
                        PositionName = (int)LanguageId == 1 ? p.WF_NewEmployeesRequest.Positions.Arabic_Name : p.WF_NewEmployeesRequest.Positions.Name,
                        AdditionalStaffCount = p.WF_NewEmployeesRequest.AdditionalStaffCount,
                        ReplacementCount = p.WF_NewEmployeesRequest.ReplacementCount
                    },
                    RequestDate = p.WF_NewEmployeesRequest.RequestDate,
                    CreationDate = p.WF_NewEmployeesRequest.CreationDate,
                    Comment = p.SignatureComment,
                    MainType = p.WF_NewEmployeesRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 14,
                    RequestSignatureCode = p.NewEmployeesRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName =  (int)LanguageId == 1 ? p.WF_NewEmployeesRequest.WF_Track.TrackName : p.WF_NewEmployeesRequest.WF_Track.TrackNameEn
                }).ToList();
        }

        /// <summary>
        /// Returns penalty signatures with the same optional filters and turn rule as the day-off
        /// query. It is the only projection that sets PenaltyName, taken from the linked
        /// PenaltiesList entry in the chosen language. RequestDate comes from PenaltyDate rather
        /// than a request date.
        /// </summary>
        private List<ChangeRequestsSignaturesModel> GetPenaltyRequestSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The srchTurn == 1 branch keeps rows with Turn 1 and Approved 2 only while the
            // penalty request's DepartmentApproval is 2. Any other srchTurn, null included, keeps
            // Turn 0 or 2 rows on requests whose DepartmentApproval is still 0.
            return _dbContext.WF_PenaltyRequestSignature
                .WhereIf(srchTurn != 1, p => (p.WF_PenaltyRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2)) && (srchTurn == null || p.Turn == srchTurn)).
                WhereIf(srchTurn == 1, p => p.WF_PenaltyRequest.DepartmentApproval == (short)2 && p.Turn == 1 && p.Approved == 2)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), (p => p.WF_PenaltyRequest.Employees.DepartmentCode == srchDepartmentCode))
                .WhereIf(srchGeneralTypeCode.HasValue, (p => p.WF_PenaltyRequest.Employees.GeneralTypeCode == srchGeneralTypeCode))
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_PenaltyRequest.EmployeeCode == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel
                {
                    EmployeeCode = p.WF_PenaltyRequest.EmployeeCode,
                    EmployeeName = (int)LanguageId == 1 ? p.WF_PenaltyRequest.Employees.Arabic_Name : p.WF_PenaltyRequest.Employees.Name,
                    RequestDate = p.WF_PenaltyRequest.PenaltyDate,
                    CreationDate = p.WF_PenaltyRequest.CreationDate,
                    Notes = p.WF_PenaltyRequest.Comment,
                    Comment = p.SignatureComment,
                    PenaltyName = (int)LanguageId == 1 ? p.WF_PenaltyRequest.PenaltiesList.Arabic_Name : p.WF_PenaltyRequest.PenaltiesList.Name,
                    MainType = p.WF_PenaltyRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = (int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 13,
                    RequestSignatureCode = p.PenaltyRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName =  (int)LanguageId == 1 ? p.WF_PenaltyRequest.WF_Track.TrackName : p.WF_PenaltyRequest.WF_Track.TrackNameEn,
                    DepartmentCode = p.WF_PenaltyRequest.Employees.DepartmentCode,
                    GeneralTypeCode = p.WF_PenaltyRequest.Employees.GeneralTypeCode
                }).ToList();
        }
    }
}

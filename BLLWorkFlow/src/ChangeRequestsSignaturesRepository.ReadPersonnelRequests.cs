/*
 * Builds lists of signature rows for seven kinds of workflow request, each projected into the
 * shared ChangeRequestsSignaturesModel. Every private method queries one signature set on
 * _dbContext and applies the same pair of turn and department-approval filters keyed on srchTurn.
 * It then narrows the rows by the signing user and, for every kind except casual requests, also by
 * employee, department and general type, before projecting the rows and materializing them with
 * ToList. The methods share only _dbContext and LanguageId, which picks Arabic or English names.
 * Each stamps its own constant RequestTypeCode, so rows from different request kinds stay
 * distinguishable once they sit side by side.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Models.WorkFlow;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
namespace BLL.WorkFlow
{
    public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Returns promotion request signatures; its filter rules are shared by every method below.
        /// The two Where clauses never both constrain a row, because one applies only when srchTurn
        /// is 1 and the other only when it is not. With srchTurn null, rows pass when Turn is 0 or
        /// 2 and the request's DepartmentApproval is 0. With srchTurn 0 or 2, only that turn
        /// passes. With srchTurn 1, only rows with Turn 1, Approved 2 and DepartmentApproval 2
        /// pass. Any other value, such as 3, yields an empty list, since Turn would have to be both
        /// 0 or 2 and 3.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetPromotionRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // A null srchUserCode matches every signer. The three optional filters go to WhereIf
            // with a test of whether the value was supplied: HasValue for the ints, and non-empty
            // for the department string, so both null and "" skip it. Department and general type
            // are read through the request's Employees navigation. When (int)LanguageId is 1, the
            // Arabic_Name fields and TrackName are projected; any other value projects Name and
            // TrackNameEn. RequestDate and EffectDate both come from the request's EffectDate, and
            // RequestTypeCode is fixed at 10.
            var data = _dbContext.WF_PromotionRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_PromotionRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_PromotionRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                 .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_PromotionRequest.Employees.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_PromotionRequest.Employees.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_PromotionRequest.EmployeeCode == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_PromotionRequest.EmployeeCode,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_PromotionRequest.Employees.Arabic_Name : p.WF_PromotionRequest.Employees.Name),
                    RequestDate = p.WF_PromotionRequest.EffectDate,
                    CreationDate = p.WF_PromotionRequest.CreationDate,
                    Notes = p.WF_PromotionRequest.Comment,
                    Comment = p.SignatureComment,
                    EffectDate = p.WF_PromotionRequest.EffectDate,
                    PromotionReasonName = ((int)LanguageId == 1 ? p.WF_PromotionRequest.PromotionReasons.Arabic_Name : p.WF_PromotionRequest.PromotionReasons.Name),
                    MainType = p.WF_PromotionRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 10,
                    RequestSignatureCode = p.PromotionRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName = ((int)LanguageId == 1 ? p.WF_PromotionRequest.WF_Track.TrackName : p.WF_PromotionRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_PromotionRequest.Employees.DepartmentCode,
                    GeneralTypeCode = p.WF_PromotionRequest.Employees.GeneralTypeCode
                }).ToList();
            // ToList has already run the query, so the caller gets a filled list, empty rather
            // than null when no signature matches.
            return data;
        }

        /// <summary>
        /// Returns loan request signatures using the same srchTurn, user and optional filter rules
        /// as the promotion method. This signature set names its columns differently: the signer is
        /// matched on UserId rather than UserCode, the employee on the request's EmployeeId, and
        /// department and general type come through the Employee navigation.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetLoanRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // The projection maps the loan request's own columns onto the shared model.
            // RequestDate comes from RequestDate, CreationDate from RecordAddDate and Notes from
            // RequestReason. It adds the language-chosen loan type name, LoanAmount and
            // NumberOfInstallments, and stamps RequestTypeCode 9. OldUserCode keeps the UserId
            // that the srchUserCode filter was tested against.
            var data = _dbContext.WF_LoanRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_LoanRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_LoanRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                 .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_LoanRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_LoanRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_LoanRequest.EmployeeId == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_LoanRequest.EmployeeId,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_LoanRequest.Employee.Arabic_Name : p.WF_LoanRequest.Employee.Name),
                    RequestDate = p.WF_LoanRequest.RequestDate,
                    CreationDate = p.WF_LoanRequest.RecordAddDate,
                    Notes = p.WF_LoanRequest.RequestReason,
                    Comment = p.SignatureComment,
                    LoanType = ((int)LanguageId == 1 ? p.WF_LoanRequest.WF_LoanType.Arabic_Name : p.WF_LoanRequest.WF_LoanType.Name),
                    LoanAmount = p.WF_LoanRequest.LoanAmount,
                    NumberOfInstallments = p.WF_LoanRequest.NumberOfInstallments,
                    MainType = p.WF_LoanRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 9,
                    RequestSignatureCode = p.LoanRequestSignatureId,
                    OldUserCode = p.UserId,
                    TrackName = ((int)LanguageId == 1 ? p.WF_LoanRequest.WF_Track.TrackName : p.WF_LoanRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_LoanRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_LoanRequest.Employee.GeneralTypeCode
                }).ToList();
            // Hands back the materialized loan rows; the list is empty when nothing matches.
            return data;
        }

        /// <summary>
        /// Returns casual request signatures, filtered only by srchTurn and srchUserCode, since
        /// this method takes no employee, department or general-type parameters. Its projection
        /// never sets EmployeeCode, EmployeeName, DepartmentCode or GeneralTypeCode, so those keep
        /// whatever defaults the model gives them.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetCasualRequestSignatures(int? srchTurn, int? srchUserCode)
        {
            // The same srchTurn rules apply here. RequestDate and EventDateFrom are both filled
            // from the request's EventDateFrom, so a date sort on RequestDate orders these rows by
            // event start. EventDateTo, EventLocation and AttendeesCount are copied as they stand,
            // and RequestTypeCode is fixed at 8.
            var data = _dbContext.WF_CasualRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_CasualRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_CasualRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    RequestDate = p.WF_CasualRequest.EventDateFrom,
                    CreationDate = p.WF_CasualRequest.CreationDate,
                    EventDateFrom = p.WF_CasualRequest.EventDateFrom,
                    EventDateTo = p.WF_CasualRequest.EventDateTo,
                    EventLocation = p.WF_CasualRequest.EventLocation,
                    AttendeesCount = p.WF_CasualRequest.AttendeesCount,
                    Notes = p.WF_CasualRequest.Comment,
                    Comment = p.SignatureComment,
                    MainType = p.WF_CasualRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 8,
                    RequestSignatureCode = p.CasualRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName = ((int)LanguageId == 1 ? p.WF_CasualRequest.WF_Track.TrackName : p.WF_CasualRequest.WF_Track.TrackNameEn)
                }).ToList();
            // Returns the materialized casual rows.
            return data;
        }

        /// <summary>
        /// Returns resignation request signatures with the same srchTurn, signer and optional
        /// employee filters as the promotion method. The signer is matched on UserCode, and
        /// department and general type are read through the request's Employees navigation.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetResignationRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // RequestDate is taken from the request's ResignationDate, while CreationDate comes
            // from its CreationDate. The projection adds PostingDate and a resignation reason name
            // chosen by LanguageId, and stamps RequestTypeCode 7.
            var data = _dbContext.WF_ResignationRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_ResignationRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_ResignationRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                 .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_ResignationRequest.Employees.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_ResignationRequest.Employees.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_ResignationRequest.EmployeeCode == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_ResignationRequest.EmployeeCode,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_ResignationRequest.Employees.Arabic_Name : p.WF_ResignationRequest.Employees.Name),
                    RequestDate = p.WF_ResignationRequest.ResignationDate,
                    CreationDate = p.WF_ResignationRequest.CreationDate,
                    PostingDate = p.WF_ResignationRequest.PostingDate,
                    ResignationName = ((int)LanguageId == 1 ? p.WF_ResignationRequest.ResignationReasons.Arabic_Name : p.WF_ResignationRequest.ResignationReasons.Name),
                    Notes = p.WF_ResignationRequest.Comment,
                    Comment = p.SignatureComment,
                    MainType = p.WF_ResignationRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 7,
                    RequestSignatureCode = p.ResignationRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName = ((int)LanguageId == 1 ? p.WF_ResignationRequest.WF_Track.TrackName : p.WF_ResignationRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_ResignationRequest.Employees.DepartmentCode,
                    GeneralTypeCode = p.WF_ResignationRequest.Employees.GeneralTypeCode
                }).ToList();
            // Returns the materialized resignation rows.
            return data;
        }

        /// <summary>
        /// Returns fingerprint request signatures. As with loans, the signer is matched on UserId,
        /// the employee on the request's EmployeeId, and department and general type come through
        /// the Employee navigation. The srchTurn rules are the same as in the promotion method.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetFingerprintRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Here RequestDate comes from the request's RequestDate and CreationDate from
            // RecordAddDate. Direction and RequestTime are copied unchanged, and Notes comes from
            // the request's Notes column rather than a Comment column. RequestTypeCode is fixed at
            // 6.
            var data = _dbContext.WF_FingerPrintRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_FingerPrintRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_FingerPrintRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserId == srchUserCode)
                 .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_FingerPrintRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_FingerPrintRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_FingerPrintRequest.EmployeeId == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_FingerPrintRequest.EmployeeId,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_FingerPrintRequest.Employee.Arabic_Name : p.WF_FingerPrintRequest.Employee.Name),
                    RequestDate = p.WF_FingerPrintRequest.RequestDate,
                    CreationDate = p.WF_FingerPrintRequest.RecordAddDate,
                    Direction = p.WF_FingerPrintRequest.Direction,
                    RequestTime = p.WF_FingerPrintRequest.RequestTime,
                    MainType = p.WF_FingerPrintRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 6,
                    RequestSignatureCode = p.FingerPrintRequestSignatureId,
                    OldUserCode = p.UserId,
                    Notes = p.WF_FingerPrintRequest.Notes,
                    Comment = p.SignatureComment,
                    TrackName = ((int)LanguageId == 1 ? p.WF_FingerPrintRequest.WF_Track.TrackName : p.WF_FingerPrintRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_FingerPrintRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_FingerPrintRequest.Employee.GeneralTypeCode
                }).ToList();
            // Returns the materialized fingerprint rows.
            return data;
        }

        /// <summary>
        /// This method applies srchEmployeeCode, srchDepartmentCode and srchGeneralTypeCode to the
        /// new-hire request's own codes, alongside srchTurn and srchUserCode.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetNewHireRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // Unlike the other request kinds, this query never goes through an employee
            // navigation. EmployeeName is chosen by LanguageId from the request's own Arabic_Name
            // or Name, and RequestDate and CreationDate both take the request's CreationDate.
            // Notes is left unset, and RequestTypeCode is fixed at 5.
            var data = _dbContext.WF_NewHireRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_NewHireRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_NewHireRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_NewHireRequest.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_NewHireRequest.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_NewHireRequest.EmployeeCode == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_NewHireRequest.EmployeeCode,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_NewHireRequest.Arabic_Name : p.WF_NewHireRequest.Name),
                    RequestDate = p.WF_NewHireRequest.CreationDate,
                    CreationDate = p.WF_NewHireRequest.CreationDate,
                    MainType = p.WF_NewHireRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 5,
                    Comment = p.SignatureComment,
                    RequestSignatureCode = p.NewHireRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    TrackName = ((int)LanguageId == 1 ? p.WF_NewHireRequest.WF_Track.TrackName : p.WF_NewHireRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_NewHireRequest.DepartmentCode,
                    GeneralTypeCode = p.WF_NewHireRequest.GeneralTypeCode
                }).ToList();
            // Returns the materialized new-hire rows.
            return data;
        }

        /// <summary>
        /// Returns air ticket request signatures using the promotion method's srchTurn rules. The
        /// signer is matched on UserCode, and the optional employee, department and general type
        /// filters read the request's EmployeeCode and its Employee navigation.
        /// </summary>
        List<ChangeRequestsSignaturesModel> GetAirticketRequestSignatures(int? srchTurn, int? srchUserCode,
          int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
        {
            // RequestDate is filled from TicketFromDate, so it matches the TicketFromDate field on
            // the same row. Three names are chosen by LanguageId: the ticket condition, the going
            // airline and the back airline, each read through its own navigation. RequestTypeCode
            // is fixed at 4.
            var data = _dbContext.WF_AirTicketRequestSignature
                .Where(p => srchTurn != 1 ? (p.WF_AirTicketRequest.DepartmentApproval == 0 && (p.Turn == 0 || p.Turn == 2) && (srchTurn == null || p.Turn == srchTurn)) : true)
                .Where(p => srchTurn == 1 ? (p.WF_AirTicketRequest.DepartmentApproval == 2 && p.Turn == 1 && p.Approved == 2) : true)
                .Where(p => srchUserCode == null || p.UserCode == srchUserCode)
                 .WhereIf(!string.IsNullOrEmpty(srchDepartmentCode), p => p.WF_AirTicketRequest.Employee.DepartmentCode == srchDepartmentCode)
                .WhereIf(srchGeneralTypeCode.HasValue, p => p.WF_AirTicketRequest.Employee.GeneralTypeCode == srchGeneralTypeCode)
                .WhereIf(srchEmployeeCode.HasValue, p => p.WF_AirTicketRequest.EmployeeCode == srchEmployeeCode)
                .Select(p => new ChangeRequestsSignaturesModel

                {
                    EmployeeCode = p.WF_AirTicketRequest.EmployeeCode,
                    EmployeeName = ((int)LanguageId == 1 ? p.WF_AirTicketRequest.Employee.Arabic_Name : p.WF_AirTicketRequest.Employee.Name),
                    RequestDate = p.WF_AirTicketRequest.TicketFromDate,
                    CreationDate = p.WF_AirTicketRequest.CreationDate,
                    TicketFromDate = p.WF_AirTicketRequest.TicketFromDate,
                    TicketToDate = p.WF_AirTicketRequest.TicketToDate,
                    AirTicketConditionName = ((int)LanguageId == 1 ? p.WF_AirTicketRequest.AirTicketCondition.Arabic_Name : p.WF_AirTicketRequest.AirTicketCondition.Name),

                    GoingAirlineName = ((int)LanguageId == 1 ? p.WF_AirTicketRequest.GoingAirline.Arabic_Name : p.WF_AirTicketRequest.GoingAirline.Name),
                    BackAirlineName = ((int)LanguageId == 1 ? p.WF_AirTicketRequest.BackAirline.Arabic_Name : p.WF_AirTicketRequest.BackAirline.Name),
                    MainType = p.WF_AirTicketRequest.MainType,
                    Turn = p.Turn,
                    PendingUserName = ((int)LanguageId == 1 ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name),
                    UserName = p.SecurityUser.UserName,
                    RequestTypeCode = 4,
                    RequestSignatureCode = p.AirTicketRequestSignatureCode,
                    OldUserCode = p.UserCode,
                    Notes = p.WF_AirTicketRequest.Comment,
                    Comment = p.SignatureComment,
                    TrackName = ((int)LanguageId == 1 ? p.WF_AirTicketRequest.WF_Track.TrackName : p.WF_AirTicketRequest.WF_Track.TrackNameEn),
                    DepartmentCode = p.WF_AirTicketRequest.Employee.DepartmentCode,
                    GeneralTypeCode = p.WF_AirTicketRequest.Employee.GeneralTypeCode
                }).ToList();
            // Returns the materialized air ticket rows; the list is empty, not null, when no
            // signature passes the filters.
            return data;
        }
    }
}

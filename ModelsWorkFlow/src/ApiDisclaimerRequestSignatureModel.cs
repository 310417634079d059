/*
 * Describes one signature on a disclaimer request. It holds the signer, decision and step, and
 * bundles context from the linked request: the employee, the request type, the vacation request,
 * dates, and the user type's disclaimer conditions. RequestCode and RequestTypeId identify the
 * linked request.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiDisclaimerRequestSignatureModel
    {
        public int Approved { get; set; }
        public int StepNumber { get; set; }
        public bool TrackIsOrdered { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        /// <summary>
        /// ResignationRequestNavigation is a plain string, unlike the object-typed vacation
        /// navigation beside it.
        /// </summary>
        public string ResignationRequestNavigation { get; set; }
        /// <summary>
        /// This is CombinedVacationsRequestModel, not the Api model defined alongside.
        /// </summary>
        public CombinedVacationsRequestModel VacationRequestNavigation { get; set; }
        public RequestTypeModel RequestType { get; set; }
        public DateTime? DisclaimerDate { get; set; }
        public string RequestSignaturesFiles { get; set; }
        public DateTime? IsVaildDisclaimerDate { get; set; }
        public bool IsUserTypeHasDisclaimerConditions { get; set; }
        public string UserTypeDisclaimerCondition { get; set; }
        public int UserTypeCode { get; set; }
        public int? DecisionStatus { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int UserCode { get; set; }
        public int Turn { get; set; }
        public long DisclaimerRequestSignatureCode { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeId { get; set; }
    }
}

/*
 * Settings of a request type that the request screens read: whether a comment is required on
 * refusal or on approval, whether e-mail is sent, the monthly close date, the print and user-name
 * options, who may file it, and whether it can be edited. The terms and conditions file is held in
 * Arabic and English, each as a name and as raw bytes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiRequestTypeModel
    {
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SendEmailNotification { get; set; }
        public int? RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public DateTime? MonthlyCloseDate { get; set; }
        public string TermsAndConditionsFileNameAr { get; set; }
        public string TermsAndConditionsFileNameEn { get; set; }
        public int RequsetPrint { get; set; }
        public byte[] TermsAndConditionsFileAr { get; set; }
        public byte[] TermsAndConditionsFileEn { get; set; }
        public byte DisplayUserName { get; set; }
        public bool FromUsers { get; set; }
        public bool FromEmployees { get; set; }
        public bool IsEditable { get; set; }
    }
}

/*
 * Holds the settings of a request type, with audit data through IAuditModel. These are its English
 * and other names, whether employees or users may submit it, and flags for delegation, editing,
 * mobile use and master requests. It also holds a mail sender account (host, port, SSL, user name,
 * password, from address) and the submit-after and submit-before values. Further flags set whether
 * a signature comment is mandatory on approval or on refusal. WF_RequestTypeSubContractGroups
 * lists its sub-contract groups.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestTypeModel : IAuditModel
    {
        public bool FromEmployees { get; set; }
        public bool FromUsers { get; set; }
        public string RequestTypeName { get; set; }
        public bool CanDelegation { get; set; }
        public bool IsUsed { get; set; }
        public int? RequestTypeId { get; set; }
        public bool IsEnableSSL { get; set; }
        public string SenderFrom { get; set; }
        public string SenderHostName { get; set; }
        public string SenderName { get; set; }
        public string SenderPassword { get; set; }
        public int SenderPort { get; set; }
        public string SenderUserName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public bool AsyncWhatsAppMessage { get; set; }
        public bool IsMasterRequest { get; set; }
        public bool IsMobile { get; set; }
        /// <summary>
        /// DisplayUserName is a byte code, not a bool like the neighbouring flags.
        /// </summary>
        public byte DisplayUserName { get; set; }
        public bool IsEditable { get; set; }
        public int CategoryCode { get; set; }
        public string TestSendEmailTo { get; set; }
        public bool WorkedByDefaultContract { get; set; }
        public bool WorkedByAssignmentContract { get; set; }
        /// <summary>
        /// The NotifSignCount fields hold an action, an area and a controller name as three
        /// separate strings.
        /// </summary>
        public string NotifSignCountAction { get; set; }
        public string NotifSignCountArea { get; set; }
        public string NotifSignCountController { get; set; }
        public int RequsetPrint { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
        public bool SendEmailNotification { get; set; }
        public List<RequestTypeSubContractGroupModel> WF_RequestTypeSubContractGroups { get; set; }
    }
}

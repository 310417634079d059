/*
 * Configures one kind of request. It holds the names, group and category; whether the type may be
 * delegated, edited or used on mobile; which signer comments are mandatory; the optional submit
 * limits relative to the request date; and the mail sender settings (host, port, SSL, user name
 * and password) for its notices. Tracks, employee tracks and sub-contract groups hang off it as
 * collections.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestType
    {
        /// <summary>
        /// Sets all three collections to empty HashSets, so a new request type never has null
        /// collections before tracks are attached.
        /// </summary>
        public WF_RequestType()
        {
            this.WF_RequestTypeSubContractGroups = new HashSet<WF_RequestTypeSubContractGroups>();
            this.WF_EmployeeTrack = new HashSet<WF_EmployeeTrack>();
            this.WF_Track = new HashSet<WF_Track>();
        }

        public bool CanDelegation { get; set; }
        public int CategoryCode { get; set; }
        public bool IsUsed { get; set; }
        public int RequestTypeId { get; set; }
        public virtual ICollection<WF_RequestTypeSubContractGroups> WF_RequestTypeSubContractGroups { get; set; }
        public bool IsEnableSSL { get; set; }
        public int RequestTypeGroupCode { get; set; }
        public string RequestTypeName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderHostName { get; set; }
        public string SenderName { get; set; }
        public string SenderPassword { get; set; }
        public int SenderPort { get; set; }
        public string SenderUserName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public bool AsyncWhatsAppMessage { get; set; }
        public byte DisplayUserName { get; set; }
        public bool IsMasterRequest { get; set; }
        public bool IsMobile { get; set; }
        public bool IsEditable { get; set; }
        public bool WorkedByDefaultContract { get; set; }
        public bool WorkedByAssignmentContract { get; set; }
        public string NotifSignCountAction { get; set; }
        public string NotifSignCountArea { get; set; }
        public string NotifSignCountController { get; set; }
        public int RequsetPrint { get; set; }
        /// <summary>
        /// The two flags are separate, so an approval comment and a refusal comment can each be
        /// required on its own.
        /// </summary>
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public Nullable<int> SubmitAfterRequestDate { get; set; }
        public Nullable<int> SubmitBeforRequestDate { get; set; }
        public bool SendEmailNotification { get; set; }
        public virtual ICollection<WF_EmployeeTrack> WF_EmployeeTrack { get; set; }
        public virtual ICollection<WF_Track> WF_Track { get; set; }
    }
}

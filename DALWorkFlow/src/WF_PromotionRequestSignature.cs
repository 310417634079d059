/*
 * One signer's step on a promotion request, tied to WF_PromotionRequest by PromotionRequestCode
 * and to the signing SecurityUser.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PromotionRequestSignature
    {
        public int Approved { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int PromotionRequestCode { get; set; }
        public int PromotionRequestSignatureCode { get; set; }
        public int StepNumber { get; set; }
        public Nullable<int> Turn { get; set; }
        public int UserCode { get; set; }
        public virtual WF_PromotionRequest WF_PromotionRequest { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public string SignatureComment { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        /// <summary>
        /// Besides the int Approved field, the row carries this WF_RequestStatus navigation. Like
        /// every navigation here, it is null unless the query includes it, since WorkFlowEntities
        /// turns lazy loading off.
        /// </summary>
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public int OldUserCode { get; set; }
        public string SignatureCommentInverse { get; set; }
        public Nullable<int> UserTypeCode { get; set; }
    }
}

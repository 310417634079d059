/*
 * Holds one signature step on a master request and implements IAuditModel. It records the approval
 * byte, turn, signer and user type, step number, comment and its inverse, signing date and time,
 * and attached files.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        public int MasterRequestCode { get; set; }
        public int? Turn { get; set; }
        public int UserCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int StepNumber { get; set; }
        public int UserTypeCode { get; set; }
        public List<MasterRequestsSignatureFileModel> WF_MasterRequestsSignatureFiles { get; set; }
    }
}

/*
 * One signing step of a resignation request, with audit data via IAuditModel: step number,
 * signer's user and type codes and names, the Approved code, the date, Hijri date and time, and
 * comments.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResignationRequestSignatureModel : IAuditModel
    {
        public int StepNumber { get; set; }
        public byte Approved { get; set; }
        public int ResignationRequestCode { get; set; }
        public int ResignationRequestSignatureCode { get; set; }
        public int UserCode { get; set; }
        public string ApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        /// <summary>
        /// Turn is nullable here, unlike the byte Turn of RequestSignature, so a row can carry no
        /// turn.
        /// </summary>
        public byte? Turn { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public int UserTypeCode { get; set; }
    }
}

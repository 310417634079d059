/*
 * Holds one approver's signature on a casual request: user, decision, comment, date, time and
 * Hijri date, with a nullable Turn; it holds no request code of its own.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CasualRequestSignatureModel : IAuditModel
    {
        public int CasualRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public int UserCode { get; set; }
        public int Approved { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
    }
}

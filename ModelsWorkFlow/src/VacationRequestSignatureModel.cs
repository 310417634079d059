/*
 * One signature row of a vacation request: the signing user, the Approved value, Gregorian and
 * Hijri dates with a separate time string, a comment and the Turn.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationRequestSignatureModel
    {
        public long VacationRequestId { get; set; }
        /// <summary>
        /// Holds numbers like SignatureStatus: 1 approved, 2 refused.
        /// </summary>
        public int Approved { get; set; }
        public int UserId { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public string ApprovalName { get; set; }
        public string UserName { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string Email { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int Turn { get; set; }
    }
}

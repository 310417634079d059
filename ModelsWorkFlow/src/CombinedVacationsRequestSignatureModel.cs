/*
 * Records one signature on a combined vacation request: signer, Approved byte, comment, Gregorian
 * and Hijri date with time as text, step and turn.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CombinedVacationsRequestSignatureModel : IAuditModel
    {
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int UserId { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public byte Approved { get; set; }
        public int Turn { get; set; }
        public long VacationRequestId { get; set; }
        /// <summary>
        /// A double here, while the request model holds UnitNumber as a long.
        /// </summary>
        public double UnitNumber { get; set; }
        public int StepNumber { get; set; }
        public string RepacementName { get; set; }
        public bool AddTrackDisclaimer { get; set; }
    }
}

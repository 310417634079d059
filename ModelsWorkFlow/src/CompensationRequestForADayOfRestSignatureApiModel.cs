/*
 * One day of rest signature: step, turn, signer, int Approved, Gregorian and Hijri date, time as
 * text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationRequestForADayOfRestSignatureApiModel
    {
        public int Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int UserId { get; set; }
        public int Turn { get; set; }
        /// <summary>
        /// An int id, while the request id it points to is a long.
        /// </summary>
        public int CompensationRequestForADayOfRestSignatureId { get; set; }
        public long CompensationRequestForADayOfRestId { get; set; }
        public int StepNumber { get; set; }
    }
}

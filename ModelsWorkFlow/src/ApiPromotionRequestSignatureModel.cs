/*
 * Holds one signature step on a promotion request, tied to it by PromotionRequestCode; the date is
 * a nullable DateTime, with the time and the Hijri date kept as separate strings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiPromotionRequestSignatureModel
    {
        public int StepNumber { get; set; }
        public int Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int UserCode { get; set; }
        public int Turn { get; set; }
        public int PromotionRequestSignatureCode { get; set; }
        public int PromotionRequestCode { get; set; }
    }
}

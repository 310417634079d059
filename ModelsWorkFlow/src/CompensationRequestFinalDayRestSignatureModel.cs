using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A final signature of a compensation request for a day of rest, with what the compensation comes to
    /// after its factors (days, balance, money, overtime).
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureModel : IAuditModel
    {
        public int CompensationRequestFinalDayRestSignatureId { get; set; }
        public long CompensationRequestForADayOfRestId { get; set; }
        public byte Approved { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserId { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public string CostCenter { get; set; }
        public double? CompensationDayAfterFactor { get; set; }
        public double? CompensationBalanceAfterFactor { get; set; }
        public double? CompensationMoneyAfterFactor { get; set; }
        public double? CompensationOverTimeAfterFactor { get; set; }
    }
}

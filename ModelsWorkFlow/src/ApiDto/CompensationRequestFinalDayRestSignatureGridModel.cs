/*
 * Holds a grid row of a day-of-rest compensation final signature. It has the same scalar fields as
 * CompensationRequestFinalDayRestSignatureApiModel, each one nullable, but not the employee and
 * request objects.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CompensationRequestFinalDayRestSignatureGridModel
    {
        public bool? FromSaveIndex { get; set; }
        public int? Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int? UserId { get; set; }
        public int? Turn { get; set; }
        /// <summary>
        /// The attendance values are strings, so whatever time format the sender uses passes
        /// through as text.
        /// </summary>
        public string WorkingHourAttandance { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public string MsgCompensationDependOn { get; set; }
        public double? CompensationDayAfterFactor { get; set; }
        public double? CompensationBalanceAfterFactor { get; set; }
        public double? CompensationMoneyAfterFactor { get; set; }
        public double? CompensationOverTimeAfterFactor { get; set; }
    }
}

/*
 * One step in an employee transaction's history: the transaction, its status, the users it went
 * from and to, the change date, a comment, the step number and whether and when it was received.
 */
using System;
namespace Models.AdminComm
{
    public class EmpTransactionHistoryModel
    {
        /// <summary>
        /// Every field is nullable, so any of them may be empty.
        /// </summary>
        public int? EmpTransactionCode { get; set; }
        public int? EmpTransactionStatusCode { get; set; }
        public int? FromUserCode { get; set; }
        public int? ToUserCode { get; set; }
        public DateTime? ChangeDate { get; set; }
        public string ChangeDateHijri { get; set; }
        public string Comment { get; set; }
        public int? StepNumber { get; set; }
        public bool? IsRecieved { get; set; }
        public DateTime? ReceivingDate { get; set; }
        public string ReceivingDateHijri { get; set; }
    }
}

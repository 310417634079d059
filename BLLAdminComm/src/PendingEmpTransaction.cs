using System;

namespace BLL.AdminComm
{
    /// <summary>
    /// A pending employee transaction and the user it waits at (the receiver of its latest step).
    /// </summary>
    public class PendingEmpTransaction
    {
        public int EmpTransactionCode { get; set; }
        public string Subject { get; set; }
        public DateTime TransactionDate { get; set; }
        public string EmployeeName { get; set; }
        public string TransactionTypeName { get; set; }
        public string PriorityDegreeName { get; set; }
        public int ToUserCode { get; set; }
        public DateTime WaitingSince { get; set; }
        public DateTime? LastReminderDate { get; set; }
    }
}

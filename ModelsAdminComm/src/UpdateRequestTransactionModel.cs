/*
 * Carries an update to an employee transaction: its code, new body, comment, status, notification
 * URL and attached files.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class UpdateRequestTransactionModel
    {
        public int? EmpTransactionCode { get; set; }
        public string Comment { get; set; }
        public string Body { get; set; }
        public int EmpTransactionStatusCode { get; set; }
        public string NotificationUrl { get; set; }
        public List<EmpTransactionFileModel> TransactionFiles { get; set; }
    }
}

using System.Collections.Generic;

namespace Models.AdminComm
{
    /// <summary>
    /// The incoming and outgoing transactions still active for the user's authorities, which the
    /// layout shows as its notifications.
    /// </summary>
    public class ActiveTransactionsModel
    {
        public List<TransactionModel> ActiveTransactions { get; set; }
    }
}

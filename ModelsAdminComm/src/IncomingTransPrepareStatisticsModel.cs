/*
 * Four counts for the incoming statistics: pending, pending outgoing, closed and incoming
 * transactions.
 */
namespace Models.AdminComm
{
    public class IncomingTransPrepareStatisticsModel
    {
        public int PendingTransCount { get; set; }
        public int PendingOutGoingTransCount { get; set; }
        public int ClosedTransCount { get; set; }
        public int IncomingTransCount { get; set; }
    }
}

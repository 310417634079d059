/*
 * Declares no members, so an instance carries no data at all.
 */
namespace Models.AdminComm
{
    public class PendingTransactionLocationModel
    {
    }
}

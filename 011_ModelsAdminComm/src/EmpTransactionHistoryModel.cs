/*
 * Declares an empty class with no properties or behaviour.
 */
namespace Models.AdminComm
{
    public class EmpTransactionHistoryModel
    {
    }
}

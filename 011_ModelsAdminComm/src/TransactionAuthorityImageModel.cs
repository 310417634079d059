/*
 * This type declares no properties.
 */
namespace Models.AdminComm
{
    public class TransactionAuthorityImageModel
    {
    }
}

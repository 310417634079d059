/*
 * This type declares no properties; TransactionAuthorities in the send-to-authorities model holds
 * a list of these.
 */
namespace Models.AdminComm
{
    public class TransactionAuthorityModel
    {
    }
}

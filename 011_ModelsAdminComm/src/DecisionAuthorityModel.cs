/*
 * Declares an empty class with no members, so its instances carry no data.
 */
namespace Models.AdminComm
{
    public class DecisionAuthorityModel
    {
    }
}

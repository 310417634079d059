/*
 * This type declares no properties and is the element type of the UserExportAuthorityLst list.
 */
namespace Models.AdminComm
{
    public class SecurityUserExportAuthorityModel
    {
    }
}

/*
 * This type declares no properties and is the element type of the UserLevelLst list.
 */
namespace Models.AdminComm
{
    public class SecurityUserLevelModel
    {
    }
}

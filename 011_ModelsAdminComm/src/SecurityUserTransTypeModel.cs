/*
 * This type declares no properties and is the element type of the UserTransTypeLst list.
 */
namespace Models.AdminComm
{
    public class SecurityUserTransTypeModel
    {
    }
}

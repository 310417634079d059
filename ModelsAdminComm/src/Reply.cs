/*
 * Has no members, so an instance carries nothing beyond its type.
 */
namespace Models.AdminComm
{
    public class Reply
    {
    }
}

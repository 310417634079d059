/*
 * Security group ids; Admin, with value 1, is the only member.
 */
namespace Models.Common
{
    public enum SecurityGroups
    {
        Admin = 1
    }
}

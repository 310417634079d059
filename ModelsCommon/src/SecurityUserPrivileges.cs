/*
 * Privilege ids for the security user actions; the values are not sequential.
 */
namespace Models.Common
{
    public enum SecurityUserPrivileges
    {
        CommForgotPassword = 1,
        Delete = 2,
        Edit = 3,
        Save = 4,
        SecurityUser = 3084,
        SetDefualtPassword = 6
    }
}

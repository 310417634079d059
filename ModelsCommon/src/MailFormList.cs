/*
 * Mail form kinds; EmployeeSuspension is 1.
 */
namespace Models.Common
{
    public enum MailFormList
    {
        EmployeeSuspension = 1
    }
}

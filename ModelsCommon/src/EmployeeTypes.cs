/*
 * Two employee kinds: Evolved (1) and SecurityUser (2).
 */
namespace Models.Common
{
    public enum EmployeeTypes
    {
        Evolved = 1,
        SecurityUser = 2
    }
}

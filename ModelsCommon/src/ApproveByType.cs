/*
 * Who approves: an employee (1) or the final approval (2); 0 has no named value.
 */
namespace Models.Common
{
    public enum ApproveByType
    {
        Employee = 1,
        Final = 2
    }
}

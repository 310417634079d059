/*
 * Declares EmployeeOpinionPrepareModel with no members, so instances carry no data.
 */
namespace Models.PMS
{
    public class EmployeeOpinionPrepareModel
    {
    }
}

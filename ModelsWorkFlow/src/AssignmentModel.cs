/*
 * Declares no members; an instance carries no data of its own.
 */
namespace Models.WorkFlow
{
    public class AssignmentModel
    {
    }
}

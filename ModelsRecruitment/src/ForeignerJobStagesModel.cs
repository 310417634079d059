/*
 * Declares a class with no members of its own for foreigner stages.
 */
namespace Models.Recruitment
{
    public class ForeignerJobStagesModel
    {
    }
}

/*
 * Declares a class with no members of its own for job stages.
 */
namespace Models.Recruitment
{
    public class RecruitJobStagesModel
    {
    }
}

/*
 * Declares a class with no members of its own for job candidates.
 */
namespace Models.Recruitment
{
    public class RecruitJobCandidatesModel
    {
    }
}

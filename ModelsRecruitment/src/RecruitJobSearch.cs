/*
 * Declares a class with no members of its own for job searches.
 */
namespace Models.Recruitment
{
    public class RecruitJobSearch
    {
    }
}

/*
 * Declares a class with no members of its own for jobs.
 */
namespace Models.Recruitment
{
    public class JobCustomModel
    {
    }
}

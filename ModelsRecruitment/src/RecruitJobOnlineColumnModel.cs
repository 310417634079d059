/*
 * Declares a class with no members of its own for online columns.
 */
namespace Models.Recruitment
{
    public class RecruitJobOnlineColumnModel
    {
    }
}

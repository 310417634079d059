/*
 * Declares no members; PersonalInterviewStagesService implements it with only a constructor.
 */
namespace BLL.Recruitment.Services
{
    public interface IPersonalInterviewStagesService
    {
    }
}

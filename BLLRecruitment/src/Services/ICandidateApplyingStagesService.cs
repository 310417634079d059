/*
 * Declares no members; CandidateApplyingStagesService implements it with only a constructor.
 */
namespace BLL.Recruitment.Services
{
    public interface ICandidateApplyingStagesService
    {
    }
}

/*
 * An empty contract: implementations owe no members beyond the type itself.
 */
namespace BLL.Recruitment.Repositories
{
    public interface ICandidateApplyingStagesRepository
    {
    }
}

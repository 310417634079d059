/*
 * An empty contract with no members; only the type itself can be named.
 */
namespace BLL.Recruitment.Repositories
{
    public interface IQuestionTemplateRepository
    {
    }
}

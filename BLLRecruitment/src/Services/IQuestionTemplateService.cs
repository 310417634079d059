/*
 * Declares no members; QuestionTemplateService implements it alongside
 * IRecruitmentService<QuestionTemplateModel>.
 */
namespace BLL.Recruitment.Services
{
    public interface IQuestionTemplateService
    {
    }
}

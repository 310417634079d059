/*
 * Adds no members to QuestionTemplateModel, so it carries only the base fields.
 */
namespace Models.Recruitment
{
    public class RankingQuestionTemplateModel : QuestionTemplateModel
    {
    }
}

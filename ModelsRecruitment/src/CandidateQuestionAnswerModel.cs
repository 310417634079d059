/*
 * Declares a class with no members of its own for candidate answers.
 */
namespace Models.Recruitment
{
    public class CandidateQuestionAnswerModel
    {
    }
}

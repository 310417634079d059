/*
 * Declares a class with no members of its own for question types.
 */
namespace Models.Recruitment
{
    public class QuestionTypeModel
    {
    }
}

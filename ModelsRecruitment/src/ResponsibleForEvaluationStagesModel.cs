/*
 * Declares an empty class with no members, so instances carry no data.
 */
namespace Models.Recruitment
{
    public class ResponsibleForEvaluationStagesModel
    {
    }
}

/*
 * Declares EmpOpinionCompetencyEvaluationDetailModel with no members, so instances carry no data.
 */
namespace Models.PMS
{
    public class EmpOpinionCompetencyEvaluationDetailModel
    {
    }
}

/*
 * Holds only the code of one evaluation parameter lookup row.
 */
namespace Models.Recruitment
{
    public class EvaluationParameterModel
    {
        public int EvaluationParameterCode { get; set; }
    }
}

/*
 * An evaluation parameter: a required code, a nullable ParameterTypeCode, a Name and an
 * Arabic_Name.
 */
namespace Models.Recruitment
{
    public class EvaluationParameterModel
    {
        public int EvaluationParameterCode { get; set; }
        public int? ParameterTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

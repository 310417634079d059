/*
 * A logistic entry: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicLogisticModel
    {
        public int? LogisticCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

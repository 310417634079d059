/*
 * A partner: a nullable PartnerCode, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPartenerModel
    {
        public int? PartnerCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

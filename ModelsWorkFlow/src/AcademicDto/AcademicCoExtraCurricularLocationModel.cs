/*
 * A co-extracurricular location: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCoExtraCurricularLocationModel
    {
        public int? CoExtraCurricularLocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

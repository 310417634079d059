/*
 * Holds one thesis type entry: an optional code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicThesisTypeModel
    {
        public int? ThesisTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

/*
 * Holds one scientific activity type entry: an optional code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicScientificActivityTypeModel
    {
        public int? ScientificActivityTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

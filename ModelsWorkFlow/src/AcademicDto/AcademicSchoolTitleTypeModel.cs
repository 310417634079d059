/*
 * Holds one entry of a lookup list: an optional numeric code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSchoolTitleTypeModel
    {
        public int? SchoolTitleTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

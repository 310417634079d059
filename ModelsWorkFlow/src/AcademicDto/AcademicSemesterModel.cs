/*
 * Holds one semester entry: an optional code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSemesterModel
    {
        public int? SemesterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

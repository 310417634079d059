/*
 * An academic year: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.Training
{
    public class AcademicYearModel
    {
        public int? AcademicYearCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

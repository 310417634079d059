/*
 * Holds only a nullable academic year code, which stays null until set.
 */
namespace Models.Training
{
    public class AcademicYearModel
    {
        public int? AcademicYearCode { get; set; }
    }
}

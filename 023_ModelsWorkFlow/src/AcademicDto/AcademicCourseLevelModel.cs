/*
 * Holds only an optional course level code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCourseLevelModel
    {
        public int? LevelCode { get; set; }
    }
}

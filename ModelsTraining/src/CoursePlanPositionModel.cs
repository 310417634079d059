/*
 * Links a position, by text code and name, to a course plan, with a selected flag.
 */
namespace Models.Training
{
    public class CoursePlanPositionModel
    {
        public string PositionCode { get; set; }
        public bool IsSelected { get; set; }
        public int CoursePlanCode { get; set; }
        public string PositionName { get; set; }
    }
}

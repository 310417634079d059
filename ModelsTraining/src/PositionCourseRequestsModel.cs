namespace Models.Training
{
    /// <summary>
    /// A course required for a position, as the required-position-courses grid lists it; a plan is opened from it
    /// with its course code.
    /// </summary>
    public class PositionCourseRequestsModel
    {
        public int? CourseCode { get; set; }
        public string CourseName { get; set; }
        public int? CourseCategoryCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}

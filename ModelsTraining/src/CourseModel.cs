namespace Models.Training
{
    public class CourseModel
    {
        public int? CourseCode { get; set; }
    }
}

namespace Models.Training
{
    public class CoursePlanSessionModel
    {
        public int? CoursePlanSessionCode { get; set; }
    }
}

namespace Models.Training
{
    public class CoursePlanModel
    {
        public int? CoursePlanCode { get; set; }
        public double? MaxDegree { get; set; }
    }
}

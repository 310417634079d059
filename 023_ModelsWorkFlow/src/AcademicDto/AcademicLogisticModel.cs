namespace Models.WorkFlow.AcademicDto
{
    public class AcademicLogisticModel
    {
        public int? LogisticCode { get; set; }
    }
}

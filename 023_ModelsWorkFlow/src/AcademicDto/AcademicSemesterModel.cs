namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSemesterModel
    {
        public int? SemesterCode { get; set; }
    }
}

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicInstituteModel
    {
        public int? InstituteCode { get; set; }
    }
}

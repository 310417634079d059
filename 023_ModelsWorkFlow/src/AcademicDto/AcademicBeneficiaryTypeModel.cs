namespace Models.WorkFlow.AcademicDto
{
    public class AcademicBeneficiaryTypeModel
    {
        public int? BeneficiaryTypeCode { get; set; }
    }
}

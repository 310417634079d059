namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAgencyTypeModel
    {
        public int? AgencyTypeCode { get; set; }
    }
}

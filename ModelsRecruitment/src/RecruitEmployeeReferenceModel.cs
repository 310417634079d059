namespace Models.Recruitment
{
    public class RecruitEmployeeReferenceModel
    {
    }
}

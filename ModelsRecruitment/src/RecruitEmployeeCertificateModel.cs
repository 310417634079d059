namespace Models.Recruitment
{
    public class RecruitEmployeeCertificateModel
    {
    }
}

namespace Models.AdminComm
{
    public class FeaturePrepareReferralMainCompanyModel
    {
    }
}

namespace Models.AdminComm
{
    public class FeaturePrepareReferralMainCompanyModel
    {
        public int AuthorityCode { get; set; }
    }
}

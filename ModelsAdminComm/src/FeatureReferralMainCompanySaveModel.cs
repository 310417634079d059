/*
 * Input for saving that referral: an optional transaction, release and export authorities, a
 * comment, the main location and the ACMode as a plain int.
 */
namespace Models.AdminComm
{
    public class FeatureReferralMainCompanySaveModel
    {
        public int? TransactionCode { get; set; }
        public int ReleaseAuthorityCode { get; set; }
        public int ExportAuthorityCode { get; set; }
        public string Comment { get; set; }
        public int MainLocationCode { get; set; }
        public int ACMode { get; set; }
    }
}

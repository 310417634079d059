namespace Models.AdminComm
{
    public class TransFeaturePrepareSendEmailModel
    {
        public string AuthorityList { get; set; }
        public string EmailTemplate { get; set; }
    }
}
